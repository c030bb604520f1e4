// Stand-in for Unity's Resources and its serializer: Resources/<path>.json holds a prefab (a template
// GameObject, not in the scene) or a blank asset; Instantiate deep-copies the serialized fields, with
// references inside the copied tree pointing at the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine {
	public static class Resources {
		public static Object Load(string path) { return Prefab.Load(path); }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1 }; }
	}

	internal static class Prefab {
		static Dictionary<string, Object> cache = new Dictionary<string, Object>();
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static void Reset() { cache.Clear(); }

		internal static Object Load(string path) {
			Object found;
			if (cache.TryGetValue(path, out found)) return found;
			string file = Path.Combine(Engine.Root, "Resources", path + ".json");
			if (!File.Exists(file)) return cache[path] = null;
			JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { AllowTrailingCommas = true });
			JsonElement root = doc.RootElement;
			if (root.TryGetProperty("asset", out _)) return cache[path] = NewAsset(root, Path.GetFileName(path));
			List<KeyValuePair<Component, JsonElement>> pending = new List<KeyValuePair<Component, JsonElement>>();
			GameObject go = Build(root, Path.GetFileName(path), null, pending);
			cache[path] = go;
			foreach (var p in pending) SetFields(p.Key, p.Value, go);
			return go;
		}

		static Object NewAsset(JsonElement e, string name) {
			Object asset = (Object)Activator.CreateInstance(Engine.FindType(e.GetProperty("asset").GetString()));
			asset.name = name;
			SetFields(asset, e, null);
			return asset;
		}

		static GameObject Build(JsonElement e, string name, Transform parent, List<KeyValuePair<Component, JsonElement>> pending) {
			JsonElement v;
			GameObject go = new GameObject(e.TryGetProperty("name", out v) ? v.GetString() : name, true);
			if (e.TryGetProperty("layer", out v)) go.layer = v.ValueKind == JsonValueKind.Number ? v.GetInt32() : LayerMask.NameToLayer(v.GetString());
			else if (parent != null) go.layer = parent.gameObject.layer;
			if (e.TryGetProperty("tag", out v)) go.tag = v.GetString();
			if (e.TryGetProperty("active", out v)) go.activeFlag = v.GetBoolean();
			Transform t = go.transform;
			if (e.TryGetProperty("position", out v)) t.localPosition = (Vector3)Convert(v, typeof(Vector3), null);
			if (e.TryGetProperty("euler", out v)) t.localEulerAngles = (Vector3)Convert(v, typeof(Vector3), null);
			if (e.TryGetProperty("scale", out v)) t.localScale = (Vector3)Convert(v, typeof(Vector3), null);
			t.SetParentKeepLocal(parent);
			if (e.TryGetProperty("components", out v))
				foreach (JsonElement c in v.EnumerateArray())
					pending.Add(new KeyValuePair<Component, JsonElement>(go.Attach((Component)Activator.CreateInstance(Engine.FindType(c.GetProperty("type").GetString()))), c));
			if (e.TryGetProperty("children", out v))
				foreach (JsonElement c in v.EnumerateArray()) Build(c, "GameObject", t, pending);
			return go;
		}

		static void SetFields(object target, JsonElement e, GameObject root) {
			foreach (JsonProperty p in e.EnumerateObject()) {
				if (p.Name == "type" || p.Name == "asset") continue;
				FieldInfo f = FindField(target.GetType(), p.Name);
				if (f != null) { f.SetValue(target, Convert(p.Value, f.FieldType, root)); continue; }
				PropertyInfo prop = target.GetType().GetProperty(p.Name, Fields);
				if (prop == null || !prop.CanWrite) throw new ArgumentException(target.GetType().Name + " has no field " + p.Name);
				prop.SetValue(target, Convert(p.Value, prop.PropertyType, root));
			}
			Normalize(target, 0);
		}

		static FieldInfo FindField(Type t, string name) {
			for (; t != null; t = t.BaseType) {
				FieldInfo f = t.GetField(name, Fields | BindingFlags.DeclaredOnly);
				if (f != null) return f;
			}
			return null;
		}

		static float[] Floats(JsonElement v) { return v.EnumerateArray().Select(x => x.GetSingle()).ToArray(); }

		static object Convert(JsonElement v, Type t, GameObject root) {
			if (v.ValueKind == JsonValueKind.Null) return null;
			if (t == typeof(string)) return v.GetString();
			if (t == typeof(bool)) return v.GetBoolean();
			if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt32());
			if (t.IsPrimitive) return System.Convert.ChangeType(v.GetDouble(), t);
			if (t == typeof(LayerMask)) return (LayerMask)(v.ValueKind == JsonValueKind.Number ? v.GetInt32() : 1 << LayerMask.NameToLayer(v.GetString()));
			if (t == typeof(Vector2)) { float[] a = Floats(v); return new Vector2(a[0], a[1]); }
			if (t == typeof(Vector3)) { float[] a = Floats(v); return new Vector3(a[0], a[1], a[2]); }
			if (t == typeof(Vector4)) { float[] a = Floats(v); return new Vector4(a[0], a[1], a[2], a[3]); }
			if (t == typeof(Quaternion)) { float[] a = Floats(v); return a.Length == 3 ? Quaternion.Euler(a[0], a[1], a[2]) : new Quaternion(a[0], a[1], a[2], a[3]); }
			if (t == typeof(Color)) { float[] a = Floats(v); return new Color(a[0], a[1], a[2], a.Length > 3 ? a[3] : 1); }
			if (t == typeof(Rect)) { float[] a = Floats(v); return new Rect(a[0], a[1], a[2], a[3]); }
			if (t.IsArray) {
				JsonElement[] items = v.EnumerateArray().ToArray();
				Array arr = Array.CreateInstance(t.GetElementType(), items.Length);
				for (int i = 0; i < items.Length; i++) arr.SetValue(Convert(items[i], t.GetElementType(), root), i);
				return arr;
			}
			if (IsList(t)) {
				IList list = (IList)Activator.CreateInstance(t);
				foreach (JsonElement x in v.EnumerateArray()) list.Add(Convert(x, t.GetGenericArguments()[0], root));
				return list;
			}
			if (typeof(Object).IsAssignableFrom(t)) {
				if (v.ValueKind == JsonValueKind.Object) return NewAsset(v, "asset");
				string path = v.GetString();
				Object o;
				if (path.StartsWith("@")) o = Load(path.Substring(1));
				else {
					Transform found = path == "" ? root.transform : root.transform.Find(path);
					if (found == null) throw new ArgumentException("No object at " + path + " in prefab " + root.name);
					o = found.gameObject;
				}
				if (o is GameObject && typeof(Component).IsAssignableFrom(t)) {
					o = ((GameObject)o).GetComponent(t);
					if (o == null) throw new ArgumentException("No " + t.Name + " at " + path + " in prefab " + root.name);
				}
				return o;
			}
			object obj = Activator.CreateInstance(t);
			SetFields(obj, v, root);
			return obj;
		}

		static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }
		static bool Serialized(FieldInfo f) {
			return !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
		}
		static bool IsSerializableClass(Type t) {
			return t.IsClass && !t.IsAbstract && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
				&& t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null;
		}
		static IEnumerable<FieldInfo> AllFields(Type t) {
			for (; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields | BindingFlags.DeclaredOnly)) yield return f;
		}

		/// <summary>As Unity's serializer: serialized strings and arrays are never null, nor serializable classes.</summary>
		internal static void Normalize(object target, int depth) {
			if (depth > 7) return;
			foreach (FieldInfo f in AllFields(target.GetType())) {
				if (!Serialized(f) || f.GetValue(target) != null) continue;
				Type t = f.FieldType;
				if (t == typeof(string)) f.SetValue(target, "");
				else if (t.IsArray && t.GetArrayRank() == 1) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
				else if (IsList(t)) f.SetValue(target, Activator.CreateInstance(t));
				else if (IsSerializableClass(t)) { object o = Activator.CreateInstance(t); Normalize(o, depth + 1); f.SetValue(target, o); }
			}
		}

		internal static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation) {
			if ((object)original == null || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			// An Object that is neither a GameObject nor a Component is copied member by member.
			// The copy keeps the original name without "(Clone)" and shares arrays and other
			// referenced values with the original, whereas Unity appends "(Clone)" and copies the
			// serialized data.
			if (source == null) return original.ShallowCopy();
			Dictionary<object, object> map = new Dictionary<object, object>();
			List<KeyValuePair<Component, Component>> made = new List<KeyValuePair<Component, Component>>();
			Engine.Defer();
			GameObject copy = CopyTree(source, null, map, made);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = place ? position : source.transform.position;
			copy.transform.localRotation = place ? rotation : source.transform.rotation;
			foreach (var pair in made) CopyFields(pair.Key, pair.Value, map, source.isTemplate);
			foreach (var pair in made) Engine.Refresh(pair.Value);
			Engine.EndDefer();
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> made) {
			GameObject go = new GameObject(src.name);
			go.layer = src.layer; go.tag = src.tag; go.activeFlag = src.activeFlag;
			Transform t = go.transform, st = src.transform;
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			t.SetParentKeepLocal(parent);
			map[src] = go; map[st] = t;
			foreach (Component c in src.components) {
				if (c is Transform || c.destroyed) continue;
				Component n = go.Attach((Component)Activator.CreateInstance(c.GetType()));
				map[c] = n;
				made.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform child in st.children.ToArray()) CopyTree(child.gameObject, t, map, made);
			return go;
		}

		// Serialized fields are copied; a template's private fields too (they hold no more than what the loader set).
		static void CopyFields(object from, object to, Dictionary<object, object> map, bool all) {
			foreach (FieldInfo f in AllFields(from.GetType()))
				if (!f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && (all || Serialized(f)) && CanCopy(f.FieldType))
					f.SetValue(to, CopyValue(f.GetValue(from), map, all));
			if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
		}
		static bool CanCopy(Type t) {
			if (t.IsArray) return t.GetArrayRank() == 1 && CanCopy(t.GetElementType());
			if (IsList(t)) return CanCopy(t.GetGenericArguments()[0]);
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || IsSerializableClass(t);
		}
		static object CopyValue(object v, Dictionary<object, object> map, bool all) {
			if (v == null) return null;
			object mapped;
			if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
			if (v is Array) {
				Array a = (Array)v, b = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) b.SetValue(CopyValue(a.GetValue(i), map, all), i);
				return b;
			}
			if (v is IList && IsList(v.GetType())) {
				IList b = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in (IList)v) b.Add(CopyValue(x, map, all));
				return b;
			}
			if (v.GetType().IsClass && IsSerializableClass(v.GetType())) {
				object o = Activator.CreateInstance(v.GetType());
				CopyFields(v, o, map, all);
				return o;
			}
			return v;
		}
	}
}
