/*
 * Marks a training sample for the scene's Classifier: its x/y position is the input, and the
 * direction its forward vector points is the label. Moving or rotating it tells the Classifier to
 * rebuild. getDesiredDirection runs the reverse path, turning a classified avatar position back
 * into a unit step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DataPoint : MonoBehaviour
{
    public const int UP = 0;
    public const int DOWN = 1;
    public const int LEFT = 2;
    public const int RIGHT= 3;
        
    Vector3 lastPosition;
    Quaternion lastRotation;
    
	void Start ()
    {
        recordLastTransform();
	}
	
	void Update ()
    {
        // Any change in position or rotation counts, since both the input and the label depend on
        // the transform.
        if(lastPosition != transform.position || lastRotation != transform.rotation)
        {
            Classifier.OnDataChanged();
            recordLastTransform();
        }
		
        
	}
    
    void recordLastTransform()
    {
        lastPosition = transform.position;
        lastRotation = transform.rotation;
    }
    
    public IEnumerable<float> gameState
    {
        get
        {
            yield return transform.position.x;
            yield return transform.position.y;
        }
    }
    
    public int action
    {
        get
        { 
            Vector3 forwards = transform.forward;
            const float kDotProductTolerance = 0.1f;
            
            // For unit vectors the squared difference is 2 - 2cos(angle), so staying below 0.1
            // means cos above 0.95: forward must be within about 18 degrees of the axis.
            if( (Vector3.up - forwards).sqrMagnitude < kDotProductTolerance)
            {
                return UP;
            }
            if( (Vector3.down - forwards).sqrMagnitude < kDotProductTolerance)
            {
                return DOWN;
            }
            if( (Vector3.left - forwards).sqrMagnitude < kDotProductTolerance)
            {
                return LEFT;
            }
            if( (Vector3.right - forwards).sqrMagnitude < kDotProductTolerance)
            {
                return RIGHT;
            }
            
            Debug.Log("Unknown action in DataPoint.action based on forward vector "+forwards);
            return -1;
        } 
    }
    
    public static Vector3 getDesiredDirection( Vector3 avatar_position )
    {
        Classifier classifier = (Classifier) Object.FindObjectOfType(typeof(Classifier));
        
        if(null == classifier)
        {
            return Vector3.zero;
        }

        // A result of -1 (no classification yet) falls to default and yields zero, which the
        // avatar treats as no movement.
        int action = classifier.approximateClass(new float[]{avatar_position.x, avatar_position.y});
        
        switch(action)
        { 
            case UP:
                return Vector3.up;
            case DOWN:
                return Vector3.down;
            case LEFT:
                return Vector3.left;
            case RIGHT:
                return Vector3.right;
            default:
                return Vector3.zero;
        }

    }
}
