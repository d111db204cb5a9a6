/*
 * Screen mode choice; FullScreen is 0, so it is the default.
 */
namespace Nexus.Launcher.Models
{
	public enum DisplayMode
	{
		FullScreen,
		Windowed
	}
}
