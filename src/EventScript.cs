/*
 * Builds a list of numEvents prefabs at start and, once the player has first landed on a platform,
 * spawns them one at a time at this object's position. Two static counters pace the spawning:
 * nextIndex rises when an event is spawned, and currIndex rises when that event ends
 * (ScaleWallScript increments it), so each event waits for the previous one. When currIndex
 * reaches numEvents, the win flag is set.
 */
using UnityEngine;

public class EventScript : MonoBehaviour
{    
    public GameObject Enemy1;
    public int numEvents = 3;
    GameObject[] Events;
    public static int currIndex;
    static int nextIndex;
    public GameObject PointGroup;
    

    // Start is called before the first frame update
    void Start()
    {
        currIndex = 0;
        nextIndex = 0;
        Events = new GameObject[numEvents];
        for(int i = 0; i < Events.Length; i++)
        {
            int rand = Random.Range(0, 3);
            if (rand == 0)
            {
                Events[i] = Enemy1;    
            }
            else if(rand == 1)
            {
                Events[i] = Enemy1;
            }
            else
            {
                Events[i] = Enemy1;
                print("Create Enemy 3");
            }
               
        }
    }
    // Update is called once per frame
    void Update()
    {
        
        if (PlayerScript.gameStart == true)
        {
            // With numEvents 3, after the first spawn nextIndex is 1 and currIndex 0, so nothing
            // spawns until currIndex becomes 1.
            if((currIndex == nextIndex) &&(nextIndex < numEvents) && (GeneralScript.Win == false) && (GeneralScript.GameOver == false))
            {
                Instantiate(Events[currIndex], transform.position, transform.rotation);
                nextIndex++;
                print(Events[currIndex]);
            }
            if(currIndex == numEvents)
            {
                GeneralScript.Win = true;
            }
        }
        
    }

    /// <summary>
    /// Spawns a PointGroup prefab at this object's position and rotation.
    /// </summary>
    public void CreatePoints()
    {
        Instantiate(PointGroup, transform.position, transform.rotation);
    }


}
