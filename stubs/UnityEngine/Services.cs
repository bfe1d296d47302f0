// Stand-in for the Unity engine (a host program, not rebuilt): resources, the save, the
// application, and Social, the stand-in for the sign-in and leaderboard service.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public static class Resources {
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		/// <summary>
		/// Resources/path.png, .wav or .ttf beside the program, named by its path; null where
		/// there is none.
		/// </summary>
		public static Object Load(string path){
			if(loaded.TryGetValue(path, out Object found)){
				return found;
			}
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			Object asset = null;
			if(File.Exists(file + ".png")){
				asset = new Texture2D();
			}
			else if(File.Exists(file + ".wav")){
				asset = new AudioClip();
			}
			else if(File.Exists(file + ".ttf")){
				asset = new Font();
			}
			if(asset != null){
				asset.name = path;
			}
			loaded[path] = asset;
			return asset;
		}
	}

	/// <summary>Ints kept in PlayerPrefs.txt in the working directory.</summary>
	public static class PlayerPrefs {
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, int> values = new Dictionary<string, int>();

		internal static void Load(){
			values.Clear();
			if(File.Exists(FileName)){
				foreach(string line in File.ReadAllLines(FileName)){
					string[] parts = line.Split('=');
					values[parts[0]] = int.Parse(parts[1]);
				}
			}
		}

		public static int GetInt(string key, int defaultValue){
			return values.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value){
			values[key] = value;
			File.WriteAllLines(FileName, values.Select(pair => pair.Key + "=" + pair.Value));
		}
	}

	public static class Application {
		/// <summary>From LANG: sk, cs and en; anything else is Unknown.</summary>
		public static SystemLanguage systemLanguage {
			get {
				string language = Environment.GetEnvironmentVariable("LANG") ?? string.Empty;
				if(language.StartsWith("sk")){
					return SystemLanguage.Slovak;
				}
				if(language.StartsWith("cs")){
					return SystemLanguage.Czech;
				}
				if(language.StartsWith("en")){
					return SystemLanguage.English;
				}
				return SystemLanguage.Unknown;
			}
		}

		/// <summary>Takes effect at the end of the current frame.</summary>
		public static void LoadLevel(int index){
			Engine.levelToLoad = index;
		}

		public static void OpenURL(string url){
			Console.WriteLine("url " + url);
		}

		public static void Quit(){
			Console.WriteLine("quit");
			Engine.Quitting = true;
		}
	}

	public class LocalUser {
		public void Authenticate(Action<bool> callback){
			Console.WriteLine("signed in");
			callback(true);
		}
	}

	/// <summary>
	/// Stand-in for the sign-in and leaderboard service: signing in always succeeds, and the best
	/// score per board is kept for the run.
	/// </summary>
	public static class Social {
		public static LocalUser localUser = new LocalUser();
		static SortedDictionary<string, long> best = new SortedDictionary<string, long>();

		internal static void Reset(){
			best.Clear();
		}

		public static void ReportScore(long score, string board, Action<bool> callback){
			if(!best.TryGetValue(board, out long kept) || score > kept){
				best[board] = score;
			}
			Console.WriteLine("score " + board + " " + score);
			callback(true);
		}

		public static void ShowLeaderboardUI(){
			Console.WriteLine("leaderboard");
			foreach(KeyValuePair<string, long> pair in best){
				Console.WriteLine(pair.Key + " " + pair.Value);
			}
		}
	}
}
