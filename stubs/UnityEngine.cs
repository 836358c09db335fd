// Stand-in for the Unity engine (UnityEngine.dll), which these machines lack. A small component model
// (objects, components, hierarchy, activation and messages), the math types, time and input, and the
// engine parts the game's scripts call. It simulates no physics and renders or plays nothing; the host's
// part (example/) drives it through HostLoop.Step and Input.SetMouse.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	/// <summary>Base of everything the engine owns; a destroyed object compares equal to null.</summary>
	public class Object
	{
		private string objectName;
		internal bool destroyed;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && this == null; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var go = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>();
			var copy = GameObject.CloneTree(go, map);
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			if (copy.activeSelf) GameObject.Activate(copy);
			return (Object)map[original];
		}

		public static Object Instantiate(Object original)
		{
			var t = (original as GameObject ?? ((Component)original).gameObject).transform;
			return Instantiate(original, t.position, t.rotation);
		}

		/// <summary>
		/// Destruction takes effect at once here, while Unity defers it to the end of the current
		/// frame. This stub sends OnDisable but never OnDestroy, which Unity sends to each
		/// MonoBehaviour of a destroyed object.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy) GameObject.Deactivate(go);
				go.transform.parent?.children.Remove(go.transform);
				go.MarkDestroyed();
			}
			else if (obj is Component c)
			{
				if (c is Behaviour b && b.isActiveAndEnabled) Messages.Send(c, "OnDisable");
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else obj.destroyed = true;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object FindObjectOfType(Type type)
		{
			foreach (var go in GameObject.all.ToArray())
				if (go.activeInHierarchy)
					foreach (var c in go.components)
						if (type.IsInstanceOfType(c)) return c;
			return null;
		}
	}

	/// <summary>Finds and calls the message methods (Awake, Update, SendMessage targets) by name, private ones too.</summary>
	internal static class Messages
	{
		private static readonly Dictionary<(Type, string, Type), MethodInfo> cache = new Dictionary<(Type, string, Type), MethodInfo>();

		internal static MethodInfo Find(Type type, string method, object arg, bool hasArg)
		{
			var key = (type, method, hasArg ? arg?.GetType() ?? typeof(object) : null);
			if (cache.TryGetValue(key, out var found)) return found;
			for (var t = type; found == null && t != null && t != typeof(Object); t = t.BaseType)
			{
				var candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == method && m.GetParameters().Length == (hasArg ? 1 : 0)).ToList();
				found = candidates.FirstOrDefault(m => !hasArg || arg == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(arg))
					?? candidates.FirstOrDefault(m => arg is IConvertible && m.GetParameters()[0].ParameterType.IsPrimitive);
			}
			return cache[key] = found;
		}

		internal static bool Send(Component c, string method, object arg = null, bool hasArg = false)
		{
			var m = Find(c.GetType(), method, arg, hasArg);
			if (m == null) return false;
			if (hasArg && arg is IConvertible && !m.GetParameters()[0].ParameterType.IsInstanceOfType(arg))
				arg = Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture);
			try
			{
				m.Invoke(c, hasArg ? new[] { arg } : null);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; } = true;
		public string tag = "Untagged";
		public GameObject gameObject { get { return this; } }

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			all.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			var before = activeInHierarchy;
			activeSelf = value;
			if (before == activeInHierarchy) return;
			if (value) Activate(this);
			else Deactivate(this);
		}

		/// <summary>
		/// Activation sends only Awake and OnEnable. Start, which Unity sends once before a
		/// behaviour's first Update, is not sent by this stub's activation or frame loop.
		/// </summary>
		internal static void Activate(GameObject go)
		{
			foreach (var c in go.components.ToArray())
			{
				if (!go.activeInHierarchy) return;
				if (!c.awoken)
				{
					c.awoken = true;
					Messages.Send(c, "Awake");
				}
				if (!(c is Behaviour b) || b.enabled) Messages.Send(c, "OnEnable");
			}
			foreach (var child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf && go.activeInHierarchy) Activate(child.gameObject);
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (var c in go.components.ToArray())
			{
				if (c is MonoBehaviour mb) mb.StopAllCoroutines();
				if (c.awoken && (!(c is Behaviour b) || b.enabled)) Messages.Send(c, "OnDisable");
			}
			foreach (var child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) Deactivate(child.gameObject);
		}

		internal void MarkDestroyed()
		{
			destroyed = true;
			all.Remove(this);
			foreach (var c in components) c.destroyed = true;
			foreach (var child in transform.children.ToArray()) child.gameObject.MarkDestroyed();
		}

		public T GetComponent<T>() where T : class
		{
			foreach (var c in components)
				if (c is T t) return t;
			return null;
		}

		public T GetComponentInChildren<T>() where T : class
		{
			var own = GetComponent<T>();
			if (own != null) return own;
			foreach (var child in transform.children)
			{
				var found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			FillSerializable(c);
			components.Add(c);
			if (activeInHierarchy)
			{
				c.awoken = true;
				Messages.Send(c, "Awake");
				if (activeInHierarchy && (!(c is Behaviour b) || b.enabled)) Messages.Send(c, "OnEnable");
			}
			return c;
		}

		/// <summary>Like the engine's serializer: null public fields of [Serializable] class types get new instances.</summary>
		private static void FillSerializable(Component c)
		{
			foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				var t = f.FieldType;
				if (f.GetValue(c) == null && t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t)
					&& t != typeof(string) && !t.IsArray && t.GetConstructor(Type.EmptyTypes) != null)
					f.SetValue(c, Activator.CreateInstance(t));
			}
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options, false); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			SendMessage(methodName, value, options, value != null);
		}

		private void SendMessage(string methodName, object value, SendMessageOptions options, bool hasArg)
		{
			if (!activeInHierarchy) return;
			var received = false;
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour) received |= Messages.Send(c, methodName, value, hasArg) || (hasArg && Messages.Send(c, methodName));
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// A tag that no active object has gives null here, even a tag that is not defined; Unity
		/// throws for an undefined tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			return all.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}

		/// <summary>Copies a hierarchy; fields that point inside it are pointed at the copies.</summary>
		internal static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
		{
			var copies = new List<Component>();
			var root = CopyObject(source, null, map, copies);
			var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			foreach (var c in copies)
				for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(flags))
						f.SetValue(c, Remap(f.GetValue(c), map));
			return root;
		}

		private static GameObject CopyObject(GameObject source, Transform parent, Dictionary<object, object> map, List<Component> copies)
		{
			var copy = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.parent_ = parent;
			parent?.children.Add(copy.transform);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (var c in source.components.Skip(1))
			{
				var clone = c.CloneComponent(copy);
				map[c] = clone;
				copies.Add(clone);
				copy.components.Add(clone);
			}
			foreach (var child in source.transform.children) CopyObject(child.gameObject, copy.transform, map, copies);
			return copy;
		}

		private static object Remap(object value, Dictionary<object, object> map)
		{
			if (value == null || value is string || value is Delegate || value is Type) return value;
			if (map.TryGetValue(value, out var mapped)) return mapped;
			var type = value.GetType();
			if (value is Object) return value;
			if (value is Array array)
			{
				if (!typeof(Object).IsAssignableFrom(type.GetElementType())) return value;
				var copy = (Array)array.Clone();
				for (var i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is ICollection)
			{
				var copy = Activator.CreateInstance(type, value);
				if (copy is IList list)
					for (var i = 0; i < list.Count; i++) list[i] = Remap(list[i], map);
				return copy;
			}
			if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false))
				return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
			return value;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal bool awoken;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			gameObject.SendMessage(methodName, value, options);
		}

		internal virtual Component CloneComponent(GameObject owner)
		{
			var clone = (Component)MemberwiseClone();
			clone.gameObject = owner;
			clone.awoken = false;
			return clone;
		}
	}

	public class Behaviour : Component
	{
		private bool isEnabled = true;
		public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (!gameObject.activeInHierarchy) return;
				if (value && !awoken)
				{
					awoken = true;
					Messages.Send(this, "Awake");
				}
				Messages.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class Coroutine
	{
		internal IEnumerator routine;
	}

	public class MonoBehaviour : Behaviour
	{
		internal List<Coroutine> coroutines = new List<Coroutine>();

		/// <summary>Runs the routine to its first yield now; each later frame resumes it once.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { routine = routine };
			if (routine.MoveNext()) coroutines.Add(co);
			return co;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine((IEnumerator)Messages.Find(GetType(), methodName, null, false).Invoke(this, null));
		}

		public void StopAllCoroutines() { coroutines.Clear(); }

		internal override Component CloneComponent(GameObject owner)
		{
			var clone = (MonoBehaviour)base.CloneComponent(owner);
			clone.coroutines = new List<Coroutine>();
			return clone;
		}

		internal void ResumeCoroutines()
		{
			foreach (var co in coroutines.ToArray())
				if (coroutines.Contains(co) && !co.routine.MoveNext()) coroutines.Remove(co);
		}
	}

	/// <summary>Position, rotation and scale in a parent/child hierarchy; world values are derived from the local ones.</summary>
	public class Transform : Component, IEnumerable
	{
		internal Transform parent_;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parent_; } set { SetParent(value); } }
		public int childCount { get { return children.Count; } }
		/// <summary>Walks the live child list by index, as the engine does.</summary>
		public IEnumerator GetEnumerator() { for (var i = 0; i < children.Count; i++) yield return children[i]; }

		/// <summary>
		/// With worldPositionStays, Unity also adjusts localScale to keep the world scale. This
		/// stub keeps only world position and rotation and leaves localScale unchanged.
		/// </summary>
		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			var position = this.position;
			var rotation = this.rotation;
			var wasActive = gameObject.activeInHierarchy;
			parent_?.children.Remove(this);
			parent_ = newParent;
			newParent?.children.Add(this);
			if (worldPositionStays)
			{
				this.position = position;
				this.rotation = rotation;
			}
			if (wasActive != gameObject.activeInHierarchy)
			{
				if (wasActive) GameObject.Deactivate(gameObject);
				else GameObject.Activate(gameObject);
			}
		}

		public Vector3 position
		{
			get { return parent_ == null ? localPosition : parent_.TransformPoint(localPosition); }
			set { localPosition = parent_ == null ? value : parent_.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parent_ == null ? localRotation : parent_.rotation * localRotation; }
			set { localRotation = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		public Vector3 TransformPoint(Vector3 point)
		{
			var p = localRotation * Vector3.Scale(localScale, point) + localPosition;
			return parent_ == null ? p : parent_.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			if (parent_ != null) point = parent_.InverseTransformPoint(point);
			var p = Quaternion.Inverse(localRotation) * (point - localPosition);
			return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}

		public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }
		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			var direction = worldPosition - position;
			if (direction.sqrMagnitude > 0) rotation = Quaternion.LookRotation(direction, worldUp);
		}

		/// <summary>A child by name, or by a path of names separated by '/'.</summary>
		public Transform FindChild(string path)
		{
			var t = this;
			foreach (var part in path.Split('/'))
			{
				t = t?.children.FirstOrDefault(c => c.name == part);
			}
			return t;
		}
	}

	[Serializable]
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y); }
	}

	[Serializable]
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) : this(x, y, 0) { }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 back { get { return new Vector3(0, 0, -1); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
		public Vector3 normalized { get { var m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 v && this == v; }
		public override int GetHashCode() { return HashCode.Combine(x, y, z); }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }
		public static float Angle(Vector3 from, Vector3 to)
		{
			var d = (float)Math.Sqrt(from.sqrMagnitude * to.sqrMagnitude);
			return d < 1e-15f ? 0 : (float)(Math.Acos(Mathf.Clamp(Dot(from, to) / d, -1, 1)) * Mathf.Rad2Deg);
		}
		public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	[Serializable]
	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var u = new Vector3(q.x, q.y, q.z);
			var t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			var half = angle * Mathf.Deg2Rad / 2;
			var a = axis.normalized * (float)Math.Sin(half);
			return new Quaternion(a.x, a.y, a.z, (float)Math.Cos(half));
		}

		/// <summary>Rotates about z, then x, then y, as the engine does.</summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		}

		public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }

		public Vector3 eulerAngles
		{
			get
			{
				float m12 = 2 * (y * z - w * x), ex, ey, ez;
				if (Math.Abs(m12) < 0.9999f)
				{
					ex = (float)Math.Asin(-m12);
					ey = (float)Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
					ez = (float)Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				}
				else
				{
					ex = (float)(m12 < 0 ? Math.PI / 2 : -Math.PI / 2);
					ey = (float)Math.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z));
					ez = 0;
				}
				return new Vector3(Wrap(ex * Mathf.Rad2Deg), Wrap(ey * Mathf.Rad2Deg), Wrap(ez * Mathf.Rad2Deg));
			}
			set { this = Euler(value); }
		}

		private static float Wrap(float degrees)
		{
			degrees %= 360;
			return degrees < 0 ? degrees + 360 : degrees;
		}

		public static Quaternion LookRotation(Vector3 forward, Vector3 up)
		{
			var f = forward.normalized;
			var r = Vector3.Cross(up, f).normalized;
			if (r.sqrMagnitude < 1e-10f) r = Vector3.Cross(Vector3.forward, f).normalized;
			var u = Vector3.Cross(f, r);
			float m00 = r.x, m10 = r.y, m20 = r.z, m01 = u.x, m11 = u.y, m21 = u.z, m02 = f.x, m12 = f.y, m22 = f.z;
			var trace = m00 + m11 + m22;
			if (trace > 0)
			{
				var s = (float)Math.Sqrt(trace + 1) * 2;
				return new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, s / 4);
			}
			if (m00 > m11 && m00 > m22)
			{
				var s = (float)Math.Sqrt(1 + m00 - m11 - m22) * 2;
				return new Quaternion(s / 4, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
			}
			if (m11 > m22)
			{
				var s = (float)Math.Sqrt(1 + m11 - m00 - m22) * 2;
				return new Quaternion((m01 + m10) / s, s / 4, (m12 + m21) / s, (m02 - m20) / s);
			}
			var s2 = (float)Math.Sqrt(1 + m22 - m00 - m11) * 2;
			return new Quaternion((m02 + m20) / s2, (m12 + m21) / s2, s2 / 4, (m10 - m01) / s2);
		}

		public static Quaternion LookRotation(Vector3 forward) { return LookRotation(forward, Vector3.up); }

		public static Quaternion Inverse(Quaternion q)
		{
			var n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
			return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
		}

		/// <summary>Normalized linear blend; close enough to a spherical one for a stand-in.</summary>
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			if (t == 1) return b;
			var sign = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
			float qx = a.x + (sign * b.x - a.x) * t, qy = a.y + (sign * b.y - a.y) * t, qz = a.z + (sign * b.z - a.z) * t, qw = a.w + (sign * b.w - a.w) * t;
			var n = (float)Math.Sqrt(qx * qx + qy * qy + qz * qz + qw * qw);
			return new Quaternion(qx / n, qy / n, qz / n, qw / n);
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI, Deg2Rad = PI / 180, Rad2Deg = 180 / PI;
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static float Clamp01(float v) { return Clamp(v, 0, 1); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
	}

	public static class Random
	{
		private static System.Random generator = new System.Random();
		public static int seed { set { generator = new System.Random(value); } }
		/// <summary>
		/// Unity's Random.value and float Range include their maximum. Here NextDouble stays below
		/// 1, so value never reaches 1 and Range(min, max) never returns max.
		/// </summary>
		public static float value { get { return (float)generator.NextDouble(); } }
		/// <summary>The maximum is excluded, as the engine's integer overload does.</summary>
		public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
		public static float Range(float min, float max) { return min + (max - min) * value; }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float smoothDeltaTime { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;
		public static float realtimeSinceStartup { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}

	/// <summary>The mouse (one finger); the host's part sets it with SetMouse.</summary>
	public static class Input
	{
		private static bool pressed, wasPressed, down, up;
		public static Vector3 mousePosition { get; private set; }
		/// <summary>
		/// Only the left button, 0, exists here. Buttons 1 and 2, which Unity reads, always give
		/// false.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && pressed; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

		public static void SetMouse(Vector3 position, bool isPressed)
		{
			mousePosition = position;
			pressed = isPressed;
		}

		internal static void NextFrame()
		{
			down = pressed && !wasPressed;
			up = !pressed && wasPressed;
			wasPressed = pressed;
		}
	}

	/// <summary>Not part of the engine's API: the host's frame loop.</summary>
	public static class HostLoop
	{
		public static void Step(float seconds = 1 / 60f)
		{
			Time.unscaledDeltaTime = seconds;
			Time.realtimeSinceStartup += seconds;
			// smoothDeltaTime is just deltaTime here, not Unity's smoothed value.
			Time.deltaTime = Time.smoothDeltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.NextFrame();
			// Update is the only per-frame message this loop sends. LateUpdate and FixedUpdate,
			// which Unity also calls, are not sent.
			var behaviours = GameObject.all.ToArray().SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>().ToArray();
			foreach (var b in behaviours)
				if (b.awoken && b.isActiveAndEnabled && !b.destroyed) Messages.Send(b, "Update");
			foreach (var b in behaviours)
				if (b.coroutines.Count > 0 && b.gameObject.activeInHierarchy) b.ResumeCoroutines();
		}

		/// <summary>Destroys every object and restarts the clock, so a new scene can be built.</summary>
		public static void Reset()
		{
			foreach (var go in GameObject.all.ToArray()) go.MarkDestroyed();
			Time.time = Time.realtimeSinceStartup = 0;
			Time.timeScale = 1;
			Input.SetMouse(Vector3.zero, false);
			Input.NextFrame();
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public float mass = 1;
		public Vector3 velocity, angularVelocity;
		/// <summary>
		/// AddForce changes velocity at once, scaled by fixedDeltaTime, where Unity applies the
		/// force at the next physics step. AddRelativeTorque divides by mass, where Unity uses the
		/// body's inertia tensor.
		/// </summary>
		public void AddForce(Vector3 force) { velocity += force * Time.fixedDeltaTime / mass; }
		public void AddRelativeForce(Vector3 force) { AddForce(transform.rotation * force); }
		public void AddRelativeTorque(Vector3 torque) { angularVelocity += transform.rotation * torque * Time.fixedDeltaTime / mass; }
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
	}

	public class Collision
	{
		public Collision(Collider collider) { this.collider = collider; }
		public Collider collider { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	[Serializable]
	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	/// <summary>Piecewise-linear between the keys, clamped at the ends.</summary>
	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve() { }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public float Evaluate(float time)
		{
			if (keys == null || keys.Length == 0) return 0;
			if (time <= keys[0].time) return keys[0].value;
			for (var i = 1; i < keys.Length; i++)
				if (time <= keys[i].time)
					return Mathf.Lerp(keys[i - 1].value, keys[i].value, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
			return keys[keys.Length - 1].value;
		}
	}

	public struct AnimatorStateInfo
	{
		internal string stateName;
		public bool IsName(string name) { return stateName == name; }
	}

	/// <summary>Keeps the state name, parameters and set triggers; animates nothing.</summary>
	public class Animator : Behaviour
	{
		public string stateName = "idle";
		public Dictionary<int, float> floats = new Dictionary<int, float>();
		public HashSet<int> triggers = new HashSet<int>();

		public static int StringToHash(string name)
		{
			unchecked
			{
				var hash = (int)2166136261;
				foreach (var ch in name) hash = (hash ^ ch) * 16777619;
				return hash;
			}
		}

		public void SetFloat(string name, float value) { SetFloat(StringToHash(name), value); }
		public void SetFloat(int id, float value) { floats[id] = value; }
		public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
		public void SetTrigger(int id) { triggers.Add(id); }
		public void Play(string stateName) { this.stateName = stateName; }
		/// <summary>
		/// CrossFade switches state at once, with no blend over transitionDuration as in Unity, and
		/// the layer argument is ignored.
		/// </summary>
		public void CrossFade(string stateName, float transitionDuration, int layer) { Play(stateName); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { stateName = stateName }; }
	}

	public class Animation : Behaviour
	{
		public string playing;
		public bool Play(string clipName) { playing = clipName; return true; }
	}

	public class ParticleSystem : Component
	{
		public float emissionRate;
		/// <summary>
		/// Clear has an empty body here, while Unity removes the system's live particles.
		/// </summary>
		public void Clear() { }
	}

	public class Camera : Behaviour
	{
		/// <summary>The first enabled camera tagged MainCamera in an active object.</summary>
		public static Camera main
		{
			get
			{
				foreach (var go in GameObject.all)
					if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
				return null;
			}
		}
	}

	public class AudioListener : Behaviour { }

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1, volume = 1;
		public bool loop, isPlaying;
		/// <summary>
		/// isPlaying stays true once set, where Unity clears it when a non-looping clip ends. Play
		/// ignores clip and produces no sound.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	public class Material : Object { }
	public class Sprite : Object { }

	public class TextAsset : Object
	{
		public string text;
	}

	public class SkinnedMeshRenderer : Component
	{
		public Material material;
	}

	/// <summary>Text files come from src/Resources (embedded in the library); other assets are blank placeholders.</summary>
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			var name = path.Substring(path.LastIndexOf('/') + 1);
			if (typeof(T) == typeof(TextAsset))
			{
				var assembly = typeof(Resources).Assembly;
				var resource = assembly.GetManifestResourceNames()
					.FirstOrDefault(n => n.StartsWith("Resources/" + path + ".") || n == "Resources/" + path);
				if (resource == null) return null;
				using (var reader = new StreamReader(assembly.GetManifestResourceStream(resource)))
					return (T)(Object)new TextAsset { name = name, text = reader.ReadToEnd() };
			}
			// Unity loads prefabs as GameObject assets, but this stub returns null for GameObject
			// and every component type.
			if (typeof(Component).IsAssignableFrom(typeof(T)) || typeof(T) == typeof(GameObject)) return null;
			var asset = (T)Activator.CreateInstance(typeof(T));
			asset.name = name;
			return asset;
		}
	}

	/// <summary>Saved preferences, kept in a JSON file; the host may point `path` elsewhere before the first use.</summary>
	public static class PlayerPrefs
	{
		public static string path = "playerprefs.json";
		private static Dictionary<string, string> values;

		private static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
				return values;
			}
		}

		/// <summary>Forgets what was read, so the next use reads `path` again.</summary>
		public static void Reload() { values = null; }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out var v) ? v : defaultValue; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out var v) ? int.Parse(v) : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
		public static void Save() { File.WriteAllText(path, JsonSerializer.Serialize(Values)); }
	}

	/// <summary>Like the engine's JSON serializer: public fields only, [NonSerialized] ones and object references left out.</summary>
	public static class JsonUtility
	{
		private static readonly JsonSerializerOptions options = new JsonSerializerOptions
		{
			IncludeFields = true,
			TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { FieldsOnly } }
		};

		private static void FieldsOnly(JsonTypeInfo info)
		{
			if (info.Kind != JsonTypeInfoKind.Object) return;
			for (var i = info.Properties.Count - 1; i >= 0; i--)
			{
				var field = info.Properties[i].AttributeProvider as FieldInfo;
				if (field == null || field.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Object).IsAssignableFrom(field.FieldType))
					info.Properties.RemoveAt(i);
			}
		}

		public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }

		public static void FromJsonOverwrite(string json, object target)
		{
			var read = JsonSerializer.Deserialize(json, target.GetType(), options);
			foreach (var f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Object).IsAssignableFrom(f.FieldType)) f.SetValue(target, f.GetValue(read));
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("error: " + message); }
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Image : MonoBehaviour
	{
		public float fillAmount = 1;
		public Sprite sprite;
	}
}
