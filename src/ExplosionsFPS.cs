/*
 * Counts frames and, each time about a second of frame time has passed, shows that count as the
 * FPS label in the top-left corner.
 */
using UnityEngine;

public class ExplosionsFPS : MonoBehaviour
{
    private float timeleft;
    private float fps;
    private int frames;
    private readonly GUIStyle guiStyleHeader = new GUIStyle();

    void Awake()
    {
        guiStyleHeader.fontSize = 14;
        guiStyleHeader.normal.textColor = new Color( 1, 1, 1 );
    }

    void OnGUI()
    {
        GUI.Label( new Rect( 0, 0, 30, 30 ), "FPS: " + ( int )fps, guiStyleHeader );
    }

    void Update()
    {
        timeleft -= Time.deltaTime;
        frames++;
        // timeleft starts at 0, so the very first frame sets the display to 1.
        if( timeleft <= 0.0 )
        {
            fps = frames;
            timeleft = 1;
            frames = 0;
        }
    }
}
