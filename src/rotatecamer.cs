using UnityEngine;

public class rotatecamer : MonoBehaviour 
{
	public Transform target;

	// Update is called once per frame
	void Update () {
		transform.LookAt (target);
		// Looking at the target then strafing right makes the camera circle it.
		transform.Translate (Vector3.right * 30 * Time.deltaTime);
	}
}
