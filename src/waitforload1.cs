/*
 * Runs a start countdown: it deactivates the player and five other objects, shows start3, start2
 * and start1 for two seconds each, then shows startgo while reactivating them all and hides it
 * half a second later.
 */
using UnityEngine;
using System.Collections;

public class waitforload1 : MonoBehaviour 
{
	public GameObject camera1, player, e1, e2, e3, e4, e5;
	public GUITexture start1;
	public GUITexture start2;
	public GUITexture start3;
	public GUITexture startgo;
	IEnumerator Start ()
	{
		player.SetActive (false);
		e1.SetActive (false);
		e2.SetActive (false);
		e3.SetActive (false);
		e4.SetActive (false);
		e5.SetActive (false);
		start3.enabled = true;
		start2.enabled = false;
		start1.enabled = false;
		startgo.enabled = false;
		yield return new WaitForSeconds(2);
		start3.enabled = false;
		start2.enabled = true;
		start1.enabled = false;
		startgo.enabled = false;		
		yield return new WaitForSeconds(2);
		start3.enabled = false;
		start2.enabled = false;
		start1.enabled = true;
		startgo.enabled = false;
		yield return new WaitForSeconds(2);
		start3.enabled = false;
		start2.enabled = false;
		start1.enabled = false;
		startgo.enabled = true;
		// The player and e1 to e5 return in the same frame startgo appears, so play begins with
		// the go signal.
		player.SetActive (true);
		e1.SetActive (true);
		e2.SetActive (true);
		e3.SetActive (true);
		e4.SetActive (true);
		e5.SetActive (true);
		yield return new WaitForSeconds(0.5f);
		startgo.enabled = false;
	}
}
