/*
 * Loads levelnextload3 when an object named cycle1 enters this trigger collider.
 */
using System;
using UnityEngine;

[Serializable]
public class next3 : MonoBehaviour
{
	public void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.name == "cycle1")
		{
			Application.LoadLevel("levelnextload3");
		}
	}
}
