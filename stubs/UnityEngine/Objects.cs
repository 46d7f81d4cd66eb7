// Stand-in for the Unity engine (old 4.x API): game objects, components and their messages.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public Camera camera
		{
			get { return gameObject.GetComponent<Camera>(); }
		}

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(routine);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
	}

	public class Camera : Behaviour
	{
	}

	public class GameObject : Object
	{
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			Engine.objects.Add(this);
		}

		// Adds a component; the inspector values are set before it gets Awake, as in a scene.
		public T AddComponent<T>(Action<T> inspector = null) where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			component.name = name;
			if (inspector != null)
				inspector(component);
			components.Add(component);
			Engine.SendMessage(component, "Awake");
			return component;
		}

		/// <summary>
		/// The transform is kept out of the component list, so GetComponent&lt;Transform&gt;()
		/// gives null in this stub, unlike Unity, which returns the object's Transform.
		/// </summary>
		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components) {
				if (c is T)
					return c as T;
			}
			return null;
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.Find(o => o.name == name);
		}
	}

	public class YieldInstruction
	{
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Coroutine : YieldInstruction
	{
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal double resumeAt;
		internal bool done;
	}

	public class AsyncOperation : YieldInstruction
	{
	}
}
