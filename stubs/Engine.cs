// Stand-in for the Unity engine's objects and player loop: game objects and their components,
// script messages found by name, Invoke and coroutines on scaled time, destruction at the end of
// the frame, and scene loads. Plain and deterministic, with no rendering; a frame is a fixed
// 0.02 s. Engine is the part that the host drives.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public override string ToString() => name;

		public static void Destroy(Object obj, float t = 0)
		{
			if (t > 0)
				Engine.timers.Add(new Engine.Timer { doomed = obj, due = Engine.now + t });
			else if (obj != null)
				Engine.doomed.Add(obj);
		}

		/// <summary>
		/// This casts to GameObject, so passing a Component throws here, unlike Unity, which keeps
		/// that component's whole object.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

		/// <summary>
		/// Only a Prefab can be copied here, and the copy is built fresh; Unity clones any Object,
		/// including live ones.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject copy = null;
			Engine.Build(() => copy = ((Prefab)original).build());
			return copy;
		}
	}

	/// <summary>
	/// A prefab as Resources.Load gives it: each Instantiate builds a fresh copy.
	/// </summary>
	internal class Prefab : Object
	{
		internal Func<GameObject> build;
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new();

		/// <summary>
		/// A path with no asset throws KeyNotFoundException here, unlike Unity, which returns null.
		/// </summary>
		public static Object Load(string path) => assets[path];

		/// <summary>
		/// The type is ignored here; Unity returns only an asset of that type.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance) => assets[path];
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new();
		internal bool activeSelf = true;
		internal bool kept;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent required in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (!components.Any(required.type.IsInstanceOfType))
					AddComponent(required.type);
			}
			var component = (Component)Activator.CreateInstance(componentType);
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour script)
				Engine.Fresh(script);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T[] GetComponentsInChildren<T>() => Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

		internal IEnumerable<GameObject> Tree() => transform.children.SelectMany(t => t.gameObject.Tree()).Prepend(this);

		public void SetActive(bool value)
		{
			activeSelf = value;
			Engine.Sync(this);
		}

		/// <summary>
		/// A message that no script takes is skipped silently here, while Unity by default logs an
		/// error.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
				Engine.Send(script, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform => gameObject.transform;

		public string tag => gameObject.tag;

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
	}

	public class Transform : Component
	{
		/// <summary>
		/// This is a plain world position: moving a parent leaves its children where they are,
		/// unlike Unity, where children move with their parent.
		/// </summary>
		public Vector3 position;
		internal readonly List<Transform> children = new();
		private Transform parentTransform;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public void Translate(Vector3 translation) => position += translation;
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken;
		internal bool enabled;
		internal bool started;

		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, due = Engine.now + time, repeat = repeatRate });

		public void CancelInvoke(string methodName) => Engine.timers.RemoveAll(t => t.owner == this && t.method == methodName);

		/// <summary>
		/// Unlike Unity, a routine keeps running while its object is inactive. One started in Start
		/// or Update that yields null runs again in the same frame, since the timer pass comes
		/// after Update.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			var timer = new Engine.Timer { owner = this, routine = routine };
			Engine.timers.Add(timer);
			Engine.Step(timer);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class RequireComponent : Attribute
	{
		internal readonly Type type;

		public RequireComponent(Type requiredComponent) => type = requiredComponent;
	}

	public class HideInInspector : Attribute
	{
	}

	internal static class Engine
	{
		internal class Timer
		{
			internal MonoBehaviour owner;
			internal string method;
			internal IEnumerator routine;
			internal Object doomed;
			internal double due;
			internal double repeat;
		}

		internal static readonly List<GameObject> objects = new();
		internal static readonly List<Timer> timers = new();
		internal static readonly List<Object> doomed = new();
		internal static (string name, Action build)[] scenes;
		internal static int pending = -1;
		internal static double now;
		private static readonly List<MonoBehaviour> fresh = new();
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new();
		private static int building;

		/// <summary>
		/// Ends every object, as closing the game does, so that the host can start it again.
		/// </summary>
		internal static void Reset()
		{
			foreach (GameObject g in objects.ToArray())
				Kill(g);
			timers.Clear();
			pending = -1;
			Application.quit = false;
			Input.acceleration = default;
		}

		/// <summary>
		/// Runs one frame; true when a scene was loaded at its end.
		/// </summary>
		internal static bool Frame()
		{
			float dt = 0.02f * Time.timeScale;
			now += 0.02 * Time.timeScale;
			Physics2D.Step(dt);
			foreach (MonoBehaviour script in Live<MonoBehaviour>())
			{
				if (script.enabled && !script.started)
				{
					script.started = true;
					Send(script, "Start");
				}
			}
			foreach (MonoBehaviour script in Live<MonoBehaviour>())
			{
				if (script.enabled && script.started)
					Send(script, "Update");
			}
			foreach (Timer timer in timers.Where(t => t.due <= now + 1e-6).ToArray())
			{
				if (!timers.Contains(timer))
					continue;
				if (timer.routine != null)
					Step(timer);
				else if (timer.repeat > 0)
					timer.due += timer.repeat;
				else
					timers.Remove(timer);
				if (timer.doomed != null)
					doomed.Add(timer.doomed);
				if (timer.method != null)
					Send(timer.owner, timer.method);
			}
			foreach (Object obj in doomed.ToArray())
				Kill(obj);
			doomed.Clear();
			if (pending < 0)
				return false;
			int index = pending;
			pending = -1;
			foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.kept).ToArray())
				Kill(g);
			Build(scenes[index].build);
			foreach (MonoBehaviour script in Live<MonoBehaviour>())
				Send(script, "OnLevelWasLoaded", index);
			return true;
		}

		internal static T[] Live<T>() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

		/// <summary>
		/// Builds a scene or prefab whole, then wakes its scripts, as Unity does once it is loaded.
		/// </summary>
		internal static void Build(Action build)
		{
			building++;
			build();
			if (--building > 0)
				return;
			MonoBehaviour[] made = fresh.ToArray();
			fresh.Clear();
			foreach (MonoBehaviour script in made)
				Sync(script);
		}

		internal static void Fresh(MonoBehaviour script)
		{
			if (building > 0)
				fresh.Add(script);
			else
				Sync(script);
		}

		internal static void Sync(GameObject root)
		{
			if (building == 0)
			{
				foreach (MonoBehaviour script in root.Tree().SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray())
					Sync(script);
			}
		}

		/// <summary>
		/// Sends Awake (once), OnEnable or OnDisable when a script's object has come or gone.
		/// </summary>
		private static void Sync(MonoBehaviour script)
		{
			bool active = script.gameObject.activeInHierarchy && !script.destroyed;
			if (active == script.enabled)
				return;
			script.enabled = active;
			if (active && !script.awoken)
			{
				script.awoken = true;
				Send(script, "Awake");
			}
			Send(script, active ? "OnEnable" : "OnDisable");
		}

		private static void Kill(Object obj)
		{
			if (obj.destroyed)
				return;
			if (obj is GameObject root)
			{
				foreach (GameObject g in root.Tree().ToArray())
				{
					g.destroyed = true;
					objects.Remove(g);
					g.components.ForEach(c => c.destroyed = true);
				}
				// Scripts get OnDisable here but no OnDestroy, which Unity also sends.
				Sync(root);
				root.transform.parent = null;
			}
			else
			{
				var component = (Component)obj;
				component.destroyed = true;
				component.gameObject.components.Remove(component);
				if (component is MonoBehaviour script)
					Sync(script);
			}
			timers.RemoveAll(t => t.owner != null && t.owner.destroyed);
		}

		internal static void Step(Timer timer)
		{
			if (timer.routine.MoveNext())
				timer.due = now + ((timer.routine.Current as WaitForSeconds)?.seconds ?? 0);
			else
				timers.Remove(timer);
		}

		internal static void Send(MonoBehaviour script, string name, object value = null)
		{
			if (!methods.TryGetValue((script.GetType(), name), out MethodInfo method))
				methods[(script.GetType(), name)] = method = script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				method?.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine("Exception: " + e.InnerException);
			}
		}
	}
}
