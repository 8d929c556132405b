/*
 * Shows the player car's race timing and the current race ranking in UI text fields. Start finds
 * the car tagged Player and the scene's RoadPositionSystem, then starts that car's timer. Update
 * then rewrites every text each frame from the timer and from the system's ranking.
 */
using UnityEngine;
using UnityEngine.UI;
using Velnotia;
using Velnotia.PositionSystem;

public class UIHandler : MonoBehaviour {

    public Text currentTime;
    public Text bestTime;
    public Text totalTime;
    public Text numberOfCompletedLaps;
    public Text listOfRacingCars;
    private CarHandler userCar;
    private RoadPositionSystem pSystem;

    void Start() {
        userCar = GameObject.FindGameObjectWithTag("Player").GetComponent<CarHandler>();
        pSystem = FindObjectOfType<RoadPositionSystem>();

        // Timer.updateTimer adds frame time only after TurnOn, so without this call every shown
        // time would stay at zero.
        userCar.Timer.TurnOn();
    }


    void Update () {

        currentTime.text = "Current time: " + Utils.formatTime(userCar.Timer.getCurretLapTime());
        bestTime.text = "Best time: " + Utils.formatTime(userCar.Timer.getBestTime());
        totalTime.text = "Total time: " + Utils.formatTime(userCar.Timer.getTotalTime());

        if (pSystem.isLap)
        {
            // In lap mode this shows completed laps over total laps, e.g. "Lap: 1/3". Otherwise
            // the line is blanked.
            numberOfCompletedLaps.text = "Lap: " + userCar.Timer.getCompletedLaps() + "/" + pSystem.numbersOfLaps;
        }
        else {
            numberOfCompletedLaps.text = string.Empty;
        }

        // Rebuilt every frame from the current ranking; the leading car is listed as 1.
        listOfRacingCars.text = string.Empty;
        string[] positions = pSystem.GetPositionsList();
        for (int i = 0; i < positions.Length; i++) {
            listOfRacingCars.text += (i + 1) + " " + positions[i] + "\n";
        }
    }
}
