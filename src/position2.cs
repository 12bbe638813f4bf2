using UnityEngine;

public class position2 : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// Same reset as position: Player exiting the trigger moves this object to a fixed point.
	/// </summary>
	void OnTriggerExit(Collider other)
	{
		if(other.tag == "Player")
		{
			transform.position = new Vector3 (-22870.7f, -171.0211f, -38759.34f);
			Debug.Log ("true");
		}
		
	}
}
