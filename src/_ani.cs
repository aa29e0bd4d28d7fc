/// <summary>
/// States of a swimming creature's animation, as Swimmer.setAnimation plays them.
/// </summary>
public enum _ani
{
	idle,
	swim,
	fastswim,
	death,
	Attack
}
