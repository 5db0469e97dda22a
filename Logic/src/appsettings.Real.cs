using System;
using System.Linq;
using System.Collections.Specialized;
using System.Configuration;

// THIS CODE IS GENERATED - DO NOT MODIFY
namespace Logic
{
	public partial class AppSettings
	{
		/// <summary>
		/// Counts keys only, so any six keys pass even if these names are absent.
		/// </summary>
		static bool IsValidSettingsMapCount(NameValueCollection settingsMap)
		{
			// There may be more settings than declared at compile time, but never fewer
			return (6 <= settingsMap.AllKeys.Count());
		}

		static string Get(string name)
		{
			// A missing key yields null rather than throwing.
			return ConfigurationManager.AppSettings[name];
		}
	}
}
