/*
 * Plain settings for one abnormal-status effect: key, type, index, effect and icon names, and a
 * marker position that defaults to Top.
 */
using UnityEngine;

public class fcAbnormalEffectInfo
{
	public int							_effectKey;
	public fcE_ABNORMAL_TYPE			_abnormal_type;
	public int							_index;
	public string						_buffEffect		= string.Empty;
	public string						_icon			= string.Empty;
	public fcEffectMarker.eMarkingPosition			pos = fcEffectMarker.eMarkingPosition.Top;
}
