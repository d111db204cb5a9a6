/*
 * A class with no state and an empty constructor; it does nothing.
 */
namespace Nexus.Launcher.Models
{
	public class DisplayManager
	{
		public DisplayManager()
		{

		}
	}
}
