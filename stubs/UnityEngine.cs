// Stand-in for the Unity engine, which is not on this machine: only the members that src/, the
// example and the tests call. Engine.Frame plays the player loop.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
	internal static List<GameObject> objects = new();

	// Sets Time.deltaTime, calls Start once then Update, then resumes coroutines, on active objects.
	public static void Frame(float deltaTime)
	{
		Time.deltaTime = deltaTime;
		var behaviours = objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
		foreach (var b in behaviours) if (b.gameObject.activeSelf) b.Tick();
		foreach (var b in behaviours) b.Resume();
	}
}

public class Object
{
	public string name;
	/// <summary>
	/// Destroy is empty in this stub, so the object stays and keeps ticking; Unity removes it after
	/// the current frame.
	/// </summary>
	public static void Destroy(Object o) { }
}

public class GameObject : Object
{
	List<Component> components = new();
	public bool activeSelf { get; private set; } = true;
	public Transform transform;

	public GameObject(string name)
	{
		this.name = name;
		transform = AddComponent<Transform>();
		Engine.objects.Add(this);
	}

	public T AddComponent<T>() where T : Component, new()
	{
		var c = new T { gameObject = this };
		components.Add(c);
		if (activeSelf) (c as MonoBehaviour)?.Enable();
		return c;
	}

	public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();
	public T[] GetComponents<T>() => components.OfType<T>().ToArray();

	public void SetActive(bool value)
	{
		if (value == activeSelf) return;
		activeSelf = value;
		// Deactivating calls no OnDisable here, unlike Unity, which calls it on each script when
		// the object goes inactive.
		foreach (var b in GetComponents<MonoBehaviour>()) if (value) b.Enable(); else b.routines.Clear();
	}

	public void SendMessage(string method)
	{
		// A method that no script has is skipped silently here; Unity's default SendMessage logs
		// an error when no receiver is found.
		foreach (var b in GetComponents<MonoBehaviour>()) b.Call(method);
	}
}

public class Component : Object
{
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
	public Renderer renderer => GetComponent<Renderer>();
	public T GetComponent<T>() => gameObject.GetComponent<T>();
	public T[] GetComponents<T>() => gameObject.GetComponents<T>();
}

public class MonoBehaviour : Component
{
	internal List<IEnumerator> routines = new();
	bool awake, started;

	internal void Call(string method) =>
		GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);

	internal void Enable()
	{
		if (!awake) Call("Awake");
		awake = true;
		Call("OnEnable");
	}

	internal void Tick()
	{
		if (!started) Call("Start");
		started = true;
		if (gameObject.activeSelf) Call("Update");
	}

	internal void Resume()
	{
		foreach (var r in routines.ToList())
			if (gameObject.activeSelf && routines.Contains(r) && !r.MoveNext()) routines.Remove(r);
	}

	// Runs to the first yield at once; every yield waits one frame.
	public void StartCoroutine(IEnumerator routine)
	{
		if (routine.MoveNext()) routines.Add(routine);
	}
}

public class Transform : Component { public Vector3 localScale = new Vector3(1, 1, 1); }

public struct Vector3
{
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 forward => new Vector3(0, 0, 1);
}

public struct Color
{
	public float r, g, b, a;
	public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
}

public class Renderer : Component { public Material material = new(); }

public class Material
{
	public Texture mainTexture;
	public Color color = new Color(1, 1, 1);
}

public class Texture : Object { public int width, height, anisoLevel; }

// Keeps RGBA32 pixels in PNG row order, top row first; Unity's y = 0 is the bottom row.
public class Texture2D : Texture
{
	byte[] pixels;

	public Texture2D(int width, int height)
	{
		this.width = width;
		this.height = height;
		pixels = new byte[width * height * 4];
	}

	int At(int x, int y) => ((height - 1 - y) * width + x) * 4;

	public Color GetPixel(int x, int y)
	{
		int i = At(x, y);
		return new Color(pixels[i] / 255f, pixels[i + 1] / 255f, pixels[i + 2] / 255f, pixels[i + 3] / 255f);
	}

	public void SetPixel(int x, int y, Color color)
	{
		float[] v = { color.r, color.g, color.b, color.a };
		for (int k = 0; k < 4; k++) pixels[At(x, y) + k] = (byte)(Mathf.Clamp01(v[k]) * 255 + 0.5f);
	}

	/// <summary>
	/// Apply does nothing here, because SetPixel writes the stored bytes directly; in Unity, pixel
	/// changes reach the GPU only after Apply.
	/// </summary>
	public void Apply() { }

	public byte[] EncodeToPNG()
	{
		var png = new MemoryStream();
		new StbImageWriteSharp.ImageWriter().WritePng(pixels, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, png);
		return png.ToArray();
	}

	public bool LoadImage(byte[] data)
	{
		var image = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
		(width, height, pixels) = (image.Width, image.Height, image.Data);
		return true;
	}
}

// Stands in for the controller asset too: starts in "idle"; a trigger or Play enters the state of that name.
public class Animator : Component
{
	string state = "idle";
	Dictionary<string, object> parameters = new();

	public void SetTrigger(string name) => state = name;
	/// <summary>
	/// The state changes at once in this stub, so GetCurrentAnimatorStateInfo sees it in the same
	/// frame; Unity applies Play and triggers on the animator's next update.
	/// </summary>
	public void Play(string name) => state = name;
	public void SetBool(string name, bool value) => parameters[name] = value;
	public bool GetBool(string name) => parameters.GetValueOrDefault(name) is true;
	public void SetFloat(string name, float value) => parameters[name] = value;
	public float GetFloat(string name) => parameters.GetValueOrDefault(name) as float? ?? 0;
	public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { state = state };
}

public struct AnimatorStateInfo
{
	internal string state;
	public bool IsName(string name) => name == state;
}

// Stands in for the speaker: Play only marks the source as playing.
public class AudioSource : Component
{
	public AudioClip clip;
	public float volume = 1;
	public bool isPlaying;
	public void Play() => isPlaying = true;
}

public class AudioClip : Object { }

public class TextAsset : Object
{
	public string text;
	public TextAsset(string text) { this.text = text; }
}

// Art and sound are not on this machine: every asset loads as a blank one of that name.
public static class Resources
{
	public static T Load<T>(string name) where T : Object, new() => new T { name = name };
}

// Fetches its URL over HTTP when it is made.
public class WWW
{
	byte[] bytes;
	public string text, error;

	public WWW(string url)
	{
		try
		{
			// The request blocks here until the whole response arrives, while Unity's WWW
			// downloads in the background and is waited on by yielding it.
			var response = new HttpClient().GetAsync(url).Result;
			bytes = response.Content.ReadAsByteArrayAsync().Result;
			text = System.Text.Encoding.UTF8.GetString(bytes);
			if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
		}
		catch (System.Exception e) { error = e.GetBaseException().Message; }
	}

	public Texture2D texture
	{
		get { var t = new Texture2D(0, 0); t.LoadImage(bytes); return t; }
	}
}

public static class Random
{
	static System.Random random = new();
	public static int Range(int min, int max) => random.Next(min, max);
}

public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

public static class Application
{
	public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
	/// <summary>
	/// OpenURL only prints the address here, and the banner test reads that output back; Unity
	/// opens the address.
	/// </summary>
	public static void OpenURL(string url) => System.Console.WriteLine("OpenURL " + url);
}

public static class Mathf { public static float Clamp01(float value) => System.Math.Clamp(value, 0f, 1f); }

public static class Time { public static float deltaTime; }
