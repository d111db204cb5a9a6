/*
 * Describes one mod folder in the game's data directory: its display name, author, version, an
 * optional intro video and web and RSS links. FromDirectory builds an instance by trying three
 * sources in turn: a modinfo.xml in the folder, then a per-mod file in the defaults folder, then a
 * title line in the legacy universe/main.ini. XmlSerializer fills the string forms of the links,
 * and these keep only absolute http addresses as Uri values; the DataMember attributes give a
 * second mapping for data contract serialization. ToString appends the version unless it is
 * "unknown".
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;

namespace Nexus.Launcher.Models
{
	[XmlRoot(ElementName = "mod", Namespace = @"http://fenronia.de/nexus")]
	[DataContract()]
	[System.Diagnostics.DebuggerDisplay("{DisplayName}, path = {Directory}, version = {Version}, author = {Author}")]
	public class NexusMod
	{
		private const string modInfoFileName = "modinfo.xml";
		/// <summary>
		/// Placeholder author and version for legacy mods; ToString compares against it to hide the
		/// version.
		/// </summary>
		private const string unknownField = "unknown";

		/// <summary>
		/// The name of the mod in the data directory.
		/// </summary>
		public string Directory
		{
			get;
			set;
		}

		[DataMember(IsRequired = true, Name = "name")]
		[XmlElement(ElementName = "name")]
		public string DisplayName
		{
			get;
			set;
		}

		[XmlElement(ElementName = "author")]
		[DataMember(IsRequired = true, Name = "author")]
		public string Author
		{
			get;
			set;
		}

		[XmlElement(ElementName = "version")]
		[DataMember(IsRequired = true, Name = "version")]
		public string Version
		{
			get;
			set;
		}

		[XmlElement(ElementName = "intro")]
		public string Intro
		{
			get;
			set;
		}

		[XmlIgnore]
		public bool HasIntro
		{
			get
			{
				return !string.IsNullOrEmpty(Intro);
			}
		}

		[DataMember(IsRequired = false, Name = "web")]
		[XmlIgnore]
		public Uri WebUri
		{
			get;
			set;
		}

		[DataMember(IsRequired = false, Name = "rss")]
		[XmlIgnore]
		public Uri RssFeedUri
		{
			get;
			set;
		}

		/// <summary>
		/// XmlSerializer reads and writes this string form, and the Uri property is ignored for
		/// XML. An unusable string leaves WebUri null, so the getter returns null and no element is
		/// written.
		/// </summary>
		[XmlElement("web")]
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public string WebUriString
		{
			get
			{
				return WebUri != null ? WebUri.ToString() : null;
			}
			set
			{
				this.WebUri = MakeValidHttpUriOrNull(value);
			}
		}

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[XmlElement("rss")]
		public string RssFeedUriString
		{
			get
			{
				return RssFeedUri != null ? RssFeedUri.ToString() : null;
			}
			set
			{
				this.RssFeedUri = MakeValidHttpUriOrNull(value);
			}
		}

		/// <summary>
		/// Returns the Uri only when the string parses as absolute and its scheme is http in any
		/// case. Null, relative strings and other schemes such as https give null, which clears the
		/// link.
		/// </summary>
		private Uri MakeValidHttpUriOrNull(string uriString)
		{
			Uri uri = null;
			if (Uri.TryCreate(uriString, UriKind.Absolute, out uri) &&
				uri.Scheme.Equals("http", StringComparison.InvariantCultureIgnoreCase))
			{
				return uri;
			}

			return null;
		}

		public NexusMod()
		{

		}

		/// <summary>
		/// Implements the heuristic that generates a new instance of NexusMod
		/// based on the files in an existing subfolder of the data root.
		/// </summary>
		/// <param name="directory">The full path of the subfolder.</param>
		/// <returns></returns>
		public static NexusMod FromDirectory(string directory)
		{
			// FromLegacyModDir never returns null, so mod is non-null by the time Directory is
			// assigned below.
			NexusMod mod = null;



			string modInfoFile = Path.Combine(directory, modInfoFileName);
			mod = FromXml(modInfoFile, directory);

			if (mod == null)
			{
				string fileName = null;

				// An empty directory selects one fixed defaults file name. Otherwise the last path
				// segment names the file, so "C:\data\MyMod" looks for "MyMod.xml" under
				// DefaultsFolder.
				if (directory == String.Empty)
				{
					// standard mod directory
					fileName = "Nexus Standard Singleplayer.xml";
				}
				else
				{
					fileName = Path.GetFileName(directory) + ".xml";
				}

				string modInfoFileInAppData = Path.Combine(ApplicationPaths.DefaultsFolder, fileName);
				mod = FromXml(modInfoFileInAppData, directory);
			}


			if (mod == null)
			{
				mod = FromLegacyModDir(directory);
			}

			// This overrides whatever the XML held, so Directory is always the last path segment
			// rather than the full path; for an empty directory it is empty.
			mod.Directory = Path.GetFileName(directory);

			// The intro path read from XML is relative to the mod folder. It is replaced by an
			// absolute path to an existing file, or by null.
			mod.Intro = GetValidIntroFileName(directory, mod.Intro);

			return mod;
		}

		private static string GetValidIntroFileName(string baseFolder, string introFile)
		{
			if (string.IsNullOrEmpty(introFile))
			{
				return null;
			}

			// Path.Combine drops baseFolder if introFile is rooted. GetFullPath resolves ".."
			// segments and resolves a relative result against the process's current directory.
			string introVideoPath = Path.GetFullPath(Path.Combine(baseFolder, introFile));
			if (string.IsNullOrEmpty(introVideoPath) ||
				!File.Exists(introVideoPath))
			{
				return null;
			}
			return introVideoPath;
		}

		/// <summary>
		/// Returns null when the file is missing or deserialization throws for any reason. The
		/// exception is swallowed so the caller falls through to the next source.
		/// </summary>
		private static NexusMod FromXml(string modInfoFile, string directory)
		{
			NexusMod mod = null;

			if (File.Exists(modInfoFile))
			{
				var xmlSerializer = new XmlSerializer(typeof(NexusMod));
				// CloseInput makes disposing the XmlReader also close the FileStream that is
				// opened inline below.
				var settings = new XmlReaderSettings() { CloseInput = true };

				try
				{
					using (var reader = XmlReader.Create(File.Open(modInfoFile, FileMode.Open, FileAccess.Read, FileShare.Read), settings))
					{
						mod = xmlSerializer.Deserialize(reader) as NexusMod;
					}
				}
				catch (System.Exception)
				{

				}
			}


			return mod;
		}

		private static NexusMod FromLegacyModDir(string directory)
		{
			NexusMod mod = new NexusMod();
			mod.Author = unknownField;
			mod.Version = unknownField;

			// With IgnorePatternWhitespace the literal spaces in the pattern do not count. It
			// therefore matches "title", then whitespace, then a quoted name, in any case: "Title
			// \"My Mod\"" yields My Mod. The greedy group runs to the last quote on the line.
			const string titlePattern = @"title \s+ ""(?<Name>.+) """;

			string mainIni = Path.Combine(directory, "universe", "main.ini");

			if (File.Exists(mainIni))
			{
				var titleRegEx = new Regex(titlePattern, RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);

				string[] lines = File.ReadAllLines(mainIni);

				// Only the first matching line is used.
				foreach (string line in lines)
				{
					var name = titleRegEx.Match(line);

					if (name.Success)
					{
						mod.DisplayName = name.Groups["Name"].Value;
						break;
					}
				}
			}

			// Without main.ini or a matching title line, the folder's last path segment becomes
			// the name.
			if (mod.DisplayName == null)
			{
				mod.DisplayName = Path.GetFileName(directory);
			}

			return mod;
		}

		/// <summary>
		/// Name "Foo" with version "1.2" gives "Foo (1.2)"; version "unknown" in any case gives
		/// just "Foo", and a null version gives "Foo ()".
		/// </summary>
		public override string ToString()
		{
			return DisplayName + ((!String.Equals(this.Version, unknownField, StringComparison.InvariantCultureIgnoreCase)) ? " (" + this.Version + ")" : String.Empty);
		}
	}
}
