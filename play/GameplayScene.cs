namespace Play
{
	public static partial class Scenes
	{
		static void RegisterGameplay () { }
	}
}
