// Plain stand-in for Unity's UI components (UnityEngine.UI): the fields that the scripts set and read.
using UnityEngine;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Image : Behaviour
	{
		public float fillAmount = 1f;
	}

	public class RawImage : Behaviour
	{
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class LayoutElement : Behaviour
	{
		public float preferredWidth;
	}

	public class GridLayoutGroup : Behaviour
	{
		public Vector2 spacing;
	}
}
