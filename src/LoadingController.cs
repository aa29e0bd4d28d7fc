using UnityEngine;

public class LoadingController : MonoBehaviour {

	public UnityEngine.UI.Image foregroundImage;
	public UnityEngine.UI.Text loadingText;

	// Use this for initialization
void Start () {
		foregroundImage.fillAmount = 0.0f;
		loadingText.text = "0%";
	}

// Update is called once per frame
	void Update () {
		// The async load progress goes from 0 to 0.9 while loading, so the bar and text stop at
		// 90% until activation.
		foregroundImage.fillAmount = MenuManager.Instance.async.progress;
		loadingText.text = (int)(MenuManager.Instance.async.progress*100) + "%";
	}
}
