using System;
using System.Globalization;
using System.Windows.Data;
using System.Xml.Serialization;

namespace Nexus.Launcher
{
	public class PubDateToDateTimeConverter : IValueConverter
	{
		private const string RFC822 = "ddd, dd MMM yyyy HH:mm:ss zzz";

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			string pubDate = value as string;
			if (pubDate == null)
			{
				return null;
			}

			DateTime result = DateTime.ParseExact(pubDate, RFC822, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None);
			return result;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
