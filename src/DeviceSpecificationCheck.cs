/*
 * Picks a quality level once per run from system memory (in MB) and stores device info in
 * StaticVariables; onlyOnce stops later loads from repeating this.
 */
using UnityEngine;

public class DeviceSpecificationCheck : MonoBehaviour
{
    /// <summary>
    /// For example, 1024 MB is above Low and at or below Mid, so it selects quality level 1.
    /// </summary>
    int Low = 800;   
    int Mid = 1536;

    // Use this for initialization
    void Start()
    {
        if (!(StaticVariables.onlyOnce))
        {
            StaticVariables.SystemMemorySize = SystemInfo.systemMemorySize;
            StaticVariables.videoGraphicsMemorySize = SystemInfo.graphicsMemorySize;
            StaticVariables.supportShadows = SystemInfo.supportsShadows;

            if (StaticVariables.SystemMemorySize <= Low)
            {
                QualitySettings.SetQualityLevel(0, true);
                // The clipping level runs opposite to quality: quality 0 goes with clipping 2.
                ManualCameraClipping.currentQualityLevel = 2;
            }
            else if (StaticVariables.SystemMemorySize <= Mid)
            {
                QualitySettings.SetQualityLevel(1, true);
                ManualCameraClipping.currentQualityLevel = 1;
            }
            else
            {
                QualitySettings.SetQualityLevel(2, true);
                ManualCameraClipping.currentQualityLevel = 0;
            }
            StaticVariables.onlyOnce = true;
        }
    }
}
