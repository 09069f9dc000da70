// A plain stand-in for the Unity engine, not Unity itself: only the members that the scripts in src/ call.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
	}

	public class GameObject : Object
	{
		readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		/// <summary>
		/// Serialized strings left unset read "", as Unity's serializer leaves them; a MonoBehaviour
		/// joins the scene, which calls its Awake once built.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			foreach(FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				if(field.FieldType == typeof(string) && (field.IsPublic || field.IsDefined(typeof(SerializeField))) && field.GetValue(component) == null) field.SetValue(component, "");
			}
			MonoBehaviour behaviour = component as MonoBehaviour;
			if(behaviour != null) Engine.Add(behaviour);
			return component;
		}

		public T GetComponent<T>()
		{
			foreach(Component component in components) {
				if(component is T found) return found;
			}
			return default(T);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>
		/// Calls the script's own Awake, Start or Update, public or not, as the engine does.
		/// </summary>
		internal void Call(string message)
		{
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if(method != null) method.Invoke(this, null);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int minInclusive, int maxExclusive)
		{
			return random.Next(minInclusive, maxExclusive);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode
	{
		Space,
		A,
		P,
	}

	public static class Input
	{
		internal static KeyCode[] keysDown = new KeyCode[0];

		public static bool GetKeyDown(KeyCode key)
		{
			return Array.IndexOf(keysDown, key) >= 0;
		}
	}

	public struct AnimatorTransitionInfo
	{
		public int userNameHash;
	}

	/// <summary>
	/// Takes the calls and plays nothing.
	/// </summary>
	public class Animator : Behaviour
	{
		public static int StringToHash(string name)
		{
			return name.GetHashCode();
		}

		public void SetTrigger(string name)
		{
		}

		public void SetBool(string name, bool value)
		{
		}

		public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layerIndex)
		{
			return new AnimatorTransitionInfo();
		}
	}
}
