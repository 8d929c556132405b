/*
 * Spins its object around Y by Speed degrees every frame.
 */
using UnityEngine;

public class HeliRotate : MonoBehaviour
{
    public float Speed;
    void Update()
    {
        transform.Rotate(0, Speed, 0);
    }
}
