// Stand-in for the Shaper2D arc renderer: keeps the arc's shape and colours; nothing is drawn.
using UnityEngine;

public class Shaper2D : MonoBehaviour
{
	public float arcDegrees = 360f;
	public float rotation = 0f;
	public Color innerColor = new Color(1f, 1f, 1f);
	public Color outerColor = new Color(1f, 1f, 1f);
}
