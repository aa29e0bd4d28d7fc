// Stand-in for the Behavior Designer runtime: the Tasks namespace, which the game imports without
// using any of its types.
namespace BehaviorDesigner.Runtime.Tasks
{
}
