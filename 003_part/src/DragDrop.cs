/*
 * Moves a held transform with the mouse: while the button stays down, the object is placed where
 * the ray under the cursor meets the horizontal plane at the object's current y. Releasing the
 * button drops it.
 */
using UnityEngine;

public class DragDrop : MonoBehaviour
{
    public string clickInputAxis = "Fire1";
    
    private Transform draggingObject;
    
	// Update is called once per frame
	void Update ()
    {
        if(null == draggingObject)
        {
            maybeStartDrag();
        }
        else
        {
            updateDragging();
        }
	}
    
    void maybeStartDrag()
    {
        if(Input.GetButtonDown( clickInputAxis ))
        {
        }
    }
    
    void updateDragging()
    {
        if(!Input.GetButton(clickInputAxis))
        {
            draggingObject = null;
            return;
        }
        
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        
        if(ray.direction.y == 0)
        {
           Debug.Log("Cannot raycast for DragDrop- camera is pointing in a bad direction");
            return;
        }
        
        float delta_y = draggingObject.position.y - ray.origin.y;
        // t is how far along the ray that plane lies; a ray with no y component never meets it,
        // hence the check above.
        float t = delta_y / ray.direction.y;
        
        Vector3 new_position = ray.origin + ray.direction * t;
        
        draggingObject.position = new_position;
        
    }
}
