/*
 * Converts an RSS-style publication date string into a DateTime for WPF binding, one way only. A
 * named zone at the end of the string is replaced by a numeric offset, then the string is parsed
 * against a fixed RFC 822 pattern using invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace Nexus.Launcher
{
	public class PubDateToDateTimeConverter : IValueConverter
	{
		private const string RFC822 = "ddd, dd MMM yyyy HH:mm:ss zzz";

		private static readonly Dictionary<string, string> RFC822Zones = new Dictionary<string, string>
		{
			{ "UT", "+0000" }, { "GMT", "+0000" }, { "EST", "-0500" }, { "EDT", "-0400" }, { "CST", "-0600" },
			{ "CDT", "-0500" }, { "MST", "-0700" }, { "MDT", "-0600" }, { "PST", "-0800" }, { "PDT", "-0700" }
		};

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			string pubDate = value as string;
			if (pubDate == null)
			{
				return null;
			}

			// For "Tue, 10 Jun 2003 04:00:00 GMT", zoneStart points just past the last space, so
			// "GMT" is looked up and replaced by "+0000". With no space, LastIndexOf gives -1 and
			// zoneStart 0, so the whole string is looked up.
			int zoneStart = pubDate.LastIndexOf(' ') + 1;
			string zoneOffset;
			if (RFC822Zones.TryGetValue(pubDate.Substring(zoneStart), out zoneOffset))
			{
				pubDate = pubDate.Substring(0, zoneStart) + zoneOffset;
			}

			// A string that does not fit the pattern makes ParseExact throw; a null or non-string
			// input has already returned null.
			return DateTime.ParseExact(pubDate, RFC822, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
