// Stand-in for the car-physics package's types that the game calls. Cars do not drive
// themselves here: the host moves them. Only the flags and values the scripts read are kept.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public float maxspeed;
    public float engineTorque;
    public bool canControl = true;
    internal bool engineRunning;
    public RCC_WheelCollider FrontLeftWheelCollider;
    public RCC_WheelCollider FrontRightWheelCollider;
    public RCC_WheelCollider RearLeftWheelCollider;
    public RCC_WheelCollider RearRightWheelCollider;

    public void StartEngine() { engineRunning = true; }
    public void KillEngine() { engineRunning = false; }
    public void SetCanControl(bool state) { canControl = state; }
}

/// <summary>A wheel; only whether it touches the ground is kept.</summary>
public class RCC_WheelCollider : MonoBehaviour
{
    public bool isGrounded = true;
}

public class RCC_Camera : MonoBehaviour
{
    public RCC_CarControllerV3 playerCar;
}

public class RCC_CameraCarSelection : MonoBehaviour { }

public class RCC_AICarController : MonoBehaviour { }

public class RCC_AIWaypointsContainer : MonoBehaviour
{
    public System.Collections.Generic.List<Transform> waypoints = new System.Collections.Generic.List<Transform>();
}

public static class RCC
{
    /// <summary>Instantiates the car and sets its control and engine flags.</summary>
    public static RCC_CarControllerV3 SpawnRCC(RCC_CarControllerV3 vehiclePrefab, Vector3 position, Quaternion rotation, bool registerAsPlayerVehicle, bool isControllable, bool isEngineRunning)
    {
        var car = Object.Instantiate(vehiclePrefab, position, rotation);
        car.SetCanControl(isControllable);
        if (isEngineRunning) car.StartEngine();
        else car.KillEngine();
        if (registerAsPlayerVehicle) RegisterPlayerVehicle(car);
        return car;
    }

    public static RCC_CarControllerV3 PlayerVehicle { get; private set; }

    /// <summary>Keeps the player car and points the scene's RCC camera at it.</summary>
    public static void RegisterPlayerVehicle(RCC_CarControllerV3 vehicle)
    {
        PlayerVehicle = vehicle;
        var camera = Object.FindObjectOfType<RCC_Camera>();
        if (camera) camera.playerCar = vehicle;
    }

    public static void DeRegisterPlayerVehicle()
    {
        PlayerVehicle = null;
        var camera = Object.FindObjectOfType<RCC_Camera>();
        if (camera) camera.playerCar = null;
    }
}
