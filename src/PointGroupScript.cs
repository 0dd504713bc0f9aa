using UnityEngine;

public class PointGroupScript : MonoBehaviour
{
    public Transform point;
    // Start is called before the first frame update
    void Start()
    {
        // Every group is moved to the world origin, whatever spawn position it was given.
        transform.position = new Vector3(0, 0, 0);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Removes the whole group object from the scene.
    /// </summary>
    public void GetRidOfMe()
    {
        Destroy(gameObject);
    }
}
