/*
 * Holds graphics settings and passes itself to the registry store to read or write them.
 */
namespace Nexus.Launcher.Models
{
	public class GameSettings
	{
		private readonly NexusRegistryStore _store;

		/// <summary>
		/// The store is not checked, so a null store fails later in Save or Load.
		/// </summary>
		public GameSettings(NexusRegistryStore store)
		{
			_store = store;
		}

		public Resolution Resolution { get; set; }

		public DisplayMode DisplayMode { get; set; }

		public DisplayFlags DisplayFlags { get; set; }

		public MeshQuality MeshQuality { get; set; }

		public TextureQuality TextureQuality { get; set; }

		public void Save()
		{
			_store.Save(this);
		}

		public void Load()
		{
			_store.Load(this);
		}
	}
}
