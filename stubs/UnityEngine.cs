// Stand-in for the Unity engine, which can't be had here: not the engine, only the members
// PlayUI calls, kept under Unity's names and signatures, and a host side (Engine, new GameObject,
// AddComponent, parenting, asset names) that builds a scene and lets time pass. Nothing is drawn
// or heard: a sound source keeps what it last played, a prefab is a blank placeholder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Host side: the objects of the loaded scene and the engine clock. Time passes in frames that
	/// end where the next coroutine is due or where the host's step ends; each frame's scaled time is
	/// its real time multiplied by the Time.timeScale at its start.
	/// </summary>
	public static class Engine
	{
		public static readonly List<GameObject> sceneObjects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		public static decimal realTime;
		public static decimal scaledTime;

		/// <summary>Drops the scene's objects and coroutines and puts RenderSettings back to Unity's defaults.</summary>
		public static void NewScene()
		{
			sceneObjects.Clear();
			coroutines.Clear();
			RenderSettings.skybox = null;
			RenderSettings.fog = false;
			RenderSettings.ambientIntensity = 1f;
		}

		/// <summary>Lets this many seconds of real time pass, resuming each coroutine when its wait is over.</summary>
		public static void Pass(decimal seconds)
		{
			decimal end = realTime + seconds;
			while (true)
			{
				Coroutine next = coroutines.MinBy(c => c.due);
				if (next == null)
					break;
				decimal wait = (next.due - scaledTime) / (decimal)Time.timeScale;
				if (realTime + wait > end)
					break;
				realTime += wait;
				scaledTime = next.due;
				next.Resume();
			}
			scaledTime += (end - realTime) * (decimal)Time.timeScale;
			realTime = end;
		}
	}

	public class Object
	{
		public string name { get; set; }

		public static Object Instantiate(Object original)
		{
			return new GameObject(original.name + "(Clone)");
		}
	}

	public sealed class GameObject : Object
	{
		readonly List<Component> components = new List<Component>();

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			AddComponent<Transform>();
			if (inScene)
				Engine.sceneObjects.Add(this);
		}

		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>A Transform added (a RectTransform, for a UI object) replaces the object's transform.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			if (component is Transform added)
			{
				components.Remove(transform);
				transform = added;
			}
			components.Add(component);
			return component;
		}

		/// <summary>The first object of that name that is active in the scene's hierarchy.</summary>
		public static GameObject Find(string name)
		{
			return Engine.sceneObjects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
		readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 position { get; set; }
		public Quaternion rotation { get; set; }

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		/// <summary>A direct child of that name, inactive ones too.</summary>
		public Transform Find(string name)
		{
			return children.FirstOrDefault(c => c.gameObject.name == name);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchoredPosition { get; set; }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs this behaviour's IEnumerator method of that name up to its first yield, then on the engine clock.</summary>
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			Coroutine coroutine = new Coroutine((IEnumerator)method.Invoke(this, null));
			Engine.coroutines.Add(coroutine);
			coroutine.Resume();
			return coroutine;
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		readonly IEnumerator routine;
		internal decimal due;

		internal Coroutine(IEnumerator routine)
		{
			this.routine = routine;
		}

		internal void Resume()
		{
			if (routine.MoveNext())
				due = Engine.scaledTime + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
			else
				Engine.coroutines.Remove(this);
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly decimal seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = (decimal)seconds;
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2})");
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
	}

	public struct Quaternion
	{
		public float x, y, z, w;
	}

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public void SetTexture(string name, Texture value)
		{
			textures[name] = value;
		}

		public Texture GetTexture(string name)
		{
			return textures.TryGetValue(name, out Texture value) ? value : null;
		}
	}

	public class Terrain : Behaviour
	{
		public TerrainData terrainData { get; set; }
	}

	public class TerrainData : Object
	{
		public SplatPrototype[] splatPrototypes { get; set; }
	}

	public sealed class SplatPrototype
	{
		public Texture2D texture { get; set; }
	}

	public class Light : Behaviour
	{
		public float intensity { get; set; } = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		/// <summary>Host side: the clip this source last played.</summary>
		public AudioClip lastPlayed { get; private set; }

		public void Play()
		{
			lastPlayed = clip;
		}

		public void PlayOneShot(AudioClip clip)
		{
			lastPlayed = clip;
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
	}

	public class BoxCollider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class Time
	{
		public static float timeScale { get; set; } = 1f;
	}

	public class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			return ints.TryGetValue(key, out int value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}
	}

	public class Resources
	{
		/// <summary>A blank placeholder named after the path, outside the scene.</summary>
		public static Object Load(string path)
		{
			return new GameObject(path, false);
		}
	}

	public class RenderSettings
	{
		public static Material skybox { get; set; }
		public static bool fog { get; set; }
		public static float ambientIntensity { get; set; } = 1f;
	}

	public class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public class Application
	{
		/// <summary>Host side: the scene last asked for, and the address last opened.</summary>
		public static string requestedLevel;
		public static string openedURL;

		public static void LoadLevel(string name)
		{
			requestedLevel = name;
		}

		public static void OpenURL(string url)
		{
			openedURL = url;
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public Sprite sprite { get; set; }
	}

	public class Button : MonoBehaviour
	{
		public Image image { get; set; }
	}

	public class Text : MonoBehaviour
	{
		public string text { get; set; } = "";
	}
}

// PlayUI imports these two; it uses nothing in them.
namespace UnityEngine.Purchasing { }
namespace UnityEngine.SocialPlatforms { }
