/*
 * Click handler that loads the scene after the current one by build index.
 */
using UnityEngine;

public class NextLevelBtn : MonoBehaviour {

	public void OnClick()
	{
		Application.LoadLevel(Application.loadedLevel + 1);
	}

}
