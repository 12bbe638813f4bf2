/*
 * Waits 13 seconds after this component starts, then loads the menuscene1 scene.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class mainlenc1 : MonoBehaviour
{
	public IEnumerator Start()
	{
		yield return new WaitForSeconds(13f);
		Application.LoadLevel("menuscene1");
	}
	
	public void Update()
	{
	}
}
