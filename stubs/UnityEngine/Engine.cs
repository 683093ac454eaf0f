// Stand-in for the Unity engine (not Unity itself): the host side that Unity's player would be. It
// keeps the scene's objects, builds scenes by name, copies objects, sends the script messages, runs
// coroutines and a plain 2D physics step, one frame at a time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FixedStep = 0.02f;

		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
		static string pendingScene;
		static int building;
		static float physicsTime;
		internal static int frameCount;

		public static string ActiveScene { get; private set; }

		/// <summary>Host side: a scene builder creates the scene's objects, as a saved scene would.</summary>
		public static void RegisterScene(string name, Action build) { builders[name] = build; }

		/// <summary>Host side: takes an object and its children out of the scene; Instantiate copies it in.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			go.prefab = true;
			scene.Remove(go);
			foreach (Transform child in go.transform.children) MakePrefab(child.gameObject);
			return go;
		}

		/// <summary>Host side: destroys the scene and starts the clock again.</summary>
		public static void Reset()
		{
			ClearScene();
			pendingScene = null;
			ActiveScene = null;
			frameCount = 0;
			physicsTime = 0;
			Time.time = 0;
			Time.timeScale = 1;
			Application.targetFrameRate = -1;
			Input.SetPointer(new Vector2(), false);
			Social.Active = null;
		}

		/// <summary>Host side: builds the scene now: every object and field first, then Awake and
		/// OnEnable; Start runs at the next frame.</summary>
		public static void LoadScene(string name)
		{
			ClearScene();
			ActiveScene = name;
			building++;
			try { builders[name](); }
			finally { building--; }
			Wake(scene.ToArray());
		}

		static void ClearScene()
		{
			foreach (GameObject go in scene.ToArray())
				if (go.transform.parentField == null) DestroyNow(go);
			coroutines.Clear();
			contacts.Clear();
			destroyQueue.Clear();
		}

		internal static void RequestScene(string name)
		{
			if (!builders.ContainsKey(name))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			pendingScene = name;
		}

		/// <summary>Host side: one frame: Start, physics, Update, coroutines, then destroys and scene loads.</summary>
		public static void Frame()
		{
			// Each frame advances a fixed time, one over targetFrameRate or 1/60 of a second when
			// no target is set, unlike Unity, which measures the real time between frames; at a
			// target of 30 every frame adds about 0.033 s, times timeScale.
			float dt = Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate : 1f / 60;
			frameCount++;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.NextFrame();
			foreach (Behaviour b in Behaviours())
				if (!b.started && b.enabledField && IsRunning(b))
				{
					b.started = true;
					Call(b, "Start");
				}
			physicsTime += Time.deltaTime;
			// Between physics steps no FixedUpdate is called on any script, unlike Unity, which
			// calls it before each fixed step.
			while (physicsTime >= FixedStep)
			{
				physicsTime -= FixedStep;
				PhysicsStep(FixedStep);
			}
			// Only Update is called here; LateUpdate is never called, unlike Unity, which calls it
			// after every script's Update.
			foreach (Behaviour b in Behaviours())
				if (b.started && b.enabledField && IsRunning(b)) Call(b, "Update");
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) co.done = true;
				else if (frameCount >= co.resumeFrame && Time.time >= co.resumeTime) Step(co);
			}
			coroutines.RemoveAll(c => c.done);
			while (destroyQueue.Count > 0)
			{
				Object[] queued = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in queued) DestroyNow(o);
			}
			if (pendingScene != null)
			{
				string next = pendingScene;
				pendingScene = null;
				LoadScene(next);
			}
		}

		/// <summary>To every script on the object, as SendMessage does.</summary>
		internal static void Send(GameObject go, string method, params object[] args)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour b && !b.destroyed) Call(b, method, args);
		}

		/// <summary>Host side: the scene's objects in creation order, inactive ones too.</summary>
		public static List<GameObject> SceneObjects() { return scene; }

		static IEnumerable<Behaviour> Behaviours()
		{
			return scene.ToArray().SelectMany(go => go.components.OfType<Behaviour>().ToArray());
		}

		static bool IsRunning(Behaviour b) { return !b.destroyed && b.awoken && b.gameObject.activeInHierarchy; }

		internal static bool IsLive(GameObject go) { return building == 0 && !go.prefab && !go.destroyed; }

		internal static void Register(GameObject go) { scene.Add(go); }

		internal static void ComponentAdded(Component c)
		{
			if (c is Behaviour b && IsLive(c.gameObject) && c.gameObject.activeInHierarchy) Wake(b);
		}

		static void Wake(Behaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			if (b.enabledField) Call(b, "OnEnable");
			if (b is Animator animator && animator.entryState != null) animator.Play(animator.entryState);
		}

		static void Wake(IEnumerable<GameObject> objects)
		{
			foreach (GameObject go in objects)
				if (!go.destroyed && !go.prefab && go.activeInHierarchy)
					foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray()) Wake(b);
		}

		internal static void ActivationChanged(GameObject go, bool on)
		{
			if (!IsLive(go)) return;
			List<GameObject> affected = new List<GameObject>();
			Affected(go, affected);
			if (on)
			{
				Wake(affected);
				return;
			}
			foreach (GameObject g in affected)
			{
				foreach (Behaviour b in g.components.OfType<Behaviour>().ToArray())
					if (b.awoken && b.enabledField) Call(b, "OnDisable");
				foreach (Coroutine co in coroutines)
					if (co.owner.gameObject == g) co.done = true;
			}
		}

		static void Affected(GameObject go, List<GameObject> found)
		{
			found.Add(go);
			foreach (Transform child in go.transform.children)
				if (child.gameObject.active) Affected(child.gameObject, found);
		}

		internal static void Call(Behaviour b, string name, params object[] args)
		{
			if (!(b is MonoBehaviour)) return;
			MethodInfo method = FindMethod(b.GetType(), name);
			// A handler whose parameter count differs from the arguments gets no call, so an
			// OnCollisionEnter2D or OnTriggerEnter2D declared without its argument never runs
			// here, unlike Unity, which allows the argument to be left out.
			if (method == null || method.GetParameters().Length != args.Length) return;
			try { method.Invoke(b, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException); }
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name);
			methods[(type, name)] = found;
			return found;
		}

		static void LogException(Exception e)
		{
			string where = (e.StackTrace ?? "").Split('\n')[0].Trim();
			Debug.LogError(e.GetType().Name + ": " + e.Message + " " + where);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, System.Collections.IEnumerator routine, string methodName)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			Step(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine co in coroutines)
				if (co.owner == owner && co.methodName == methodName) co.done = true;
		}

		static void Step(Coroutine co)
		{
			try
			{
				if (!co.routine.MoveNext())
				{
					co.done = true;
					return;
				}
			}
			catch (Exception e)
			{
				co.done = true;
				LogException(e);
				return;
			}
			co.resumeFrame = frameCount + 1;
			// Anything yielded other than WaitForSeconds waits exactly one frame; a yielded
			// Coroutine or IEnumerator is not run and waited for, unlike Unity, which waits until
			// that inner routine finishes.
			co.resumeTime = co.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
		}

		internal static T Instantiate<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<GameObject> made = new List<GameObject>();
			building++;
			try
			{
				GameObject copy = Clone(source, null, map, made);
				copy.name = source.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> pair in map)
					if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
				copy.transform.position = position ?? source.transform.position;
				copy.transform.rotation = rotation ?? source.transform.rotation;
			}
			finally { building--; }
			if (building == 0) Wake(made);
			return (T)map[original];
		}

		static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map, List<GameObject> made)
		{
			GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			go.active = source.active;
			made.Add(go);
			if (source.transform is RectTransform) go.Attach(new RectTransform());
			go.transform.CopyPlacement(source.transform);
			go.transform.SetParentRaw(parent);
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(copy);
				if (c is Behaviour b) ((Behaviour)copy).enabledField = b.enabledField;
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children) Clone(child.gameObject, go.transform, map, made);
			return go;
		}

		/// <summary>Field values as Unity's serialization copies them; references into the copied
		/// tree point at the copies.</summary>
		static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsNotSerialized) f.SetValue(copy, Remap(f.GetValue(source), map));
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Events.UnityEvent e) return e.Copy();
			if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			// A list or plain class held in a field is returned as is, so the original and the
			// copy share one instance, unlike Unity, where the copy gets its own copied values.
			return value;
		}

		internal static void Destroy(Object o)
		{
			if (o != null) destroyQueue.Add(o);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				DestroyTree(go, go.activeInHierarchy);
				go.transform.SetParentRaw(null);
				return;
			}
			Component c = (Component)o;
			if (c is Behaviour b && b.awoken)
			{
				if (b.enabledField && c.gameObject.activeInHierarchy) Call(b, "OnDisable");
				Call(b, "OnDestroy");
			}
			c.destroyed = true;
			c.gameObject.components.Remove(c);
		}

		static void DestroyTree(GameObject go, bool live)
		{
			foreach (Transform child in go.transform.children.ToArray())
				DestroyTree(child.gameObject, live && child.gameObject.active);
			foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray())
			{
				if (!b.awoken) continue;
				if (live && b.enabledField) Call(b, "OnDisable");
				Call(b, "OnDestroy");
			}
			foreach (Component c in go.components) c.destroyed = true;
			go.destroyed = true;
			scene.Remove(go);
		}

		static void PhysicsStep(float dt)
		{
			GameObject[] live = scene.Where(go => go.activeInHierarchy).ToArray();
			foreach (Rigidbody2D body in live.SelectMany(go => go.GetComponents<Rigidbody2D>()))
			{
				if (body.isKinematic) continue;
				body.velocity += Physics2D.gravity * body.gravityScale * dt;
				body.transform.position += (Vector3)(body.velocity * dt);
				body.transform.rotation = body.transform.rotation * Quaternion.Euler(new Vector3(0, 0, body.angularVelocity * dt));
			}
			Collider2D[] colliders = live.SelectMany(go => go.GetComponents<Collider2D>()).Where(c => c.enabledField).ToArray();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			List<(Collider2D, Collider2D)> began = new List<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					Rigidbody2D bodyA = a.attachedRigidbody, bodyB = b.attachedRigidbody;
					if ((object)bodyA == bodyB || Physics2D.Ignored(a.gameObject.layer, b.gameObject.layer)) continue;
					// Contact is tested only on axis-aligned bounds, so turned boxes and polygon
					// colliders touch sooner than under Unity's tests of the actual shapes.
					if (!a.bounds.Overlaps(b.bounds)) continue;
					now.Add((a, b));
					if (!contacts.Contains((a, b))) began.Add((a, b));
				}
			// Only the Enter messages are sent; a pair that stays or stops overlapping sends no
			// Stay or Exit message, unlike Unity, which sends OnTriggerStay2D, OnTriggerExit2D,
			// OnCollisionStay2D and OnCollisionExit2D.
			contacts = now;
			foreach ((Collider2D a, Collider2D b) in began)
			{
				if (a.destroyed || b.destroyed) continue;
				if (a.isTrigger || b.isTrigger)
				{
					Notify(a, "OnTriggerEnter2D", b);
					Notify(b, "OnTriggerEnter2D", a);
					continue;
				}
				Vector2 point = ContactPoint(a.bounds, b.bounds);
				Notify(a, "OnCollisionEnter2D", new Collision2D(b, point));
				Notify(b, "OnCollisionEnter2D", new Collision2D(a, point));
			}
			foreach ((Collider2D a, Collider2D b) in now)
			{
				Separate(a, b);
				Separate(b, a);
			}
		}

		/// <summary>Resting contact only: a moving body's solid collider is put back out of a solid
		/// collider that has no body, along the axis of least overlap, and its velocity into it on
		/// that axis is dropped. No bounce, friction or response between two bodies.</summary>
		static void Separate(Collider2D moving, Collider2D other)
		{
			Rigidbody2D body = moving.attachedRigidbody;
			if (body == null || body.isKinematic || other.attachedRigidbody != null || !Solid(moving) || !Solid(other)) return;
			Bounds a = moving.bounds, b = other.bounds;
			if (!a.Overlaps(b)) return;
			float dx = Out(a.center.x, a.size.x, b.center.x, b.size.x), dy = Out(a.center.y, a.size.y, b.center.y, b.size.y);
			Vector2 v = body.velocity;
			if (Math.Abs(dx) < Math.Abs(dy))
			{
				body.transform.position += new Vector3(dx, 0, 0);
				if (v.x * dx < 0) body.velocity = new Vector2(0, v.y);
			}
			else
			{
				body.transform.position += new Vector3(0, dy, 0);
				if (v.y * dy < 0) body.velocity = new Vector2(v.x, 0);
			}
		}

		/// <summary>The shift on one axis that takes the box at a out of the box at b.</summary>
		static float Out(float a, float aSize, float b, float bSize)
		{
			return a < b ? b - bSize / 2 - (a + aSize / 2) : b + bSize / 2 - (a - aSize / 2);
		}

		static bool Solid(Collider2D c) { return !c.destroyed && c.enabledField && !c.isTrigger && c.gameObject.activeInHierarchy; }

		static Vector2 ContactPoint(Bounds a, Bounds b)
		{
			float left = Math.Max(a.center.x - a.size.x / 2, b.center.x - b.size.x / 2);
			float right = Math.Min(a.center.x + a.size.x / 2, b.center.x + b.size.x / 2);
			float bottom = Math.Max(a.center.y - a.size.y / 2, b.center.y - b.size.y / 2);
			float top = Math.Min(a.center.y + a.size.y / 2, b.center.y + b.size.y / 2);
			return new Vector2((left + right) / 2, (bottom + top) / 2);
		}

		/// <summary>To the collider's object and, where they differ, its body's object.</summary>
		static void Notify(Collider2D self, string message, object arg)
		{
			if (self.gameObject.destroyed) return;
			Send(self.gameObject, message, arg);
			Rigidbody2D body = self.attachedRigidbody;
			if (body != null && body.gameObject != self.gameObject) Send(body.gameObject, message, arg);
		}
	}
}
