/*
 * Click handler that shows or hides the referenced menu, ignoring an unassigned reference.
 */
using UnityEngine;

public class MenuBtn : MonoBehaviour {
	
	public Transform menuInterfaceReference;
	
	public void OnClick()
	{
		if(menuInterfaceReference)
		{
			menuInterfaceReference.gameObject.SetActiveRecursively(!menuInterfaceReference.gameObject.active);
		}
	}
}
