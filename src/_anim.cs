/// <summary>
/// States of a surface walker's animation, as SurfaceMove.setAnimation plays them.
/// </summary>
public enum _anim
{
	idle,
	Walk,
	Run,
	death
}
