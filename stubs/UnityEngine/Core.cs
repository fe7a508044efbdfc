// Stand-in for the Unity engine's services the scripts call: Time, Input, Screen, PlayerPrefs (kept
// in a file), Debug (standard output), Application, SystemInfo (read from this machine),
// Resources, the yield instructions and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;

		/// <summary>
		/// Here real time is the frame's dt. realtimeSinceStartup and unscaledTime move in step
		/// with the frames the host runs, not with the wall clock as in Unity.
		/// </summary>
		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt;
			unscaledTime += dt;
			realtimeSinceStartup += dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
		}

		internal static void Reset()
		{
			time = deltaTime = unscaledTime = unscaledDeltaTime = realtimeSinceStartup = 0;
			timeScale = 1;
		}
	}

	public enum KeyCode { None = 0, JoystickButton0 = 330 }

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static readonly HashSet<string> buttonsDown = new HashSet<string>();
		internal static readonly HashSet<string> buttonsUp = new HashSet<string>();
		public static Vector3 acceleration { get; internal set; }
		internal static Vector2[] touches = new Vector2[0];
		public static int touchCount { get { return touches.Length; } }

		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }
		/// <summary>
		/// Here this gives the same value as GetAxis; in Unity the raw axis skips the smoothing
		/// that GetAxis applies.
		/// </summary>
		public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }
		public static bool GetButtonUp(string buttonName) { return buttonsUp.Contains(buttonName); }
		public static Touch GetTouch(int index) { return new Touch { position = touches[index] }; }

		internal static void EndFrame()
		{
			keysDown.Clear();
			buttonsDown.Clear();
			buttonsUp.Clear();
		}

		internal static void Reset()
		{
			EndFrame();
			axes.Clear();
			keys.Clear();
			acceleration = Vector3.zero;
			touches = new Vector2[0];
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 here; Unity reports the actual display or window size.
		/// </summary>
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
	}

	// Kept in a file the host names, so saved values outlive a run.
	public static class PlayerPrefs
	{
		internal static string path = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
					}
				return values;
			}
		}

		internal static void Reload() { values = null; }

		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0)
		{
			return Values.TryGetValue(key, out string v) ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
		}
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
		public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", System.Globalization.CultureInfo.InvariantCulture); }
		public static void DeleteAll() { Values.Clear(); }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in Values) lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(path, lines);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
		public static void LogException(Exception exception) { Console.Error.WriteLine(exception); }
	}

	public static class Application
	{
		public static bool quitRequested { get; internal set; }

		// Logs and ends the host's run.
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			quitRequested = true;
		}
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return Environment.MachineName; } }
		public static string processorType { get { return RuntimeInformation.ProcessArchitecture + " x" + Environment.ProcessorCount; } }
		public static string graphicsDeviceName { get { return "none (" + RuntimeInformation.OSDescription + ")"; } }
	}

	public static class Resources
	{
		/// <summary>
		/// An empty body here, where Unity unloads unreferenced assets and returns an
		/// AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
}
