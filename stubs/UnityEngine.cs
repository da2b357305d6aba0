// Plain stand-in for the Unity engine, written from the game's callers, not from
// Unity's code; it is not the engine. This file: objects, components, transforms, lifecycle and the Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
#pragma warning disable SYSLIB0050

namespace UnityEngine;

/// <summary>
/// Imitates Unity's object model on plain .NET: GameObjects, components and transforms live in
/// Host's lists, and Host.Build, Host.Frame and Host.Run drive lifecycle methods found by
/// reflection (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy) on one thread,
/// with Run stepping at a fixed thirty frames a second. Components created inside Build get Awake
/// and OnEnable only when the outermost Build ends. Destroy requests are carried out after
/// LateUpdate in a frame. A scene load kills every root not marked by DontDestroyOnLoad and then
/// calls Host.SceneBuilder with the scene name. Instantiate copies a hierarchy with its serialized
/// fields and remaps references that point inside the copy.
/// </summary>
public class Object
{
	internal bool dead;
	string _name = "";
	public virtual string name { get => _name; set => _name = value; }
	internal Object Clone() => (Object)MemberwiseClone();
	public static implicit operator bool(Object o) => !(o is null) && !o.dead;
	public static bool operator ==(Object a, Object b) => a is null ? b is null || b.dead : b is null ? a.dead : ReferenceEquals(a, b);
	public static bool operator !=(Object a, Object b) => !(a == b);
	public override bool Equals(object o) => o is Object x ? this == x : o == null && dead;
	public override int GetHashCode() => base.GetHashCode();
	public override string ToString() => name + " (" + GetType().Name + ")";

	public static Object Instantiate(Object original) => Host.Copy(original, null, null);
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Host.Copy(original, position, rotation);
	public static T Instantiate<T>(T original) where T : Object => (T)Host.Copy(original, null, null);
	public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Host.Copy(original, position, rotation);
	public static void Destroy(Object obj, float t = 0f) { if (obj) Host.kills.Add((obj, t > 0 ? Time.t + t : double.MinValue)); }
	public static void DontDestroyOnLoad(Object target) { var g = target as GameObject ?? (target as Component)?.go; if (g) Host.Root(g).ddol = true; }
	public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
	public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object
	{
		var r = new List<T>();
		foreach (var g in Host.objs)
			if (!g.dead && !g.asset && (includeInactive || g.activeInHierarchy)) { if (g is T t) r.Add(t); r.AddRange(g.comps.OfType<T>()); }
		return r.ToArray();
	}
}

public sealed class GameObject : Object
{
	internal readonly List<Component> comps = new();
	internal bool self = true, asset, ddol, queued;
	public Transform transform { get; }
	public GameObject gameObject => this;
	public GameObject() : this("New Game Object") { }
	public GameObject(string name) { this.name = name; Host.objs.Add(this); Host.Attach(this, transform = new Transform()); }
	public bool activeSelf => self;
	internal bool Chain => self && (transform.p is null || transform.p.go.Chain);
	public bool activeInHierarchy => !asset && !dead && Chain;
	public void SetActive(bool value) { if (self == value) return; self = value; Host.SyncTree(this); }
	public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
	public Component AddComponent(Type type) { var c = (Component)Activator.CreateInstance(type, true); Host.Attach(this, c); return c; }
	public T GetComponent<T>() { foreach (var c in comps) if (c is T t) return t; return default; }
	public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
	public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
	public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Tree(includeInactive).SelectMany(g => g.comps.OfType<T>()).ToArray();
	internal IEnumerable<GameObject> Tree(bool all) =>
		all || Chain ? transform.children.ToArray().SelectMany(t => t.go.Tree(all)).Prepend(this) : Enumerable.Empty<GameObject>();
	/// <summary>
	/// Matches the name only, so a name containing '/' finds nothing unless an object has that
	/// exact name, unlike Unity, which reads it as a hierarchy path.
	/// </summary>
	public static GameObject Find(string name) => Host.objs.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
	public void SendMessage(string methodName, object value = null) => Host.Send(this, methodName, value);
}

