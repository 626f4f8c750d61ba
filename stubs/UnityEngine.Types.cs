// Stand-in for Unity's value types, components and static services (time, screen, log, prefs,
// platform). Only the members that the app and its host call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	#region Values

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString()
		{
			return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color32 Lerp(Color32 a, Color32 b, float t)
		{
			t = Math.Clamp(t, 0f, 1f);
			return new Color32((byte)(a.r + (b.r - a.r) * t), (byte)(a.g + (b.g - a.g) * t), (byte)(a.b + (b.b - a.b) * t), (byte)(a.a + (b.a - a.a) * t));
		}

		public static implicit operator Color32(Color c)
		{
			return new Color32(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a));
		}

		public static implicit operator Color(Color32 c)
		{
			return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		}

		private static byte ToByte(float f)
		{
			return (byte)Math.Round(Math.Clamp(f, 0f, 1f) * 255f);
		}
	}

	public struct Vector2
	{
		public float x, y;

		public static readonly Vector2 zero = new Vector2(0f, 0f);

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator -(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x - b.x, a.y - b.y);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf
	{
		public static float Abs(float f)
		{
			return Math.Abs(f);
		}
	}

	#endregion

	#region Components

	public class Transform : Component
	{
		protected Transform m_parent;
		protected Vector3 m_vt3Euler;

		public Transform parent
		{
			get { return m_parent; }
			set { m_parent = value; }
		}

		/// <summary>
		/// Angles in degrees, each kept in 0..360.
		/// </summary>
		public Vector3 eulerAngles
		{
			get { return m_vt3Euler; }
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			// Adds each angle and wraps it to 0..360, unlike Unity, which rotates by quaternion in
			// local space, so angles on several axes can come out differently there.
			m_vt3Euler = new Vector3(Wrap(m_vt3Euler.x + xAngle), Wrap(m_vt3Euler.y + yAngle), Wrap(m_vt3Euler.z + zAngle));
		}

		private static float Wrap(float fAngle)
		{
			return ((fAngle % 360f) + 360f) % 360f;
		}
	}

	/// <summary>
	/// The rect is the size that the scene sets, stretched by the offsets, as a panel stretched over
	/// its parent is.
	/// </summary>
	public class RectTransform : Transform
	{
		public Vector2 offsetMin;
		public Vector2 offsetMax;
		public Vector2 size;

		public Rect rect
		{
			get { return new Rect(offsetMin.x, offsetMin.y, size.x + offsetMax.x - offsetMin.x, size.y + offsetMax.y - offsetMin.y); }
		}
	}

	public class Sprite : Object
	{
		/// <summary>
		/// A blank placeholder that only carries its name.
		/// </summary>
		public Sprite(string name)
		{
			this.name = name;
		}
	}

	public class Texture : Object
	{
	}

	public class Material : Object
	{
		public Color color = new Color(1f, 1f, 1f);
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class TextMesh : Component
	{
		public string text;
		public Color color = new Color(1f, 1f, 1f);
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// Ignores the type, unlike Unity, where AddComponent also adds the required component.
		/// </summary>
		public RequireComponent(Type requiredComponent)
		{
		}
	}

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	#endregion

	#region Services

	public static class Time
	{
		public const int FRAME_RATE = 60;
		internal static int s_nFrameCount = 0;

		public static int frameCount
		{
			get { return s_nFrameCount; }
		}

		public static float time
		{
			// This is the frame count over a fixed 60 per second, unlike Unity, where it follows
			// the real time the frames take.
			get { return (float)s_nFrameCount / FRAME_RATE; }
		}
	}

	public static class Screen
	{
		public static int width
		{
			// Always 1080, unlike Unity, which gives the screen's current width in pixels.
			get { return 1080; }
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	/// <summary>
	/// Kept for the run only.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> s_values = new Dictionary<string, string>();

		public static string GetString(string key, string defaultValue = "")
		{
			string value;
			return s_values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			s_values[key] = value;
		}
	}

	public enum RuntimePlatform
	{
		IPhonePlayer,
		Android,
	}

	public static class Application
	{
		/// <summary>
		/// The stand-in plays the Android player.
		/// </summary>
		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.Android; }
		}

		public static void OpenURL(string url)
		{
			// Only prints the address, unlike Unity, which opens it outside the app.
			Console.WriteLine("[Application] OpenURL " + url);
		}
	}

	#endregion
}
