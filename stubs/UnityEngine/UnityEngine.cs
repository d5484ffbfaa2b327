//! Stand-in for the Unity engine, which is not rebuilt: only the members that the game scripts and
//! the start call. The scene is one static list; preferences are kept in a file in the working folder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Imitates engine objects over one static scene list, with preferences written to a JSON file
	/// on every change and a blocking HTTP GET.
	/// </summary>
	public class Object
	{
		internal static readonly List<GameObject> s_scene = new List<GameObject>();
		bool m_destroyed;

		//! Takes a GameObject out of the scene; it and its components then equal null, as in the engine.
		public static void Destroy(Object _obj)
		{
			// Destruction happens at once here, unlike Unity, which defers it to the end of the
			// frame.
			_obj.m_destroyed = true;
			if (_obj is GameObject go)
			{
				s_scene.Remove(go);
				go.m_components.ForEach(c => c.m_destroyed = true);
			}
		}

		public static void DontDestroyOnLoad(Object _obj) { }

		public static T FindObjectOfType<T>() where T : Object
		{
			// Inactive objects are searched too in this stub, unlike Unity, which skips them.
			foreach (GameObject go in s_scene)
				foreach (Component c in go.m_components)
					if (c is T found) return found;
			return null;
		}

		public static bool operator ==(Object _a, Object _b)
		{
			bool aNull = ReferenceEquals(_a, null) || _a.m_destroyed, bNull = ReferenceEquals(_b, null) || _b.m_destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(_a, _b);
		}
		public static bool operator !=(Object _a, Object _b) { return !(_a == _b); }
		public override bool Equals(object _other) { return this == _other as Object; }
		public override int GetHashCode() { return base.GetHashCode(); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
	}

	public class MonoBehaviour : Component
	{
		//! Runs to the end; a yielded WWW has already finished.
		public void StartCoroutine(IEnumerator _routine)
		{
			// The whole routine runs at once, unlike Unity, which resumes it frame by frame.
			while (_routine.MoveNext()) { }
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		public string name;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string _name) { name = _name; s_scene.Add(this); }

		public void SetActive(bool _value) { activeSelf = _value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			m_components.Add(component);
			return component;
		}

		//! Calls the method on each component, private ones too.
		public void SendMessage(string _methodName)
		{
			foreach (Component c in m_components.ToArray())
				c.GetType().GetMethod(_methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, null);
		}
	}

	public static class Debug
	{
		public static void Log(object _message) { Console.WriteLine(_message); }
	}

	public static class PlayerPrefs
	{
		const string FILE = "PlayerPrefs.json";
		static Dictionary<string, string> s_prefs = File.Exists(FILE)
			? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FILE))
			: new Dictionary<string, string>();

		public static bool HasKey(string _key) { return s_prefs.ContainsKey(_key); }
		public static string GetString(string _key) { return s_prefs.TryGetValue(_key, out string value) ? value : ""; }
		public static void SetString(string _key, string _value) { s_prefs[_key] = _value; Save(); }
		public static void DeleteAll() { s_prefs.Clear(); Save(); }
		static void Save() { File.WriteAllText(FILE, JsonSerializer.Serialize(s_prefs)); }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
	}

	//! A real GET, finished when the constructor returns.
	public class WWW : IDisposable
	{
		static readonly HttpClient s_client = new HttpClient();
		public string text = "";
		public string error;

		public WWW(string _url)
		{
			try
			{
				using (HttpResponseMessage response = s_client.GetAsync(_url).GetAwaiter().GetResult())
				{
					text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}

		public void Dispose() { }
	}

	public class PropertyAttribute : Attribute { }

	public class HeaderAttribute : PropertyAttribute
	{
		public HeaderAttribute(string _header) { }
	}
}

namespace UnityEngine.Purchasing { }
