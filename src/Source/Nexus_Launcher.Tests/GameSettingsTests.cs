/*
 * Round-trips game settings through the current user's registry: a missing key must load as
 * defaults, and values saved by one instance must load into a fresh one.
 */
using System;
using Microsoft.Win32;
using Nexus.Launcher.Models;
using Xunit;

namespace Nexus.Launcher.Tests
{
	public class GameSettingsTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so the key is removed before each test and
		/// again in Dispose; passing false stops a missing key from throwing.
		/// </summary>
		public GameSettingsTests()
		{
			Registry.CurrentUser.DeleteSubKeyTree(NexusRegistryStore.KeyName, false);
		}

		public void Dispose()
		{
			Registry.CurrentUser.DeleteSubKeyTree(NexusRegistryStore.KeyName, false);
		}

		[Fact]
		public void SavedSettingsAreLoadedBackAndMissingKeyGivesDefaults()
		{
			var defaults = new GameSettings(new NexusRegistryStore());
			defaults.Load();
			Assert.Null(defaults.Resolution);
			Assert.Equal(DisplayMode.FullScreen, defaults.DisplayMode);
			// An empty flag set, value 0, is the expected default.
			Assert.Equal((DisplayFlags)0, defaults.DisplayFlags);

			var saved = new GameSettings(new NexusRegistryStore());
			saved.Resolution = new Resolution(1280, 1024);
			saved.DisplayMode = DisplayMode.Windowed;
			// These two bits together make the value 65537.
			saved.DisplayFlags = DisplayFlags.TrilinearFilter | DisplayFlags.FullscreenGlow;
			saved.MeshQuality = MeshQuality.High;
			saved.TextureQuality = TextureQuality.Medium;
			saved.Save();

			var loaded = new GameSettings(new NexusRegistryStore());
			loaded.Load();
			Assert.Equal(new Resolution(1280, 1024), loaded.Resolution);
			Assert.Equal(DisplayMode.Windowed, loaded.DisplayMode);
			Assert.Equal(DisplayFlags.TrilinearFilter | DisplayFlags.FullscreenGlow, loaded.DisplayFlags);
			Assert.Equal(MeshQuality.High, loaded.MeshQuality);
			Assert.Equal(TextureQuality.Medium, loaded.TextureQuality);
		}
	}
}
