/*
 * String keys for PlayerPrefs and related names, held as constants so that callers share one
 * spelling. Several files shown also type the same strings directly, so changing a value here does
 * not change those uses.
 */
using UnityEngine;

public class Prefs 
{
	public const string SelectedVehical = "SelectedVehical";
	public const string TrackName = "TrackName";
	/// <summary>
	/// Read by FinishPoint to add the player's name to its lists.
	/// </summary>
	public const string txtPlayerName = "PlayerName";
	public const string SelectionMode = "SelectionMode";
	public const string BestScore = "BestScore";
	public const string CarBuyAmount = "CarBuyAmount";
	public const string HandIndicator = "HandIndicator";
	/// <summary>
	/// Holds the coin balance that ColorButtonHandler checks and lowers when a color is bought.
	/// </summary>
	public const string CoinsAmount = "CoinsAmount";
	public const string DiamandAmount = "DiamandAmount";

	//Car names in PlayerPrefs
	public const string CarDerby = "Derby";
	public const string CarMuscle = "Muscle";
	public const string CarMuscleSport = "MuscleSport";
	public const string CarRalley = "Ralley";
	public const string CarStock = "Stock";
	public const string CarSuperSports = "SuperSports";

	//Car Colors
	public const string ColorWhite = "White";
	public const string ColorYellow = "Yellow";
	public const string ColorRed = "Red";
	public const string ColorBlue = "Blue";
	public const string ColorGreen = "Green";
	public const string ColorBlack = "Black"; 

	public const string CarLowSpeed = "LowSpeed" ;
	public const string CarMedSpeed = "MedSpeed" ;
	public const string CarHighSpeed = "HighSpeed";
	public const string CarMaxSpeed = "MaxSpeed";
	public const string CarLowAcceleration= "LowAcceleration";
	public const string CarMedAcceleration= "MedAcceleration";
	public const string CarHighAcceleration= "HighAcceleration";
	public const string CarMaxAcceleration= "MaxAcceleration";




	/// <summary>
	/// Volumes that AudioHandler applies when AudioFirstChange is 1.
	/// </summary>
	public const string SoundSliderValue = "SoundSliderValue";
	public const string MusicSliderValue = "MusicSliderValue";

	/// <summary>
	/// In AudioHandler, 0 or a missing key means full volume, and 1 means the two slider values are
	/// used.
	/// </summary>
	public const string AudioFirstChange = "AudioFirstChange";

	/// <summary>
	/// Compared against each environment button's ButtonId; a button opens when this value is at
	/// least its id.
	/// </summary>
	public const string MissionUnlocked = "MissionUnlocked";
	/// <summary>
	/// EnviromentName appends this to an environment's enum name to form its star key.
	/// </summary>
	public const string starID = "StarID";
	public const string StarGainAmount = "StarGainAmount";
	public const string ButtonId = "ButtonId";

	public const string ClickBtnContinue = "ClickBtnContinue";

	public const string GainStars = "GainStars";
	public const string GetStars = "GetStars";

	public const string GarageMainMenu = "GarageMainMenu";
	public const string GarageTimeTrail = "GarageTimeTrail";
	public const string GarageSinglerace = "GarageSinglerace";
	public const string GarageModeSelection = "GarageModeSelection";
	public const string GarageBackButton = "GarageBackButton";


}
