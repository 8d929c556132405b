/*
 * Tags a car model with its enum name and tuning data, and spins it in place when the active scene
 * is the car selection scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CarName : MonoBehaviour
{
    public EnumCarNames ECarNames;
    [Space]
    public CarInfo clsCarInfo;

    bool isRotate;

    /// <summary>
    /// The scene is checked only on enable, so isRotate keeps that result for as long as the object
    /// stays enabled.
    /// </summary>
    private void OnEnable()
    {
        if (SceneManager.GetActiveScene().name == "CarSelection")
        {
            isRotate = true;
        }
        else
        {
            isRotate = false;
        }
    }

    void Update()
    {
        if (isRotate)
        {
            // Rotation is a fixed number of degrees per frame and is not scaled by Time.deltaTime,
            // so the spin speed follows the frame rate.
            transform.Rotate(0, clsCarInfo.CarRotationSpeed, 0);
        }
    }
}

[System.Serializable]
public class CarInfo
{
    public float LowSpeed;
    public float MedSpeed;
    public float HighSpeed;
    public float MaxSpeed;
    [Space]
    public float LowAcceleration;
    public float MedAcceleration;
    public float HighAcceleration;
    public float MaxAcceleration;
    [Space]
    public int CarBuyAmount;
    public float CarRotationSpeed;
}
