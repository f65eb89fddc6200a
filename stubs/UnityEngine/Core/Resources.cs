// Stand-in for UnityEngine's Resources (with the JSON prefab loader), Sprite, TextAsset and AudioClip (engine stand-in).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine
{
	public class Sprite : Object
	{
		// Bounds centred on 0, size in units at 100 pixels a unit.
		public Bounds bounds { get; internal set; }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
		public override string ToString() => text;
	}

	public class AudioClip : Object { }

	public static class Resources
	{
		static readonly Dictionary<string, Object> sCache = new Dictionary<string, Object>();
		static readonly Dictionary<string, Type> sTypes = new Dictionary<string, Type>();

		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type type)
		{
			string file = string.IsNullOrEmpty(path) ? null : Locate(path, type);
			if (file == null) return null;
			Object asset;
			if (!sCache.TryGetValue(file, out asset)) asset = LoadFile(file);
			if (asset == null || type.IsInstanceOfType(asset)) return asset;
			var g = asset as GameObject;
			return g != null ? g.GetComponent(type) : null;
		}

		static string Kind(string file)
		{
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".prefab": return "prefab";
				case ".png": return "sprite";
				// Only .json and .txt load as TextAsset here, and any other extension, such as
				// .bytes, .csv or .xml, becomes an AudioClip, while Unity loads those as TextAsset
				// too.
				case ".json": case ".txt": return "text";
				default: return "audio";
			}
		}

		static bool Fits(string kind, Type type)
		{
			if (type == typeof(Object)) return true;
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) return kind == "prefab";
			if (typeof(Sprite).IsAssignableFrom(type)) return kind == "sprite";
			if (typeof(TextAsset).IsAssignableFrom(type)) return kind == "text";
			return typeof(AudioClip).IsAssignableFrom(type) && kind == "audio";
		}

		// Matches folders and names ignoring case; "a/b" finds a/b.<ext>, and a name with an extension also itself.
		static string Locate(string path, Type type)
		{
			// Only the one Resources folder beside the running program is searched, while Unity
			// merges every Resources folder in the project.
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			string[] parts = path.Replace('\\', '/').Trim('/').Split('/');
			for (int i = 0; i < parts.Length - 1 && dir != null; i++)
			{
				if (!Directory.Exists(dir)) return null;
				string next = null;
				foreach (var d in Directory.GetDirectories(dir))
					if (string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase)) { next = d; break; }
				dir = next;
			}
			if (dir == null || !Directory.Exists(dir)) return null;
			string name = parts[parts.Length - 1];
			var files = Directory.GetFiles(dir);
			Array.Sort(files, StringComparer.Ordinal);
			foreach (var f in files)
			{
				string fn = Path.GetFileName(f);
				bool match = string.Equals(fn, name, StringComparison.OrdinalIgnoreCase)
					|| string.Equals(Path.GetFileNameWithoutExtension(fn), name, StringComparison.OrdinalIgnoreCase);
				if (match && Fits(Kind(f), type)) return f;
			}
			return null;
		}

		static Object LoadFile(string file)
		{
			string name = Path.GetFileNameWithoutExtension(file);
			Object asset;
			switch (Kind(file))
			{
				// A prefab's root takes its name from the JSON "name" property, or "GameObject" if
				// that is absent, not from the file name as a Unity prefab asset does.
				case "prefab": return LoadPrefab(file);
				case "sprite":
					byte[] b = File.ReadAllBytes(file);
					int w = b.Length >= 24 ? (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19] : 0;
					int h = b.Length >= 24 ? (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23] : 0;
					asset = new Sprite { bounds = new Bounds(Vector3.zero, new Vector3(w / 100f, h / 100f, 0)) };
					break;
				case "text": asset = new TextAsset { text = File.ReadAllText(file) }; break;
				// The clip holds no audio data at all, while Unity decodes the file into samples
				// with a length and channels.
				default: asset = new AudioClip(); break;
			}
			asset.name = name;
			sCache[file] = asset;
			return asset;
		}

		// ---- prefab JSON: objects first, then values (so paths inside the prefab resolve) ----

		static GameObject LoadPrefab(string file)
		{
			var opts = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
			using (var doc = JsonDocument.Parse(File.ReadAllText(file), opts))
			{
				var pending = new List<KeyValuePair<object, JsonElement>>();
				GameObject root = Node(doc.RootElement, null, pending);
				sCache[file] = root;
				foreach (var p in pending)
					foreach (var prop in p.Value.EnumerateObject())
						if (prop.Name != "type")
						{
							try { Set(p.Key, prop.Name, prop.Value, root); }
							catch (Exception e) { Debug.LogError("Prefab " + Path.GetFileName(file) + ": bad value for " + prop.Name + ": " + e.Message); }
						}
				return root;
			}
		}

		static GameObject Node(JsonElement e, Transform parent, List<KeyValuePair<object, JsonElement>> pending)
		{
			JsonElement v;
			var g = GameObject.Make(e.TryGetProperty("name", out v) ? v.GetString() : "GameObject", false);
			if (parent != null) Host.Link(g.transform, parent);
			if (e.TryGetProperty("active", out v)) g.mActiveSelf = v.GetBoolean();
			if (e.TryGetProperty("tag", out v)) g.tag = v.GetString();
			if (e.TryGetProperty("components", out v))
				foreach (var c in v.EnumerateArray())
				{
					string tn = c.GetProperty("type").GetString();
					Type t = FindType(tn);
					if (t == null) { Debug.LogError("Prefab: unknown component type " + tn); continue; }
					pending.Add(new KeyValuePair<object, JsonElement>(g.AddComponent(t), c));
				}
			Transform tr = g.transform;
			if (e.TryGetProperty("position", out v)) tr.localPosition = (Vector3)Value(v, typeof(Vector3), null, null);
			if (e.TryGetProperty("euler", out v)) tr.localEulerAngles = (Vector3)Value(v, typeof(Vector3), null, null);
			if (e.TryGetProperty("scale", out v)) tr.localScale = (Vector3)Value(v, typeof(Vector3), null, null);
			if (e.TryGetProperty("children", out v))
				foreach (var ch in v.EnumerateArray()) Node(ch, tr, pending);
			return g;
		}

		static Type FindType(string name)
		{
			Type found;
			if (sTypes.TryGetValue(name, out found)) return found;
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = asm.GetTypes(); }
				catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (var t in types)
					if (t != null && typeof(Component).IsAssignableFrom(t) && (t.FullName == name || t.Name == name) && (found == null || t.FullName == name))
						found = t;
			}
			if (found != null) sTypes[name] = found;
			return found;
		}

		// Sets a public field, else a public property, from a JSON value.
		static void Set(object target, string name, JsonElement v, GameObject root)
		{
			Type type = target.GetType();
			for (Type t = type; t != null; t = t.BaseType)
			{
				var f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
				if (f != null)
				{
					f.SetValue(target, Value(v, f.FieldType, root, f.GetValue(target)));
					return;
				}
			}
			foreach (var p in type.GetProperties(BindingFlags.Instance | BindingFlags.Public))
			{
				if (p.Name != name || p.GetIndexParameters().Length > 0) continue;
				object cur = p.CanRead ? p.GetValue(target) : null;
				object val = Value(v, p.PropertyType, root, cur);
				if (p.CanWrite) p.SetValue(target, val);
				return;
			}
			Debug.LogWarning("Prefab: " + type.Name + " has no member " + name);
		}

		static float F(JsonElement a, int i, float def)
		{
			return i < a.GetArrayLength() ? a[i].GetSingle() : def;
		}

		static object Value(JsonElement v, Type t, GameObject root, object cur)
		{
			if (v.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
			if (t == typeof(bool)) return v.GetBoolean();
			if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString(), true) : Enum.ToObject(t, v.GetInt64());
			if (t.IsPrimitive)
			{
				double d = v.ValueKind == JsonValueKind.String ? double.Parse(v.GetString(), CultureInfo.InvariantCulture) : v.GetDouble();
				return Convert.ChangeType(d, t, CultureInfo.InvariantCulture);
			}
			if (t == typeof(Vector2)) return new Vector2(F(v, 0, 0), F(v, 1, 0));
			if (t == typeof(Vector3)) return new Vector3(F(v, 0, 0), F(v, 1, 0), F(v, 2, 0));
			if (t == typeof(Color)) return new Color(F(v, 0, 0), F(v, 1, 0), F(v, 2, 0), F(v, 3, 1));
			if (typeof(UnityEventBase).IsAssignableFrom(t))
			{
				var ev = cur as UnityEventBase ?? (UnityEventBase)Activator.CreateInstance(t, true);
				foreach (var call in v.EnumerateArray())
				{
					string path = call.GetProperty("target").GetString(), method = call.GetProperty("method").GetString();
					GameObject go = Child(root, path);
					Component target = null;
					if (go != null)
						foreach (var c in go.mComponents)
							if (Array.Exists(c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public), m => m.Name == method)) { target = c; break; }
					if (target == null) Debug.LogWarning("Prefab: no target for " + path + "." + method);
					else ev.AddPersistentCall(target, method);
				}
				return ev;
			}
			if (typeof(Object).IsAssignableFrom(t)) return Ref(v.GetString(), t, root);
			if (t.IsArray)
			{
				var a = Array.CreateInstance(t.GetElementType(), v.GetArrayLength());
				int i = 0;
				foreach (var x in v.EnumerateArray()) a.SetValue(Value(x, t.GetElementType(), root, null), i++);
				return a;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var l = (IList)Activator.CreateInstance(t);
				foreach (var x in v.EnumerateArray()) l.Add(Value(x, t.GetGenericArguments()[0], root, null));
				return l;
			}
			throw new NotSupportedException(t.Name);
		}

		static GameObject Child(GameObject root, string path)
		{
			if (string.IsNullOrEmpty(path)) return root;
			var t = root.transform.Find(path);
			return t != null ? t.mGameObject : null;
		}

		// A path inside the prefab ("" = root) for objects and components, else an asset from Resources.
		static Object Ref(string path, Type t, GameObject root)
		{
			bool sceneType = t == typeof(Object) || t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);
			GameObject g = sceneType && root != null ? Child(root, path) : null;
			if (g == null) return Load(path, t);
			if (t == typeof(GameObject) || t == typeof(Object)) return g;
			var c = g.GetComponent(t);
			if (c == null) Debug.LogWarning("Prefab: " + path + " has no " + t.Name);
			return c;
		}
	}
}
