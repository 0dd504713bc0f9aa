/*
 * Sets up the shared game state at start: screen bounds from the orthographic main camera, the
 * score, and the game-over and win flags. It then places a fixed layout of background pieces. Each
 * frame it writes the score to the UI text. PlayerScript's Start reads top, which is only set
 * here.
 */
using UnityEngine;
using UnityEngine.UI;

public class GeneralScript : MonoBehaviour
{
    public static float bottom;
    public static float top;
    public static float left;
    public static float right;
    public static float ground;

    public Transform paleBlue;
    public Transform midBlue;
    public Transform darkBlue;
    
    public int score;
    public Text scoreText;

    public static bool GameOver;
    public static bool Win;
    

    // Start is called before the first frame update
    void Start()
    {
        score = 0;
        GameOver = false;
        Win = false;
        // orthographicSize is half the view height in world units. With size 5 and aspect 16/9,
        // top is 5, bottom -5, right about 8.89 and left about -8.89.
        top = Camera.main.orthographicSize;
        bottom = -top; 
        right = top* Camera.main.aspect;
        left = -right;
        ground = -5.612436f;

        Instantiate(paleBlue, new Vector3(0.5f, -2.0f, 0.0f), transform.rotation);
        Instantiate(midBlue, new Vector3(-3, -4.5f, -0.001f), transform.rotation);
        Instantiate(midBlue, new Vector3(3, -7.0f, -0.001f), transform.rotation);
        Instantiate(paleBlue, new Vector3(-11.5f, -11.5f, -0.002f), transform.rotation);
        Instantiate(paleBlue, new Vector3(11.5f, -11.5f, -0.002f), transform.rotation);
        Instantiate(paleBlue, new Vector3(-6f, -7.5f, -0.002f), transform.rotation);
        Instantiate(paleBlue, new Vector3(6f, -11.0f, -0.002f), transform.rotation);
        Instantiate(darkBlue, new Vector3(0f, -9.5f , -0.002f), transform.rotation);
    }

    // Update is called once per frame
    void Update()
    {
         // PlayerScript raises score on point pickup, so the text is rebuilt every frame.
         scoreText.text = "Score = " + score;
    }
}
