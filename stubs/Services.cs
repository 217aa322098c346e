// Stand-in for the Unity engine: saved settings, bundled text files, web requests and the bridge to the Android activity.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>Ints and floats by key, kept in memory and, where the host names a file, in that file.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		/// <summary>Loads the saved values from path, if it exists, and saves every change to it.</summary>
		public static void UseFile(string path)
		{
			file = path;
			values.Clear();
			if (path == null || !File.Exists(path))
				return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split('\t');
				if (parts[1] == "int")
					values[parts[0]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
				else
					values[parts[0]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
			}
		}

		static void Save()
		{
			if (file != null)
				File.WriteAllLines(file, values.Select(v => v.Key + "\t" + (v.Value is int ? "int" : "float") + "\t" + Convert.ToString(v.Value, CultureInfo.InvariantCulture)));
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return values.ContainsKey(key) && values[key] is int ? (int)values[key] : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float defaultValue) { return values.ContainsKey(key) && values[key] is float ? (float)values[key] : defaultValue; }

		public static void SetInt(string key, int value)
		{
			values[key] = value;
			Save();
		}

		public static void SetFloat(string key, float value)
		{
			values[key] = value;
			Save();
		}

		public static void DeleteKey(string key)
		{
			values.Remove(key);
			Save();
		}
	}

	public static class Resources
	{
		/// <summary>Resources/NAME.txt beside the game's assembly as a TextAsset, or null.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			string name = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(name) ? new TextAsset { name = path, text = File.ReadAllText(name) } : null;
		}
	}

	/// <summary>A real HTTP GET with .NET's HttpClient, which follows the machine's proxy setting.</summary>
	public class WWW
	{
		readonly Task<string> request;

		public WWW(string url)
		{
			try
			{
				request = new HttpClient { Timeout = TimeSpan.FromSeconds(10) }.GetStringAsync(url);
			}
			catch (Exception e)
			{
				request = Task.FromException<string>(e);
			}
		}

		internal bool isDone { get { return request.IsCompleted; } }

		/// <summary>The body, or empty when the request failed or is not done.</summary>
		public string text { get { return request.IsCompletedSuccessfully ? request.Result : ""; } }
	}

	/// <summary>A Java object: calls go by reflection to the stand-in class of the same name (com.unity3d.player.UnityPlayer).</summary>
	public class AndroidJavaObject : IDisposable
	{
		internal object instance;

		internal AndroidJavaObject(object instance) { this.instance = instance; }

		public T Call<T>(string methodName, params object[] args)
		{
			object result = instance.GetType().GetMethod(methodName).Invoke(instance, args);
			return (T)Convert.ChangeType(result, typeof(T), CultureInfo.InvariantCulture);
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		readonly Type type;

		public AndroidJavaClass(string className) : base(null)
		{
			type = typeof(AndroidJavaClass).Assembly.GetType(className, true);
		}

		public T GetStatic<T>(string fieldName)
		{
			object value = type.GetField(fieldName, BindingFlags.Public | BindingFlags.Static).GetValue(null);
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(value) : (T)value;
		}
	}
}
