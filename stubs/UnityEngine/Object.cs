// A plain stand-in for the Unity engine, not the engine: scene objects, their components and the
// messages Unity sends them, with only the members that this project's scripts and its host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object o) {
			return o is not null && !o.destroyed;
		}

		public static Object Instantiate (Object original) {
			// Only a GameObject can be cloned in this stub, and any other Object fails the cast;
			// Unity's Instantiate also copies other Object types.
			return ((GameObject)original).Clone ();
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject clone = ((GameObject)original).Clone ();
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		public static void DestroyImmediate (Object obj) {
			obj.destroyed = true;
			if (obj is GameObject g) {
				GameObject.scene.Remove (g);
				g.components.ForEach (c => c.destroyed = true);
			}
		}

		internal Object Copy () {
			return (Object)MemberwiseClone ();
		}
	}

	public sealed class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		internal bool active = true;
		public string tag;

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform> ();
			scene.Add (this);
		}

		public Transform transform { get { return GetComponent<Transform> (); } }

		public GUIText guiText { get { return GetComponent<GUIText> (); } }

		public T AddComponent<T> () where T : Component, new () {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public void SetActive (bool value) {
			active = value;
		}

		public static GameObject Find (string name) {
			return scene.FirstOrDefault (g => g.active && g.name == name);
		}

		public static GameObject FindWithTag (string tag) {
			return FindGameObjectsWithTag (tag).FirstOrDefault ();
		}

		/// <summary>
		/// Any tag string is matched here, so an undefined tag gives an empty array, and
		/// FindWithTag gives null; Unity throws for a tag not defined in its tag manager.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return scene.Where (g => g.active && g.tag == tag).ToArray ();
		}

		public void SendMessage (string methodName) {
			bool received = false;
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour> ().ToArray ())
				received |= behaviour.Call (methodName);
			if (!received)
				Console.WriteLine ("SendMessage " + methodName + " has no receiver!");
		}

		// The clone and its components; any reference to the original or its components, alone or
		// in an array, is pointed at the clone's.
		internal GameObject Clone () {
			GameObject clone = new GameObject (name + "(Clone)") { tag = tag, active = active };
			Dictionary<Object, Object> map = new Dictionary<Object, Object> { [this] = clone };
			clone.components = components.Select (c => {
				Component copy = (Component)c.Copy ();
				copy.gameObject = clone;
				map[c] = copy;
				return copy;
			}).ToList ();
			foreach (Component copy in clone.components)
				for (Type type = copy.GetType (); type != typeof (Component); type = type.BaseType)
					foreach (FieldInfo field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object value = field.GetValue (copy);
						if (value is Object o && map.ContainsKey (o))
							field.SetValue (copy, map[o]);
						else if (value is Object[] array) {
							Object[] remapped = (Object[])array.Clone ();
							for (int i = 0; i < remapped.Length; i++)
								if (remapped[i] is not null && map.ContainsKey (remapped[i]))
									remapped[i] = map[remapped[i]];
							field.SetValue (copy, remapped);
						}
					}
			return clone;
		}
	}

	public class Component : Object {
		internal GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		// Runs the named IEnumerator method, private ones too, to its first yield at once.
		public void StartCoroutine (string methodName) {
			// Unity's StartCoroutine returns a Coroutine handle; this stub's returns nothing.
			Application.StartCoroutine (this, (IEnumerator)Method (methodName).Invoke (this, BindingFlags.DoNotWrapExceptions, null, null, null));
		}

		// Calls the named method without arguments, as Unity calls its messages; false when there is none.
		internal bool Call (string methodName) {
			MethodInfo method = Method (methodName);
			method?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, null, null);
			return method != null;
		}

		MethodInfo Method (string methodName) {
			return GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = new Quaternion (0, 0, 0, 1);

		/// <summary>
		/// This stub's eulerAngles can only be set; Unity's can also be read.
		/// </summary>
		public Vector3 eulerAngles { set { rotation = Quaternion.Euler (value.x, value.y, value.z); } }

		// Moves in the object's own frame.
		public void Translate (float x, float y, float z) {
			position = position + rotation * new Vector3 (x, y, z);
		}
	}

	public class Animator : Component {
		public RuntimeAnimatorController runtimeAnimatorController;
		public bool applyRootMotion;
	}

	public class RuntimeAnimatorController : Object {
	}

	public class GUIText : Component {
		public string text;
	}
}
