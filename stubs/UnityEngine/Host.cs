// Stand-in for the Unity engine (UnityEngine): the player loop, which Unity runs itself. Host is not
// Unity API: it is the player's part, called by the example and the tests to run frames and press keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Advertisements;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Host
	{
		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public IEnumerator routine;
			public float due;
			public int frame;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Invocation> routines = new List<Invocation>();
		internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static int frame;

		// One frame: the clock, pending Start, every Update, due Invokes and coroutines, layout, due Destroys.
		public static void Frame(float deltaTime)
		{
			frame++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input.down = Input.pressed;
			Input.pressed = new HashSet<KeyCode>();
			foreach (MonoBehaviour script in Scripts().Where(s => !s.started).ToList())
			{
				script.started = true;
				Call(script, "Start", null);
			}
			foreach (MonoBehaviour script in Scripts().Where(s => s.started).ToList())
				if (Running(script))
					Call(script, "Update", null);
			foreach (Invocation due in invokes.Where(i => i.due <= Time.time).ToList())
			{
				invokes.Remove(due);
				if (due.target)
					Call(due.target, due.method, null);
			}
			foreach (Invocation due in routines.Where(r => r.due <= Time.time && r.frame < frame).ToList())
			{
				routines.Remove(due);
				Resume(due);
			}
			foreach (GridLayoutGroup layout in Scripts().OfType<GridLayoutGroup>().ToList())
				layout.CalculateLayoutInputHorizontal();
			foreach (KeyValuePair<Object, float> due in destroys.Where(d => d.Value <= Time.time).ToList())
			{
				destroys.Remove(due);
				DestroyNow(due.Key);
			}
		}

		// The keyboard and mouse: a key counts as down on the first frame it is held.
		public static void Hold(KeyCode key, bool held)
		{
			if (!held)
			{
				Input.held.Remove(key);
				Input.pressed.Remove(key);
			}
			else if (Input.held.Add(key))
				Input.pressed.Add(key);
		}

		// An empty scene, the clock at 0, no keys held, the ad ready.
		public static void Reset()
		{
			objects.Clear();
			invokes.Clear();
			routines.Clear();
			destroys.Clear();
			frame = 0;
			Time.time = 0f;
			Time.deltaTime = 0f;
			Input.held.Clear();
			Input.pressed.Clear();
			Input.down.Clear();
			RenderSettings.ambientLight = new Color();
			RenderSettings.fogColor = new Color();
			Advertisement.ready = true;
			Advertisement.shown = 0;
		}

		static IEnumerable<MonoBehaviour> Scripts()
		{
			return objects.SelectMany(o => o.components).OfType<MonoBehaviour>().Where(Running);
		}

		static bool Running(MonoBehaviour script)
		{
			return script && script.enabled && script.gameObject && script.gameObject.activeInHierarchy;
		}

		// Awake for the scripts of an object that has become active, then for its active children.
		internal static void Awaken(GameObject o)
		{
			foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour>().ToList())
				if (o.activeInHierarchy)
					Awaken(script);
			foreach (Transform child in o.transform.children.ToList())
				if (child.gameObject.activeInHierarchy)
					Awaken(child.gameObject);
		}

		internal static void Awaken(MonoBehaviour script)
		{
			if (script.awoken)
				return;
			script.awoken = true;
			Call(script, "Awake", null);
		}

		internal static void Resume(Invocation routine)
		{
			if (!routine.target || !routine.routine.MoveNext())
				return;
			WaitForSeconds wait = routine.routine.Current as WaitForSeconds;
			routine.due = Time.time + (wait == null ? 0f : wait.seconds);
			routine.frame = frame;
			routines.Add(routine);
		}

		// Finds the method by name, private ones too, and calls it with the value or with no argument.
		// An exception is logged and the frame goes on, as in Unity.
		internal static void Call(MonoBehaviour script, string methodName, object value)
		{
			for (Type type = script.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (method == null)
					continue;
				try
				{
					method.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { value });
				}
				catch (TargetInvocationException e)
				{
					Console.Error.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + script.GetType().Name + "." + methodName + ")");
				}
				return;
			}
		}

		static void DestroyNow(Object obj)
		{
			obj.destroyed = true;
			Component component = obj as Component;
			if (component != null)
			{
				component.gameObject.components.Remove(component);
				return;
			}
			GameObject o = (GameObject)obj;
			objects.Remove(o);
			o.transform.SetParent(null);
			foreach (Component c in o.components)
				c.destroyed = true;
			foreach (Transform child in o.transform.children.ToList())
				DestroyNow(child.gameObject);
		}
	}
}
