using UnityEngine;

public class Rotate : MonoBehaviour {
	public bool isCarPosRotate = false;
	public bool isUiCarMove = false;

	public float CarPosRotateSpeed;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// Both flags may be set at once; then the object turns on Z and Y by the same speed every
		// frame.
		if (isCarPosRotate)
		{
			// Speed is applied per frame, not scaled by deltaTime, so the turn rate follows the
			// frame rate.
			transform.Rotate(0f, 0f, CarPosRotateSpeed);
		}

		if (isUiCarMove)
		{
			transform.Rotate(0f,CarPosRotateSpeed,0f);
		}
		
	}
}
