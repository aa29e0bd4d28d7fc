// Stand-in for Dark Arts Studios' Screenshot Creator: the game imports its namespace but calls
// nothing in it.
namespace DarkArtsStudios.ScreenshotCreator
{
}
