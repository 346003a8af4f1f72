/*
 * Base for scrolling grids. Rows are cloned from a template, each row holds a fixed number of
 * column cells, and subclasses fill, update, release and handle clicks per item index through the
 * virtual column methods. A subclass calls Create, then SetCount, then Refresh, which sizes the
 * row list from the count and fills each used cell. Update refreshes the used cells every frame
 * and asks the grid to reposition over a few frames after a refresh. A cell's item index is its
 * row times the column count plus its column.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DragGridUI : UIBase
{
	private int m_Row;

	private int m_Column = 1;

	private int m_Count;

	/// <summary>
	/// Template row taken from the first child of the UIGrid; it stays hidden and is only cloned.
	/// </summary>
	private GameObject m_pOriginalObject;

	private UIGrid m_Grid;

	protected List<GameObject> ObjectList = new List<GameObject>();

	private UIDraggablePanel m_pPanel;

	/// <summary>
	/// Frames left in the reposition window started by Refresh; -1 means idle.
	/// </summary>
	private int m_RepositionCount = -1;

	public virtual void Create(GameObject pParent, int Column = 1)
	{
		this.SetColumn(Column);
		UIGrid[] componentsInChildren = pParent.GetComponentsInChildren<UIGrid>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			if (componentsInChildren[i].name == "UIGrid")
			{
				this.m_Grid = componentsInChildren[i];
				// If several objects are named UIGrid, the last one found is used.
				this.m_pOriginalObject = componentsInChildren[i].transform.GetChild(0).gameObject;
				this.m_pOriginalObject.SetActive(false);
			}
		}
		UIDraggablePanel[] componentsInChildren2 = pParent.GetComponentsInChildren<UIDraggablePanel>();
		for (int j = 0; j < componentsInChildren2.Length; j++)
		{
			string name = componentsInChildren2[j].name;
			if (name != null)
			{
				if (name == "Panel(Clipped View)")
				{
					this.m_pPanel = componentsInChildren2[j];
				}
			}
		}
	}

	public override void Release()
	{
		for (int i = 0; i < this.GetRow(); i++)
		{
			GameObject gameObject = this.ObjectList[i];
			Transform[] componentsInChildren = gameObject.GetComponentsInChildren<Transform>();
			for (int j = 0; j < componentsInChildren.Length; j++)
			{
				if (componentsInChildren[j].name == "Element")
				{
					this.ReleaseRow(componentsInChildren[j].gameObject, i);
				}
			}
		}
	}

	private void ReleaseRow(GameObject Object, int RowIndex)
	{
		for (int i = 0; i < this.GetColumn(); i++)
		{
			Transform transform;
			if (this.GetColumn() == 1)
			{
				transform = Object.transform;
			}
			else
			{
				transform = Object.transform.GetChild(i);
			}
			if (!(transform == null))
			{
				// Cells at or past the item count are skipped. Later cells in the row have higher
				// indices, so the loop stops here.
				int num = RowIndex * this.GetColumn() + i;
				if (num >= this.GetCount())
				{
					break;
				}
				this.ReleaseColumn(transform.gameObject, num);
			}
		}
	}

	protected virtual void ReleaseColumn(GameObject Object, int Index)
	{
	}

	protected void SetColumn(int Column)
	{
		this.m_Column = Column;
	}

	private int GetColumn()
	{
		return this.m_Column;
	}

	protected void SetRow(int Row)
	{
		this.m_Row = Row;
	}

	private int GetRow()
	{
		return this.m_Row;
	}

	public int GetCount()
	{
		return this.m_Count;
	}

	protected void SetCount(int Count)
	{
		this.m_Count = Count;
		int num = 0;
		// Rows round up: 7 items in 3 columns give 7 / 3 = 2, plus 1 for the remainder, so 3 rows,
		// with one cell used in the last.
		if (this.GetCount() % this.GetColumn() > 0)
		{
			num = 1;
		}
		this.SetRow(this.GetCount() / this.GetColumn() + num);
	}

	public void Refresh()
	{
		if (this.m_pOriginalObject == null)
		{
			return;
		}
		bool flag = false;
		// Clones are destroyed and rebuilt only when the row count changed; otherwise existing
		// rows are reused and refilled.
		if (this.GetRow() != this.ObjectList.Count)
		{
			flag = true;
			for (int i = 0; i < this.ObjectList.Count; i++)
			{
				UnityEngine.Object.Destroy(this.ObjectList[i]);
			}
			this.ObjectList.Clear();
		}
		for (int j = 0; j < this.GetRow(); j++)
		{
			GameObject gameObject;
			if (flag)
			{
				gameObject = (UnityEngine.Object.Instantiate(this.m_pOriginalObject) as GameObject);
				gameObject.SetActive(true);
				// OnClick matches the clone names Element0, Element1 and so on to find the row,
				// while the cells filled below are descendants named exactly Element.
				gameObject.name = "Element" + j;
				gameObject.transform.parent = this.m_pOriginalObject.gameObject.transform.parent;
				gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
				gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
				this.ObjectList.Add(gameObject);
			}
			else
			{
				gameObject = this.ObjectList[j];
			}
			Transform[] componentsInChildren = gameObject.GetComponentsInChildren<Transform>();
			for (int k = 0; k < componentsInChildren.Length; k++)
			{
				if (componentsInChildren[k].name == "Element")
				{
					this.SetRowInfo(componentsInChildren[k].gameObject, j);
				}
			}
		}
		// Update counts this down from 5. The first two updates only drop it to 4 and 3. The next
		// four set repositionNow as it goes 2, 1, 0, -1, and then it stops.
		this.m_RepositionCount = 5;
	}

	protected virtual void SetRowInfo(GameObject Object, int RowIndex)
	{
		for (int i = 0; i < this.GetColumn(); i++)
		{
			Transform transform;
			if (this.GetColumn() == 1)
			{
				transform = Object.transform;
			}
			else
			{
				transform = Object.transform.GetChild(i);
			}
			if (!(transform == null))
			{
				int num = RowIndex * this.GetColumn() + i;
				if (num >= this.GetCount())
				{
					// Cells past the item count are hidden. They are re-shown here when
					// reused.
					transform.gameObject.SetActive(false);
				}
				else
				{
					transform.gameObject.SetActive(true);
					this.SetColumnInfo(transform.gameObject, num);
				}
			}
		}
	}

	protected virtual void SetColumnInfo(GameObject Object, int Index)
	{
	}

	public override bool Update()
	{
		for (int i = 0; i < this.ObjectList.Count; i++)
		{
			Transform[] componentsInChildren = this.ObjectList[i].GetComponentsInChildren<Transform>();
			for (int j = 0; j < componentsInChildren.Length; j++)
			{
				if (componentsInChildren[j].name == "Element")
				{
					this.UpdateRowUI(componentsInChildren[j].gameObject, i);
				}
			}
		}
		if (this.m_RepositionCount >= 0)
		{
			this.m_RepositionCount--;
			if (this.m_RepositionCount < 3 && this.m_Grid != null)
			{
				this.m_Grid.repositionNow = true;
			}
		}
		return true;
	}

	protected virtual void UpdateRowUI(GameObject Object, int RowIndex)
	{
		for (int i = 0; i < this.GetColumn(); i++)
		{
			// With one column the element itself is the cell. Otherwise every row must have at
			// least GetColumn() children. A missing child throws instead of returning null.
			Transform transform;
			if (this.GetColumn() == 1)
			{
				transform = Object.transform;
			}
			else
			{
				transform = Object.transform.GetChild(i);
			}
			if (!(transform == null))
			{
				int num = RowIndex * this.GetColumn() + i;
				if (num >= this.GetCount())
				{
					transform.gameObject.SetActive(false);
				}
				else
				{
					this.UpdateColumnUI(transform.gameObject, num);
				}
			}
		}
	}

	protected virtual void UpdateColumnUI(GameObject Object, int Index)
	{
	}

	public override void OnClick(GameObject gs)
	{
		// A click maps to a row by the clicked object's grandparent name; objects without two
		// ancestors are ignored.
		if (gs.transform.parent == null)
		{
			return;
		}
		if (gs.transform.parent.parent == null)
		{
			return;
		}
		for (int i = 0; i < this.GetRow(); i++)
		{
			if (gs.transform.parent.parent.name == "Element" + i)
			{
				this.ClickRow(gs, i);
				break;
			}
		}
	}

	public virtual void ClickRow(GameObject gs, int RowIndex)
	{
		for (int i = 0; i < this.GetColumn(); i++)
		{
			// Buttons ItemButton1 to ItemButtonN map to columns. With 3 columns, ItemButton2 in
			// row 2 gives index 2 * 3 + 1 = 7.
			if (gs.name == "ItemButton" + (i + 1))
			{
				this.ClickColumn(gs, RowIndex * this.GetColumn() + i);
			}
		}
	}

	public virtual void ClickColumn(GameObject gs, int index)
	{
	}

	public void Reposition(bool bReposition, bool bZeroPanelCount = false, float X = 0f, float Y = 0f)
	{
		if (this.m_Grid == null || this.m_Grid == null)
		{
			return;
		}
		// With bReposition, the scroll panel is first reset to the relative position (X, Y); both
		// paths then reposition the grid.
		if (bReposition)
		{
			if (this.m_pPanel != null)
			{
				this.m_pPanel.relativePositionOnReset = new Vector2(X, Y);
				this.m_pPanel.ResetPosition();
			}
			if (this.m_Grid != null)
			{
				this.m_Grid.Reposition();
			}
		}
		else
		{
			if (this.m_Grid != null)
			{
				this.m_Grid.Reposition();
			}
		}
	}

	public int GetObjectCount()
	{
		return this.ObjectList.Count;
	}
}
