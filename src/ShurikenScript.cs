using UnityEngine;

public class ShurikenScript : MonoBehaviour
{
    public float turnSpeed = 20.0f;
    public float speed = 0.2f;
    static bool fromLeft;
    
    // Start is called before the first frame update
    void Start()
    {  
        // Always enters from the left edge at height zero.
        transform.position = new Vector3(GeneralScript.left, 0, -0.004f); 
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(0, 0, turnSpeed * Time.deltaTime);
        // World space keeps travel horizontal while the sprite spins.
        transform.Translate(speed, 0f, 0f, Space.World);
        
    }
}
