// Stand-in for the maker's Branono library, which can't be had here: the members the game's Main
// calls. InsightsService and NotificationService stand in for an analytics service and the device's
// notifications: they log what they get and keep it for a test to read.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using UnityEngine;

namespace Branono
{
	/// <summary>
	/// Sets up the library.
	/// </summary>
	public static class BranonoLibraryUnity
	{
		/// <summary>
		/// Sets up ServiceLocator.Instance and its services.
		/// </summary>
		public static void Init()
		{
			ServiceLocator.Instance = new ServiceLocator();
		}
	}

	/// <summary>
	/// The app centre's settings.
	/// </summary>
	public static class AppCenterService
	{
		public static string privateKey;
	}

	/// <summary>
	/// The library's services.
	/// </summary>
	public class ServiceLocator
	{
		public static ServiceLocator Instance { get; internal set; }

		public LocalizationService Localization { get; } = new LocalizationService();
		public InsightsService Insights { get; } = new InsightsService();
		public NotificationService Notification { get; } = new NotificationService();
	}

	/// <summary>
	/// Translations, from gettext .mo catalogs in the Resources folder.
	/// </summary>
	public class LocalizationService
	{
		private const uint _Magic = 0x950412de;

		/// <summary>
		/// The loaded catalog: each original string with its translation.
		/// </summary>
		public Dictionary<string, string> Catalog { get; private set; }

		/// <summary>
		/// The device's two-letter language, or "en" where there is no catalog for it.
		/// </summary>
		public static string GetLocale()
		{
			string language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
			return File.Exists(Path.Combine(UnityEngine.Resources.Folder, "Localizations", language + ".mo")) ? language : "en";
		}

		/// <summary>
		/// Reads the catalog at that path in the Resources folder; a missing or malformed file throws.
		/// </summary>
		public void Load(string path)
		{
			byte[] data = File.ReadAllBytes(Path.Combine(UnityEngine.Resources.Folder, path));
			bool bigEndian = BinaryPrimitives.ReadUInt32BigEndian(data) == _Magic;
			if (!bigEndian && BinaryPrimitives.ReadUInt32LittleEndian(data) != _Magic)
			{
				throw new InvalidDataException(path + " is not a gettext catalog");
			}
			Func<int, int> read = offset => (int)(bigEndian ? BinaryPrimitives.ReadUInt32BigEndian(data.AsSpan(offset)) : BinaryPrimitives.ReadUInt32LittleEndian(data.AsSpan(offset)));
			Func<int, string> text = entry => Encoding.UTF8.GetString(data, read(entry + 4), read(entry));
			Catalog = Enumerable.Range(0, read(8)).ToDictionary(i => text(read(12) + i * 8), i => text(read(16) + i * 8));
			Debug.Log("Localization: " + path + " loaded, " + Catalog.Count + " entries");
		}
	}

	/// <summary>
	/// Stand-in for the analytics service.
	/// </summary>
	public class InsightsService
	{
		public readonly List<(int EventId, Dictionary<string, string> Data, int Value)> Events = new List<(int, Dictionary<string, string>, int)>();

		public void TrackEvent(int eventId, Dictionary<string, string> data, int value)
		{
			Debug.Log("Insights: event " + eventId + " " + string.Join("&", data.Select(p => p.Key + "=" + p.Value)) + " " + value);
			Events.Add((eventId, data, value));
		}
	}

	/// <summary>
	/// Stand-in for the device's notifications.
	/// </summary>
	public class NotificationService
	{
		public int Saves { get; private set; }

		public void Save()
		{
			Debug.Log("Notification: saved");
			Saves++;
		}
	}

	/// <summary>
	/// Builds the data of an insights event.
	/// </summary>
	public static class InsightsSourceDatasBuilder
	{
		/// <summary>
		/// Parses "key=value&amp;key=value", URL-decoded.
		/// </summary>
		public static Dictionary<string, string> Build(string query)
		{
			Dictionary<string, string> data = new Dictionary<string, string>();
			foreach (string pair in (query ?? string.Empty).Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				string[] parts = pair.Split('=', 2);
				data[WebUtility.UrlDecode(parts[0])] = parts.Length > 1 ? WebUtility.UrlDecode(parts[1]) : string.Empty;
			}
			return data;
		}
	}
}
