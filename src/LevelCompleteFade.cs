/*
 * Fades a canvas group in, then destroys the object tagged LevelComplete.
 */
using UnityEngine;

public class LevelCompleteFade : MonoBehaviour {

    void Start()
    {
        // The start must be above zero. Each frame adds alpha × deltaTime × 2.5, so growth is
        // exponential: from 0.078, alpha reaches 1 after about ln(1/0.078)/2.5 ≈ 1 s.
        GetComponent<CanvasGroup>().alpha = 0.078f;
    }

    // Update is called once per frame
    void Update()
    {
        if (GetComponent<CanvasGroup>().alpha < 1)
        {
            GetComponent<CanvasGroup>().alpha += GetComponent<CanvasGroup>().alpha * Time.deltaTime * 2.5f;
        }
        else
            Destroy(GameObject.FindWithTag("LevelComplete"));
    }
}
