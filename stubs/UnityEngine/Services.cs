// Stand-in for the Unity engine: input, screen, GUI, assets, saved settings and the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	/// <summary>
	/// The start sets what is held and where the pointer is, in world units; a key or button is
	/// down or up in the one frame in which that changed.
	/// </summary>
	public static class Input {
		public static HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		public static bool mouseHeld;
		public static Vector2 pointer;
		static HashSet<KeyCode> keysWereHeld = new HashSet<KeyCode>();
		static bool mouseWasHeld;

		public static bool GetKeyDown(KeyCode key){
			return keysHeld.Contains(key) && !keysWereHeld.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key){
			return !keysHeld.Contains(key) && keysWereHeld.Contains(key);
		}

		public static bool GetMouseButtonDown(int button){
			return mouseHeld && !mouseWasHeld;
		}

		public static bool GetMouseButtonUp(int button){
			return !mouseHeld && mouseWasHeld;
		}

		internal static void EndFrame(){
			keysWereHeld = new HashSet<KeyCode>(keysHeld);
			mouseWasHeld = mouseHeld;
		}
	}

	public static class Application {
		public static bool hasQuit;

		public static void Quit(){
			hasQuit = true;
		}
	}

	public static class Debug {
		public static void Log(object message){
			Console.WriteLine(message);
		}
	}

	public static class Screen {
		public static int width = 800;
		public static int height = 1280;
	}

	/// <summary>
	/// Finds the named asset in the game's Resources folder, whatever its file type; null for a
	/// name it lacks.
	/// </summary>
	public static class Resources {
		public static Object Load(string path, Type systemTypeInstance){
			if(!Directory.EnumerateFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*").Any()){
				return null;
			}
			Object asset = (Object)Activator.CreateInstance(systemTypeInstance);
			asset.name = path;
			return asset;
		}
	}

	/// <summary>
	/// Draws nothing: keeps what OnGUI drew in the last frame, a texture as its name in brackets.
	/// </summary>
	public static class GUI {
		public static GUISkin skin;
		public static Matrix4x4 matrix;
		public static List<string> drawn = new List<string>();

		public static void Label(Rect position, string text){
			drawn.Add(text);
		}

		public static void DrawTexture(Rect position, Texture2D image){
			drawn.Add("[" + image.name + "]");
		}
	}

	/// <summary>
	/// Kept in a file of key=value lines, named by the environment variable PLAYERPREFS, else
	/// playerprefs.txt in the working folder.
	/// </summary>
	public static class PlayerPrefs {
		public static string file = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";

		public static int GetInt(string key){
			return Read().TryGetValue(key, out int value) ? value : 0;
		}

		public static void SetInt(string key, int value){
			Dictionary<string, int> prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}

		static Dictionary<string, int> Read(){
			if(!File.Exists(file)){
				return new Dictionary<string, int>();
			}
			return File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
		}
	}
}
