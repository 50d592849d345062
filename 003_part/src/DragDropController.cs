/*
 * Lets the player drag objects with the mouse. A click raycasts against the DragDrop layer to pick
 * an object, or startDrag hands one over from other code. While the button stays down, the object
 * follows the cursor at its own z depth, and releasing the button drops it.
 */
using UnityEngine;

public class DragDropController : MonoBehaviour
{
    public string clickInputAxis = "Fire1";
    
    private Transform draggingObject;

    // Update is called once per frame
    void Update()
    {
        if (null == draggingObject)
        {
            maybeStartDrag();
        }
        else
        {
            updateDragging();
        }
    }
    
    Ray createRayThroughMouseCursor()
    {
        return Camera.main.ScreenPointToRay(Input.mousePosition);
    }

    void maybeStartDrag()
    {
        if (Input.GetButtonDown(clickInputAxis))
        {
            Ray ray = createRayThroughMouseCursor();
            
            // NameToLayer gives the layer index; shifting 1 by it builds the single-bit mask
            // Raycast expects, limiting picks to that layer within 10000 units.
            int drag_mask = 1 << LayerMask.NameToLayer("DragDrop");
            
            RaycastHit hit;
            if(Physics.Raycast(ray, out hit, 10000f, drag_mask))
            {
                draggingObject = hit.transform;
                Debug.Log("Start dragging "+draggingObject.name);
            }
            else
            {
                Debug.Log("Failed to find object to drag");
            }
        }
    }
    
    public static bool startDrag( Transform drag_me )
    {
        // Static so other scripts can start a drag on the scene's controller; it returns false
        // when no controller exists.
        DragDropController controller = (DragDropController) Object.FindObjectOfType(typeof(DragDropController));
                
        if(null == controller)
            return false;

        controller.draggingObject = drag_me;
        return true;
    }

    void updateDragging()
    {
        if (!Input.GetButton(clickInputAxis))
        {
            draggingObject = null;
            return;
        }

        Ray ray = createRayThroughMouseCursor();

        if (ray.direction.z == 0)
        {
            Debug.Log("Cannot raycast for DragDrop- camera is pointing in a bad direction");
            return;
        }

        float delta_z = draggingObject.position.z - ray.origin.z;
        // Ray-plane intersection at the object's z: origin z -10, object z 0 and direction z 0.5
        // give t = 20, so the object's depth never changes.
        float t = delta_z / ray.direction.z;

        Vector3 new_position = ray.origin + ray.direction * t;

        draggingObject.position = new_position;
        
    }
}
