// Stand-in for the Unity engine: game objects, components, their life cycle and coroutines, run by
// a frame loop that the host drives (PlayerLoop). Only the members that the app and its host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		protected string m_strName;

		public virtual string name
		{
			get { return m_strName; }
			set { m_strName = value; }
		}

		public static implicit operator bool(Object obj)
		{
			return (object)obj != null;
		}

		/// <summary>
		/// Active objects of the loaded scene, and the components on them, in creation order.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> list = new List<T>();
			foreach (GameObject go in GameObject.s_objects.Where(go => go.activeInHierarchy))
			{
				list.AddRange(new Object[] { go }.Concat(go.m_components).OfType<T>());
			}
			return list.ToArray();
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> s_objects = new List<GameObject>();
		internal List<Component> m_components = new List<Component>();
		protected Transform m_transform;
		protected bool m_bActiveSelf = true;

		#region Object

		/// <summary>
		/// Every object here carries a RectTransform, so UI code and plain code share one kind.
		/// </summary>
		public GameObject(string name)
		{
			this.name = name;
			m_transform = new RectTransform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			s_objects.Add(this);
		}

		public Transform transform
		{
			get { return m_transform; }
		}

		public static GameObject Find(string name)
		{
			return s_objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		}

		public T GetComponent<T>()
		{
			return m_components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.m_gameObject = this;
			m_components.Add(component);
			if (!SceneManagement.SceneManager.s_bLoading && activeInHierarchy)
			{
				Wake();
			}
			return component;
		}

		#endregion

		#region Activation

		public bool activeSelf
		{
			get { return m_bActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get { return m_bActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (m_bActiveSelf == value)
			{
				return;
			}

			List<GameObject> tree = Tree().ToList();
			List<GameObject> wasActive = tree.Where(go => go.activeInHierarchy).ToList();
			m_bActiveSelf = value;

			foreach (GameObject go in tree)
			{
				if (go.activeInHierarchy)
				{
					go.Wake();
				}
				else if (wasActive.Contains(go))
				{
					// Deactivating stops the coroutines of the object's behaviours.
					foreach (MonoBehaviour b in go.m_components.OfType<MonoBehaviour>())
					{
						b.m_bEnabled = false;
						b.StopAllCoroutines();
					}
				}
			}
		}

		/// <summary>
		/// Awake once, OnEnable at each activation, and Start queued for the next frame.
		/// </summary>
		internal void Wake()
		{
			foreach (MonoBehaviour b in m_components.OfType<MonoBehaviour>().Where(b => !b.m_bEnabled).ToList())
			{
				b.m_bEnabled = true;
				if (!b.m_bAwoken)
				{
					b.m_bAwoken = true;
					b.Message("Awake");
				}
				b.Message("OnEnable");
				if (!b.m_bStarted && !PlayerLoop.s_starts.Contains(b))
				{
					PlayerLoop.s_starts.Add(b);
				}
			}
		}

		/// <summary>
		/// This object and its descendants, parents first.
		/// </summary>
		protected IEnumerable<GameObject> Tree()
		{
			yield return this;
			foreach (GameObject child in s_objects.Where(go => go.transform.parent == transform).ToList())
			{
				foreach (GameObject go in child.Tree())
				{
					yield return go;
				}
			}
		}

		#endregion

		#region Messages

		/// <summary>
		/// Calls the method on every behaviour that has it, private ones too, with the value
		/// converted to the parameter's type.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			bool bReceived = false;
			foreach (MonoBehaviour b in m_components.OfType<MonoBehaviour>().ToList())
			{
				bReceived |= b.Message(methodName, value);
			}
			if (!bReceived)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		#endregion
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject
		{
			get { return m_gameObject; }
		}

		public Transform transform
		{
			get { return m_gameObject.transform; }
		}

		public override string name
		{
			get { return m_gameObject.name; }
			set { m_gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return m_gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool isActiveAndEnabled
		{
			get { return gameObject.activeInHierarchy; }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_bAwoken;
		internal bool m_bEnabled;
		internal bool m_bStarted;

		#region Coroutines

		/// <summary>
		/// Runs the routine at once to its first yield; the frame loop resumes it.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}

			Coroutine coroutine = new Coroutine(this, routine);
			PlayerLoop.s_coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return StartCoroutine((IEnumerator)method.Invoke(this, null));
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine coroutine in PlayerLoop.s_coroutines.Where(c => c.m_owner == this))
			{
				coroutine.m_bDone = true;
			}
		}

		#endregion

		/// <summary>
		/// Calls a method by name as Unity's messages do; an exception is logged, as the engine does.
		/// </summary>
		internal bool Message(string methodName, object value = null)
		{
			MethodInfo method = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
			if (method == null)
			{
				return false;
			}

			ParameterInfo[] parameters = method.GetParameters();
			try
			{
				method.Invoke(this, parameters.Length == 0 ? null : new object[] { Convert(value, parameters[0].ParameterType) });
			}
			catch (Exception e)
			{
				Debug.LogError(name + "." + methodName + ": " + (e.InnerException ?? e).Message);
			}
			return true;
		}

		protected static object Convert(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value))
			{
				return value;
			}
			if (type.IsEnum)
			{
				return Enum.Parse(type, value.ToString());
			}
			return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_fSeconds;

		public WaitForSeconds(float seconds)
		{
			m_fSeconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal bool m_bDone;
		private IEnumerator m_routine;
		private int m_nResumeFrame;
		private float m_fResumeTime;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_owner = owner;
			m_routine = routine;
		}

		internal bool isDue
		{
			get { return !m_bDone && Time.frameCount >= m_nResumeFrame && Time.time >= m_fResumeTime; }
		}

		/// <summary>
		/// Runs to the next yield: null waits a frame, WaitForSeconds until Time.time has moved on.
		/// </summary>
		internal void Step()
		{
			try
			{
				if (!m_routine.MoveNext())
				{
					m_bDone = true;
					return;
				}
			}
			catch (Exception e)
			{
				m_bDone = true;
				Debug.LogError(m_owner.name + ": " + e.Message);
				return;
			}

			WaitForSeconds wait = m_routine.Current as WaitForSeconds;
			m_nResumeFrame = Time.frameCount + 1;
			m_fResumeTime = (wait != null) ? Time.time + wait.m_fSeconds : 0f;
		}
	}

	/// <summary>
	/// The host's frame loop: each frame advances Time.time by 1/60 s, runs pending Starts, then the
	/// coroutines that are due. Not part of Unity's API; the host calls it.
	/// </summary>
	public static class PlayerLoop
	{
		internal static List<MonoBehaviour> s_starts = new List<MonoBehaviour>();
		internal static List<Coroutine> s_coroutines = new List<Coroutine>();

		public static void RunFrame()
		{
			Time.s_nFrameCount++;

			while (s_starts.Count > 0)
			{
				MonoBehaviour b = s_starts[0];
				s_starts.RemoveAt(0);
				if (b.gameObject.activeInHierarchy && !b.m_bStarted)
				{
					b.m_bStarted = true;
					b.Message("Start");
				}
			}

			foreach (Coroutine coroutine in s_coroutines.ToList())
			{
				if (coroutine.isDue)
				{
					coroutine.Step();
				}
			}
			s_coroutines.RemoveAll(c => c.m_bDone);
		}

		public static void Run(float seconds)
		{
			int nFrames = (int)Math.Round(seconds * Time.FRAME_RATE);
			for (int i = 0; i < nFrames; i++)
			{
				RunFrame();
			}
		}

		/// <summary>
		/// Drops the loaded objects, their Starts and coroutines.
		/// </summary>
		internal static void Unload()
		{
			s_coroutines.ForEach(c => c.m_bDone = true);
			s_coroutines.Clear();
			s_starts.Clear();
			GameObject.s_objects.Clear();
		}

		/// <summary>
		/// Back to a fresh start: no objects, time 0, empty PlayerPrefs, a new plugin.
		/// </summary>
		public static void Reset()
		{
			Unload();
			Time.s_nFrameCount = 0;
			PlayerPrefs.s_values.Clear();
			BluespecBleBinding.s_instance = null;
		}
	}
}
