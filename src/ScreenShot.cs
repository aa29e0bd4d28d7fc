using UnityEngine;
using System.Collections;
using System.IO;

public class ScreenShot : MonoBehaviour {
    /// <summary>
    /// count keeps file names apart within one session. It restarts at zero, so a later session
    /// writes the same names again.
    /// </summary>
    int count;

    void Update()
    {

        // Each press of K starts its own capture coroutine.
        if (Input.GetKeyDown("k"))
        {
            StartCoroutine(ScreenshotEncode());
        }

    }

    IEnumerator ScreenshotEncode()
    {
        // wait for graphics to render  
        yield return new WaitForEndOfFrame();

        // create a texture to pass to encoding  
        Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);

        // put buffer into texture  
        texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        texture.Apply();

        // split the process up--ReadPixels() and the GetPixels() call inside of the encoder are both pretty heavy
        yield return 0;

        byte[] bytes = texture.EncodeToPNG();
        // save our test image (could also upload to WWW)  
        Directory.CreateDirectory(Application.dataPath + "/Desktop");
        File.WriteAllBytes(Application.dataPath + "/Desktop/testscreen-" + count + ".png", bytes);

        //create new file with different name  
        count++;

        // Tell unity to delete the texture, by default it seems to keep hold of it and memory crashes will occur after too many screenshots.  
        DestroyObject(texture);
    }

}
