// Stand-in for the Unity engine's storage and web access (UnityEngine), not the real engine: PlayerPrefs in a file, Resources beside the program, WWW.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine {

	/// <summary>
	/// Kept in a file, as the engine does, so values outlive a start.
	/// </summary>
	public static class PlayerPrefs {
		private static Dictionary<string, int> values;

		private static string FilePath {
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
		}

		private static Dictionary<string, int> Values {
			get {
				if (values == null) {
					values = File.Exists(FilePath)
						? File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
						: new Dictionary<string, int>();
				}
				return values;
			}
		}

		public static int GetInt(string key) {
			return Values.TryGetValue(key, out int value) ? value : 0;
		}

		public static void SetInt(string key, int value) {
			Values[key] = value;
			Save();
		}

		public static bool HasKey(string key) {
			return Values.ContainsKey(key);
		}

		public static void DeleteAll() {
			Values.Clear();
			Save();
		}

		private static void Save() {
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public class TextAsset : Object {
		public string text;
	}

	public static class Resources {
		/// <summary>
		/// Reads Resources/name.txt beside the program.
		/// </summary>
		public static Object Load(string name) {
			return new TextAsset { name = name, text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", name + ".txt")) };
		}
	}

	/// <summary>
	/// file:// reads the file at once; http(s):// does a real GET with a short timeout. On failure
	/// text is empty and error says why.
	/// </summary>
	public class WWW {
		private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
		private readonly Task<string> download;

		public WWW(string url) {
			var uri = new Uri(url);
			download = uri.IsFile ? Read(uri.LocalPath) : client.GetStringAsync(uri);
			download.ContinueWith(t => t.Exception);
		}

		private static Task<string> Read(string path) {
			try {
				return Task.FromResult(File.ReadAllText(path));
			} catch (IOException e) {
				return Task.FromException<string>(e);
			}
		}

		public bool isDone {
			get { return download.IsCompleted; }
		}

		public string text {
			get { return download.IsCompletedSuccessfully ? download.Result : string.Empty; }
		}

		public string error {
			get { return download.Exception?.InnerException.Message; }
		}
	}
}
