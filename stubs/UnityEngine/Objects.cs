// Stand-in for the Unity engine: the objects of a scene and their components.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }

		/// <summary>The object and its children leave the scene at the end of the frame.</summary>
		public static void Destroy(Object obj) => Engine.doomed.Add(obj);

		/// <summary>An active copy of a GameObject, with copies of its components and their field values.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject from = (GameObject) original, copy = new GameObject(from.name) { tag = from.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = from.transform.localScale;
			foreach (Component c in from.components.Where(c => !(c is Transform))) {
				copy.Add(c.Copy());
			}
			return copy;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;

		/// <summary>Active, in the scene and under active parents.</summary>
		internal bool live => activeSelf && Engine.Objects.Contains(this) && (transform.parent?.gameObject.live ?? true);

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.Objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() => (T) Add(new T());

		internal Component Add(Component c) {
			c.gameObject = this;
			components.Add(c);
			Engine.Send(c, "Awake");
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public void SetActive(bool value) => activeSelf = value;

		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Objects.Where(o => o.live && o.tag == tag).ToArray();
	}

	public class Component : Object {
		internal bool started;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal Component Copy() {
			Component c = (Component) MemberwiseClone();
			c.started = false;
			return c;
		}
	}

	/// <summary>Position and rotation are kept relative to the parent, so a child moves with it.</summary>
	public class Transform : Component {
		private Vector3 localPosition;
		private Quaternion localRotation = Quaternion.identity;
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent {
			get => parentTransform;
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 up => rotation * Vector3.up;

		public Transform Find(string name) => children.Find(c => c.name == name);

		/// <summary>Turns by euler angles in degrees about its own axes: z, then x, then y.</summary>
		public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.AngleAxis(eulers.y, Vector3.up)
			* Quaternion.AngleAxis(eulers.x, new Vector3(1, 0, 0)) * Quaternion.AngleAxis(eulers.z, Vector3.forward);

		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
	}

	public class Collider : Component {
		public bool isTrigger;
	}

	/// <summary>A sphere about its transform's position.</summary>
	public class SphereCollider : Collider {
		public float radius = 0.5f;
	}

	/// <summary>Marks an object that physics moves: only its contacts send messages.</summary>
	public class Rigidbody : Component {
	}

	public class Animator : Behaviour {
		public string state { get; private set; }

		public void Play(string stateName) => state = stateName;
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class RawImage : Behaviour {
	}
}
