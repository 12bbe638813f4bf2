/*
 * Waits fourteen seconds, then draws one of six levels at random and loads it.
 */
using UnityEngine;
using System.Collections;

public class winnerchange : MonoBehaviour
{
	public bool fast;
	public int bol;
	
	IEnumerator Start ()
	{
		yield return new WaitForSeconds(14);
		fast = true;
	}
	
	void Update () 
	{
		if (fast == true)
		{
			// Integer Random.Range excludes 7, so bol is 1 to 6; before this bol is 0 and nothing
			// loads.
			bol = Random.Range (1,7);
			fast = false;
		}
		if (bol == 1)
			Application.LoadLevel ("level 1");
		if (bol == 2)
			Application.LoadLevel ("level 2");
		if (bol == 3)
			Application.LoadLevel ("level 3");
		if (bol == 4)
			Application.LoadLevel ("level 4");
		if (bol == 5)
			Application.LoadLevel ("level 5");
		if (bol == 6)
			Application.LoadLevel ("level 6");
	}
}