public class Component : Object
{
	internal GameObject go;
	internal bool awake, pend, started;
	public GameObject gameObject => go;
	public Transform transform => go.transform;
	public override string name { get => go?.name; set => go.name = value; }
	public T GetComponent<T>() => go.GetComponent<T>();
	public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
	public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
	public void SendMessage(string methodName, object value = null) => go.SendMessage(methodName, value);
}

public class Behaviour : Component
{
	internal bool on = true, enState;
	public bool enabled { get => on; set { if (on == value) return; on = value; Host.Sync(this); } }
	public bool isActiveAndEnabled => on && go.activeInHierarchy;
}

public class MonoBehaviour : Behaviour
{
	public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
	public void InvokeRepeating(string methodName, float time, float repeatRate) =>
		Host.invokes.Add(new Host.Inv { t = this, m = methodName, due = Time.t + time, rep = repeatRate });
}

public class Transform : Component
{
	internal Transform p;
	internal readonly List<Transform> children = new();
	public Vector3 localPosition, localScale = Vector3.one;
	public Quaternion localRotation = Quaternion.identity;
	public Transform parent { get => p; set => SetParent(value, true); }
	public void SetParent(Transform parent, bool worldPositionStays = true)
	{
		if (ReferenceEquals(parent, p)) return;
		Vector3 pos = position, sc = Lossy;
		Quaternion rot = rotation;
		p?.children.Remove(this);
		(p = parent)?.children.Add(this);
		if (worldPositionStays) { position = pos; rotation = rot; localScale = parent is null ? sc : Vector3.Div(sc, parent.Lossy); }
		Host.SyncTree(go);
	}
	internal Vector3 Lossy => p is null ? localScale : Vector3.Scale(p.Lossy, localScale);
	public Vector3 position { get => p is null ? localPosition : p.TransformPoint(localPosition); set => localPosition = p is null ? value : p.InverseTransformPoint(value); }
	public Quaternion rotation { get => p is null ? localRotation : p.rotation * localRotation; set => localRotation = p is null ? value : Quaternion.Inverse(p.rotation) * value; }
	public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
	public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
	public Vector3 up => rotation * Vector3.up;
	public Vector3 right => rotation * Vector3.right;
	public Vector3 TransformPoint(Vector3 v) { v = localPosition + localRotation * Vector3.Scale(localScale, v); return p is null ? v : p.TransformPoint(v); }
	public Vector3 InverseTransformPoint(Vector3 v) =>
		Vector3.Div(Quaternion.Inverse(localRotation) * ((p is null ? v : p.InverseTransformPoint(v)) - localPosition), localScale);
	public void Translate(Vector3 translation) => position += rotation * translation;
	public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
	public void LookAt(Transform target) => LookAt(target.position);
	public void LookAt(Vector3 worldPosition) { var d = worldPosition - position; if (d != Vector3.zero) rotation = Quaternion.LookRotation(d); }
	public int childCount => children.Count;
	public Transform GetChild(int index) => children[index];
	public Transform Find(string n)
	{
		var t = this;
		foreach (var s in n.Split('/')) if ((t = t.children.FirstOrDefault(c => c.name == s)) is null) return null;
		return t;
	}
	public Transform FindChild(string n) => Find(n);
}

public static class Host
{
	public static Action<string> SceneBuilder;
	public static bool QuitRequested;
	public static readonly List<Exception> Errors = new();
	internal class Inv { public MonoBehaviour t; public string m; public double due; public float rep; }
	internal static readonly List<GameObject> objs = new(), pending = new();
	internal static readonly List<Component> all = new();
	internal static readonly List<Inv> invokes = new();
	internal static readonly List<(Object o, double due)> kills = new();
	internal static readonly Dictionary<string, Object> registry = new();
	internal static int depth;
	internal static bool inFrame;
	internal static string scene;
	const BindingFlags BF = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	public static void Build(Action build)
	{
		depth++;
		try { build(); } finally { depth--; }
		if (depth > 0) return;
		var list = pending.ToArray();
		pending.Clear();
		foreach (var g in list) { g.queued = false; foreach (var c in g.comps) c.pend = false; }
		foreach (var g in list) foreach (var c in g.comps.ToArray()) Sync(c);
		while (!inFrame && scene != null) LoadNow();
	}

