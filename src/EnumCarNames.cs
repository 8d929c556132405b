/// <summary>
/// The garage's cars; the text of each value builds the car's PlayerPrefs keys.
/// </summary>
public enum EnumCarNames { Derby, Muscle, MuscleSports, Ralley, Stock, Street, SuperSports }
