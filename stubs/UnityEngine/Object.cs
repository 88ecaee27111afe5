// A stand-in for the Unity engine: the object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform), with fake null, Destroy, DontDestroyOnLoad and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		internal bool destroyed;

		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b)
		{
			if (!a || !b)
			{
				return !a && !b;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : other == null && destroyed;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static void Destroy(Object obj, float t = 0f)
		{
			Host.RequestDestroy(obj, Time.time + t);
		}

		/// <summary>
		/// This marks the root of a child's hierarchy as kept. Unity keeps only root objects and
		/// just warns when given a child.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			Transform t = target is GameObject go ? go.transform : ((Component)target).transform;
			while (t.parent != null)
			{
				t = t.parent;
			}
			t.gameObject.kept = true;
		}

		public static GameObject Instantiate(GameObject original)
		{
			return Instantiate(original, original.transform.position, original.transform.rotation);
		}

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copies = new Dictionary<Object, Object>();
			GameObject copy = Copy(original, copies);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			// References inside the copy are pointed at the copy's own objects.
			foreach (Component c in copies.Values.OfType<Component>())
			{
				for (Type type = c.GetType(); type != typeof(Component); type = type.BaseType)
				{
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = field.GetValue(c);
						if (value is Object o && copies.TryGetValue(o, out Object mapped))
						{
							field.SetValue(c, mapped);
						}
						else if (value is Object[] array && array.Any(e => e != null && copies.ContainsKey(e)))
						{
							var copied = (Object[])array.Clone();
							for (int i = 0; i < copied.Length; i++)
							{
								if (copied[i] != null && copies.TryGetValue(copied[i], out mapped))
								{
									copied[i] = mapped;
								}
							}
							field.SetValue(c, copied);
						}
					}
				}
			}
			Host.Add(copy);
			return copy;
		}

		private static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
		{
			var copy = new GameObject(original.name, false) { tag = original.tag, layer = original.layer, active = original.active };
			Transform from = original.transform;
			Transform to = copy.transform;
			to.localPosition = from.localPosition;
			to.localScale = from.localScale;
			to.eulerAngles = from.eulerAngles;
			to.up = from.up;
			copies[from] = to;
			copies[original] = copy;
			foreach (Component c in original.components.Where(c => c != from))
			{
				var clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				if (clone is Behaviour b)
				{
					b.awoken = b.started = false;
				}
				copy.components.Add(clone);
				copies[c] = clone;
			}
			foreach (Transform child in from.children)
			{
				Copy(child.gameObject, copies).transform.parent = to;
			}
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		internal bool active = true;

		internal bool kept;

		internal bool inScene;

		public string tag = "Untagged";

		public int layer;

		public Transform transform { get; }

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool addToScene)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			if (addToScene)
			{
				Host.Add(this);
			}
		}

		public bool activeSelf
		{
			get { return active; }
		}

		internal bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy)
			{
				Host.Wake(this);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			// Whatever its constructor's access, as the engine makes components.
			var component = (T)Activator.CreateInstance(typeof(T), true);
			component.gameObject = this;
			components.Add(component);
			if (component is Behaviour b && inScene && activeInHierarchy)
			{
				Host.Wake(b);
			}
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// This matches the whole name only. Unity also accepts a path with slashes.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Host.Active().FirstOrDefault(go => go.name == name);
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, while Unity throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Host.Active().FirstOrDefault(go => go.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Host.Active().Where(go => go.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		// What the player's show command prints of this component, if anything.
		internal virtual string Shown
		{
			get { return null; }
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;

		internal bool awoken;

		internal bool started;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var coroutine = new Coroutine { owner = this, routine = routine };
			Host.coroutines.Add(coroutine);
			Host.Step(coroutine);
			return coroutine;
		}

		public void StopAllCoroutines()
		{
			Host.coroutines.RemoveAll(c => c.owner == this);
		}

		public void Invoke(string methodName, float time)
		{
			Host.invokes.Add((this, methodName, Time.time + time));
		}

		public void CancelInvoke()
		{
			Host.invokes.RemoveAll(i => i.owner == this);
		}
	}

	public class Transform : Component
	{
		private Transform parentTransform;

		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;

		public Vector3 localScale = Vector3.one;

		public Vector3 eulerAngles;

		public Vector3 up = Vector3.up;

		public Quaternion rotation = Quaternion.identity;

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

		/// <summary>
		/// Only the parent's position is added. Unity also applies the parent's rotation and scale.
		/// </summary>
		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity
		{
			get { return default(Quaternion); }
		}
	}
}
