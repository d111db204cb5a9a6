/*
 * Fixed storage locations under the user's local application data folder; DefaultsFolder holds the
 * fallback mod files that NexusMod reads.
 */
using System.IO;
using System;

namespace Nexus.Launcher.Models
{
	public static class ApplicationPaths
	{
		public static readonly string AppStorage = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "Fenronia", "Nexus Launcher");

		public static readonly string DefaultsFolder = Path.Combine(AppStorage, "defaults");
	}
}
