using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
[AddComponentMenu("Layout/Auto Grid Layout Group", 152)]
public class AutoGridLayout : GridLayoutGroup
{
	/*-Members-*/
	//Const
	private const int COLUMN_MIN = 1;
	private const int ROW_MIN = 1;
	//SerializeField
	[SerializeField]private bool m_IsColumn = false;
	[SerializeField]private int m_Column = COLUMN_MIN;
	[SerializeField]private int m_Row = ROW_MIN;

	//Override GridLayoutGroup
	public override void CalculateLayoutInputHorizontal ()
	{
		base.CalculateLayoutInputHorizontal ();

		float colCount = -1;
		float rowCount = -1;
		if(m_IsColumn)
		{
			colCount = m_Column;
			if(colCount <= 0)
				colCount = COLUMN_MIN;
			// colCount is a float, so this divides as a float and rounds up, giving a partial last
			// row its own row. For example, 7 laid-out children in 3 columns gives 3 rows; inactive
			// children and those that ignore layout are not counted.
			rowCount = Mathf.CeilToInt(rectChildren.Count / colCount);
		}
		else
		{
			rowCount = m_Row;
			if(rowCount <= 0)
				rowCount = ROW_MIN;
			colCount = Mathf.CeilToInt(rectChildren.Count / rowCount);
		}

		// The available size is the rect minus padding and the gaps between cells. Each cell gets
		// an equal share, so the grid fills the area exactly.
		float h = rectTransform.rect.height - (rowCount - 1) * spacing.y - (padding.top + padding.bottom);
		float w = rectTransform.rect.width - (colCount - 1) * spacing.x - (padding.right + padding.left) ;
		cellSize = new Vector2(w / colCount, h / rowCount);
	}
}
