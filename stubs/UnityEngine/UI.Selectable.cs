// Stand-in for UnityEngine.UI controls (Selectable, Button, Toggle, ToggleGroup, Slider, ScrollRect, InputField): they keep their values and fire their events when the player delivers input.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public struct Navigation
	{
		[Flags]
		public enum Mode { None = 0, Horizontal = 1, Vertical = 2, Automatic = 3, Explicit = 4 }
		public Mode mode { get; set; }
	}

	public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
	{
		public enum Transition { None, ColorTint, SpriteSwap, Animation }

		bool m_Interactable = true;

		public Navigation navigation { get; set; } = new Navigation { mode = Navigation.Mode.Automatic };
		public Transition transition { get; set; } = Transition.ColorTint;
		public Graphic targetGraphic { get; set; }
		public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }

		public bool interactable
		{
			get { return m_Interactable; }
			set
			{
				m_Interactable = value;
				if (!value && EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject) EventSystem.current.SetSelectedGameObject(null);
			}
		}

		public virtual bool IsInteractable()
		{
			if (!m_Interactable) return false;
			for (Transform t = transform; t != null; t = t.parent)
				foreach (CanvasGroup g in t.GetComponents<CanvasGroup>())
				{
					if (g.enabled && !g.interactable) return false;
					if (g.ignoreParentGroups) return true;
				}
			return true;
		}

		public virtual void Select()
		{
			if (EventSystem.current == null || EventSystem.current.alreadySelecting) return;
			EventSystem.current.SetSelectedGameObject(gameObject);
		}

		public virtual void OnPointerDown(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left) return;
			if (IsInteractable() && navigation.mode != Navigation.Mode.None && EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject, eventData);
		}
		/// <summary>
		/// Pointer up, enter, exit, select and deselect do nothing here, and transition has no
		/// effect. Unity's Selectable updates its selection state and plays the transition on these
		/// events.
		/// </summary>
		public virtual void OnPointerUp(PointerEventData eventData) { }
		public virtual void OnPointerEnter(PointerEventData eventData) { }
		public virtual void OnPointerExit(PointerEventData eventData) { }
		public virtual void OnSelect(BaseEventData eventData) { }
		public virtual void OnDeselect(BaseEventData eventData) { }

		protected override void Awake() { if (targetGraphic == null) targetGraphic = GetComponent<Graphic>(); }
	}

	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

		/// <summary>
		/// Only a left click fires onClick here. Unity's Button also fires it on a submit event.
		/// </summary>
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || !IsInteractable()) return;
			onClick.Invoke();
		}
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		[Serializable]
		public class ToggleEvent : UnityEvent<bool> { }

		bool m_IsOn;
		ToggleGroup m_Group;

		public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
		public ToggleGroup group { get { return m_Group; } set { SetToggleGroup(value, true); } }
		public bool isOn { get { return m_IsOn; } set { Set(value, true); } }

		public void SetIsOnWithoutNotify(bool value) { Set(value, false); }

		void SetToggleGroup(ToggleGroup newGroup, bool setMemberValue)
		{
			if (m_Group != null) m_Group.m_Toggles.Remove(this);
			if (setMemberValue) m_Group = newGroup;
			if (newGroup == null || !IsActive()) return;
			if (!newGroup.m_Toggles.Contains(this)) newGroup.m_Toggles.Add(this);
			if (isOn) newGroup.NotifyToggleOn(this);
		}

		void Set(bool value, bool sendCallback)
		{
			if (m_IsOn == value) return;
			m_IsOn = value;
			if (m_Group != null && m_Group.isActiveAndEnabled && IsActive() && (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff)))
			{
				m_IsOn = true;
				m_Group.NotifyToggleOn(this, sendCallback);
			}
			if (sendCallback) onValueChanged.Invoke(m_IsOn);
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || !IsInteractable()) return;
			isOn = !isOn;
		}

		protected override void OnEnable() { base.OnEnable(); SetToggleGroup(m_Group, false); }
		protected override void OnDisable() { SetToggleGroup(null, false); base.OnDisable(); }
	}

	public class ToggleGroup : UIBehaviour
	{
		[NonSerialized] internal readonly List<Toggle> m_Toggles = new List<Toggle>();
		public bool allowSwitchOff { get; set; }

		public void NotifyToggleOn(Toggle toggle, bool sendCallback = true)
		{
			if (toggle == null || !m_Toggles.Contains(toggle)) throw new ArgumentException(string.Format("Toggle {0} is not part of ToggleGroup {1}", toggle, this));
			foreach (Toggle t in m_Toggles.ToArray())
			{
				if (t == toggle) continue;
				if (sendCallback) t.isOn = false;
				else t.SetIsOnWithoutNotify(false);
			}
		}

		public bool AnyTogglesOn() { return m_Toggles.Exists(t => t.isOn); }

		protected override void Start()
		{
			if (!allowSwitchOff && !AnyTogglesOn() && m_Toggles.Count != 0) m_Toggles[0].isOn = true;
			Toggle first = m_Toggles.Find(t => t.isOn);
			if (first != null) NotifyToggleOn(first);
		}
	}

	/// <summary>
	/// No pointer drag moves this Slider, unlike Unity's, which handles drags on the slider.
	/// </summary>
	public class Slider : Selectable
	{
		[Serializable]
		public class SliderEvent : UnityEvent<float> { }

		float m_MinValue, m_MaxValue = 1f, m_Value;
		bool m_WholeNumbers;

		public SliderEvent onValueChanged { get; set; } = new SliderEvent();
		public float minValue { get { return m_MinValue; } set { m_MinValue = value; Set(m_Value); } }
		public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; Set(m_Value); } }
		public bool wholeNumbers { get { return m_WholeNumbers; } set { m_WholeNumbers = value; Set(m_Value); } }
		public virtual float value { get { return m_Value; } set { Set(value); } }

		void Set(float input)
		{
			float v = Mathf.Clamp(input, m_MinValue, m_MaxValue);
			if (m_WholeNumbers) v = Mathf.Round(v);
			if (m_Value == v) return;
			m_Value = v;
			onValueChanged.Invoke(v);
		}
	}

	public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IEndDragHandler, IDragHandler, IScrollHandler
	{
		[Serializable]
		public class ScrollRectEvent : UnityEvent<Vector2> { }

		Vector2 m_PointerStart, m_ContentStartPosition, m_Stored;
		bool m_Dragging;

		public RectTransform content { get; set; }
		public RectTransform viewport { get; set; }
		public bool horizontal { get; set; } = true;
		public bool vertical { get; set; } = true;
		public float scrollSensitivity { get; set; } = 1f;
		public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();
		public Vector2 velocity { get; set; }

		RectTransform viewRect { get { return viewport != null ? viewport : transform as RectTransform; } }

		public Vector2 normalizedPosition
		{
			get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
			set { SetNormalizedPosition(value.x, 0); SetNormalizedPosition(value.y, 1); }
		}
		public float horizontalNormalizedPosition { get { return GetNormalizedPosition(0); } set { SetNormalizedPosition(value, 0); } }
		public float verticalNormalizedPosition { get { return GetNormalizedPosition(1); } set { SetNormalizedPosition(value, 1); } }

		float ContentMin(int axis) { return content.localPosition[axis] - content.pivot[axis] * content.rect.size[axis]; }
		float ViewMin(int axis) { RectTransform v = viewRect; return (v == content.parent ? 0f : v.localPosition[axis]) - v.pivot[axis] * v.rect.size[axis]; }
		float Hidden(int axis) { return content == null || viewRect == null ? 0f : content.rect.size[axis] - viewRect.rect.size[axis]; }

		float GetNormalizedPosition(int axis)
		{
			float hidden = Hidden(axis);
			return hidden <= 0f ? m_Stored[axis] : (ViewMin(axis) - ContentMin(axis)) / hidden;
		}

		protected virtual void SetNormalizedPosition(float value, int axis)
		{
			m_Stored[axis] = value;
			float hidden = Hidden(axis);
			if (hidden <= 0f) return;
			Vector2 pos = content.anchoredPosition;
			pos[axis] += ViewMin(axis) - value * hidden - ContentMin(axis);
			SetContentAnchoredPosition(pos);
		}

		protected virtual void SetContentAnchoredPosition(Vector2 position)
		{
			if (!horizontal) position.x = content.anchoredPosition.x;
			if (!vertical) position.y = content.anchoredPosition.y;
			if (position == content.anchoredPosition) return;
			content.anchoredPosition = position;
			onValueChanged.Invoke(normalizedPosition);
		}

		public void StopMovement() { velocity = Vector2.zero; }

		public virtual void OnInitializePotentialDrag(PointerEventData eventData) { if (eventData.button == PointerEventData.InputButton.Left) velocity = Vector2.zero; }

		public virtual void OnBeginDrag(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left || !IsActive()) return;
			m_PointerStart = eventData.position;
			m_ContentStartPosition = content.anchoredPosition;
			m_Dragging = true;
		}

		public virtual void OnDrag(PointerEventData eventData)
		{
			if (!m_Dragging || eventData.button != PointerEventData.InputButton.Left || !IsActive()) return;
			SetContentAnchoredPosition(m_ContentStartPosition + (eventData.position - m_PointerStart));
		}

		public virtual void OnEndDrag(PointerEventData eventData) { if (eventData.button == PointerEventData.InputButton.Left) m_Dragging = false; }

		public virtual void OnScroll(PointerEventData data)
		{
			if (!IsActive()) return;
			Vector2 delta = data.scrollDelta;
			delta.y *= -1;
			if (vertical && !horizontal) { if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y)) delta.y = delta.x; delta.x = 0; }
			if (horizontal && !vertical) { if (Mathf.Abs(delta.y) > Mathf.Abs(delta.x)) delta.x = delta.y; delta.y = 0; }
			SetContentAnchoredPosition(content.anchoredPosition + delta * scrollSensitivity);
		}

		/// <summary>
		/// This does nothing here, so velocity never moves the content and nothing keeps the
		/// content within the viewport. Unity's ScrollRect applies inertia and its movement type in
		/// LateUpdate.
		/// </summary>
		protected virtual void LateUpdate() { }
		public override bool IsActive() { return base.IsActive() && content != null; }
		protected override void OnDisable() { m_Dragging = false; velocity = Vector2.zero; base.OnDisable(); }
	}

	public class InputField : Selectable, IPointerClickHandler
	{
		public enum LineType { SingleLine, MultiLineSubmit, MultiLineNewline }

		[Serializable]
		public class SubmitEvent : UnityEvent<string> { }
		[Serializable]
		public class OnChangeEvent : UnityEvent<string> { }

		protected TouchScreenKeyboard m_Keyboard;
		string m_Text = string.Empty;
		Text m_TextComponent;
		bool m_Focused;

		public Text textComponent { get { return m_TextComponent; } set { m_TextComponent = value; UpdateLabel(); } }
		public Graphic placeholder { get; set; }
		public int characterLimit { get; set; }
		public LineType lineType { get; set; }
		public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
		public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
		public bool isFocused { get { return m_Focused; } }
		public bool wasCanceled { get; protected set; }

		/// <summary>
		/// Text changes only through this setter here. Unity's InputField also takes typed keys
		/// while it is focused.
		/// </summary>
		public string text
		{
			get { return m_Text; }
			set
			{
				value = (value ?? string.Empty).Replace("\0", string.Empty);
				if (lineType == LineType.SingleLine) value = value.Replace("\n", string.Empty).Replace("\t", string.Empty);
				if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
				if (m_Text == value) return;
				m_Text = value;
				onValueChanged.Invoke(m_Text);
				UpdateLabel();
			}
		}

		void UpdateLabel()
		{
			if (m_TextComponent != null) m_TextComponent.text = m_Text;
			if (placeholder != null) placeholder.enabled = m_Text.Length == 0;
		}

		/// <summary>
		/// This does nothing here. Unity's InputField moves the caret to the end of the text.
		/// </summary>
		public void MoveTextEnd(bool shift) { }

		/// <summary>
		/// Focus is set at once here, whereas Unity's InputField waits until its next LateUpdate to
		/// activate.
		/// </summary>
		public void ActivateInputField()
		{
			if (!IsActive() || !IsInteractable()) return;
			wasCanceled = false;
			m_Focused = true;
		}

		public void DeactivateInputField()
		{
			if (!m_Focused) return;
			m_Focused = false;
			if (!wasCanceled) onEndEdit.Invoke(m_Text);
		}

		public override void OnSelect(BaseEventData eventData) { base.OnSelect(eventData); ActivateInputField(); }
		public override void OnDeselect(BaseEventData eventData) { DeactivateInputField(); base.OnDeselect(eventData); }
		public virtual void OnPointerClick(PointerEventData eventData) { if (eventData.button == PointerEventData.InputButton.Left) ActivateInputField(); }
		protected override void OnDisable() { DeactivateInputField(); base.OnDisable(); }
	}
}
