// Stand-in game server: its data files. JSON arrays become ArrayLists, numbers without a point ints, with a point
// floats, {"long": n} a long and {"v3": [x, y, z]} a position. The strings "$HOST", "$HTTP_PORT", "$LOBBY_PORT",
// "$WORLD_PORT" are replaced by this server's own address, "$UID", "$NICK", "$WORLD_ID" by the client's (a string
// that is only a placeholder for a number becomes an int).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace GameServer
{
	public class Data
	{
		readonly string folder;
		readonly Dictionary<string, string> server;

		public Data(string folder, Dictionary<string, string> server)
		{
			this.folder = folder;
			this.server = server;
		}

		public string Folder
		{
			get { return folder; }
		}

		public string Fill(string text, Dictionary<string, string> client = null)
		{
			foreach (KeyValuePair<string, string> p in Placeholders(client))
				text = text.Replace(p.Key, p.Value);
			return text;
		}

		Dictionary<string, string> Placeholders(Dictionary<string, string> client)
		{
			Dictionary<string, string> all = new Dictionary<string, string>(server);
			if (client != null)
				foreach (KeyValuePair<string, string> p in client)
					all[p.Key] = p.Value;
			return all;
		}

		/// <summary>Reads a JSON file of this folder; null when it is not there.</summary>
		public object Read(string relativePath, Dictionary<string, string> client = null)
		{
			string path = Path.Combine(folder, relativePath);
			if (!File.Exists(path))
				return null;
			JsonDocumentOptions options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path), options))
				return Convert(doc.RootElement, Placeholders(client));
		}

		static object Convert(JsonElement e, Dictionary<string, string> placeholders)
		{
			switch (e.ValueKind) {
			case JsonValueKind.Array:
				ArrayList list = new ArrayList();
				foreach (JsonElement item in e.EnumerateArray())
					list.Add(Convert(item, placeholders));
				return list;
			case JsonValueKind.Object:
				JsonElement inner;
				if (e.TryGetProperty("long", out inner))
					return inner.GetInt64();
				if (e.TryGetProperty("v3", out inner)) {
					ArrayList xyz = (ArrayList)Convert(inner, placeholders);
					return new Vec3(ToFloat(xyz[0]), ToFloat(xyz[1]), ToFloat(xyz[2]));
				}
				Dictionary<string, object> map = new Dictionary<string, object>();
				foreach (JsonProperty p in e.EnumerateObject())
					map[p.Name] = Convert(p.Value, placeholders);
				return map;
			case JsonValueKind.Number:
				string raw = e.GetRawText();
				if (raw.Contains(".") || raw.Contains("e") || raw.Contains("E"))
					return float.Parse(raw, CultureInfo.InvariantCulture);
				return int.Parse(raw, CultureInfo.InvariantCulture);
			case JsonValueKind.String:
				string s = e.GetString();
				int number;
				if (placeholders.ContainsKey(s) && int.TryParse(placeholders[s], out number))
					return number;
				foreach (KeyValuePair<string, string> p in placeholders)
					s = s.Replace(p.Key, p.Value);
				return s;
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
			}
		}

		/// <summary>A position's number; a placeholder no request has filled yet ("$ARG0") reads 0.</summary>
		static float ToFloat(object o)
		{
			float f;
			if (o is string && !float.TryParse((string)o, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
				return 0f;
			return System.Convert.ToSingle(o, CultureInfo.InvariantCulture);
		}
	}
}
