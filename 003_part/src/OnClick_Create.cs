/*
 * Clicking this object's collider spawns a copy of cloneMe at its position and rotation and, when
 * enabled, moves the copy to the DragDrop layer and starts dragging it at once.
 */
using UnityEngine;

public class OnClick_Create : MonoBehaviour
{
    public Transform cloneMe;
    public bool putCloneInDragDropLayer = true;
    
    void OnMouseDown()
    {
        if(null == cloneMe)
            return;
        
        Transform new_thing = (Transform)Instantiate(cloneMe);
        
        new_thing.transform.position = transform.position;
        new_thing.transform.rotation = transform.rotation;
        
        if(putCloneInDragDropLayer)
        {
            new_thing.gameObject.layer = LayerMask.NameToLayer("DragDrop");
            DragDropController.startDrag(new_thing);
        }
    }
}
