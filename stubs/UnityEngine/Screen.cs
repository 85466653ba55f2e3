// Stand-in for UnityEngine.Screen: the screen size, settable by the start (default 800x480).
namespace UnityEngine
{
	/// <summary>The display size the game lays out against.</summary>
	public static class Screen
	{
		public static int width { get; set; } = 800;
		public static int height { get; set; } = 480;
	}
}
