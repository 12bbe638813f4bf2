using UnityEngine;

public class position : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// Leaving this trigger as the Player snaps this object back to a fixed world position.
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
