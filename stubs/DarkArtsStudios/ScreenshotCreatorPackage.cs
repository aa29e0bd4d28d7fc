// Stand-in for Dark Arts Studios' Screenshot Creator: the game imports its namespace but calls
// nothing in it, so one empty type keeps the namespace in place.
namespace DarkArtsStudios.ScreenshotCreator
{
	internal static class ScreenshotCreatorPackage
	{
	}
}
