/*
 * In a web player build, loads the Splash level when the page URL begins with one of the listed
 * prefixes; other builds and URLs are left alone.
 */
using UnityEngine;

public class PiracyCheck : MonoBehaviour {

	// Use this for initialization
	void Start () {

		bool isOk = true; 

		if(Application.isWebPlayer)
		{
			if(Application.absoluteURL.IndexOf("https://studio.example/") == 0 ||
			   Application.absoluteURL.IndexOf("http://studio.example/") == 0 ||
			   Application.absoluteURL.IndexOf("http://web.school.example/") == 0 ||
			   Application.absoluteURL.IndexOf("file:///") == 0)
			{
				isOk = false;
			}
		}

		if(!isOk)
		{
			Application.LoadLevel("Splash");
		}
	}
}