	public static void Register(string path, Object asset)
	{
		registry[path] = asset;
		if (!(asset is GameObject g)) return;
		g.transform.p?.children.Remove(g.transform);
		g.transform.p = null;
		foreach (var x in g.Tree(true)) x.asset = true;
	}

	public static void Frame(float dt)
	{
		inFrame = true;
		try
		{
			Time.Advance(dt);
			Input.Begin();
			for (bool more = true; more;)
			{
				more = false;
				foreach (var c in all.ToArray())
					if (c is MonoBehaviour b && !b.dead && !b.started && b.awake && b.isActiveAndEnabled) { b.started = more = true; Msg(b, "Start"); }
			}
			foreach (var c in all.ToArray())
				if (c is Rigidbody r && !r.dead && r.go.activeInHierarchy) r.transform.position += r.velocity * Time.deltaTime;
			// The frame loop sends only Update and LateUpdate, so a FixedUpdate method is never
			// called by it, unlike Unity, which calls FixedUpdate on each physics step; Rigidbody
			// positions only advance above by velocity times the frame time.
			Phase("Update");
			foreach (var i in invokes.ToArray())
			{
				if (i.t.dead) invokes.Remove(i);
				if (i.due > Time.t + 1e-5 || !invokes.Contains(i)) continue;
				if (i.rep > 0) i.due += i.rep; else invokes.Remove(i);
				var m = Zero(i.t.GetType(), i.m);
				if (m == null) Debug.LogError("Trying to Invoke method: " + i.t.GetType().Name + "." + i.m + " couldn't be called.");
				else Call(i.t, m, null);
			}
			Phase("LateUpdate");
			while (kills.Exists(k => k.due <= Time.t + 1e-5))
				foreach (var k in kills.ToArray())
					if (k.due <= Time.t + 1e-5) { kills.Remove(k); if (!k.o.dead) Kill(k.o, true); }
			while (scene != null) LoadNow();
			objs.RemoveAll(g => g.dead);
			all.RemoveAll(c => c.dead);
		}
		finally { inFrame = false; Input.End(); }
	}
	public static void Run(float seconds) { for (int i = (int)Math.Ceiling(seconds * 30.0 - 1e-3); i > 0; i--) Frame(1 / 30f); }
	public static void Press(KeyCode key) => Input.queued.Add(key);
	public static void Hold(KeyCode key, bool down) { if (!down) Input.held.Remove(key); else if (Input.held.Add(key)) Input.queued.Add(key); }
	public static List<GameObject> Roots() => objs.Where(g => !g.dead && !g.asset && g.transform.p is null).ToList();

	public static void Reset(string prefsPath)
	{
		foreach (var g in objs) { g.dead = true; foreach (var c in g.comps) c.dead = true; }
		foreach (var a in registry.Values) a.dead = true;
		objs.Clear(); all.Clear(); pending.Clear(); invokes.Clear(); kills.Clear(); registry.Clear(); Errors.Clear();
		Input.queued.Clear(); Input.held.Clear(); Input.down.Clear();
		depth = 0; scene = null; QuitRequested = false;
		Time.Reset();
		Application.loadedLevelName = "";
		PlayerPrefs.Use(prefsPath);
	}

	internal static void LoadScene(string name) { scene = name; if (!inFrame && depth == 0) LoadNow(); }
	static void LoadNow()
	{
		var n = scene;
		scene = null;
		foreach (var g in Roots()) if (!g.ddol && !g.dead) Kill(g, true);
		Application.loadedLevelName = n;
		Build(() => SceneBuilder?.Invoke(n));
	}

	internal static GameObject Root(GameObject g) => g.transform.p is null ? g : Root(g.transform.p.go);

