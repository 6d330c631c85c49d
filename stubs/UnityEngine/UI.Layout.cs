// Stand-in for UnityEngine.UI layout (layout groups, LayoutRebuilder): groups keep their values; a grid works out the size its cells ask for.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public interface ILayoutElement
	{
		void CalculateLayoutInputHorizontal();
		void CalculateLayoutInputVertical();
		float preferredWidth { get; }
		float preferredHeight { get; }
	}

	public interface ILayoutController
	{
		void SetLayoutHorizontal();
		void SetLayoutVertical();
	}

	public abstract class LayoutGroup : UIBehaviour, ILayoutElement, ILayoutController
	{
		readonly List<RectTransform> m_RectChildren = new List<RectTransform>();
		Vector2 m_Preferred;

		public RectOffset padding { get; set; } = new RectOffset();
		public TextAnchor childAlignment { get; set; }
		protected RectTransform rectTransform { get { return transform as RectTransform; } }
		protected List<RectTransform> rectChildren { get { return m_RectChildren; } }

		public virtual void CalculateLayoutInputHorizontal()
		{
			m_RectChildren.Clear();
			foreach (Transform t in transform)
				if (t is RectTransform rt && rt.gameObject.activeInHierarchy) m_RectChildren.Add(rt);
		}
		public virtual void CalculateLayoutInputVertical() { }
		public virtual void SetLayoutHorizontal() { }
		public virtual void SetLayoutVertical() { }
		public virtual float preferredWidth { get { return m_Preferred.x; } }
		public virtual float preferredHeight { get { return m_Preferred.y; } }

		protected void SetLayoutInputForAxis(float totalPreferred, int axis) { m_Preferred[axis] = totalPreferred; }
	}

	/// <summary>
	/// Only the preferred sizes are computed here. Nothing moves or resizes the children into
	/// cells, unlike Unity's GridLayoutGroup, which places each child.
	/// </summary>
	public class GridLayoutGroup : LayoutGroup
	{
		public enum Corner { UpperLeft, UpperRight, LowerLeft, LowerRight }
		public enum Axis { Horizontal, Vertical }
		public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }

		int m_ConstraintCount = 2;

		public Corner startCorner { get; set; }
		public Axis startAxis { get; set; }
		public Vector2 cellSize { get; set; } = new Vector2(100, 100);
		public Vector2 spacing { get; set; }
		public Constraint constraint { get; set; }
		public int constraintCount { get { return m_ConstraintCount; } set { m_ConstraintCount = Mathf.Max(1, value); } }

		public override void CalculateLayoutInputHorizontal()
		{
			base.CalculateLayoutInputHorizontal();
			int n = rectChildren.Count;
			int columns = constraint == Constraint.FixedColumnCount ? m_ConstraintCount
				: constraint == Constraint.FixedRowCount ? Mathf.CeilToInt(n / (float)m_ConstraintCount - 0.001f)
				: Mathf.CeilToInt(Mathf.Sqrt(n));
			SetLayoutInputForAxis(padding.horizontal + (cellSize.x + spacing.x) * columns - spacing.x, 0);
		}

		public override void CalculateLayoutInputVertical()
		{
			int n = rectChildren.Count, rows;
			if (constraint == Constraint.FixedColumnCount) rows = Mathf.CeilToInt(n / (float)m_ConstraintCount - 0.001f);
			else if (constraint == Constraint.FixedRowCount) rows = m_ConstraintCount;
			else
			{
				float width = rectTransform != null ? rectTransform.rect.width : 0f;
				rows = Mathf.CeilToInt(n / (float)Mathf.Max(1, Mathf.FloorToInt((width - padding.horizontal + spacing.x + 0.001f) / (cellSize.x + spacing.x))));
			}
			SetLayoutInputForAxis(padding.vertical + (cellSize.y + spacing.y) * rows - spacing.y, 1);
		}
	}

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		public float spacing { get; set; }
	}

	/// <summary>
	/// The preferred size stays zero and the children stay where they are, unlike Unity, which
	/// stacks them and sums their heights.
	/// </summary>
	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

	public static class LayoutRebuilder
	{
		/// <summary>
		/// This rebuilds at once, children before their parent, unlike Unity, which only queues the
		/// rebuild for the next canvas update.
		/// </summary>
		public static void MarkLayoutForRebuild(RectTransform rect)
		{
			if (rect == null) return;
			foreach (Transform child in rect)
				if (child is RectTransform rt && rt.gameObject.activeInHierarchy) MarkLayoutForRebuild(rt);
			foreach (ILayoutElement e in rect.GetComponents<ILayoutElement>())
				if (!(e is Behaviour b) || b.isActiveAndEnabled) { e.CalculateLayoutInputHorizontal(); e.CalculateLayoutInputVertical(); }
			foreach (ILayoutController c in rect.GetComponents<ILayoutController>())
				if (!(c is Behaviour b) || b.isActiveAndEnabled) { c.SetLayoutHorizontal(); c.SetLayoutVertical(); }
		}
	}
}
