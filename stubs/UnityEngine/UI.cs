// Stand-in for UnityEngine.UI graphics (Graphic, Image, RawImage, Text, Mask, Outline, CanvasScaler, GraphicRaycaster): they keep their values; nothing is drawn. Text measures itself with a plain estimate of glyph widths.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		static Material s_DefaultUI;
		Material m_Material;

		public virtual Material material { get { return m_Material ?? (s_DefaultUI ?? (s_DefaultUI = new Material(Shader.Find("UI/Default")))); } set { m_Material = value; } }
		public virtual Texture mainTexture { get { return null; } }
		public virtual Color color { get; set; } = Color.white;
		public virtual bool raycastTarget { get; set; } = true;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
		/// <summary>
		/// This does nothing here, so changing text schedules no layout rebuild, unlike Unity,
		/// which marks the layout for rebuild.
		/// </summary>
		public virtual void SetLayoutDirty() { }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }

		Sprite m_OverrideSprite;
		float m_FillAmount = 1f;

		public Sprite sprite { get; set; }
		public Sprite overrideSprite { get { return m_OverrideSprite != null ? m_OverrideSprite : sprite; } set { m_OverrideSprite = value; } }
		public Type type { get; set; }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
		public override Texture mainTexture { get { Sprite s = overrideSprite; return s != null ? s.texture : null; } }
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture { get; set; }
		public Rect uvRect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public override Texture mainTexture { get { return texture != null ? texture : Texture2D.whiteTexture; } }
	}

	public class Text : MaskableGraphic
	{
		[NonSerialized] TextGenerator m_TextCache;
		protected string m_Text = string.Empty;

		public virtual string text { get { return m_Text; } set { value = value ?? string.Empty; if (m_Text == value) return; m_Text = value; SetLayoutDirty(); } }
		static readonly Font s_builtin_font = new Font("Arial");
		public Font font { get; set; } = s_builtin_font;
		public int fontSize { get; set; } = 14;
		public FontStyle fontStyle { get; set; }
		public bool supportRichText { get; set; } = true;
		public TextAnchor alignment { get; set; }
		public bool resizeTextForBestFit { get; set; }
		public HorizontalWrapMode horizontalOverflow { get; set; }
		public VerticalWrapMode verticalOverflow { get; set; }

		float WrapWidth { get { return horizontalOverflow == HorizontalWrapMode.Wrap && rectTransform != null ? rectTransform.rect.width : 0f; } }
		public TextGenerator cachedTextGenerator { get { return (m_TextCache ?? (m_TextCache = new TextGenerator())).Populate(m_Text, fontSize, supportRichText, WrapWidth); } }
		public virtual float preferredWidth { get { return new TextGenerator().Populate(m_Text, fontSize, supportRichText, 0f).width; } }
		public virtual float preferredHeight { get { return cachedTextGenerator.height; } }
	}

	public class Mask : UIBehaviour { }

	public class Outline : UIBehaviour
	{
		public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);
		public Vector2 effectDistance { get; set; } = new Vector2(1f, -1f);
	}

	public class CanvasScaler : UIBehaviour
	{
		public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
		public ScaleMode uiScaleMode { get; set; }
		public float scaleFactor { get; set; } = 1f;
	}

	public class GraphicRaycaster : UIBehaviour { }
}

namespace UnityEngine
{
	public class TouchScreenKeyboard
	{
		public bool active { get; set; }
		public bool done { get; set; }
	}

	public struct UILineInfo
	{
		public int startCharIdx;
		public int height;
	}

	public sealed class TextGenerator
	{
		static readonly Regex s_Tag = new Regex(@"</?(b|i|size|color|material|quad)(=[^>]*)?>");
		readonly List<UILineInfo> m_Lines = new List<UILineInfo>();
		internal float width, height;

		public IList<UILineInfo> lines { get { return m_Lines; } }
		public int lineCount { get { return m_Lines.Count; } }

		/// <summary>
		/// Each character gets a fixed advance: half the font size below code 0x1100 and the full
		/// size otherwise. Unity measures glyphs from the font instead. At size 14, "Hi" is 14
		/// wide.
		/// </summary>
		static float Advance(char c, int size) { return c < 0x1100 ? size * 0.5f : size; }

		internal TextGenerator Populate(string text, int fontSize, bool richText, float wrapWidth)
		{
			string s = richText ? s_Tag.Replace(text ?? "", "") : (text ?? "");
			m_Lines.Clear();
			width = 0f;
			int start = 0, lastSpace = -1;
			float x = 0f, xAtSpace = 0f;
			for (int i = 0; i <= s.Length; i++)
			{
				if (i < s.Length && s[i] != '\n')
				{
					if (s[i] == ' ') { lastSpace = i; xAtSpace = x; }
					float a = Advance(s[i], fontSize);
					if (wrapWidth > 0f && x + a > wrapWidth && i > start)
					{
						bool atSpace = lastSpace > start;
						width = Mathf.Max(width, atSpace ? xAtSpace : x);
						m_Lines.Add(new UILineInfo { startCharIdx = start, height = fontSize });
						x = atSpace ? x - xAtSpace - Advance(' ', fontSize) : 0f;
						start = atSpace ? lastSpace + 1 : i;
						lastSpace = -1;
					}
					x += a;
					continue;
				}
				width = Mathf.Max(width, x);
				m_Lines.Add(new UILineInfo { startCharIdx = start, height = fontSize });
				start = i + 1;
				x = 0f;
				lastSpace = -1;
			}
			height = m_Lines.Count * fontSize;
			return this;
		}
	}
}
