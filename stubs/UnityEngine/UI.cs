// Stand-in for Unity's UI package (UnityEngine.UI): the graphics and the grid layout the scripts
// call, written from those callers. Nothing is drawn here.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;

		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Text : Graphic
	{
		public string text;
	}

	// The host calls CalculateLayoutInputHorizontal on every active, enabled layout group each frame.
	public class GridLayoutGroup : MonoBehaviour
	{
		public Vector2 cellSize = new Vector2(100f, 100f);
		public Vector2 spacing;
		public RectOffset padding = new RectOffset();

		public RectTransform rectTransform { get { return transform as RectTransform; } }

		// The children that are laid out: the active ones (no child here ignores layout).
		protected List<RectTransform> rectChildren = new List<RectTransform>();

		// Gathers the children to lay out; the engine's own part places them, and nothing is placed here.
		public virtual void CalculateLayoutInputHorizontal()
		{
			rectChildren = transform.children.Where(c => c.gameObject.activeInHierarchy).OfType<RectTransform>().ToList();
		}
	}
}
