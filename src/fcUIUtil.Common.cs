/*
 * Static UI helpers shared across screens: null-tolerant GameObject and Transform utilities,
 * RectTransform layout and screen-ratio math, culture-invariant number, color and time formatting,
 * and builders that turn game enums and data-table rows into sprite names or text keys. Most
 * data-driven helpers read the fcDataManager, fcGameText and fcPlayerInfo singletons, so those
 * must be ready before the helpers are called. Several formatters write into static buffers that
 * are reset at the start of each call. The UI-type attribute lookup caches its reflection result
 * in a static dictionary. The reward-place helpers rebuild each data row's grouped dictionary from
 * a fixed list of source objects.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class fcUIUtil
{
	/// <summary>
	/// Returns the same stored generator on every access, so all callers share one random sequence.
	/// </summary>
	public static System.Random p_Random { get { return _random; } }

	#region GameObject / Component
	/// <summary>
	/// Compares against activeSelf, the object's own flag, and skips the call when it already
	/// matches; a null object is ignored. An object can be activeSelf and still be hidden by an
	/// inactive parent.
	/// </summary>
	public static void SetActive(GameObject go, bool active)
	{
		if (go != null && go.activeSelf != active)
			go.SetActive(active);
	}

	/// <summary>
	/// This overload toggles the component's whole GameObject, not the component's enabled flag; a
	/// null component is ignored.
	/// </summary>
	public static void SetActive(Component comp, bool active)
	{
		if (comp != null)
			SetActive(comp.gameObject, active);
	}

	public static GameObject FindChild(GameObject parent, string name)
	{
		return fcUtil.GameObject.FindChild(parent, name);
	}

	/// <summary>
	/// Collects every object named exactly name in parent's subtree, parent itself included, in
	/// depth-first pre-order. Returns an empty list, never null, when nothing matches or parent is
	/// null.
	/// </summary>
	public static List<GameObject> FindChildList(GameObject parent, string name)
	{
		List<GameObject> result = new List<GameObject>();
		_FindChildList(parent, name, result);
		return result;
	}

	/// <summary>
	/// Recursive worker that appends into the caller's list, so one list serves the whole walk.
	/// </summary>
	static void _FindChildList(GameObject parent, string name, List<GameObject> result)
	{
		if (parent == null)
			return;
		if (parent.name == name)
			result.Add(parent);
		foreach (Transform child in parent.transform)
		{
			if (child != null)
				_FindChildList(child.gameObject, name, result);
		}
	}

	/// <summary>
	/// Returns null when the named child is missing or has no T. When the child has several T
	/// components, GetComponent returns only the first.
	/// </summary>
	public static T FindComponent<T>(this GameObject gameobject, string p_name) where T : Component
	{
		GameObject child = FindChild(gameobject, p_name);
		return child != null ? child.GetComponent<T>() : null;
	}

	/// <summary>
	/// Does the same lookup as the extension above, but stores the result through the ref argument
	/// and overwrites it with null on failure. Unless isLogError is false, it logs an error naming
	/// the type, the child and the parent. Returns whether a component was found.
	/// </summary>
	public static bool FindComponent<T>(GameObject gameobject, string p_name, ref T component, bool isLogError = true) where T : Component
	{
		component = FindComponent<T>(gameobject, p_name);
		if (component == null && isLogError)
		{
			Debug.LogError(string.Format("FindComponent<{0}> - not found [{1}] under [{2}]", typeof(T).Name, p_name, gameobject != null ? gameobject.name : "null"));
		}
		return component != null;
	}

	/// <summary>
	/// Walks from trans itself up through each parent until one has a T, so a component on the
	/// starting object wins over any ancestor. Returns null once it passes the scene root.
	/// </summary>
	public static T FindParentComponent<T>(Transform trans) where T : Component
	{
		for (Transform current = trans; current != null; current = current.parent)
		{
			T comp = current.GetComponent<T>();
			if (comp != null)
				return comp;
		}
		return null;
	}

	/// <summary>
	/// Get-or-add: an existing T is reused, so repeated calls never stack duplicate components.
	/// </summary>
	public static T CreateComponent<T>(this GameObject go) where T : Component
	{
		T comp = go.GetComponent<T>();
		if (comp == null)
			comp = go.AddComponent<T>();
		return comp;
	}

	/// <summary>
	/// Reparents with worldPositionStays false, then resets local position, rotation and scale. The
	/// child therefore sits at the parent's origin with no offset, wherever it was before. A null
	/// parent moves it to the scene root with the same reset.
	/// </summary>
	public static void ChangeParent(GameObject child, GameObject parent)
	{
		if (child == null)
			return;

		Transform trans = child.transform;
		trans.SetParent(parent != null ? parent.transform : null, false);
		trans.localPosition = Vector3.zero;
		trans.localRotation = Quaternion.identity;
		trans.localScale = Vector3.one;
	}

	/// <summary>
	/// instance is null when prefab is null. The clone is renamed to the prefab's name, or to
	/// _userDatakey when that is non-empty, which replaces the "(Clone)" suffix that Instantiate
	/// adds. Without parentNode the clone stays at the scene root with the prefab's own transform
	/// values.
	/// </summary>
	public static void CreateUIInstanceObject(out GameObject instance, GameObject prefab, GameObject parentNode = null, string _userDatakey = "")
	{
		instance = null;
		if (prefab == null)
			return;

		instance = UnityEngine.Object.Instantiate(prefab);
		instance.name = string.IsNullOrEmpty(_userDatakey) ? prefab.name : _userDatakey;
		if (parentNode != null)
			ChangeParent(instance, parentNode);
	}

	public static void DestroyChildren(Transform parent)
	{
		if (parent == null)
			return;

		// Children are copied out first because detaching them while iterating the parent
		// Transform would change the collection being enumerated.
		List<GameObject> children = new List<GameObject>();
		foreach (Transform child in parent)
		{
			if (child != null)
				children.Add(child.gameObject);
		}
		for (int i = 0; i < children.Count; i++)
		{
			// Destroy only takes effect at the end of the frame. Detaching first means the parent
			// stops listing these children at once, for example when new children are added in the
			// same frame.
			children[i].transform.SetParent(null);
			UnityEngine.Object.Destroy(children[i]);
		}
	}

	public static void DestroyObject(GameObject go)
	{
		if (go != null)
			UnityEngine.Object.Destroy(go);
	}

	/// <summary>
	/// Sets layer on go and on every descendant, depth first; null entries are skipped.
	/// </summary>
	public static void SetLayerRecursively(GameObject go, int layer)
	{
		if (go == null)
			return;
		go.layer = layer;
		foreach (Transform child in go.transform)
		{
			if (child != null)
				SetLayerRecursively(child.gameObject, layer);
		}
	}

	/// <summary>
	/// Does nothing when the named child or its Text component is absent.
	/// </summary>
	public static void SetTextToChild(GameObject go, string childName, string text)
	{
		Text comp = FindComponent<Text>(go, childName);
		if (comp != null)
			comp.text = text;
	}

	/// <summary>
	/// Resolves textKey through fcGameText before assigning it, passing true as GetText's second
	/// argument.
	/// </summary>
	public static void SetGameTextToChild(GameObject go, string childName, string textKey)
	{
		SetTextToChild(go, childName, fcSingleton<fcGameText>.Instance.GetText(textKey, true));
	}

	public static void SetGameTextToChild(Component comp, string childName, string textKey)
	{
		if (comp != null)
			SetGameTextToChild(comp.gameObject, childName, textKey);
	}

	/// <summary>
	/// True only when the loading manager reports the scene change done and the active scene is
	/// loaded. The build index must equal the enum's integer value, except for BattleScene, where
	/// any build index at or above BattleScene's value also matches. For example, if BattleScene
	/// were 5, active scenes at index 5, 6 or 9 would all count.
	/// </summary>
	public static bool IsSceneLoaded(fcE_GAME_SCENE_TYPE sceneType)
	{
		Scene scene = SceneManager.GetActiveScene();
		return fcUI_LoadingSceneManager.instance.isDoneChangeScene && scene.isLoaded &&
			(scene.buildIndex == (int)sceneType || (sceneType == fcE_GAME_SCENE_TYPE.BattleScene && (int)sceneType <= scene.buildIndex));
	}
	#endregion

	#region Transform
	/// <summary>
	/// Sets anchorMin and anchorMax to the same point, pinning the rect to one spot of its parent;
	/// Stretch instead spans the whole parent. Middle_Center and any unlisted value fall to the
	/// centre (0.5, 0.5). Pivot and anchoredPosition are left unchanged, so the rect is placed
	/// relative to the new anchor.
	/// </summary>
	public static void SetAnchorPreset(ref RectTransform rt, AnchorType type)
	{
		if (rt == null)
			return;

		Vector2 anchor;
		switch (type)
		{
			case AnchorType.Top_Left: anchor = new Vector2(0f, 1f); break;
			case AnchorType.Top_Center: anchor = new Vector2(0.5f, 1f); break;
			case AnchorType.Top_Right: anchor = new Vector2(1f, 1f); break;
			case AnchorType.Middle_Left: anchor = new Vector2(0f, 0.5f); break;
			case AnchorType.Middle_Right: anchor = new Vector2(1f, 0.5f); break;
			case AnchorType.Bottom_Left: anchor = new Vector2(0f, 0f); break;
			case AnchorType.Bottom_Center: anchor = new Vector2(0.5f, 0f); break;
			case AnchorType.Bottom_Right: anchor = new Vector2(1f, 0f); break;
			case AnchorType.Stretch:
				rt.anchorMin = Vector2.zero;
				rt.anchorMax = Vector2.one;
				return;
			default: anchor = new Vector2(0.5f, 0.5f); break;
		}
		rt.anchorMin = anchor;
		rt.anchorMax = anchor;
	}

	/// <summary>
	/// Scales rt so its current rect appears at the given size: a 200 x 100 rect with size (100,
	/// 50) gets scale (0.5, 0.5, 0.5). A zero width or height keeps that axis at 1, which avoids
	/// dividing by zero. z copies the x factor.
	/// </summary>
	public static void SetLocalScale(RectTransform rt, Vector2 size)
	{
		if (rt == null)
			return;

		Rect rect = rt.rect;
		float x = rect.width != 0f ? size.x / rect.width : 1f;
		float y = rect.height != 0f ? size.y / rect.height : 1f;
		rt.localScale = new Vector3(x, y, x);
	}

	/// <summary>
	/// Writes the same local scale to every descendant, and local scales multiply down the
	/// hierarchy. With 0.5, a grandchild ends at 0.5 x 0.5 x 0.5 = 0.125 relative to trans's
	/// parent.
	/// </summary>
	public static void SetLocalScaleRecursively(Transform trans, Vector3 scale)
	{
		if (trans == null)
			return;
		trans.localScale = scale;
		foreach (Transform child in trans)
		{
			SetLocalScaleRecursively(child, scale);
		}
	}

	/// <summary>
	/// Does nothing when either object is null or has no RectTransform.
	/// </summary>
	public static void SetRectTransform(GameObject target, GameObject source)
	{
		if (target == null || source == null)
			return;
		SetRectTransform(target.GetComponent<RectTransform>(), source.GetComponent<RectTransform>());
	}

	public static void SetRectTransform(RectTransform target, RectTransform source)
	{
		if (target == null || source == null)
			return;

		// Copies anchors, pivot, size, anchored position, rotation and scale, so target gets the
		// same layout relative to its own parent. Under a parent of a different size, stretched
		// anchors produce a different pixel size.
		target.anchorMin = source.anchorMin;
		target.anchorMax = source.anchorMax;
		target.pivot = source.pivot;
		target.sizeDelta = source.sizeDelta;
		target.anchoredPosition3D = source.anchoredPosition3D;
		target.localRotation = source.localRotation;
		target.localScale = source.localScale;
	}

	/// <summary>
	/// Copies local values, not world ones, so target matches source on screen only when both have
	/// equivalent parents.
	/// </summary>
	public static void SetTransform(Transform target, Transform source)
	{
		if (target == null || source == null)
			return;

		target.localPosition = source.localPosition;
		target.localRotation = source.localRotation;
		target.localScale = source.localScale;
	}

	/// <summary>
	/// Sums localPosition from item up to root, root excluded, and ignores the rotation and scale
	/// of the ancestors. The result is exact only when those are identity. If root is not an
	/// ancestor, the sum runs to the scene root. Example: item at (10,0,0) under a parent at
	/// (5,5,0) under root gives (15,5,0).
	/// </summary>
	public static Vector3 ComputeRealLocalPositionRecursively(Transform item, Transform root)
	{
		Vector3 pos = Vector3.zero;
		for (Transform current = item; current != null && current != root; current = current.parent)
		{
			pos += current.localPosition;
		}
		return pos;
	}

	/// <summary>
	/// Returns the world position, or the origin when anchor is null.
	/// </summary>
	public static Vector3 ComputeFlexiblePosition(RectTransform anchor)
	{
		return anchor != null ? anchor.position : Vector3.zero;
	}

	/// <summary>
	/// Sets content's height to the sum of each active child's rect height plus spacing, with a
	/// trailing spacing included: three active 100-unit children with spacing 10 give 330. Children
	/// that have no RectTransform, or whose activeSelf is false, are skipped. The width is kept.
	/// </summary>
	public static void ResizeVerticalScroll(RectTransform content, float spacing)
	{
		if (content == null)
			return;

		float height = 0f;
		foreach (Transform child in content)
		{
			RectTransform rt = child as RectTransform;
			if (rt == null || !rt.gameObject.activeSelf)
				continue;
			height += rt.rect.height + spacing;
		}
		content.sizeDelta = new Vector2(content.sizeDelta.x, height);
	}

	/// <summary>
	/// Returns the current aspect ratio divided by the reference aspect ratio. 1920x1080 against
	/// 1280x720 gives 1.0, while 2340x1080 gives about 2.167 / 1.778 ≈ 1.22. A zero screen height
	/// or a non-positive reference size returns 1.
	/// </summary>
	public static float ComputeScreenRate(float standardWidth, float standardHeight)
	{
		if (Screen.height <= 0 || standardHeight <= 0f || standardWidth <= 0f)
			return 1f;
		return ((float)Screen.width / Screen.height) / (standardWidth / standardHeight);
	}

	/// <summary>
	/// Divides the current width by 1280; a screen 1920 pixels wide gives 1.5.
	/// </summary>
	public static float GetScreenWidthRate()
	{
		return Screen.width / 1280f;
	}

	/// <summary>
	/// Divides the current height by 720; a height of 1080 gives 1.5.
	/// </summary>
	public static float GetScreenHeightRate()
	{
		return Screen.height / 720f;
	}

	/// <summary>
	/// A square screen counts as not vertical.
	/// </summary>
	public static bool IsScreenOrientationVertical()
	{
		return Screen.height > Screen.width;
	}
	#endregion

	#region UI attribute
	/// <summary>
	/// Filled lazily by _GetUITypeAttribute. It also stores null for enum values that have no
	/// attribute, so reflection runs at most once per value.
	/// </summary>
	static Dictionary<fcE_UI_Type, fcUIAttrTypeAttribute> _dicUITypeAttribute = new Dictionary<fcE_UI_Type, fcUIAttrTypeAttribute>();

	/// <summary>
	/// Reads the fcUIAttrTypeAttribute from the enum field whose name matches e; only the first
	/// attribute found is used. A value with no named field, such as an undefined integer, or a
	/// field with no attribute yields null, and that null is cached too.
	/// </summary>
	static fcUIAttrTypeAttribute _GetUITypeAttribute(fcE_UI_Type e)
	{
		fcUIAttrTypeAttribute attr;
		if (_dicUITypeAttribute.TryGetValue(e, out attr))
			return attr;

		System.Reflection.FieldInfo field = typeof(fcE_UI_Type).GetField(e.ToString());
		if (field != null)
		{
			object[] attrs = field.GetCustomAttributes(typeof(fcUIAttrTypeAttribute), false);
			if (attrs.Length > 0)
				attr = (fcUIAttrTypeAttribute)attrs[0];
		}
		_dicUITypeAttribute[e] = attr;
		return attr;
	}

	/// <summary>
	/// Returns an empty string when the enum value has no attribute.
	/// </summary>
	public static string GetUIAttrResource(fcE_UI_Type e)
	{
		fcUIAttrTypeAttribute attr = _GetUITypeAttribute(e);
		return attr != null ? attr.p_resource_name : string.Empty;
	}
	#endregion

	#region Number / text format
	/// <summary>
	/// AwayFromZero rounds halves away from zero: 2.5 gives 3 and -2.5 gives -3, where the default
	/// banker's rounding gives 2 and -2. The float is widened to double for the call.
	/// </summary>
	public static float RoundValue(float value, int digits = 0)
	{
		return (float)Math.Round(value, digits, MidpointRounding.AwayFromZero);
	}

	/// <summary>
	/// Uses the invariant culture with grouping and at most two decimals: 1234.567 becomes
	/// "1,234.57", 1000 becomes "1,000" and 0.5 becomes "0.5".
	/// </summary>
	public static string ConvertNumberToString<T>(T value)
	{
		return string.Format(CultureInfo.InvariantCulture, "{0:#,0.##}", value);
	}

	/// <summary>
	/// Parses with NumberStyles.Any and the invariant culture, then reformats: "1234567" becomes
	/// "1,234,567". Text that does not parse, such as "abc", comes back unchanged.
	/// </summary>
	public static string ConvertNumberToString(this string value)
	{
		double number;
		if (double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out number))
			return ConvertNumberToString(number);
		return value;
	}

	/// <summary>
	/// No grouping and up to two decimals: 3.14159 gives "3.14" and 2.0 gives "2".
	/// </summary>
	public static string FloatToString(float value)
	{
		return value.ToString("0.##", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Grouped form of FloatToString: 12345.678 gives "12,345.68".
	/// </summary>
	public static string FloatToStringComma(float value)
	{
		return value.ToString("#,0.##", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Suffixes for successive powers of 1000. ConvertNumberAsciiType picks the index equal to the
	/// number of divisions by 1000 minus one.
	/// </summary>
	static readonly string[] _numberAsciiUnits = { "K", "M", "B", "T" };

	/// <summary>
	/// Values below the type's threshold are printed in full: 10,000 for Small, 1,000,000 for
	/// Medium and 1,000,000,000 otherwise. Larger values are divided by 1000 until they fall under
	/// 1000 or the last suffix is reached. The result is then truncated, not rounded, to one
	/// decimal: Small 12,345 gives "12.3K", and Medium 1,234,567 becomes 1234.567, then 1.234567,
	/// so "1.2M". Past the T suffix the number keeps growing, so 5e15 gives "5,000T".
	/// </summary>
	public static string ConvertNumberAsciiType(NumberConvertType type, long value)
	{
		long limit = type == NumberConvertType.Small ? 10000L : (type == NumberConvertType.Medium ? 1000000L : 1000000000L);
		if (Math.Abs(value) < limit)
			return ConvertNumberToString(value);

		// Every threshold is at least 10,000, so the loop runs at least once and unit is never -1
		// when the suffix array is indexed.
		double scaled = value;
		int unit = -1;
		while (Math.Abs(scaled) >= 1000d && unit < _numberAsciiUnits.Length - 1)
		{
			scaled /= 1000d;
			unit++;
		}

		_sbConvertNumberAscii.Length = 0;
		_sbConvertNumberAscii.Append((Math.Truncate(scaled * 10d) / 10d).ToString("#,0.#", CultureInfo.InvariantCulture));
		_sbConvertNumberAscii.Append(_numberAsciiUnits[unit]);
		return _sbConvertNumberAscii.ToString();
	}

	/// <summary>
	/// Converts through Color32 to 0–255 channels and prints them as RGBA hex, the form used in
	/// rich-text color tags; opaque white gives "#FFFFFFFF".
	/// </summary>
	public static string ConvertColorString(Color color)
	{
		Color32 c = color;
		return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", c.r, c.g, c.b, c.a);
	}

	/// <summary>
	/// Wraps text in a rich-text color tag. The text is inserted as is, so any tags inside it stay
	/// active.
	/// </summary>
	public static string SetColorText(Color color, string text)
	{
		_sb_colorText.Length = 0;
		_sb_colorText.Append("<color=").Append(ConvertColorString(color)).Append(">").Append(text).Append("</color>");
		return _sb_colorText.ToString();
	}

	public static Color GetHeroRarityColor(HERO_RARITY_TYPE rarity)
	{
		return _GetRarityColor((int)rarity);
	}

	/// <summary>
	/// Hero and item rarity both use this through their integer values. Only 2, 3 and 4 have
	/// colors; every other value, unknown ones included, is white.
	/// </summary>
	static Color _GetRarityColor(int rarity)
	{
		switch (rarity)
		{
			case 2: return new Color(96 / 255f, 220 / 255f, 84 / 255f);
			case 3: return new Color(66 / 255f, 160 / 255f, 255 / 255f);
			case 4: return new Color(255 / 255f, 162 / 255f, 0 / 255f);
			default: return Color.white;
		}
	}

	public static string SetHeroRarityColorText(HERO_RARITY_TYPE rarity, string text)
	{
		return SetColorText(GetHeroRarityColor(rarity), text);
	}

	public static string SetItemRarityColorText(ITEM_RARITY_TYPE rarity, string text)
	{
		return SetColorText(_GetRarityColor((int)rarity), text);
	}

	/// <summary>
	/// Stats listed here are shown with a percent sign. All others, including the elemental
	/// resistances without Pct, have no unit.
	/// </summary>
	static bool _IsPercentStat(HERO_STAT_TYPE type)
	{
		switch (type)
		{
			case HERO_STAT_TYPE.Critical:
			case HERO_STAT_TYPE.Dodge:
			case HERO_STAT_TYPE.Block:
			case HERO_STAT_TYPE.CoolDownSpeed:
			case HERO_STAT_TYPE.ResCC:
			case HERO_STAT_TYPE.ResDebuff:
			case HERO_STAT_TYPE.Recovery:
			case HERO_STAT_TYPE.ResPoisonPct:
			case HERO_STAT_TYPE.ResFirePct:
			case HERO_STAT_TYPE.ResIcePct:
			case HERO_STAT_TYPE.ResLightningPct:
				return true;
		}
		return false;
	}

	/// <summary>
	/// The default form is the base value and, when isShowAddValue is set and addValue is non-zero,
	/// a colored bracket: Critical 12.5 with addValue 2 gives "12.5%" followed by " (+2%)" in
	/// HERO_UPGRADE_ON_COLOR. Positive changes get an explicit "+"; negative ones keep their own
	/// minus sign. With isOnlyAddValue, only the change is returned, uncolored, and a zero change
	/// gives an empty string.
	/// </summary>
	public static string ConvertHeroStatValueToString(HERO_STAT_TYPE type, float value, float addValue = 0f, bool isOnlyAddValue = false, bool isShowAddValue = true)
	{
		string unit = _IsPercentStat(type) ? "%" : string.Empty;

		_sbStatvaluetext.Length = 0;
		if (isOnlyAddValue)
		{
			if (addValue != 0f)
				_sbStatvaluetext.Append(addValue > 0f ? "+" : string.Empty).Append(FloatToStringComma(addValue)).Append(unit);
			return _sbStatvaluetext.ToString();
		}

		_sbStatvaluetext.Append(FloatToStringComma(value)).Append(unit);
		if (isShowAddValue && addValue != 0f)
		{
			_sbCalcValueText.Length = 0;
			_sbCalcValueText.Append(" (").Append(addValue > 0f ? "+" : string.Empty).Append(FloatToStringComma(addValue)).Append(unit).Append(")");
			_sbStatvaluetext.Append(SetColorText(HERO_UPGRADE_ON_COLOR, _sbCalcValueText.ToString()));
		}
		return _sbStatvaluetext.ToString();
	}

	/// <summary>
	/// Negative spans are clamped to zero. A span of an hour or more prints total hours, which can
	/// exceed 24: 26h 5m 3s gives "26:05:03". Shorter spans print only minutes and seconds, such as
	/// "04:09".
	/// </summary>
	public static string GetTimeSpanText(TimeSpan span)
	{
		if (span < TimeSpan.Zero)
			span = TimeSpan.Zero;
		if (span.TotalHours >= 1d)
			return string.Format("{0:00}:{1:00}:{2:00}", (int)span.TotalHours, span.Minutes, span.Seconds);
		return string.Format("{0:00}:{1:00}", span.Minutes, span.Seconds);
	}

	/// <summary>
	/// Reads ctime as Unix seconds in UTC and converts the result to the device's local time zone.
	/// </summary>
	public static DateTime CTimeToDate(long ctime)
	{
		return DateTimeOffset.FromUnixTimeSeconds(ctime).LocalDateTime;
	}
	#endregion

	#region Sprite names
	/// <summary>
	/// Builds the sprite name from the enum's name, appended after "UI_ClassIcon_".
	/// </summary>
	public static string GetHeroClassIcon(fcE_HERO_CLASS heroClass)
	{
		return "UI_ClassIcon_" + heroClass;
	}

	public static string GetHeroClassCardIcon(fcE_HERO_CLASS heroClass)
	{
		return "UI_ClassCardIcon_" + heroClass;
	}

	public static string GetHeroClassToolTipIcon(fcE_HERO_CLASS heroClass)
	{
		return "UI_ClassToolTipIcon_" + heroClass;
	}

	/// <summary>
	/// Grade names use the enum's integer value, not its name, so a grade with value 3 maps to
	/// "UI_HeroGrade_3". The rarity builders below use enum names instead.
	/// </summary>
	public static string GetHeroGradeSpriteName(HERO_GRADE_TYPE grade)
	{
		return "UI_HeroGrade_" + (int)grade;
	}

	public static string GetItemGradeSpriteName(ITEM_GRADE_TYPE grade)
	{
		return "UI_ItemGrade_" + (int)grade;
	}

	public static string GetHeroCardFrameBackSpriteName(HERO_GRADE_TYPE grade)
	{
		return "UI_HeroCardFrameBack_" + (int)grade;
	}

	public static string GetHeroRarityCardBackgroundSpriteName(HERO_RARITY_TYPE rarity)
	{
		return "UI_HeroRarityCardBG_" + rarity;
	}

	public static string GetHeroRarityHeroPreviewSpritename(HERO_RARITY_TYPE rarity)
	{
		return "UI_HeroRarityPreview_" + rarity;
	}

	public static string GetHeroCostumeRarityBackgroundSpritename(CostumeRarity rarity)
	{
		return "UI_CostumeRarityCardBG_" + rarity;
	}

	public static string GetItemRarityCardBackgroundSpriteName(ITEM_RARITY_TYPE rarity)
	{
		return "UI_ItemRarityCardBG_" + rarity;
	}

	public static string GetStageDifficultSpriteName(int difficulty)
	{
		return "UI_StageDifficulty_" + difficulty;
	}

	/// <summary>
	/// Returns the localized text for the stage's difficulty key, or an empty string for a null
	/// stage.
	/// </summary>
	public static string GetStageDifficultText(fcDataInfoStage stageData)
	{
		return stageData == null ? string.Empty : fcSingleton<fcGameText>.Instance.GetText("UI_StageDifficulty_" + stageData._difficulty, true);
	}

	/// <summary>
	/// The current stage gets a "_Now" suffix after its stage type. Null stage data gives an empty
	/// name.
	/// </summary>
	public static string GetStageIconSpriteName(fcDataInfoStage stageData, bool isCurrentStage = false)
	{
		if (stageData == null)
			return string.Empty;
		return string.Format(isCurrentStage ? "UI_StageIcon_{0}_Now" : "UI_StageIcon_{0}", stageData._stageType);
	}

	public static string GetContentsIconName(CONTENT_TYPE type)
	{
		return "UI_ContentsIcon_" + type;
	}

	public static string GetContentRewardTypeIconName(ContentsRewardType type)
	{
		return "UI_ContentsRewardIcon_" + type;
	}

	public static string GetQuestTypeIconName(QuestCondition condition)
	{
		return "UI_QuestIcon_" + condition;
	}

	public static string GetRegionQuestTypeIconName(RegionQuestConditon condition)
	{
		return "UI_RegionQuestIcon_" + condition;
	}

	/// <summary>
	/// Produces a text key, not a sprite name.
	/// </summary>
	public static string GetActivityCompleteTypeText(fcUIMessage_ActivityComplete.ActivityType type)
	{
		return "UI_ActivityComplete_" + type;
	}

	/// <summary>
	/// Currency costs reuse the reward icon names. ItemKey costs read the icon from the item table
	/// row for itemKey and give an empty string when that row is missing. Unlisted cost types also
	/// give an empty string.
	/// </summary>
	public static string GetCostTypeSpriteName(CostType type, int itemKey = 0)
	{
		switch (type)
		{
			case CostType.Carat: return GetCommonRewardTypeIconName(fcE_REWARD_TYPE.Carat);
			case CostType.Gold: return GetCommonRewardTypeIconName(fcE_REWARD_TYPE.Gold);
			case CostType.Honor: return GetCommonRewardTypeIconName(fcE_REWARD_TYPE.Honor);
			case CostType.Mileage: return GetCommonRewardTypeIconName(fcE_REWARD_TYPE.Mileage);
			case CostType.ItemKey:
			{
				fcDataInfoItem item = fcDataManager.Instance.GetDataInfo<fcDataInfoItem>(itemKey, fcE_DATAINFO_TYPE.Item);
				return item != null ? item._icon : string.Empty;
			}
			case CostType.Cash: return "UI_CostIcon_Cash";
		}
		return string.Empty;
	}

	public static string GetCommonRewardTypeIconName(fcE_REWARD_TYPE type)
	{
		return "UI_RewardIcon_" + type;
	}

	/// <summary>
	/// Generic hero rewards append the hero rarity; generic equipment and jewel rewards append the
	/// item rarity. For example, Hero_All with a rarity named R gives "UI_RewardIcon_Hero_All_R".
	/// Every other type uses the plain common icon name.
	/// </summary>
	public static string GetRewardIconName(fcE_REWARD_TYPE type, ITEM_RARITY_TYPE itemRarity, HERO_RARITY_TYPE heroRarity)
	{
		switch (type)
		{
			case fcE_REWARD_TYPE.Hero_Region:
			case fcE_REWARD_TYPE.Hero_All:
				return string.Format("UI_RewardIcon_{0}_{1}", type, heroRarity);
			case fcE_REWARD_TYPE.Equipment_All:
			case fcE_REWARD_TYPE.Equipment_Weapon_All:
			case fcE_REWARD_TYPE.Equipment_Armor_All:
			case fcE_REWARD_TYPE.Equipment_Accessory1_All:
			case fcE_REWARD_TYPE.Equipment_Accessory2_All:
			case fcE_REWARD_TYPE.Jewel_All:
			case fcE_REWARD_TYPE.Jewel_Emerald_All:
			case fcE_REWARD_TYPE.Jewel_Topaz_All:
			case fcE_REWARD_TYPE.Jewel_Ruby_All:
			case fcE_REWARD_TYPE.Jewel_Sapphire_All:
				return string.Format("UI_RewardIcon_{0}_{1}", type, itemRarity);
		}
		return GetCommonRewardTypeIconName(type);
	}

	/// <summary>
	/// Null reward data gives an empty name. Otherwise the key-aware builder below is called with
	/// the row's type, key and both rarities.
	/// </summary>
	public static string GetRewardIconName(fcDataInfoReward rewardData)
	{
		if (rewardData == null)
			return string.Empty;
		return GetRewardTypeSpriteName(rewardData._rewardType, rewardData._rewardKey, rewardData._heroOutputRarity, rewardData._itemOutputRarity);
	}

	/// <summary>
	/// Gives the same result as GetRewardIconName(rewardData).
	/// </summary>
	public static string GetRewardTypeSpriteName(fcDataInfoReward rewardData)
	{
		return GetRewardIconName(rewardData);
	}

	/// <summary>
	/// Key-specific rewards take the icon from the matching data-table row and give an empty string
	/// when the row is missing. Jewels derive their icon from jewel type and rarity, and player
	/// buffs use their buff icon. Every other type falls through to the rarity-based names. The
	/// rarities arrive here hero first and are passed on item first.
	/// </summary>
	public static string GetRewardTypeSpriteName(fcE_REWARD_TYPE type, int key, HERO_RARITY_TYPE heroRarity, ITEM_RARITY_TYPE itemRarity)
	{
		fcDataManager dataManager = fcDataManager.Instance;
		switch (type)
		{
			case fcE_REWARD_TYPE.Item_Key:
			{
				fcDataInfoItem data = dataManager.GetDataInfo<fcDataInfoItem>(key, fcE_DATAINFO_TYPE.Item);
				return data != null ? data._icon : string.Empty;
			}
			case fcE_REWARD_TYPE.Hero_Key:
			{
				fcDataInfoHero data = dataManager.GetDataInfo<fcDataInfoHero>(key, fcE_DATAINFO_TYPE.Hero);
				return data != null ? data._icon : string.Empty;
			}
			case fcE_REWARD_TYPE.Equipment_Key:
			{
				fcDataInfoEquipment data = dataManager.GetDataInfo<fcDataInfoEquipment>(key, fcE_DATAINFO_TYPE.Equipment);
				return data != null ? data._icon : string.Empty;
			}
			case fcE_REWARD_TYPE.Costume_Key:
			{
				fcDataInfoCostume data = dataManager.GetDataInfo<fcDataInfoCostume>(key, fcE_DATAINFO_TYPE.Costume);
				return data != null ? data._icon : string.Empty;
			}
			case fcE_REWARD_TYPE.Jewel_Key:
			{
				fcDataInfoJewel data = dataManager.GetDataInfo<fcDataInfoJewel>(key, fcE_DATAINFO_TYPE.Jewel);
				return data != null ? GetJewelTypeIcon(data._jewel_type, data._rarity) : string.Empty;
			}
			case fcE_REWARD_TYPE.PlayerBuff:
			{
				fcDataInfoPlayerBuff data = dataManager.GetDataInfo<fcDataInfoPlayerBuff>(key, fcE_DATAINFO_TYPE.PlayerBuff);
				return data != null ? data._buff_icon_res : string.Empty;
			}
		}
		return GetRewardIconName(type, itemRarity, heroRarity);
	}

	/// <summary>
	/// Passes None for both rarities, so a rarity-based type resolves to a name ending in "_None".
	/// The reward-data overload keeps the actual rarities.
	/// </summary>
	public static Sprite GetRewardSprite(fcE_REWARD_TYPE type, int key)
	{
		return fcResourceManager.Load<Sprite>(GetRewardTypeSpriteName(type, key, HERO_RARITY_TYPE.None, ITEM_RARITY_TYPE.None));
	}

	public static Sprite GetRewardSprite(fcDataInfoReward rewardData)
	{
		return fcResourceManager.Load<Sprite>(GetRewardIconName(rewardData));
	}

	/// <summary>
	/// Discards the description that the tooltip builder also computes.
	/// </summary>
	public static string GetRewardTypeName(fcDataInfoReward rewardData)
	{
		string title, desc;
		GetRewardTypeToolTipText(rewardData, out title, out desc);
		return title;
	}

	/// <summary>
	/// Both outputs start empty and stay empty for null data or a missing table row. Item and
	/// costume rows supply a name and a description; hero and equipment rows supply only a name.
	/// Other types try GetRewardTypeName(type, 0) first, then fall back to the "UI_RewardType_"
	/// text key. They always take the description from the "UI_RewardTypeDesc_" key.
	/// </summary>
	public static void GetRewardTypeToolTipText(fcDataInfoReward rewardData, out string title, out string desc)
	{
		title = string.Empty;
		desc = string.Empty;
		if (rewardData == null)
			return;

		fcDataManager dataManager = fcDataManager.Instance;
		switch (rewardData._rewardType)
		{
			case fcE_REWARD_TYPE.Item_Key:
			{
				fcDataInfoItem data = dataManager.GetDataInfo<fcDataInfoItem>(rewardData._rewardKey, fcE_DATAINFO_TYPE.Item);
				if (data != null)
				{
					title = data._name;
					desc = data._description;
				}
				return;
			}
			case fcE_REWARD_TYPE.Hero_Key:
			{
				fcDataInfoHero data = dataManager.GetDataInfo<fcDataInfoHero>(rewardData._rewardKey, fcE_DATAINFO_TYPE.Hero);
				if (data != null)
					title = data._name;
				return;
			}
			case fcE_REWARD_TYPE.Equipment_Key:
			{
				fcDataInfoEquipment data = dataManager.GetDataInfo<fcDataInfoEquipment>(rewardData._rewardKey, fcE_DATAINFO_TYPE.Equipment);
				if (data != null)
					title = data._name;
				return;
			}
			case fcE_REWARD_TYPE.Costume_Key:
			{
				fcDataInfoCostume data = dataManager.GetDataInfo<fcDataInfoCostume>(rewardData._rewardKey, fcE_DATAINFO_TYPE.Costume);
				if (data != null)
				{
					title = data._costumeName;
					desc = data._description;
				}
				return;
			}
		}

		fcGameText gameText = fcSingleton<fcGameText>.Instance;
		title = GetRewardTypeName(rewardData._rewardType, 0);
		if (string.IsNullOrEmpty(title))
			title = gameText.GetText("UI_RewardType_" + rewardData._rewardType, true);
		desc = gameText.GetText("UI_RewardTypeDesc_" + rewardData._rewardType, true);
	}

	/// <summary>
	/// NoGain and Count have no icon and return false at once. Otherwise the icon is named after
	/// the mapped hero stat, and the return value tells whether the sprite loaded.
	/// </summary>
	public static bool GetEquipment_StatType_Icon(EquipmentStatType type, out Sprite sprite)
	{
		sprite = null;
		if (type == EquipmentStatType.NoGain || type == EquipmentStatType.Count)
			return false;
		sprite = fcResourceManager.Load<Sprite>("UI_StatIcon_" + GetHeroStatTypeByEquipmentStatType(type));
		return sprite != null;
	}
	#endregion

	#region Game rules
	/// <summary>
	/// Count is the result for unmapped values such as NoGain. Hp maps to MaxHp, and the elemental
	/// resistances map to the hero stats without Pct.
	/// </summary>
	public static HERO_STAT_TYPE GetHeroStatTypeByEquipmentStatType(EquipmentStatType type)
	{
		switch (type)
		{
			case EquipmentStatType.Attack: return HERO_STAT_TYPE.Attack;
			case EquipmentStatType.MagicAttack: return HERO_STAT_TYPE.MagicAttack;
			case EquipmentStatType.Defense: return HERO_STAT_TYPE.Defense;
			case EquipmentStatType.ResMagic: return HERO_STAT_TYPE.ResMagic;
			case EquipmentStatType.Hp: return HERO_STAT_TYPE.MaxHp;
			case EquipmentStatType.AttackSpeed: return HERO_STAT_TYPE.AttackSpeed;
			case EquipmentStatType.MoveSpeed: return HERO_STAT_TYPE.MoveSpeed;
			case EquipmentStatType.CriticalRate: return HERO_STAT_TYPE.Critical;
			case EquipmentStatType.DodgeRate: return HERO_STAT_TYPE.Dodge;
			case EquipmentStatType.BlockRate: return HERO_STAT_TYPE.Block;
			case EquipmentStatType.CoolDownSpeed: return HERO_STAT_TYPE.CoolDownSpeed;
			case EquipmentStatType.ResCCRate: return HERO_STAT_TYPE.ResCC;
			case EquipmentStatType.ResDebuffRate: return HERO_STAT_TYPE.ResDebuff;
			case EquipmentStatType.ResPoison: return HERO_STAT_TYPE.ResPoison;
			case EquipmentStatType.ResFire: return HERO_STAT_TYPE.ResFire;
			case EquipmentStatType.ResIce: return HERO_STAT_TYPE.ResIce;
			case EquipmentStatType.ResLightning: return HERO_STAT_TYPE.ResLightning;
			case EquipmentStatType.RecoveryRate: return HERO_STAT_TYPE.Recovery;
		}
		return HERO_STAT_TYPE.Count;
	}

	/// <summary>
	/// Reverse lookup: tries every integer from Attack up to Count and returns the first whose
	/// forward mapping matches. Hero stats with no equipment counterpart, such as the Pct
	/// resistances, give NoGain.
	/// </summary>
	public static EquipmentStatType GetEquipmentStatTypeByHeroStatType(HERO_STAT_TYPE type)
	{
		for (EquipmentStatType statType = EquipmentStatType.Attack; statType < EquipmentStatType.Count; statType++)
		{
			if (GetHeroStatTypeByEquipmentStatType(statType) == type)
				return statType;
		}
		return EquipmentStatType.NoGain;
	}

	/// <summary>
	/// A buff and a debuff of the same stat map to one hero stat; the direction stays in the
	/// abnormal type, not in the result. Unlisted types give Count.
	/// </summary>
	public static HERO_STAT_TYPE GetHeroStatTypeByAbnormalType(fcE_ABNORMAL_TYPE type)
	{
		switch (type)
		{
			case fcE_ABNORMAL_TYPE.Buff_Attack: case fcE_ABNORMAL_TYPE.DeBuff_Attack: return HERO_STAT_TYPE.Attack;
			case fcE_ABNORMAL_TYPE.Buff_MagicAttack: case fcE_ABNORMAL_TYPE.DeBuff_MagicAttack: return HERO_STAT_TYPE.MagicAttack;
			case fcE_ABNORMAL_TYPE.Buff_Defense: case fcE_ABNORMAL_TYPE.DeBuff_Defense: return HERO_STAT_TYPE.Defense;
			case fcE_ABNORMAL_TYPE.Buff_ResMagic: case fcE_ABNORMAL_TYPE.DeBuff_ResMagic: return HERO_STAT_TYPE.ResMagic;
			case fcE_ABNORMAL_TYPE.Buff_HP: case fcE_ABNORMAL_TYPE.DeBuff_HP: return HERO_STAT_TYPE.MaxHp;
			case fcE_ABNORMAL_TYPE.Buff_AttackSpeed: case fcE_ABNORMAL_TYPE.DeBuff_AttackSpeed: return HERO_STAT_TYPE.AttackSpeed;
			case fcE_ABNORMAL_TYPE.Buff_MoveSpeed: case fcE_ABNORMAL_TYPE.DeBuff_MoveSpeed: return HERO_STAT_TYPE.MoveSpeed;
			case fcE_ABNORMAL_TYPE.Buff_CriticalRate: case fcE_ABNORMAL_TYPE.DeBuff_CriticalRate: return HERO_STAT_TYPE.Critical;
			case fcE_ABNORMAL_TYPE.Buff_DodgeRate: case fcE_ABNORMAL_TYPE.DeBuff_DodgeRate: return HERO_STAT_TYPE.Dodge;
			case fcE_ABNORMAL_TYPE.Buff_BlockRate: case fcE_ABNORMAL_TYPE.DeBuff_BlockRate: return HERO_STAT_TYPE.Block;
			case fcE_ABNORMAL_TYPE.Buff_CoolDownSpeedRate: case fcE_ABNORMAL_TYPE.DeBuff_CoolDownSpeedRate: return HERO_STAT_TYPE.CoolDownSpeed;
			case fcE_ABNORMAL_TYPE.Buff_ResPoison: case fcE_ABNORMAL_TYPE.DeBuff_ResPoison: return HERO_STAT_TYPE.ResPoison;
			case fcE_ABNORMAL_TYPE.Buff_ResFire: case fcE_ABNORMAL_TYPE.DeBuff_ResFire: return HERO_STAT_TYPE.ResFire;
			case fcE_ABNORMAL_TYPE.Buff_ResIce: case fcE_ABNORMAL_TYPE.DeBuff_ResIce: return HERO_STAT_TYPE.ResIce;
			case fcE_ABNORMAL_TYPE.Buff_ResLightning: case fcE_ABNORMAL_TYPE.DeBuff_ResLightning: return HERO_STAT_TYPE.ResLightning;
			case fcE_ABNORMAL_TYPE.Buff_ResPoisonPCT: case fcE_ABNORMAL_TYPE.DeBuff_ResPoisonPCT: return HERO_STAT_TYPE.ResPoisonPct;
			case fcE_ABNORMAL_TYPE.Buff_ResFirePCT: case fcE_ABNORMAL_TYPE.DeBuff_ResFirePCT: return HERO_STAT_TYPE.ResFirePct;
			case fcE_ABNORMAL_TYPE.Buff_ResIcePCT: case fcE_ABNORMAL_TYPE.DeBuff_ResIcePCT: return HERO_STAT_TYPE.ResIcePct;
			case fcE_ABNORMAL_TYPE.Buff_ResLightningPCT: case fcE_ABNORMAL_TYPE.DeBuff_ResLightningPCT: return HERO_STAT_TYPE.ResLightningPct;
			case fcE_ABNORMAL_TYPE.Buff_RecoveryRate: case fcE_ABNORMAL_TYPE.DeBuff_RecoveryRate: return HERO_STAT_TYPE.Recovery;
			case fcE_ABNORMAL_TYPE.Buff_ResCCRate: case fcE_ABNORMAL_TYPE.DeBuff_ResCCRate: return HERO_STAT_TYPE.ResCC;
			case fcE_ABNORMAL_TYPE.Buff_ResDebuffRate: case fcE_ABNORMAL_TYPE.DeBuff_ResDebuffRate: return HERO_STAT_TYPE.ResDebuff;
		}
		return HERO_STAT_TYPE.Count;
	}

	/// <summary>
	/// The byte is reinterpreted as DamageType. The critical variants that were also dodged or
	/// blocked still count as critical.
	/// </summary>
	public static bool IsCriticalDamage(byte damageType)
	{
		DamageType type = (DamageType)damageType;
		return type == DamageType.Critical || type == DamageType.CriticalDodge || type == DamageType.CriticalBlock;
	}

	public static PRESENT_CALL_TYPE GetPresentCallType(PresentInfo info)
	{
		return (PRESENT_CALL_TYPE)info._present_call_type;
	}

	/// <summary>
	/// Reads the skill-per-grade table. Skill indices below the smallest listed index are always
	/// enabled, as is every skill when the table is empty. Otherwise the required grade is the
	/// lowest grade among entries whose index is at or above skillIndex, compared by enum order.
	/// Example: with entries (index 2, grade A) and (index 3, grade B), A below B, skill 1 is open,
	/// skill 2 needs A and skill 3 needs B. An index past every entry has no requirement.
	/// </summary>
	public static bool IsEnableSkillPerGrade(HERO_GRADE_TYPE grade, int skillIndex)
	{
		List<fcDataSkillPerGrade> list = fcSingleton<fcDataManager>.Instance._other_data._lstHeroSkillPerGrade;
		int minIndex = int.MaxValue;
		for (int i = 0; i < list.Count; i++)
			minIndex = Math.Min(minIndex, list[i]._skillIndex);
		if (skillIndex < minIndex)
			return true;

		bool found = false;
		HERO_GRADE_TYPE required = HERO_GRADE_TYPE.None;
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i]._skillIndex >= skillIndex && (!found || list[i]._grade < required))
			{
				required = list[i]._grade;
				found = true;
			}
		}
		return !found || grade >= required;
	}

	/// <summary>
	/// Fails for a missing hero or skill and for special skills. A skill absent from the player's
	/// skill dictionary counts as level 1. When the grade's level cap is positive, the skill cannot
	/// go past it. The hero's level must also reach skillLevel times _hero_SkillLevelUpCondition:
	/// with a condition of 10, raising a level-3 skill needs hero level 30. With isCheckCost, the
	/// cost row keyed by the current skill level must exist and the player's gold must cover it.
	/// </summary>
	public static bool IsPossibleHeroSkillLevelUp(int skillKey, int heroKey, bool isCheckCost = false)
	{
		HeroInfo heroInfo = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfoByKey(heroKey);
		fcDataInfoSkill skillData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(skillKey, fcE_DATAINFO_TYPE.Skill);
		if (heroInfo == null || skillData == null || skillData.IsSpecialSkill())
			return false;

		HeroSkillInfo skillInfo;
		int skillLevel = fcSingleton<fcPlayerInfo>.Instance.dicHeroSkillInfo.TryGetValue(skillKey, out skillInfo) ? skillInfo.skill_level : 1;

		fcOtherData otherData = fcSingleton<fcDataManager>.Instance._other_data;
		int limit = otherData.GetHeroSkillLevelLimit((HERO_GRADE_TYPE)heroInfo.grade);
		if (limit > 0 && skillLevel >= limit)
			return false;
		if (heroInfo.level < skillLevel * otherData._hero_SkillLevelUpCondition)
			return false;

		if (isCheckCost)
		{
			fcDataInfoSkillLevelUpCost cost = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkillLevelUpCost>(skillLevel, fcE_DATAINFO_TYPE.SkillLevelUpCost);
			return cost != null && fcSingleton<fcPlayerInfo>.Instance.CurrentGold >= cost._levelUpGold;
		}
		return true;
	}

	/// <summary>
	/// Needs a free-product record with uses left and a cooldown time that is not later than now,
	/// compared in local time through DateTime.Now.
	/// </summary>
	public static bool IsEnableShopFreeBuyProduct(fcDataInfoShopBase shopData)
	{
		if (shopData == null)
			return false;
		ShopFreeProductInfo info = fcSingleton<fcPlayerInfo>.Instance.GetShopFreeProductInfo(shopData._key);
		return info != null && info._remain_cnt > 0 && info._cool_dateTime <= DateTime.Now;
	}

	/// <summary>
	/// This check and the jewel check below both return false when no shop row exists for shopKey.
	/// </summary>
	public static bool IsFixedHeroShopData(int shopKey)
	{
		fcDataInfoShop shopData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoShop>(shopKey, fcE_DATAINFO_TYPE.Shop);
		return shopData != null && shopData._product_type == ProductType.FixedHero;
	}

	public static bool IsJewelShopData(int shopKey)
	{
		fcDataInfoShop shopData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoShop>(shopKey, fcE_DATAINFO_TYPE.Shop);
		return shopData != null && shopData.GetShop_Category() == Shop_Category.Jewel;
	}

	/// <summary>
	/// Prices the next buyCount purchases starting from the count already sold. With a maximum of
	/// 10, 7 remaining and buyCount 2, the rows for numbers 3 and 4 are summed. A number with no
	/// data row adds zero.
	/// </summary>
	public static int ComputeFixedHeroBuyCost(HERO_RARITY_TYPE rarity, int remainCount, int buyCount = 1)
	{
		fcDataManager dataManager = fcSingleton<fcDataManager>.Instance;
		int soldCount = dataManager.GetFixedHeroMaxNum(rarity) - remainCount;
		int cost = 0;
		for (int i = 0; i < buyCount; i++)
		{
			fcDataInfoFixedHero data = dataManager.GetFixedHeroDataByFixedHeroNum(rarity, soldCount + i);
			if (data != null)
				cost += data._costIncreaseValue;
		}
		return cost;
	}
	#endregion

	#region Reward place
	/// <summary>
	/// Both arguments must be non-null. Only an Item_Key reward whose key equals the item's key
	/// matches.
	/// </summary>
	public static bool IsEnableRewardDataByItem(fcDataInfoReward rewardData, fcDataInfoItem data)
	{
		return rewardData._rewardType == fcE_REWARD_TYPE.Item_Key && rewardData._rewardKey == data._key;
	}

	/// <summary>
	/// Hero_Key matches by exact key and Hero_All by rarity alone. Hero_Region needs both the
	/// rarity and the region group key, which the reward stores in _rewardKey. Other reward types
	/// never match.
	/// </summary>
	public static bool IsEnableRewardDataByHero(fcDataInfoReward rewardData, fcDataInfoHero data)
	{
		switch (rewardData._rewardType)
		{
			case fcE_REWARD_TYPE.Hero_Key:
				return rewardData._rewardKey == data._key;
			case fcE_REWARD_TYPE.Hero_All:
				return rewardData._heroOutputRarity == data._heroRarity;
			case fcE_REWARD_TYPE.Hero_Region:
				return rewardData._heroOutputRarity == data._heroRarity && rewardData._rewardKey == data._regionGroupKey;
		}
		return false;
	}

	/// <summary>
	/// Jewel_All matches any jewel of the rarity; the per-gem types also require the matching jewel
	/// type.
	/// </summary>
	public static bool IsEnableRewardDataByJewel(fcDataInfoReward rewardData, fcDataInfoJewel data)
	{
		switch (rewardData._rewardType)
		{
			case fcE_REWARD_TYPE.Jewel_Key:
				return rewardData._rewardKey == data._key;
			case fcE_REWARD_TYPE.Jewel_All:
				return rewardData._itemOutputRarity == data._rarity;
			case fcE_REWARD_TYPE.Jewel_Emerald_All:
				return data._jewel_type == JewelType.Emerald && rewardData._itemOutputRarity == data._rarity;
			case fcE_REWARD_TYPE.Jewel_Topaz_All:
				return data._jewel_type == JewelType.Topaz && rewardData._itemOutputRarity == data._rarity;
			case fcE_REWARD_TYPE.Jewel_Ruby_All:
				return data._jewel_type == JewelType.Ruby && rewardData._itemOutputRarity == data._rarity;
			case fcE_REWARD_TYPE.Jewel_Sapphire_All:
				return data._jewel_type == JewelType.Sapphire && rewardData._itemOutputRarity == data._rarity;
		}
		return false;
	}

	/// <summary>
	/// Equipment_All matches by rarity; the slot-specific types also require the equipment type.
	/// Reward types not listed here return false.
	/// </summary>
	public static bool IsEnableRewardDataByEquipment(fcDataInfoReward rewardData, fcDataInfoEquipment data)
	{
		switch (rewardData._rewardType)
		{
			case fcE_REWARD_TYPE.Equipment_Key:
				return rewardData._rewardKey == data._key;
			case fcE_REWARD_TYPE.Equipment_All:
				return rewardData._itemOutputRarity == data._itemRarity;
			case fcE_REWARD_TYPE.Equipment_Weapon_All:
				return data._equipmentType == EQUIPMENT_TYPE.Equipment_Weapon && rewardData._itemOutputRarity == data._itemRarity;
			case fcE_REWARD_TYPE.Equipment_Armor_All:
				return data._equipmentType == EQUIPMENT_TYPE.Equipment_Armor && rewardData._itemOutputRarity == data._itemRarity;
			case fcE_REWARD_TYPE.Equipment_Accessory1_All:
				return data._equipmentType == EQUIPMENT_TYPE.Equipment_Accessory1 && rewardData._itemOutputRarity == data._itemRarity;
		}
		return false;
	}

	/// <summary>
	/// Clears dic, then merges the normal and special lists of every source in argument order, so
	/// earlier sources come first. A group key is added only when its merged list is non-empty, so
	/// a missing key means no entries.
	/// </summary>
	static void _AddRewardPlaceList(Dictionary<fcUI_Define.UI_RewardPlace.RewardPlaceGroupType, List<fcUI_RewardPlaceInfo>> dic, params RewardPlaceInfoBase[] infos)
	{
		dic.Clear();
		List<fcUI_RewardPlaceInfo> normal = new List<fcUI_RewardPlaceInfo>();
		List<fcUI_RewardPlaceInfo> special = new List<fcUI_RewardPlaceInfo>();
		for (int i = 0; i < infos.Length; i++)
		{
			normal.AddRange(infos[i].p_LstRewardPlaceInfo_Nomal);
			special.AddRange(infos[i].p_LstRewardPlaceInfo_Special);
		}
		if (normal.Count > 0)
			dic.Add(fcUI_Define.UI_RewardPlace.RewardPlaceGroupType.NormalStage, normal);
		if (special.Count > 0)
			dic.Add(fcUI_Define.UI_RewardPlace.RewardPlaceGroupType.SpecialMenu, special);
	}

	/// <summary>
	/// Rebuilds the item's place groups from the stage, company, shop, star gate and minimap
	/// sources, in that order.
	/// </summary>
	public static void SetItemRewardPlaceList(fcDataInfoItem data)
	{
		_AddRewardPlaceList(data.dicRewardPlaceInfo,
			new RewardPlaceInfo_Stage_Item(data),
			new RewardPlaceInfo_Company_Item(data),
			new RewardPlaceInfo_Shop_Item(data),
			new RewardPlaceInfo_StarGate_Item(data),
			new RewardPlaceInfo_MiniMap_Item(data));
	}

	/// <summary>
	/// Heroes use only the stage, company and shop sources.
	/// </summary>
	public static void SetHeroRewardPlaceList(fcDataInfoHero data)
	{
		_AddRewardPlaceList(data.dicRewardPlaceInfo,
			new RewardPlaceInfo_Stage_Hero(data),
			new RewardPlaceInfo_Company_Hero(data),
			new RewardPlaceInfo_Shop_Hero(data));
	}

	/// <summary>
	/// Uses the same five sources in the same order as items, built from the jewel row.
	/// </summary>
	public static void SetJewelRewardPlaceList(fcDataInfoJewel data)
	{
		_AddRewardPlaceList(data.dicRewardPlaceInfo,
			new RewardPlaceInfo_Stage_Jewel(data),
			new RewardPlaceInfo_Company_Jewel(data),
			new RewardPlaceInfo_Shop_Jewel(data),
			new RewardPlaceInfo_StarGate_Jewel(data),
			new RewardPlaceInfo_MiniMap_Jewel(data));
	}

	/// <summary>
	/// Uses the same five sources in the same order as items, built from the equipment row.
	/// </summary>
	public static void SetEquipmentRewardPlaceList(fcDataInfoEquipment data)
	{
		_AddRewardPlaceList(data.dicRewardPlaceInfo,
			new RewardPlaceInfo_Stage_Equipment(data),
			new RewardPlaceInfo_Company_Equipment(data),
			new RewardPlaceInfo_Shop_Equipment(data),
			new RewardPlaceInfo_StarGate_Equipment(data),
			new RewardPlaceInfo_MiniMap_Equipment(data));
	}
	#endregion
}
