using UnityEngine;

public class RotateLoadingWheel : MonoBehaviour {
	public float speed = 3;
	// Update is called once per frame
	void Update () {
		// Negative forward turns the wheel clockwise at speed degrees per second, independent of
		// frame rate.
		transform.Rotate(-Vector3.forward * Time.deltaTime * speed);
	}
}
