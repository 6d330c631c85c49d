/*
 * Each frame fills a cooldown overlay with the remaining hero control cooldown divided by the
 * configured cooldown time. It also shows the remaining value as a number and greys the icon while
 * that value is above 0.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 진형 조종의 쿨타임 효과
/// </summary>
public class fcBattleUI_HeroControlCoolTime : MonoBehaviour 
{
	public	Image					_imgIcon;
	public	Image					_imgCoolTime;
	public	fcUI_ImageNumber		_imageNumberCoolTime;

	public	Color					_disableColor = new Color( 0.5f, 0.5f, 0.5f, 1f );
	public	Color					_enabledColor = new Color( 1f, 1f, 1f, 1f );

	private void Awake()
	{
		if ( _imgCoolTime != null)
		{
			_imgCoolTime.fillAmount = 0f;
		}
	}

	private void Update()
	{
		// A remaining cooldown of 3 out of 10 gives a fill of 0.3.
		_imgCoolTime.fillAmount = fcSingleton<fcBattleManager>.Instance.heroControlCoolTime / fcSingleton<fcDataManager>.Instance._other_data._heroContorlTime;
		_imageNumberCoolTime.renderNumber = fcSingleton<fcBattleManager>.Instance.heroControlCoolTime;

		if ( fcSingleton<fcBattleManager>.Instance.heroControlCoolTime <= 0f)
		{
			_imgIcon.color = _enabledColor;
		}
		else
		{
			_imgIcon.color = _disableColor;
		}
	}
}
