/*
 * Sets this object's SkinnedMeshRenderer material at start to the entry of material indexed by
 * UserPrefs.playerID.
 */
using UnityEngine;

public class PlayerTextureHandler : MonoBehaviour {

    public Material[] material;

    void Start()
    {
        setTexture();
    }

    public void setTexture()
    {
        SkinnedMeshRenderer meshRenderer = this.GetComponent<SkinnedMeshRenderer>();
        meshRenderer.material = material[UserPrefs.playerID];
    }
}
