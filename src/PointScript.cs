using UnityEngine;

/// <summary>
/// Carries no behaviour; point pickups are handled through the Point tag.
/// </summary>
public class PointScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
