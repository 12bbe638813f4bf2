/*
 * Hides three texts, then shows enjoy after one second, tough three seconds later and next three
 * seconds after that, only one visible at a time.
 */
using UnityEngine;
using System.Collections;

public class talk : MonoBehaviour
{
	public GUIText enjoy, tough, next;
	IEnumerator Start ()
	{
		enjoy.enabled = false;
		tough.enabled = false;
		next.enabled = false;

		yield return new WaitForSeconds(1);
		enjoy.enabled = true;
		tough.enabled = false;
		next.enabled = false;

		yield return new WaitForSeconds(3);
		enjoy.enabled = false;
		tough.enabled = true;
		next.enabled = false;


		yield return new WaitForSeconds(3);
		enjoy.enabled = false;
		tough.enabled = false;
		next.enabled = true;
	}
}
