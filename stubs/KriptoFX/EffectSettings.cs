// Stand-in for the KriptoFX effects pack: the settings component on an effect prefab. The game only
// gives it the target the effect flies at.
using UnityEngine;

public class EffectSettings : MonoBehaviour
{
	public GameObject Target;
}
