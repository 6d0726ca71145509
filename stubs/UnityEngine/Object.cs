// Stand-in for Unity's scene objects (Object, GameObject, Component, Behaviour, MonoBehaviour, Transform).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine {

public class Object {
	private string myName;
	internal bool myDestroyed;

	public virtual string name { get { return myName; } set { myName = value; } }

	internal virtual bool isAlive() { return !myDestroyed; }

	public static implicit operator bool(Object o) { return !(o is null) && o.isAlive(); }

	public static bool operator ==(Object a, Object b) {
		bool aNull = !a;
		bool bNull = !b;
		if (aNull || bNull) {
			return aNull && bNull;
		}
		return ReferenceEquals(a, b);
	}

	public static bool operator !=(Object a, Object b) { return !(a == b); }
	public override bool Equals(object o) { return ReferenceEquals(this, o); }
	public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

	/// <summary>
	/// Only GameObjects can be cloned here: a Component argument fails the cast, where Unity clones
	/// its object and returns the copied component.
	/// </summary>
	public static Object Instantiate(Object original) { return Host.instantiate((GameObject)original); }

	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
		GameObject go = Host.instantiate((GameObject)original);
		go.transform.position = position;
		go.transform.eulerAngles = rotation.eulerAngles;
		return go;
	}

	public static void Destroy(Object obj) { Host.destroy(obj); }

	public static void DontDestroyOnLoad(Object obj) {
		GameObject go = obj as GameObject;
		if (go == null) {
			go = ((Component)obj).gameObject;
		}
		go.myKeep = true;
	}
}

public class GameObject : Object {
	internal List<Component> myComponents = new List<Component>();
	internal bool myPrefab;
	internal bool myKeep;
	public Transform transform;

	public GameObject(string name) : this(name, false) {
	}

	internal GameObject(string name, bool prefab) {
		this.name = name;
		myPrefab = prefab;
		transform = new Transform();
		transform.gameObject = this;
		myComponents.Add(transform);
		if (!prefab) {
			Host.myScene.Add(this);
		}
	}

	public Renderer renderer { get { return (Renderer)find(typeof(Renderer)); } }
	public Collider collider { get { return (Collider)find(typeof(Collider)); } }
	public Rigidbody rigidbody { get { return (Rigidbody)find(typeof(Rigidbody)); } }
	public AudioSource audio { get { return (AudioSource)find(typeof(AudioSource)); } }

	public static GameObject Find(string name) {
		foreach (GameObject go in Host.myScene) {
			if (go && go.name == name) {
				return go;
			}
		}
		return null;
	}

	public Component GetComponent(string type) {
		foreach (Component c in myComponents) {
			if (c.GetType().Name == type && c) {
				return c;
			}
		}
		return null;
	}

	public T GetComponent<T>() where T : Component { return (T)find(typeof(T)); }

	public Component AddComponent(Type type) {
		Component c = (Component)Activator.CreateInstance(type);
		c.gameObject = this;
		myComponents.Add(c);
		if (!myPrefab) {
			Host.wake(c);
		}
		return c;
	}

	public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

	private Component find(Type type) {
		foreach (Component c in myComponents) {
			if (type.IsInstanceOfType(c) && c) {
				return c;
			}
		}
		return null;
	}
}

public class Component : Object {
	public GameObject gameObject;

	public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
	internal override bool isAlive() { return !myDestroyed && gameObject != null && !gameObject.myDestroyed; }

	public Transform transform { get { return gameObject.transform; } }
	public Renderer renderer { get { return gameObject.renderer; } }
	public Collider collider { get { return gameObject.collider; } }
	public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
	public AudioSource audio { get { return gameObject.audio; } }

	public Component GetComponent(string type) { return gameObject.GetComponent(type); }
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class Coroutine {
	internal MonoBehaviour myOwner;
	internal Stack<IEnumerator> myStack = new Stack<IEnumerator>();
}

public class MonoBehaviour : Behaviour {
	public bool useGUILayout = true;
	internal bool myStarted;

	public Coroutine StartCoroutine(IEnumerator routine) { return Host.startCoroutine(this, routine); }
}

public class Transform : Component, IEnumerable {
	private Vector3 myLocalPosition;
	private Vector3 myLocalEuler;
	private Transform myParent;
	internal List<Transform> myChildren = new List<Transform>();

	/// <summary>
	/// Child positions and angles simply add the parent's, ignoring its rotation and scale, which
	/// Unity applies.
	/// </summary>
	public Vector3 position {
		get { return myParent ? myParent.position + myLocalPosition : myLocalPosition; }
		set { myLocalPosition = myParent ? value - myParent.position : value; }
	}

	public Vector3 localPosition { get { return myLocalPosition; } set { myLocalPosition = value; } }

	public Vector3 eulerAngles {
		get { return normalize(myParent ? myParent.eulerAngles + myLocalEuler : myLocalEuler); }
		set { myLocalEuler = normalize(myParent ? value - myParent.eulerAngles : value); }
	}

	public Vector3 localEulerAngles { get { return myLocalEuler; } set { myLocalEuler = normalize(value); } }
	public Quaternion localRotation { get { return Quaternion.Euler(myLocalEuler); } set { myLocalEuler = normalize(value.eulerAngles); } }

	public Transform parent {
		get { return myParent ? myParent : null; }
		set {
			Vector3 pos = position;
			Vector3 euler = eulerAngles;
			if (myParent) {
				myParent.myChildren.Remove(this);
			}
			myParent = value;
			if (value) {
				value.myChildren.Add(this);
			}
			position = pos;
			eulerAngles = euler;
		}
	}

	/// <summary>
	/// Adds Euler angles component by component, where Unity composes the rotations.
	/// </summary>
	public void Rotate(Vector3 euler) { myLocalEuler = normalize(myLocalEuler + euler); }
	public void RotateAround(Vector3 axis, float angle) { Rotate(axis * (angle * Mathf.Rad2Deg)); }
	public void Translate(Vector3 v, Space space) { position = position + v; }

	public void LookAt(Vector3 target) {
		Vector3 d = target - position;
		float yaw = (float)Math.Atan2(d.x, d.z) * Mathf.Rad2Deg;
		float pitch = -(float)Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg;
		eulerAngles = new Vector3(pitch, yaw, 0);
	}

	public IEnumerator GetEnumerator() { return new List<Transform>(myChildren).GetEnumerator(); }

	private static Vector3 normalize(Vector3 e) { return new Vector3(wrap(e.x), wrap(e.y), wrap(e.z)); }

	private static float wrap(float a) {
		a %= 360f;
		return a < 0 ? a + 360f : a;
	}
}

}
