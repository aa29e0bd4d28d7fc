using UnityEngine;

/// <summary>
/// Sits on the camera and limits how far it draws by the device's clipping level, which
/// DeviceSpecificationCheck sets once per session: 0 for strong devices draws farthest, 2 for
/// low-memory ones draws nearest.
/// </summary>
public class ManualCameraClipping : MonoBehaviour
{
	public static int currentQualityLevel;

	/// <summary>
	/// Far clip distance for each clipping level.
	/// </summary>
	public float[] farClipDistances = new float[] { 1000f, 600f, 300f };

	void Update()
	{
		// Set every frame, so a level chosen after this camera started still applies.
		GetComponent<Camera>().farClipPlane = farClipDistances[currentQualityLevel];
	}
}
