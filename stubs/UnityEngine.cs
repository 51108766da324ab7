// Stand-in for the game engine (the UnityEngine API), which is not rebuilt here: only the members
// that the game's scripts call, plus the host calls that play the engine's and the device's part.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		Android
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaLocalAreaNetwork
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		// Set by the host to take the device off line.
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		// The last URL that the game opened.
		public static string openedURL;

		public static string streamingAssetsPath
		{
			get { return Folder("streamingAssets"); }
		}

		public static string persistentDataPath
		{
			get { return Folder("persistentData"); }
		}

		static string Folder(string name)
		{
			return Directory.CreateDirectory(Path.Combine(Environment.CurrentDirectory, name)).FullName;
		}

		public static void OpenURL(string url)
		{
			openedURL = url;
		}

		/// <summary>
		/// Sends OnApplicationQuit, then OnDestroy, to every live component, which is then gone.
		/// </summary>
		public static void Quit()
		{
			MonoBehaviour[] quitting = MonoBehaviour.live.ToArray();
			MonoBehaviour.live.Clear();
			Send(quitting, "OnApplicationQuit");
			Send(quitting, "OnDestroy");
		}

		/// <summary>
		/// Host call: the player leaves the game (true) or comes back to it (false).
		/// </summary>
		public static void Pause(bool paused)
		{
			Send(MonoBehaviour.live.ToArray(), "OnApplicationPause", paused);
		}

		static void Send(MonoBehaviour[] components, string message, params object[] args)
		{
			foreach (MonoBehaviour component in components)
			{
				MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null)
					method.Invoke(component, args);
			}
		}
	}

	public class GameObject
	{
		public string name;

		public GameObject(string name)
		{
			this.name = name;
		}

		public T AddComponent<T>() where T : MonoBehaviour
		{
			T component = Activator.CreateInstance<T>();
			component.gameObject = this;
			MonoBehaviour.live.Add(component);
			return component;
		}
	}

	public class MonoBehaviour
	{
		internal static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();

		public GameObject gameObject { get; internal set; }
	}

	/// <summary>
	/// The device's Java side: a static int field of a class is read and written by its handles.
	/// FindClass gives a local reference, which EndFrame frees; NewGlobalRef gives one that lasts.
	/// </summary>
	public static class AndroidJNI
	{
		static readonly List<string> fields = new List<string>();
		static readonly List<string> references = new List<string>();
		static readonly List<IntPtr> locals = new List<IntPtr>();
		static readonly Dictionary<IntPtr, int> intFields = new Dictionary<IntPtr, int>();

		static IntPtr Reference(string className)
		{
			references.Add(className);
			return new IntPtr(references.Count);
		}

		static string ClassOf(IntPtr clazz)
		{
			string className = references[(int)clazz - 1];
			if (className == null)
				throw new InvalidOperationException("JNI ERROR: use of a deleted local reference " + clazz);
			return className;
		}

		public static IntPtr FindClass(string name)
		{
			IntPtr local = Reference(name);
			locals.Add(local);
			return local;
		}

		public static IntPtr NewGlobalRef(IntPtr obj)
		{
			return Reference(ClassOf(obj));
		}

		/// <summary>
		/// Host call: the native frame returns to Java, which frees its local references.
		/// </summary>
		public static void EndFrame()
		{
			foreach (IntPtr local in locals)
				references[(int)local - 1] = null;
			locals.Clear();
		}

		public static IntPtr GetStaticFieldID(IntPtr clazz, string name, string sig)
		{
			string field = ClassOf(clazz) + "." + name + ":" + sig;
			if (!fields.Contains(field))
				fields.Add(field);
			return new IntPtr(fields.IndexOf(field) + 1);
		}

		public static int GetStaticIntField(IntPtr clazz, IntPtr fieldID)
		{
			ClassOf(clazz);
			int value;
			intFields.TryGetValue(fieldID, out value);
			return value;
		}

		public static void SetStaticIntField(IntPtr clazz, IntPtr fieldID, int val)
		{
			ClassOf(clazz);
			intFields[fieldID] = val;
		}
	}

	/// <summary>
	/// Reads the file that the URL names at once; a missing file gives no bytes.
	/// </summary>
	public class WWW
	{
		public readonly bool isDone = true;
		public readonly byte[] bytes;

		public WWW(string url)
		{
			bytes = File.Exists(url) ? File.ReadAllBytes(url) : new byte[0];
		}
	}
}
