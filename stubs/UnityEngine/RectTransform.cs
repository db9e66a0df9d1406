// Stand-in for UnityEngine's RectTransform (the engine is not rebuilt here): the anchored position is the local x/y.
namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		internal Vector2 m_SizeDelta = new Vector2(100, 100);
		public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }

		public Vector2 anchoredPosition
		{
			get { return new Vector2(m_LocalPosition.x, m_LocalPosition.y); }
			set { m_LocalPosition = new Vector3(value.x, value.y, m_LocalPosition.z); }
		}

		Vector2 ParentSize { get { return m_Parent is RectTransform p ? p.rect.size : Vector2.zero; } }
		public Rect rect
		{
			get
			{
				Vector2 ps = ParentSize;
				Vector2 size = m_SizeDelta + new Vector2((anchorMax.x - anchorMin.x) * ps.x, (anchorMax.y - anchorMin.y) * ps.y);
				return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
			}
		}
	}
}
