// Stand-in for Unity's GameObject: a named object in the scene holding components, active or not
// (Unity 4's active and SetActiveRecursively included).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool activeFlag = true, isTemplate, keepOnLoad;
		Transform tr;
		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") {}
		public GameObject(string name) : this(name, false) {}
		internal GameObject(string name, bool template) {
			this.name = name;
			isTemplate = template;
			tr = new Transform();
			tr.owner = this;
			components.Add(tr);
			if (!template) Engine.AddToScene(this);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public bool activeSelf { get { return activeFlag; } }
		public bool activeInHierarchy {
			get { return activeFlag && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); }
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value) { SetActive(new[] { this }, value); }
		public void SetActiveRecursively(bool value) { SetActive(Subtree().ToArray(), value); }
		static void SetActive(GameObject[] targets, bool value) {
			List<GameObject> tree = targets[0].Subtree().ToList();
			List<bool> before = tree.Select(g => g.activeInHierarchy).ToList();
			foreach (GameObject g in targets) g.activeFlag = value;
			for (int i = 0; i < tree.Count; i++)
				if (tree[i].activeInHierarchy != before[i])
					foreach (Component c in tree[i].components.ToArray()) Engine.Refresh(c);
		}

		internal IEnumerable<GameObject> Subtree() {
			yield return this;
			foreach (Transform child in tr.children.ToArray())
				foreach (GameObject g in child.gameObject.Subtree()) yield return g;
		}

		public T GetComponent<T>() {
			foreach (Component c in components) if (c is T && !c.destroyed) return (T)(object)c;
			return default(T);
		}
		public Component GetComponent(Type t) {
			foreach (Component c in components) if (t.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		/// <summary>
		/// FindType throws ArgumentException for a name that matches no type in this assembly;
		/// Unity's GetComponent by name gives null.
		/// </summary>
		public Component GetComponent(string type) { return GetComponent(Engine.FindType(type)); }
		public T[] GetComponents<T>() { return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray(); }
		public T GetComponentInChildren<T>() {
			T[] all = GetComponentsInChildren<T>(false);
			return all.Length > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			return Subtree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
		}
		public T GetComponentInParent<T>() {
			for (Transform t = tr; t != null; t = t.parent) {
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string type) { return AddComponent(Engine.FindType(type)); }
		public Component AddComponent(Type type) {
			Component c = Attach((Component)Activator.CreateInstance(type));
			Prefab.Normalize(c, 0);
			Engine.Refresh(c);
			return c;
		}
		internal Component Attach(Component c) {
			c.owner = this;
			components.Add(c);
			return c;
		}

		public void SendMessage(string method) { SendMessage(method, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, object value) { SendMessage(method, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, object value, SendMessageOptions options) {
			if (!Engine.Send(this, method, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver! (" + name + ")");
		}

		public static GameObject Find(string name) {
			foreach (GameObject go in Engine.SceneObjects()) {
				if (!go.activeInHierarchy) continue;
				if (name.Contains("/")) {
					string path = name.TrimStart('/');
					string first = path.Split('/')[0];
					if (go.transform.parent == null && go.name == first) {
						Transform t = path == first ? go.transform : go.transform.Find(path.Substring(first.Length + 1));
						if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
					}
				} else if (go.name == name) return go;
			}
			return null;
		}
		/// <summary>
		/// A tag that no object carries gives null here, even if that tag was never defined; Unity
		/// throws for an undefined tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) {
			foreach (GameObject go in Engine.SceneObjects())
				if (go.activeInHierarchy && go.tag == tag) return go;
			return null;
		}
	}
}
