// Stand-in for the engine's (Unity's) object model: objects, game objects, components, behaviours
// and transforms, with only the members that the game's scripts call. Not the engine's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal string m_szName = string.Empty;
		internal bool m_bDestroyed;

		// A component answers with its game object's name, as in the engine.
		public string name
		{
			get { return this is Component component ? component.gameObject.name : m_szName; }
			set { if (this is Component component) component.gameObject.name = value; else m_szName = value; }
		}

		// False once destroyed, as the engine's objects test.
		public static implicit operator bool(Object obj)
		{
			return !ReferenceEquals(obj, null) && !obj.m_bDestroyed;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		// Destroys at once; a game object takes its children and components with it.
		public static void Destroy(Object obj)
		{
			if (!obj)
				return;
			if (obj is GameObject gameObject)
			{
				foreach (Transform child in gameObject.transform)
					Destroy(child.gameObject);
				gameObject.transform.SetParentOnly(null);
				foreach (Component component in gameObject.m_Components)
					component.m_bDestroyed = true;
				Host.m_Objects.Remove(gameObject);
			}
			else if (obj is Component component)
			{
				if (component is Transform)
				{
					Destroy(component.gameObject);
					return;
				}
				component.gameObject.m_Components.Remove(component);
			}
			obj.m_bDestroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
		}

		// Copies a game object with its children and components; for a component, the copy's
		// matching component is returned. References inside the copied hierarchy point at the copy.
		public static Object Instantiate(Object original)
		{
			GameObject source = original is Component originalComponent ? originalComponent.gameObject : (GameObject)original;
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = CopyHierarchy(source, copies);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = source.transform.position;
			copy.transform.localRotation = source.transform.rotation;
			foreach (KeyValuePair<Object, Object> pair in copies)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, copies);
			return copies[original];
		}

		static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject(source.name);
			copy.active = source.active;
			copies[source] = copy;
			copies[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			foreach (Component component in source.m_Components)
				if (!(component is Transform))
					copies[component] = copy.AddComponent(component.GetType());
			foreach (Transform child in source.transform)
			{
				GameObject childCopy = CopyHierarchy(child.gameObject, copies);
				childCopy.transform.SetParentOnly(copy.transform);
			}
			return copy;
		}

		// Copies what the engine would serialize: public fields of plain values, engine objects and
		// arrays of them.
		static void CopyFields(Object source, Object copy, Dictionary<Object, Object> copies)
		{
			for (Type type = source.GetType(); type != typeof(Component); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					if (field.IsNotSerialized || field.IsInitOnly)
						continue;
					Type fieldType = field.FieldType;
					object value = field.GetValue(source);
					if (value is System.Array array)
					{
						System.Array arrayCopy = (System.Array)array.Clone();
						for (int i = 0; i < arrayCopy.Length; ++i)
							arrayCopy.SetValue(Remap(arrayCopy.GetValue(i), copies), i);
						field.SetValue(copy, arrayCopy);
					}
					else if (fieldType.IsValueType || fieldType == typeof(string) || typeof(Object).IsAssignableFrom(fieldType) || (fieldType.IsDefined(typeof(SerializableAttribute), false) && fieldType.Namespace != "System.Collections"))
						field.SetValue(copy, Remap(value, copies));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> copies)
		{
			return value is Object obj && copies.TryGetValue(obj, out Object copy) ? copy : value;
		}
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			return (ScriptableObject)Activator.CreateInstance(type);
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component>();
		Transform m_Transform;

		// Only this object's own flag: children keep theirs, hence SetActiveRecursively.
		public bool active = true;

		public GameObject(string name)
		{
			m_szName = name;
			m_Transform = (Transform)AddComponent(typeof(Transform));
			Host.m_Objects.Add(this);
		}

		public Transform transform
		{
			get { return m_Transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in m_Transform)
				child.gameObject.SetActiveRecursively(state);
		}

		// The new component wakes on the next frame, after its fields are set.
		public Component AddComponent(Type componentType)
		{
			Component component = (Component)Activator.CreateInstance(componentType);
			component.m_GameObject = this;
			m_Components.Add(component);
			Host.m_PendingAwake.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			return m_Components.Find(type.IsInstanceOfType);
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		// Calls the named method on every behaviour of this object that has it.
		public void SendMessage(string methodName)
		{
			foreach (Component component in m_Components.ToArray())
				Host.Call(component, methodName);
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;
		internal bool m_bStarted;

		public GameObject gameObject
		{
			get { return m_GameObject; }
		}

		public Transform transform
		{
			get { return m_GameObject.transform; }
		}

		public Renderer renderer
		{
			get { return (Renderer)GetComponent(typeof(Renderer)); }
		}

		public AudioSource audio
		{
			get { return (AudioSource)GetComponent(typeof(AudioSource)); }
		}

		public Component GetComponent(Type type)
		{
			return m_GameObject.GetComponent(type);
		}

		public T GetComponent<T>() where T : Component
		{
			return m_GameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message)
		{
			Debug.Log(message);
		}

		public Coroutine StartCoroutine_Auto(IEnumerator routine)
		{
			return Host.StartCoroutine(this, routine, null);
		}

		// A method returning IEnumerator runs as a coroutine that StopCoroutine can stop by name;
		// any other method is simply called.
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			object result = method.Invoke(this, null);
			return result is IEnumerator routine ? Host.StartCoroutine(this, routine, methodName) : null;
		}

		public void StopCoroutine(string methodName)
		{
			Host.StopCoroutine(this, methodName);
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform m_Parent;
		List<Transform> m_Children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;

		// Keeps the world position and rotation, as the engine does.
		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				Vector3 vPosition = position;
				Quaternion qRotation = rotation;
				SetParentOnly(value);
				position = vPosition;
				rotation = qRotation;
			}
		}

		internal void SetParentOnly(Transform newParent)
		{
			if (m_Parent != null)
				m_Parent.m_Children.Remove(this);
			m_Parent = newParent;
			if (m_Parent != null)
				m_Parent.m_Children.Add(this);
		}

		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.position + m_Parent.rotation * localPosition; }
			set { localPosition = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * (value - m_Parent.position); }
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
			set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		// A path of child names separated by '/'; null when a name is missing.
		public Transform Find(string name)
		{
			Transform current = this;
			foreach (string szPart in name.Split('/'))
			{
				current = current.m_Children.Find(child => child.name == szPart);
				if (current == null)
					return null;
			}
			return current;
		}

		public IEnumerator GetEnumerator()
		{
			return m_Children.ToArray().GetEnumerator();
		}
	}
}
