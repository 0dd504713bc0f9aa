/*
 * Moves a wall along the bottom edge from a randomly chosen side to the other. Its height scale
 * grows while it approaches x = 0 and shrinks after it passes. Once it leaves the far screen edge,
 * it increments EventScript.currIndex, which lets EventScript spawn the next event, and then
 * destroys itself.
 */
using UnityEngine;

public class ScaleWallScript : MonoBehaviour
{
    public float yScale = 0.5f;
    public float speed = 2.5f;
    float speedDir;
    bool fromLeft; //left to right = true
    
    
    // Start is called before the first frame update
    void Start()
    {
        // The integer Random.Range excludes its maximum, so rand is 0 or 1 and one of the branches
        // always runs.
        int rand = Random.Range(0, 2);
        if(rand == 1)
        {
            fromLeft = true;
            speedDir = speed;
            // Starts 10 units outside the edge, so the wall enters from off screen.
            transform.position = new Vector3((GeneralScript.left-10), GeneralScript.bottom, -0.004f);
        }
        else if(rand == 0)
        {
            fromLeft = false;
            speedDir = -speed;
            transform.position = new Vector3((GeneralScript.right+10), GeneralScript.bottom, -0.004f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Moves speedDir units each frame, not scaled by frame time; with speed 2.5 that is 2.5
        // units per frame.
        transform.Translate(speedDir, 0f, 0f);
        if(fromLeft == true)
        {
            if (transform.position.x < 0)
            {
                // Adds yScale to the height each frame before the centre, and subtracts it each
                // frame after.
                transform.localScale += new Vector3(0, yScale, 0);
            }
            else
            {
                transform.localScale -= new Vector3(0, yScale, 0);
            }
            if (transform.position.x > GeneralScript.right)
            {
                // Advancing the shared counter is what lets EventScript spawn the next event.
                EventScript.currIndex++;
                Destroy(gameObject);
            }
        }
        else
        {
            if (transform.position.x > 0)
            {
                transform.localScale += new Vector3(0, yScale, 0);
            }
            else
            {
                transform.localScale -= new Vector3(0, yScale, 0);
            }
            if (transform.position.x < GeneralScript.left)
            {
                EventScript.currIndex++;
                Destroy(gameObject);
            }
        }
       

    }
}
