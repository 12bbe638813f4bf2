/*
 * Logs each supported resolution, then goes fullscreen at the first listed.
 */
using UnityEngine;

public class qua : MonoBehaviour
{

	void Start()
	{
		Resolution[] res = Screen.resolutions;
		foreach (Resolution r in res)
			print (r.width + "x" + r.height);
	    
		Screen.SetResolution(res[0].width,res[0].height,true);
	}

}
