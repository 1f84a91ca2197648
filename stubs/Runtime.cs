// Stand-in for the rest of the Unity engine that the game's scripts call: time, scene loading,
// input, saved settings, vectors and colours, sound, text and the device. What a player would see
// or hear is printed as one line.
namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
	}

	public static class Application
	{
		internal static bool quit;

		/// <summary>
		/// A name not in the scene list sets -1, which Frame reads as no load, so nothing happens;
		/// Unity logs an error.
		/// </summary>
		public static void LoadLevel(string name) => Engine.pending = Array.FindIndex(Engine.scenes, s => s.name == name);

		public static void Quit() => quit = true;
	}

	public static class Input
	{
		internal static KeyCode? held;

		public static Vector3 acceleration { get; internal set; }

		public static bool GetKey(KeyCode key) => held == key;
	}

	public enum KeyCode
	{
		Escape = 27,
	}

	/// <summary>
	/// Kept in a plain file in the working directory, so that settings survive a restart.
	/// </summary>
	public static class PlayerPrefs
	{
		private const string FileName = "PlayerPrefs.txt";
		private static Dictionary<string, int> values;

		private static Dictionary<string, int> Values => values ??= File.Exists(FileName)
			? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue) => Values.GetValueOrDefault(key, defaultValue);

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			File.WriteAllLines(FileName, Values.Select(p => p.Key + "=" + p.Value));
		}

		public static void DeleteAll()
		{
			Values.Clear();
			File.Delete(FileName);
		}
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Handheld
	{
		public static void Vibrate() => Console.WriteLine("Handheld.Vibrate");
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine("Debug.Log " + message);
	}

	public static class Mathf
	{
		public static int CeilToInt(float f) => (int)Math.Ceiling(f);
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero => default;

		public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);

		public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.x - b.x, a.y - b.y);

		public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);

		public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);

		public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);

		public override string ToString() => $"({x:F1}, {y:F1})";
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up => new(0, 1, 0);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			a = 1;
		}

		public static Color white => new(1, 1, 1);

		public static Color black => new(0, 0, 0);

		/// <summary>
		/// This prints plain numbers, as in RGBA(1, 1, 1, 1), where Unity prints three decimals.
		/// </summary>
		public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
	}

	/// <summary>
	/// Art is a blank placeholder: a named empty object.
	/// </summary>
	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;
		/// <summary>
		/// The flag is only stored: nothing here plays the clip when its object wakes, as Unity
		/// does.
		/// </summary>
		public bool playOnAwake = true;
		public float pitch = 1;
		private bool playing;

		public void Play()
		{
			playing = true;
			Console.WriteLine("AudioSource.Play " + clip);
		}

		public void Stop()
		{
			if (playing)
				Console.WriteLine("AudioSource.Stop " + clip);
			playing = false;
		}

		public void PlayOneShot(AudioClip clip) => Console.WriteLine("AudioSource.PlayOneShot " + clip);
	}

	public class GUIText : Component
	{
		public string text;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public static class Physics
	{
		public static Vector3 gravity;
	}

	/// <summary>
	/// Each frame a body falls under gravity over scaled time; colliders are circles, and a new
	/// overlap sends OnTriggerEnter2D to the scripts of both objects.
	/// </summary>
	public static class Physics2D
	{
		/// <summary>
		/// This starts at zero here, where Unity's default is (0, -9.81).
		/// </summary>
		public static Vector2 gravity;
		private static HashSet<(Collider2D, Collider2D)> touching = new();

		internal static void Step(float dt)
		{
			foreach (Rigidbody2D body in Engine.Live<Rigidbody2D>())
			{
				body.velocity = (body.velocity + gravity * body.gravityScale * dt) * (1 / (1 + body.drag * dt));
				body.transform.position += (Vector3)(body.velocity * dt);
			}
			CircleCollider2D[] circles = Engine.Live<CircleCollider2D>();
			var now = new HashSet<(Collider2D, Collider2D)>();
			var entered = new List<(Collider2D, Collider2D)>();
			for (int i = 0; i < circles.Length; i++)
			{
				for (int j = i + 1; j < circles.Length; j++)
				{
					Vector3 a = circles[i].transform.position, b = circles[j].transform.position;
					float reach = circles[i].radius + circles[j].radius;
					// Any overlapping pair counts as a trigger and nothing blocks; Unity sends
					// OnTriggerEnter2D only when one of the colliders is a trigger.
					if ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) < reach * reach && now.Add((circles[i], circles[j])) && !touching.Contains((circles[i], circles[j])))
						entered.Add((circles[i], circles[j]));
				}
			}
			touching = now;
			foreach ((Collider2D a, Collider2D b) in entered)
			{
				a.gameObject.SendMessage("OnTriggerEnter2D", b);
				b.gameObject.SendMessage("OnTriggerEnter2D", a);
			}
		}
	}

	public class Rigidbody2D : Component
	{
		public float gravityScale = 1;
		public float drag;
		internal Vector2 velocity;
	}

	public class Collider2D : Component
	{
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}
}
