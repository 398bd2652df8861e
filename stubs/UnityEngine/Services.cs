// Stand-in for the Unity engine's static services: Time, Input, Screen, PlayerPrefs (a real file
// store), Resources and Application (levels and prefabs the Player registers) and Debug.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; internal set; }

		internal static void Reset()
		{
			deltaTime = 0f; time = 0f; realtimeSinceStartup = 0f; timeScale = 1f; frameCount = 0;
		}
	}

	public enum KeyCode { None, Backspace, Tab, Return, Escape, Space, Menu }

	public static class Input
	{
		private static Vector3 sMouse, sNextMouse;
		private static bool sHeld, sNextHeld, sDown, sUp;
		private static readonly HashSet<KeyCode> sKeysNext = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> sKeysDown = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get { return sMouse; } }
		/// <summary>
		/// Always 0 in this stub, while Unity reports the current number of touches.
		/// </summary>
		public static int touchCount { get { return 0; } }
		/// <summary>
		/// Only button 0 is tracked here. In Unity, buttons 1 and 2 also report their state.
		/// </summary>
		public static bool GetMouseButton( int button ) { return button == 0 && sHeld; }
		public static bool GetMouseButtonDown( int button ) { return button == 0 && sDown; }
		public static bool GetMouseButtonUp( int button ) { return button == 0 && sUp; }
		public static bool GetKeyDown( KeyCode key ) { return sKeysDown.Contains( key ); }
		/// <summary>
		/// True only in the frame the key was pressed, the same as GetKeyDown. In Unity, GetKey
		/// stays true for as long as the key is held.
		/// </summary>
		public static bool GetKey( KeyCode key ) { return sKeysDown.Contains( key ); }
		/// <summary>
		/// Always false in this stub, while Unity reports a key's release in that frame.
		/// </summary>
		public static bool GetKeyUp( KeyCode key ) { return false; }

		/// <summary>Stand-in hook: the mouse state that the next frame reads (screen pixels).</summary>
		public static void SetMouse( Vector3 screenPos, bool pressed ) { sNextMouse = screenPos; sNextHeld = pressed; }
		/// <summary>Stand-in hook: a key pressed for the next frame.</summary>
		public static void PressKey( KeyCode key ) { sKeysNext.Add( key ); }

		internal static void BeginFrame()
		{
			sDown = sNextHeld && !sHeld;
			sUp = !sNextHeld && sHeld;
			sHeld = sNextHeld;
			sMouse = sNextMouse;
			sKeysDown.Clear();
			sKeysDown.UnionWith( sKeysNext );
			sKeysNext.Clear();
		}

		internal static void Reset()
		{
			sMouse = sNextMouse = Vector3.zero;
			sHeld = sNextHeld = sDown = sUp = false;
			sKeysNext.Clear();
			sKeysDown.Clear();
		}
	}

	public static class Screen
	{
		public static int width { get; private set; } = 960;
		public static int height { get; private set; } = 640;
		/// <summary>
		/// The fullscreen argument is ignored.
		/// </summary>
		public static void SetResolution( int w, int h, bool fullscreen ) { width = w; height = h; }
	}

	/// <summary>A real key-value store kept in one JSON file; its path is a setting (PLAYERPREFS_PATH).</summary>
	public static class PlayerPrefs
	{
		private static string sPath = Environment.GetEnvironmentVariable( "PLAYERPREFS_PATH" ) ?? "PlayerPrefs.json";
		private static Dictionary<string, string> sValues;

		public static string path { get { return sPath; } set { sPath = value; sValues = null; } }

		private static Dictionary<string, string> Values
		{
			get
			{
				if( sValues == null )
				{
					sValues = File.Exists( sPath )
						? JsonSerializer.Deserialize<Dictionary<string, string>>( File.ReadAllText( sPath ) )
						: new Dictionary<string, string>();
				}
				return sValues;
			}
		}

		// Each value is kept with its type, so a key read as another type gives the default, as in Unity.
		private static void Set( string key, string type, string value ) { Values[key] = type + ":" + value; }
		private static bool TryGet( string key, string type, out string value )
		{
			value = null;
			if( !Values.TryGetValue( key, out string raw ) || !raw.StartsWith( type + ":" ) ) { return false; }
			value = raw.Substring( type.Length + 1 );
			return true;
		}

		public static void SetInt( string key, int value ) { Set( key, "i", value.ToString( CultureInfo.InvariantCulture ) ); }
		public static void SetFloat( string key, float value ) { Set( key, "f", value.ToString( "R", CultureInfo.InvariantCulture ) ); }
		public static void SetString( string key, string value ) { Set( key, "s", value ); }
		public static int GetInt( string key, int defaultValue = 0 )
		{
			return TryGet( key, "i", out string v ) ? int.Parse( v, CultureInfo.InvariantCulture ) : defaultValue;
		}
		public static float GetFloat( string key, float defaultValue = 0f )
		{
			return TryGet( key, "f", out string v ) ? float.Parse( v, CultureInfo.InvariantCulture ) : defaultValue;
		}
		public static string GetString( string key, string defaultValue = "" ) { return TryGet( key, "s", out string v ) ? v : defaultValue; }
		public static bool HasKey( string key ) { return Values.ContainsKey( key ); }
		public static void DeleteKey( string key ) { Values.Remove( key ); }
		public static void DeleteAll() { Values.Clear(); }
		public static void Save() { File.WriteAllText( sPath, JsonSerializer.Serialize( Values ) ); }
	}

	public static class Resources
	{
		private static readonly Dictionary<string, Object> sAssets = new Dictionary<string, Object>();
		/// <summary>Stand-in hook: what Load returns for a name (the Player's prefabs).</summary>
		public static void Register( string name, Object asset ) { sAssets[name] = asset; }
		public static Object Load( string name ) { return sAssets.TryGetValue( name, out Object o ) ? o : null; }
		public static T Load<T>( string name ) where T : Object { return Load( name ) as T; }
		/// <summary>
		/// An empty body: nothing is unloaded, and nothing is returned to wait on.
		/// </summary>
		public static void UnloadUnusedAssets() {}
	}

	public enum SystemLanguage { Chinese, English, French, German, Italian, Japanese, Korean, Portuguese, Russian, Spanish, Unknown }

	public static class Application
	{
		internal static readonly Dictionary<string, Action> sLevels = new Dictionary<string, Action>();
		internal static string sPendingLevel;

		public static string loadedLevelName { get; internal set; }

		/// <summary>Stand-in hook: the code that builds a level's objects (a scene file's part).</summary>
		public static void RegisterLevel( string name, Action build ) { sLevels[name] = build; }

		/// <summary>Loads at the end of the frame: every object is destroyed, then the level is built and woken.</summary>
		public static void LoadLevel( string name )
		{
			if( !sLevels.ContainsKey( name ) ) { Debug.LogError( "Level '" + name + "' is not registered" ); return; }
			sPendingLevel = name;
		}

		public static SystemLanguage systemLanguage
		{
			get
			{
				switch( CultureInfo.CurrentUICulture.TwoLetterISOLanguageName )
				{
					case "ja": return SystemLanguage.Japanese;
					case "en": case "iv": return SystemLanguage.English;
					case "zh": return SystemLanguage.Chinese;
					case "fr": return SystemLanguage.French;
					case "de": return SystemLanguage.German;
					case "it": return SystemLanguage.Italian;
					case "ko": return SystemLanguage.Korean;
					case "pt": return SystemLanguage.Portuguese;
					case "ru": return SystemLanguage.Russian;
					case "es": return SystemLanguage.Spanish;
					default: return SystemLanguage.Unknown;
				}
			}
		}
	}

	public static class Debug
	{
		public static void Log( object message ) { Console.Error.WriteLine( message ); }
		public static void LogWarning( object message ) { Console.Error.WriteLine( "Warning: " + message ); }
		public static void LogError( object message ) { Console.Error.WriteLine( "Error: " + message ); }
	}
}
