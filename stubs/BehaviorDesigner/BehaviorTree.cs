// Stand-in for the Behavior Designer runtime: the behavior tree component. No tree runs here; the
// component is switched on and off by the game; no task reads the shared variables it is given.
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
	public class BehaviorTree : MonoBehaviour
	{
		public void SetVariableValue(string name, object value)
		{
		}
	}
}
