/*
 * Shows the arena battle's hero queue: nine hero item slots under the main anchor and one preview
 * slot for the next enemy hero. SetData fills the slots from a hero array. As heroes spawn or are
 * restored after a reconnect, their slots are hidden and ArrangeHeroAnimationIndex renumbers the
 * remaining visible ones so the first in line starts its spawn. The enemy preview reads the battle
 * manager's selected arena enemy deck. OnEnable hides the panel with zero alpha, and the
 * renumbering and spawn-check calls make it visible again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class fcBattleUI_Arena : fcMono
{
    [SerializeField]
    private RectTransform _mainAnchor;

    [SerializeField]
    private CanvasGroup _canvasGroup;

    [SerializeField]
    private GameObject _goEnemyHero;

    private Text _nextHeroText;

    [SerializeField]
    private RectTransform _rtEnemyHeroAnchor;

    private List<fcUI_HeroInfo_Arena> _lstHeroInfo = new List<fcUI_HeroInfo_Arena>();

    private fcUI_HeroInfo_Arena _enemyHeroInfo;

    private void Awake()
    {
        GameObject prefab = fcResourceManager.LoadPrefab("UIB_ArenaHeroItem", fcE_Preload_Type.None, true);
        // The nine slots are built once here and every later method reuses them by position or by
        // hero_no, so this count is the most heroes SetData can place.
        for (int i = 0; i < 9; ++i)
        {
            _lstHeroInfo.Add(AddItem(prefab, _mainAnchor));
        }

        _enemyHeroInfo = AddItem(prefab, _rtEnemyHeroAnchor);
        _nextHeroText = fcUIUtil.FindComponent<Text>(_goEnemyHero, "Text");
        _nextHeroText.text = fcSingleton<fcGameText>.Instance.GetText("UI_Arena_NextEnemyHero", true);

    }

    private void OnEnable()
    {
        SetAlpha(0);
        if (_goEnemyHero)
        {
            _goEnemyHero.SetActive(false);
        }
    }


    public void SetEnemyData(int startIndex)
    {
        if (null != fcSingleton<fcBattleManager>.Instance.selectArenaEnemyDeck
            && startIndex != -1)
        {
            HeroInfo[] enemyinfo = fcSingleton<fcBattleManager>.Instance.selectArenaEnemyDeck._enemy_info;
            if (null != enemyinfo // 데이터 유무
                && enemyinfo.Length > startIndex // 인덱스
                && null != enemyinfo[startIndex] // 데이터 널 체크
                && enemyinfo[startIndex].hero_key > 0) // 히어로키 유무
            {
                _goEnemyHero.SetActive(true);
                // The shown number is one-based, so array index 2 is displayed as 3.
                _enemyHeroInfo.SetData(enemyinfo[startIndex], startIndex + 1, false, true);
                _enemyHeroInfo.StartSpawn();
                return;
            }
         }
        // Any failed check hides the preview: no deck, index -1, index past the array, a null
        // entry or a hero_key of 0.
        _goEnemyHero.SetActive(false);
    }

    public void SetEnemyDatabyHeroKey(int hero_Key)
    {
        if (null != fcSingleton<fcBattleManager>.Instance.selectArenaEnemyDeck)
        {
            HeroInfo[] enemyinfo = fcSingleton<fcBattleManager>.Instance.selectArenaEnemyDeck._enemy_info;
            for (int i = 0; i < enemyinfo.Length; ++i)
            {
                // Only matches after index 0 count. A match at index i previews entry i + 1, the
                // enemy after it, and SetEnemyData hides the preview if that entry is missing.
                if (hero_Key == enemyinfo[i].hero_key
                    && i > 0)
                {
                    SetEnemyData(i + 1);
                    return;
                }
            }
        }
    }

    public void SetData(HeroInfo[] heroinfo)
	{
        int listCount = 0;
        // Slots fill in reverse. With four entries, slot 0 gets entry 3 numbered 4, slot 1 gets
        // entry 2 and slot 2 gets entry 1. This assumes Length - 1 does not exceed the nine slots.
        for (int i = heroinfo.Length - 1; i > 0; --i) // 튜토리얼 오브젝트 제외
			{
				_lstHeroInfo[listCount].SetData(heroinfo[i], i + 1, true, false);
				_lstHeroInfo[listCount].ResetAnimation();
				listCount++;
			}
    }

    public void SetReconnectData(List<ulong> heroinfo)
    {
        for (int i = 0; i < heroinfo.Count; i++)
        {
            // Find returns the first slot with that hero_no, so at most one slot is hidden for
            // each listed number.
            fcUI_HeroInfo_Arena item = _lstHeroInfo.Find(hero => hero.hero_no == heroinfo[i]);
            if (item)
            {
                item.gameObject.SetActive(false);
            }
        }
        ArrangeHeroAnimationIndex();
    }

    public void SpawnHero(ulong hero_no, bool skip = false)
    {
        // A hero_no of 0 forces a renumber without hiding anything. Otherwise the renumber runs
        // only when an active slot matched.
        bool refresh = (hero_no == 0);
        if (hero_no > 0)
        {
            for (int i = _lstHeroInfo.Count - 1; i >= 0; --i)
            {
                var item = _lstHeroInfo[i];
                if (item.IsActiveSelf && item.hero_no == hero_no)
                {
                    item.gameObject.SetActive(false);
                    refresh = true;
                }
            }
        }

        if (refresh)
        {
            ArrangeHeroAnimationIndex(skip);
        }
    }

    public void StartSpawnTimeCheck()
    {
        SetAlpha(1);
        for (int i = _lstHeroInfo.Count - 1; i >= 0; --i)
        {
            if (_lstHeroInfo[i].animationIndex == 0)
            {
                _lstHeroInfo[i].StartSpawn();
                break;
            }
        }
    }

    private void ArrangeHeroAnimationIndex(bool skip = false)
    {
        SetAlpha(1);
        int listCount = 0;
        // Walking from the last slot, active slots get 0, 1, 2 and hidden ones get -1. For
        // example, if slots 8 and 7 are hidden, slot 6 becomes 0 and starts its spawn, and slot 5
        // becomes 1.
        for (int i = _lstHeroInfo.Count - 1; i >= 0; --i)
        {
            _lstHeroInfo[i].animationIndex = _lstHeroInfo[i].IsActiveSelf ? listCount++ : -1;
            _lstHeroInfo[i].PlayAnimation(skip);
            if (_lstHeroInfo[i].animationIndex == 0)
            {
                _lstHeroInfo[i].StartSpawn();
            }
        }
    }

    private fcUI_HeroInfo_Arena AddItem(GameObject prefab, Transform parent)
    {
        GameObject go = GameObject.Instantiate(prefab);
        if (go)
        {
            fcUI_HeroInfo_Arena item = go.GetComponent<fcUI_HeroInfo_Arena>();
            // SetParent keeps the world position by default, so local position and scale are reset
            // afterwards to sit exactly on the anchor.
            item.transform.SetParent(parent);
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
            return item;
        }
        return null;
    }

    public void SetAlpha(float value)
    {
        // Writes only when the value changes, and does nothing when no canvas group is assigned.
        if (_canvasGroup && _canvasGroup.alpha != value)
        {
            _canvasGroup.alpha = value;
        }
    }
}
