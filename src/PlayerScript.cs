/*
 * Handles player input: horizontal movement clamped to the screen bounds, jumping by an impulse,
 * and ducking by halving the height scale. Grounded state comes from trigger contacts with objects
 * tagged Platform, and the first landing also sets gameStart, which lets EventScript begin
 * spawning. Danger contacts set the game-over flag, and Point contacts add to the main camera's
 * score and destroy the point group. The static Up flag, updated while airborne, is read by
 * ColumnScript to switch column colliders off while rising.
 */
using UnityEngine;
public class PlayerScript : MonoBehaviour
{
    Vector3 duck = new Vector3(1.8f, 0.9f, 1);
    Vector3 normal = new Vector3(1.8f, 1.8f, 1);
    public float speed = 1.0f;
    public float jumpStrength = 5.0f;
    public bool isGrounded;
    public bool ducking;

    public static bool Up;
    public static bool gameStart;
    
    // Start is called before the first frame update
    void Start()
    {
        isGrounded = false; 
        Up = false;
        ducking = false;
        gameStart = false;
        // Starts 3 units above the top edge so the player falls into view; with top 5 the start y
        // is 8.
        transform.position = new Vector3(0, (GeneralScript.top + 3), -0.003f);
    }

    // Update is called once per frame
    void Update()
    {
        CheckUp();
        // Stops the release branch from undoing a duck started this same frame, as when one duck
        // key is held while the other is released.
        bool duckedNow = false;
        if (Input.GetKey("down") || Input.GetKey("s"))
        {
            if((isGrounded == true)&&(ducking == false))
            {
                Duck();
                duckedNow = true;
            }
            
        }
        if (!duckedNow && (Input.GetKeyUp("down") || Input.GetKeyUp("s")))
        {
            if (ducking == true)
            {
                ducking = false;
                transform.localScale = normal;
                // For a unit-height mesh, the height drops from 1.8 to 0.9. Moving the centre by
                // half the difference, 0.45, keeps the bottom edge in place.
                transform.position = new Vector3(transform.position.x, transform.position.y + 0.45f, transform.position.z);
            }
        }
        

        Jump();
        // GetAxis gives -1 to 1, and multiplying by frame time makes speed a per-second rate.
        float horizInput = Input.GetAxis("Horizontal")* Time.deltaTime* speed;
        transform.Translate(horizInput, 0f, 0f);      
        if(transform.position.x > GeneralScript.right)
        {
            transform.position = new Vector3(GeneralScript.right, transform.position.y, transform.position.z);
        }
        else if(transform.position.x < GeneralScript.left)
        {
            transform.position = new Vector3(GeneralScript.left, transform.position.y, transform.position.z);
        }
    }

    void Jump()
    {
        if (Input.GetButtonDown("Jump") && isGrounded == true && ducking == false)
        {
            // Fires only on the press frame, while grounded and not ducking. The Vector2 becomes a
            // Vector3 with z 0.
            GetComponent<Rigidbody>().AddForce(new Vector2(0, jumpStrength), ForceMode.Impulse);
        }
    }

    void Duck()
    {
            transform.localScale = duck;
            transform.position = new Vector3(transform.position.x, transform.position.y - 0.45f, transform.position.z);
            ducking = true;
    }

    
    void CheckUp()
    {
        // Up is only updated while airborne, so it keeps its last value while on a platform.
        if (isGrounded == false)
        {
            if (GetComponent<Rigidbody>().velocity.y > 0)
            {
                Up = true;
            }
            else
            {
                Up = false;
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        string tag = other.tag;

        if (tag.Equals("Platform"))
        {
            isGrounded = true;
            gameStart = true;
        }
        if(tag.Equals("Danger"))
        {
            GeneralScript.GameOver = true;
        }
        if (tag.Equals("Point"))
        {
            GameObject.Find("Main Camera").GetComponent<GeneralScript>().score += 1;
            // The collider must carry PointGroupScript; otherwise GetComponent returns null and
            // this call throws.
            other.GetComponent<PointGroupScript>().GetRidOfMe();
        }
         
    }

    void OnTriggerExit(Collider other)
    {
        string tag = other.tag;

        if (tag.Equals("Platform"))
        {
            isGrounded = false;
        }
        
    }
}
