/*
 * Holds a track environment's start points, lap count, camera and enum name.
 */
using UnityEngine;

public class EnviromentHandler : MonoBehaviour
{
    public Transform[] StartPoints;
    public int EnvLapsAmount;
    public Camera AnimatedCamera;
 
    public EnumEnviromentName _enumEnviromentName;
}
