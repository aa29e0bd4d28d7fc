using UnityEngine;
using UnityEngine.UI;
public class tempScript : MonoBehaviour {
    public Texture2D img1;
    public Texture2D img2;
    public Texture2D img3;
    public Texture2D img4;
	// Use this for initialization
	void Start () {
	    // Which texture and crop are used depends only on this object's name; objects with other
	    // names keep their current sprite.
	    if(gameObject.name.Equals("img1"))
        {
            Image image = gameObject.GetComponent<Image>();
            // The 250 by 200 rect must fit inside img1, or Sprite.Create rejects it.
            var desiredSprite = Sprite.Create(img1, new Rect(0, 0, 250, 200), new Vector2(0.5f, 0.5f));
            image.sprite = desiredSprite;
        }
        else if (gameObject.name.Equals("img4"))
        {
            Image image = gameObject.GetComponent<Image>();
            var desiredSprite = Sprite.Create(img4, new Rect(0, 0, img4.width, img4.height), new Vector2(0.5f, 0.5f));
            image.sprite = desiredSprite;
        }
        else if (gameObject.name.Equals("img2"))
        {
            Image image = gameObject.GetComponent<Image>();
            // Resize changes img2's dimensions to match the current sprite's texture, and Apply
            // uploads the change; the sprite itself is still built from img1 using img2's new
            // size, cut to img1's own size where img2 is larger.
            img2.Resize(image.sprite.texture.width, image.sprite.texture.height);
            img2.Apply();
            var desiredSprite = Sprite.Create(img1, new Rect(0, 0, Mathf.Min(img2.width, img1.width), Mathf.Min(img2.height, img1.height)), new Vector2(0.5f, 0.5f));
            image.sprite = desiredSprite;
        }
        else if (gameObject.name.Equals("img3"))
        {
            Image image = gameObject.GetComponent<Image>();
            // img3 is forced to 250 by 200 so the rect taken from img1 below matches the one used
            // for img1 above.
            img3.Resize(250, 200);
            img3.Apply();
            var desiredSprite = Sprite.Create(img1, new Rect(0, 0, img3.width, img3.height), new Vector2(0.5f, 0.5f));
            image.sprite = desiredSprite;
        }
    }
}