	internal static void Attach(GameObject g, Component c)
	{
		c.go = g;
		g.comps.Add(c);
		all.Add(c);
		foreach (var f in Fields(c.GetType()))
		{
			var t = f.FieldType;
			if (f.GetValue(c) == null && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && t != typeof(Events.UnityAction))
				f.SetValue(c, t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : Activator.CreateInstance(t, true));
		}
		if (depth == 0) Sync(c);
		else { c.pend = true; if (!g.queued) { g.queued = true; pending.Add(g); } }
	}

	internal static void Sync(Component c)
	{
		if (c.dead || c.pend) return;
		if (!c.awake && c.go.activeInHierarchy) { c.awake = true; Msg(c, "Awake"); }
		if (c is Behaviour b && !b.dead && (b.awake && b.on && b.go.activeInHierarchy) != b.enState)
			Msg(b, (b.enState = !b.enState) ? "OnEnable" : "OnDisable");
	}
	internal static void SyncTree(GameObject g)
	{
		foreach (var c in g.comps.ToArray()) Sync(c);
		foreach (var t in g.transform.children.ToArray()) SyncTree(t.go);
	}
	static void Phase(string n)
	{
		foreach (var c in all.ToArray()) if (c is MonoBehaviour b && b.started && !b.dead && b.isActiveAndEnabled) Msg(b, n);
	}

	internal static void Kill(Object o, bool callbacks)
	{
		// Destroying a Transform does nothing and logs nothing here, unlike Unity, which logs an
		// error.
		if (o is Transform) return;
		var gs = o is GameObject g ? g.Tree(true).ToList() : new List<GameObject>();
		var cs = o is Component oc ? new List<Component> { oc } : gs.SelectMany(x => x.comps).ToList();
		if (callbacks)
		{
			foreach (var c in cs) if (c is Behaviour b && b.enState) { b.enState = false; Msg(c, "OnDisable"); }
			foreach (var c in cs) if (c.awake) Msg(c, "OnDestroy");
		}
		if (o is Component k) k.go.comps.Remove(k);
		if (o is GameObject r) r.transform.p?.children.Remove(r.transform);
		foreach (var x in gs.Concat<Object>(cs).Append(o)) x.dead = true;
	}

	// Methods by name (public or private, most derived first) taking at most one parameter.
	static readonly Dictionary<(Type, string), MethodInfo[]> methods = new();
	static MethodInfo[] Methods(Type t, string n)
	{
		if (methods.TryGetValue((t, n), out var r)) return r;
		var l = new List<MethodInfo>();
		for (var x = t; x != null && x != typeof(MonoBehaviour); x = x.BaseType)
			l.AddRange(x.GetMethods(BF).Where(m => m.Name == n && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1));
		return methods[(t, n)] = l.ToArray();
	}
	static MethodInfo Zero(Type t, string n) => Methods(t, n).FirstOrDefault(m => m.GetParameters().Length == 0);
	static void Msg(Component c, string n) { var m = c is MonoBehaviour ? Zero(c.GetType(), n) : null; if (m != null) Call(c, m, null); }
	static void Call(object target, MethodInfo m, object[] args)
	{
		try { m.Invoke(target, args); }
		catch (TargetInvocationException e) { Errors.Add(e.InnerException); Debug.LogException(e.InnerException); }
	}

	internal static void Send(GameObject g, string n, object v)
	{
		if (!g.activeInHierarchy) return;
		bool any = false;
		foreach (var c in g.comps.ToArray())
		{
			if (!(c is MonoBehaviour) || c.dead) continue;
			var ms = Methods(c.GetType(), n);
			object[] a = null;
			var m = v == null ? null : ms.FirstOrDefault(x => x.GetParameters().Length == 1 && Fit(v, x.GetParameters()[0].ParameterType, out a));
			m ??= ms.FirstOrDefault(x => x.GetParameters().Length == 0);
			if (m == null && v == null && (m = ms.FirstOrDefault(x => !x.GetParameters()[0].ParameterType.IsValueType)) != null) a = new object[1];
			if (m == null) continue;
			any = true;
			Call(c, m, m.GetParameters().Length == 0 ? null : a);
		}
		if (!any) Debug.LogError("SendMessage " + n + " has no receiver!");
	}
	static bool Fit(object v, Type t, out object[] r)
	{
		r = new[] { v };
		if (t.IsInstanceOfType(v)) return true;
		if (!t.IsPrimitive || t == typeof(bool) || t == typeof(char) || !(v is IConvertible) || v is string || v is bool || v is char) return false;
		r[0] = Convert.ChangeType(v, t);
		return true;
	}

