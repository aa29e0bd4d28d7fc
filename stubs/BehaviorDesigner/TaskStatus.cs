// Stand-in for the Behavior Designer runtime: the Tasks namespace, which the game imports without
// using any of its types. Its task result type keeps the namespace in place.
namespace BehaviorDesigner.Runtime.Tasks
{
	public enum TaskStatus
	{
		Inactive,
		Failure,
		Success,
		Running
	}
}
