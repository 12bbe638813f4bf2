using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class nexcodmenud : MonoBehaviour
{
	public GameObject loading;
	public GameObject cybevik;
	public IEnumerator Start()
	{
		// Shows cybevik for 3 seconds, then loading for 10, so the main menu opens 13 seconds
		// after start.
		loading.SetActive(false);
		cybevik.SetActive(true);
		yield return new WaitForSeconds(3f);
		loading.SetActive(true);
		cybevik.SetActive(false);
		yield return new WaitForSeconds(10f);
		Application.LoadLevel("menuscene1");
	}
	
}
