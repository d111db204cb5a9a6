using Microsoft.Win32;

namespace Nexus.Launcher.Models
{
	public class NexusRegistryStore
	{
		public NexusRegistryStore()
		{

		}
	}
}