	// Instantiate: new components get the serialized fields; references into the copied hierarchy are remapped.
	internal static Object Copy(Object o, Vector3? pos, Quaternion? rot)
	{
		if (!o) throw new ArgumentException("The Object you want to instantiate is null.");
		if (!(o is GameObject) && !(o is Component)) { var n = o.Clone(); n.name = o.name + "(Clone)"; return n; }
		var src = o as GameObject ?? ((Component)o).go;
		var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
		Build(() =>
		{
			var t = Clone(src, null, map).transform;
			t.name = src.name + "(Clone)";
			t.localPosition = pos ?? src.transform.position;
			t.localRotation = rot ?? src.transform.rotation;
			foreach (var kv in map.ToArray()) if (kv.Key is Component c && !(c is Transform)) CopyFields(c, kv.Value, map);
		});
		return (Object)map[o];
	}
	static GameObject Clone(GameObject s, Transform parent, Dictionary<object, object> map)
	{
		var g = new GameObject(s.name) { self = s.self };
		var t = g.transform;
		map[s] = g;
		map[s.transform] = t;
		(t.p = parent)?.children.Add(t);
		(t.localPosition, t.localRotation, t.localScale) = (s.transform.localPosition, s.transform.localRotation, s.transform.localScale);
		foreach (var c in s.comps.ToArray())
			if (!(c is Transform))
			{
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				if (n is Behaviour b) b.on = ((Behaviour)c).on;
				Attach(g, n);
				map[c] = n;
			}
		foreach (var ch in s.transform.children.ToArray()) Clone(ch.go, t, map);
		return g;
	}
	static void CopyFields(object src, object dst, Dictionary<object, object> map)
	{
		foreach (var f in Fields(src.GetType())) f.SetValue(dst, Val(f.GetValue(src), map));
	}
	static object Val(object v, Dictionary<object, object> map)
	{
		switch (v)
		{
			case null: case string _: return v;
			case Object o: return map.TryGetValue(o, out var m) ? m : o;
			case Delegate d: return d.Target != null && map.TryGetValue(d.Target, out var tg) ? Delegate.CreateDelegate(d.GetType(), tg, d.Method) : d;
			case Array a:
				var r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(Val(a.GetValue(i), map), i);
				return r;
			case IList l:
				var rl = (IList)Activator.CreateInstance(v.GetType());
				foreach (var x in l) rl.Add(Val(x, map));
				return rl;
		}
		if (v.GetType().IsValueType) return v;
		var n = Activator.CreateInstance(v.GetType(), true);
		CopyFields(v, n, map);
		return n;
	}

	// Serialized fields: public or [SerializeField], not readonly/[NonSerialized], of a type Unity would keep.
	static readonly Dictionary<Type, FieldInfo[]> fields = new();
	static FieldInfo[] Fields(Type t)
	{
		if (fields.TryGetValue(t, out var r)) return r;
		var l = new List<FieldInfo>();
		for (var x = t; x != null && x != typeof(object); x = x.BaseType)
			l.AddRange(x.GetFields(BF).Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsNotSerialized && Ser(f.FieldType)));
		return fields[t] = l.ToArray();
	}
	static bool Ser(Type t)
	{
		if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t == typeof(Events.UnityAction)) return true;
		if (t.IsArray) return t.GetArrayRank() == 1 && Ser(t.GetElementType());
		if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Ser(t.GetGenericArguments()[0]);
		return t.IsClass && !t.IsAbstract && (t.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Delegate).IsAssignableFrom(t)
			&& !(t.Namespace ?? "").StartsWith("System") && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
	}
}
