// Stand-in for the Tapdaq ad SDK: its manager component. The game only looks for it, so that an
// object carrying it is never destroyed as a duplicate singleton.
using UnityEngine;

public class TapdaqManager : MonoBehaviour
{
}
