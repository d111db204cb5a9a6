/*
 * Persists game display settings as DWORD values under a fixed key in the current user's registry
 * hive. Save creates the key if needed and writes every field. Load reads values into an existing
 * GameSettings and keeps the object's current value for any entry that is absent. If the key does
 * not exist, Load leaves the settings untouched.
 */
using Microsoft.Win32;

namespace Nexus.Launcher.Models
{
	public class NexusRegistryStore
	{
		public const string KeyName = @"Software\Fenronia\Nexus Launcher";

		public NexusRegistryStore()
		{

		}

		public void Save(GameSettings settings)
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyName))
			{
				if (settings.Resolution != null)
				{
					// Width and Height are written only when a resolution is set, so a null
					// resolution leaves earlier values in the registry.
					key.SetValue("Width", settings.Resolution.Width, RegistryValueKind.DWord);
					key.SetValue("Height", settings.Resolution.Height, RegistryValueKind.DWord);
				}
				key.SetValue("DisplayMode", (int)settings.DisplayMode, RegistryValueKind.DWord);
				key.SetValue("DisplayFlags", (int)settings.DisplayFlags, RegistryValueKind.DWord);
				key.SetValue("MeshQuality", (int)settings.MeshQuality, RegistryValueKind.DWord);
				key.SetValue("TextureQuality", (int)settings.TextureQuality, RegistryValueKind.DWord);
			}
		}

		public void Load(GameSettings settings)
		{
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyName))
			{
				if (key == null)
				{
					return;
				}

				object width = key.GetValue("Width");
				object height = key.GetValue("Height");
				if (width != null && height != null)
				{
					// Both entries must exist. The casts expect DWORD entries, which read back as
					// int.
					settings.Resolution = new Resolution((int)width, (int)height);
				}
				// The current value is passed as the default, so a missing entry keeps it. The
				// cast goes through int to mirror how Save wrote the enum.
				settings.DisplayMode = (DisplayMode)(int)key.GetValue("DisplayMode", (int)settings.DisplayMode);
				settings.DisplayFlags = (DisplayFlags)(int)key.GetValue("DisplayFlags", (int)settings.DisplayFlags);
				settings.MeshQuality = (MeshQuality)(int)key.GetValue("MeshQuality", (int)settings.MeshQuality);
				settings.TextureQuality = (TextureQuality)(int)key.GetValue("TextureQuality", (int)settings.TextureQuality);
			}
		}
	}
}
