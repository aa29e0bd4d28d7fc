// Stand-in for the Behavior Designer runtime: the behavior tree component. No tree runs here; the
// component is switched on and off by the game and keeps the shared variables it is given.
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
	public class BehaviorTree : MonoBehaviour
	{
		/// <summary>
		/// The shared variables by name, as last set.
		/// </summary>
		public Dictionary<string, object> variables;

		public void SetVariableValue(string name, object value)
		{
			if (variables == null)
			{
				variables = new Dictionary<string, object>();
			}
			variables[name] = value;
		}
	}
}
