using UnityEngine;

public class ColumnScript : MonoBehaviour
{    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    // Colliders switch off while the player rises, so a jump passes up through a column and lands
    // on top.
    if (PlayerScript.Up == true)
        {
        GetComponent<BoxCollider>().enabled = false;
        }
    else
        {
        GetComponent<BoxCollider>().enabled = true;
        }
    }
}
