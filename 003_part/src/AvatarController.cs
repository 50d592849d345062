/*
 * Moves a rigidbody avatar on the x/y plane each frame. It is steered by the keyboard axes or,
 * while the RunAIAxis button is held, by the direction the scene's classifier predicts for the
 * avatar's position. Escape puts it back where it started.
 */
using UnityEngine;

public class AvatarController : MonoBehaviour
{
    public bool allowDiagonalMovement = false;

	Vector3 startingPosition;
	
    public float speed = 1f;
    
    public string RunAIAxis = "Jump";

	// Use this for initialization
	void Start ()
    {
		startingPosition = transform.position;
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        //Cancel out velocity (on z)
        Vector3 velocity = this.rigidbody.velocity;
        // Zeroing z in this copy means the change below cancels only x and y velocity, removing
        // earlier planar motion while z is kept.
        velocity.z = 0;
        this.rigidbody.AddForce(-velocity, ForceMode.VelocityChange);

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			transform.position = startingPosition;
			return;
		}
        if(Input.GetButton(RunAIAxis))
        {
            updateAI();
		}
        else
        {
            updateHuman();
        }
    }
    
    void updateHuman()
    {
        Vector3 direction = Vector3.zero;
        direction += Vector3.right * Input.GetAxisRaw("Horizontal");
		// Horizontal wins unless diagonals are allowed: input (1,1) stays (1,0), or with diagonals
		// becomes (1,1), normalised to about (0.71,0.71) times speed.
		if(allowDiagonalMovement || direction == Vector3.zero)
		{
        	direction += Vector3.up * Input.GetAxisRaw("Vertical");
		}
        updateMovement(direction);
    }
    
    void updateAI()
    {
        Vector3 direction = DataPoint.getDesiredDirection(this.transform.position);
        updateMovement( direction );
    }

    void updateMovement( Vector3 input_direction )
    {
        if (input_direction == Vector3.zero)
        {
						
            return;
        }
        Vector3 output_direction = input_direction.normalized * speed;
        this.rigidbody.AddForce(output_direction, ForceMode.VelocityChange);
    }
}
