/*
 * Orbits this object around Target every frame. While the touchpad's horizontal axis moves, it
 * spins the object faster and zooms the main camera in toward a field of view of 40, then eases
 * back to 60 once the axis is still.
 */
using UnityEngine;

public class MouseInput : MonoBehaviour {

	public Transform Target;
	public float speed = 3f;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		transform.RotateAround(Target.position,Vector3.down, Time.deltaTime *5f);

		if(TouchControlsKit.InputManager.GetAxis ("Touchpad", "Mouse X") > 0 || TouchControlsKit.InputManager.GetAxis ("Touchpad", "Mouse X") < 0)
		{
			Camera.main.fieldOfView = Mathf.Clamp(Camera.main.fieldOfView,40,60);
			// Lerp by deltaTime closes only part of the gap each frame. For example, at 60 fps a
			// field of view of 60 moves to about 59.67.
			Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 40, Time.deltaTime);

			gameObject.transform.RotateAround (Target.position, Vector3.down, Time.deltaTime *3f);

			// This turn is not scaled by deltaTime, so an axis of 2 with speed 3 turns 6 degrees
			// in that frame.
			gameObject.transform.RotateAround (Target.position, Vector3.down, TouchControlsKit.InputManager.GetAxis ("Touchpad", "Mouse X") * speed);
		}
		else{
			Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 60, Time.deltaTime);

		}
	}
}
