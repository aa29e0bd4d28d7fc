/*
 * Switches shadows for the listed casters, receivers and lights on or off once in Awake, using the
 * static shadow-support flag and system memory size held in StaticVariables.
 */
using UnityEngine;

public class ShadowsPerDevice : MonoBehaviour
{


    public MeshRenderer[] ObjectsCastingShadows;
    public MeshRenderer[] ObjectsReciveingShadows;
    public Light[] Lights;

    int CastShadowsLength;
    int ReciveShadowsLength;
    int LightsLength;

    void Awake()
    {
        CastShadowsLength = ObjectsCastingShadows.Length;
        ReciveShadowsLength = ObjectsReciveingShadows.Length;
        LightsLength = Lights.Length;
        // Shadows go off when support is false or memory is below 1000; a supported device
        // reporting 512 still gets DisableShadows. Only support true with at least 1000 reaches
        // the else branch.
        if (!StaticVariables.supportShadows || StaticVariables.SystemMemorySize < 1000)
        {
            DisableShadows();
        }
        else if (StaticVariables.supportShadows || StaticVariables.SystemMemorySize >= 1000)
        {
            EnableShadows();
        }  
    }
    void Update()
    {

    }

    void DisableShadows()
    {
        for (int i = 0; i < CastShadowsLength; i++)
        {
            ObjectsCastingShadows[i].shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }
        for (int i = 0; i < ReciveShadowsLength; i++)
        {
            ObjectsReciveingShadows[i].receiveShadows = false;
        }
        for (int i = 0; i < LightsLength; i++)
        {
            Lights[i].shadows = LightShadows.None;
        }
    }
    void EnableShadows()
    {
        for (int i = 0; i < CastShadowsLength; i++)
        {
            ObjectsCastingShadows[i].shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        for (int i = 0; i < ReciveShadowsLength; i++)
        {
            ObjectsReciveingShadows[i].receiveShadows = true;
        }
        for (int i = 0; i < LightsLength; i++)
        {
            // Enabling always sets hard shadows on every listed light, whatever each light had in
            // the inspector.
            Lights[i].shadows = LightShadows.Hard;
        }
    }
}
