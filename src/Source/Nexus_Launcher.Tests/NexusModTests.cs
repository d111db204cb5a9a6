/*
 * Builds throwaway mod folders under a unique temp directory and checks how NexusMod.FromDirectory
 * names a mod. It reads modinfo.xml first, then a matching file in the shared defaults folder,
 * then the title in universe/main.ini, and last the folder name. Dispose deletes each test's root
 * with all its contents.
 */
using System;
using System.IO;
using Nexus.Launcher.Models;
using Xunit;

namespace Nexus.Launcher.Tests
{
	public class NexusModTests : IDisposable
	{
		private readonly string _root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

		public void Dispose()
		{
			Directory.Delete(_root, true);
		}

		/// <summary>
		/// Creates every folder on the file's path, so a name like universe/main.ini works, and
		/// returns the mod folder rather than the file path.
		/// </summary>
		private string CreateMod(string name, string file, string content)
		{
			string directory = Path.Combine(_root, name);
			string path = Path.Combine(directory, file);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, content);
			return directory;
		}

		/// <summary>
		/// Values are joined without escaping, so they must not contain XML special characters such
		/// as &lt; or &amp;.
		/// </summary>
		private static string ModInfo(string name, string version, string intro)
		{
			return "<mod xmlns=\"http://fenronia.de/nexus\"><name>" + name + "</name><author>Jan</author><version>" + version +
				"</version><intro>" + intro + "</intro><web>http://example.org/</web><rss>https://example.org/rss</rss></mod>";
		}

		[Fact]
		public void ModInfoXmlNamesTheMod()
		{
			string directory = CreateMod("Galactic", "modinfo.xml", ModInfo("Galactic War", "1.2", "intro.avi"));
			File.WriteAllText(Path.Combine(directory, "intro.avi"), "");

			NexusMod mod = NexusMod.FromDirectory(directory);

			// Directory holds only the folder name, while Intro becomes a full path because the
			// file exists.
			Assert.Equal("Galactic", mod.Directory);
			Assert.Equal("Jan", mod.Author);
			Assert.Equal(Path.Combine(directory, "intro.avi"), mod.Intro);
			Assert.Equal(new Uri("http://example.org/"), mod.WebUri);
			Assert.Null(mod.RssFeedUri);
			Assert.Equal("Galactic War (1.2)", mod.ToString());
		}

		[Fact]
		public void DefaultsFolderNamesModsWithoutModInfo()
		{
			string name = Guid.NewGuid().ToString();
			string directory = CreateMod(name, "readme.txt", "");
			// These files go into the shared defaults folder, so the mod is named by a new GUID
			// and the finally block removes both files.
			string defaults = Path.Combine(ApplicationPaths.DefaultsFolder, name + ".xml");
			string standard = Path.Combine(ApplicationPaths.DefaultsFolder, "Nexus Standard Singleplayer.xml");
			Directory.CreateDirectory(ApplicationPaths.DefaultsFolder);
			File.WriteAllText(defaults, ModInfo("Known Mod", "2.0", "missing.avi"));
			File.WriteAllText(standard, ModInfo("Standard", "1.0", ""));
			try
			{
				NexusMod mod = NexusMod.FromDirectory(directory);
				Assert.Equal("Known Mod (2.0)", mod.ToString());
				Assert.Null(mod.Intro);
				// An empty path is expected to take the standard singleplayer defaults.
				Assert.Equal("Standard (1.0)", NexusMod.FromDirectory(String.Empty).ToString());
			}
			finally
			{
				File.Delete(defaults);
				File.Delete(standard);
			}
		}

		[Fact]
		public void BrokenModInfoFallsThroughToMainIniTitleThenFolderName()
		{
			string directory = CreateMod("Legacy", "universe/main.ini", "// settings\ntitle   \"Old Campaign\"\n");
			// Unclosed XML must not throw; the mod falls through to the main.ini title with an
			// unknown author.
			File.WriteAllText(Path.Combine(directory, "modinfo.xml"), "<mod><name>broken");

			NexusMod mod = NexusMod.FromDirectory(directory);
			Assert.Equal("unknown", mod.Author);
			Assert.Equal("Old Campaign", mod.ToString());

			Assert.Equal("Plain", NexusMod.FromDirectory(CreateMod("Plain", "readme.txt", "")).ToString());
		}
	}
}
