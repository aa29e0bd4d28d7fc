// Stand-in for the Behavior Designer Tactical Pack: the component that marks an agent as able to
// shoot. The game only switches it off when the agent is killed.
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tactical
{
	public class Shootable : MonoBehaviour
	{
	}
}
