using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part for the app: builds its scenes, runs the frames and hands on typed lines.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		SceneManager.LoadScene("Intro");

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Execute(line);
		}
	}

	/// <summary>
	/// Does one typed line; a line it can't do prints one error line.
	/// </summary>
	public static void Execute(string line)
	{
		string[] words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		try
		{
			if (words.Length == 2 && words[0] == "wait")
			{
				PlayerLoop.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
			}
			else if (words.Length == 1 && words[0] == "show")
			{
				Show();
			}
			else if (words.Length == 2 && words[0] == "bluetooth" && (words[1] == "on" || words[1] == "off"))
			{
				BluespecBleBinding.instance.SetPower(words[1] == "on");
			}
			else if (words.Length == 3 && words[0] == "drag")
			{
				Drag(Find(words[1]), float.Parse(words[2], CultureInfo.InvariantCulture));
			}
			else if (words.Length >= 2)
			{
				Find(words[0]).SendMessage(words[1], (words.Length == 3) ? words[2] : null);
			}
			else if (words.Length == 1)
			{
				throw new FormatException("not a line the example knows");
			}
		}
		catch (Exception e)
		{
			Console.WriteLine("Error: " + line + ": " + e.Message);
		}
	}

	private static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name);
		if (!go)
		{
			throw new ArgumentException("no active object " + name);
		}
		return go;
	}

	/// <summary>
	/// A horizontal swipe from the middle of the screen; a handler may cancel it on its begin.
	/// </summary>
	private static void Drag(GameObject go, float fDeltaX)
	{
		PointerEventData data = new PointerEventData();
		data.position = new Vector2(Screen.width / 2f, 960f);
		data.pointerDrag = go;
		go.GetComponent<IBeginDragHandler>().OnBeginDrag(data);
		if (data.pointerDrag == null)
		{
			return;
		}

		data.dragging = true;
		data.position = new Vector2(data.position.x + fDeltaX, data.position.y);
		go.GetComponent<IDragHandler>().OnDrag(data);
		go.GetComponent<IEndDragHandler>().OnEndDrag(data);
	}

	/// <summary>
	/// Each active object that shows a text, an image or an arc of the ring graph, with what it shows.
	/// </summary>
	private static void Show()
	{
		Color white = new Color(1f, 1f, 1f);
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
		{
			Text text = go.GetComponent<Text>();
			TextMesh mesh = go.GetComponent<TextMesh>();
			Image image = go.GetComponent<Image>();
			Shaper2D arc = go.GetComponent<Shaper2D>();
			RectTransform rt = (RectTransform)go.transform;
			if (text)
			{
				Console.WriteLine("  " + go.name + ": \"" + text.text + "\"" + (text.color.Equals(white) ? "" : " " + text.color));
			}
			if (mesh)
			{
				Console.WriteLine("  " + go.name + ": \"" + mesh.text + "\"");
			}
			if (image)
			{
				Console.WriteLine("  " + go.name + ": [" + (image.sprite ? image.sprite.name : "") + "]"
					+ (rt.size.x > 0f ? " at " + rt.offsetMin.x.ToString("F0") + ", " + rt.rect.width.ToString("F0") + " wide" : "")
					+ (rt.eulerAngles.z != 0f ? " turned to " + rt.eulerAngles.z.ToString("F0") + "°" : ""));
			}
			if (arc)
			{
				Console.WriteLine("  " + go.name + ": arc " + arc.arcDegrees.ToString("F0") + "° " + arc.innerColor);
			}
		}
	}
}
