// Stand-in for the Unity engine (UnityEngine): objects, components, behaviours, transforms and the
// attributes the scripts carry, written from those callers. Unity itself is not rebuilt here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		// A new active object named as the original, with its tag and layer; its components are not copied.
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			GameObject clone = new GameObject(source.name + "(Clone)");
			clone.tag = source.tag;
			clone.layer = source.layer;
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			// For a component original this returns the clone's Transform whatever T is, so the
			// cast throws when T is any other component type. Unity instead returns the clone's
			// copy of that component.
			return original is GameObject ? (T)(Object)clone : (T)(Object)clone.transform;
		}

		public static void Destroy(Object obj, float t)
		{
			Host.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}
	}

	public enum SendMessageOptions
	{
		DontRequireReceiver
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public Transform transform { get; private set; }
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			activeSelf = true;
			transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			transform.gameObject = this;
			this.components.Add(transform);
			Host.objects.Add(this);
			foreach (Type type in components)
				if (type != typeof(RectTransform))
					AddComponent(type);
		}

		internal bool activeInHierarchy
		{
			get { return activeSelf && (transform.parentTransform == null || transform.parentTransform.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value)
				return;
			activeSelf = value;
			if (activeInHierarchy)
				Host.Awaken(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!components.Any(c => required.type.IsInstanceOfType(c)))
					AddComponent(required.type);
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			// The name is copied only once, so renaming the object later leaves its components
			// with the old name. In Unity a component's name always reads and writes its object's
			// name.
			component.name = name;
			components.Add(component);
			if (activeInHierarchy && component is MonoBehaviour)
				Host.Awaken((MonoBehaviour)component);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		// Calls the method on every script of the object, with the value or with no argument.
		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
				Host.Call(script, methodName, value);
		}

		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			for (Transform t = transform; t != null; t = t.parentTransform)
				t.gameObject.SendMessage(methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			gameObject.SendMessageUpwards(methodName, value, options);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke(string methodName, float time)
		{
			Host.invokes.Add(new Host.Invocation { target = this, method = methodName, due = Time.time + time });
		}

		public bool IsInvoking(string methodName)
		{
			return Host.invokes.Any(i => i.target == this && i.method == methodName);
		}

		// Runs to the first yield now; the rest is resumed by the frames.
		public void StartCoroutine(IEnumerator routine)
		{
			Host.Resume(new Host.Invocation { target = this, routine = routine });
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		internal Quaternion localRotation = Quaternion.identity;
		public Vector3 localPosition;

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : parent.rotation.inverse * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : parent.rotation.inverse * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Transform parent
		{
			get { return parentTransform; }
			// Setting parent also keeps the local values, as SetParent does. Unity's parent setter
			// and its one-argument SetParent keep the world position and rotation instead.
			set { SetParent(value); }
		}

		// The local position and rotation are kept.
		public void SetParent(Transform newParent)
		{
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null)
				newParent.children.Add(this);
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public void Rotate(Vector3 eulers)
		{
			localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
		}
	}

	public class RectTransform : Transform
	{
		public enum Axis
		{
			Horizontal,
			Vertical
		}

		public Vector2 sizeDelta;

		public Rect rect { get { return new Rect { width = sizeDelta.x, height = sizeDelta.y }; } }

		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			if (axis == Axis.Horizontal)
				sizeDelta.x = size;
			else
				sizeDelta.y = size;
		}
	}

	// Inspector and editor attributes: they have no effect here.
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
	public class SerializeField : Attribute { }
	public class ExecuteInEditMode : Attribute { }
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName, int order) { } }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		internal Type type;

		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}
}
