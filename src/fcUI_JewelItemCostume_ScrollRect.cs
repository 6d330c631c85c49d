/*
 * A closable scroll view that lists jewels for a hero's costume. Awake instantiates the costume
 * grid prefab inside the content, wires the cover and the Btn child to hide the view, and starts
 * hidden. RefreshList refills the grid and starts a coroutine that waits for the grid to finish
 * positioning, measures the content and scrolls to the top. The measured size becomes the baseline
 * that SetFocusChildObject restores before scrolling a chosen cell and its open menu into view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_JewelItemCostume_ScrollRect : fcUI_ScrollRect
{
    private fcUI_JewelCostumeGridLayout _jewelcostumeGridLayout;
    public fcUI_JewelCostumeGridLayout p_JewelcostumeGridLayout { get { return _jewelcostumeGridLayout; } }


    private fcUIButton _closeCover;
    private fcUIButton _CloseBtn;
    private Text _closeText;


    private Vector2 _origin_contentSize = Vector2.one;



    protected override void Awake()
    {
        base.Awake();

        GameObject goJewelMenuGridPrefab = fcResourceManager.LoadPrefab("UX_JewelItemCostumeGroupItem",fcE_Preload_Type.None, true);

        if (goJewelMenuGridPrefab)
        {
            GameObject goCostumeJewelMenu = GameObject.Instantiate(goJewelMenuGridPrefab);

            goCostumeJewelMenu.transform.localPosition = Vector3.zero;
            goCostumeJewelMenu.transform.localScale = Vector3.one;
            _jewelcostumeGridLayout = goCostumeJewelMenu.GetComponent<fcUI_JewelCostumeGridLayout>();
            // The grid is kept at least as wide as the default content, with no minimum height.
            _jewelcostumeGridLayout.minimumSize = new Vector2(this.defaultContentSize.x, 0.0f);

            fcUIUtil.ChangeParent(goCostumeJewelMenu, this.content.gameObject);
        }


        // The object's own button, the background cover, and the Btn child both hide the whole
        // view.
        _closeCover = gameObject.GetComponent<fcUIButton>();
        _closeCover.onClick.AddListener(delegate ()
        {
            gameObject.SetActive(false);
        });

        _CloseBtn = fcUIUtil.FindComponent<fcUIButton>(gameObject, "Btn");
        _CloseBtn.onClick.AddListener(delegate ()
        {
            gameObject.SetActive(false);
        });

        _closeText = fcUIUtil.FindComponent<Text>(gameObject, "Txt");
        _closeText.text = fcSingleton<fcGameText>.Instance.GetText("UI_SYSTEM_Close", true);

        this.gameObject.SetActive(false);
    }


    #region Unity
    protected override void OnEnable()
    {
        base.OnEnable();
    }
    protected override void OnDisable()
    {
        base.OnDisable();

        // Listeners on the value change event are dropped every time the view hides.
        onValueChanged.RemoveAllListeners();
    }
    #endregion

    public void RefreshList( HeroInfo hero_info, int costumeKey )
    {
        if(_jewelcostumeGridLayout != null)
        {
            _jewelcostumeGridLayout.RefreshJewelList(hero_info, costumeKey);
        }

        // Stopping by name before starting again leaves only one sizing coroutine running.
        StopCoroutine("_UpdateContentSize");
        StartCoroutine("_UpdateContentSize", true);
    }

    /// <summary>
    /// 메뉴상태 갱신
    /// </summary>
    public void SelectJewelToMenu(fcJewelInfo  info)
    {
        // The cell whose serial number matches gets a toggle and is scrolled into view; every
        // other cell is closed.
        foreach (var item in _jewelcostumeGridLayout.p_LstCostumeJewelDragInfo)
        {
            if (item.p_JewelInfo.p_Jewel_serial_no == info.p_Jewel_serial_no)
            {
                item.Notify_Active(true);
                SetFocusChildObject(item.gameObject);
            }
            else
            {
                item.Notify_Active(false);
            }
        }
    }

    protected IEnumerator _UpdateContentSize(bool isInitialized)
    {
        yield return null;

        // Checks once a second until the grid reports that positioning is done; without a grid it
        // goes straight to sizing.
        if (_jewelcostumeGridLayout != null)
        {
            while (!_jewelcostumeGridLayout.isUpdateChildPositionDone)
            {
                // UpdateChildPosition 과 반복적인 UpdateLayout 때문에 RectTransform 의 크기 계산이 틀어질 수 있는 것을 방지
                yield return new WaitForSeconds(1f);
            }
        }

        yield return null;

        this.UpdateContentObjectSize();

        // Stored as the baseline size that SetFocusChildObject restores.
        _origin_contentSize = this.content.sizeDelta;

        if (isInitialized)
        {
            this.contentScrollRate = 0f;
        }

        yield return null;

        // A value of 1 is the top of a vertical scroll.
        this.verticalNormalizedPosition = 1f;
    }

    public override void SetFocusChildObject(GameObject childObject, bool isImmediately = false)
    {
        fcUI_JewelItem_Costume fcItemCostume = childObject.GetComponent<fcUI_JewelItem_Costume>();

        if (!fcItemCostume)
            return;

        // The cell's top edge in scroll units: the negated y of its center in the content, minus
        // half its height, minus a 5 margin. A cell centered at y -300 with height 100 gives 300 -
        // 50 - 5 = 245.
        float startScrollVal = fcUIUtil.ComputeRealLocalPositionRecursively(fcItemCostume.rectTransform, this.content).y * -1.0f
                                - (fcItemCostume.rectTransform.rect.height * 0.5f)
                                - 5.0f;

        // The bottom adds the cell's full height, open menu included, plus 10. For a
        // preferredHeight of 262 that is 245 + 262 + 10 = 517.
        float endScrollVal = startScrollVal + fcItemCostume.preferredHeight + 10.0f;

        // The content first goes back to its measured size, which undoes any earlier 100
        // extension.
        content.sizeDelta = this._origin_contentSize;

        // When the view is scrolled past the cell's top, it scrolls back so that the top is
        // aligned.
        if (this.contentScroll > startScrollVal)
        {
            this.SetAutoScrollRate(startScrollVal / this.contentScrollSize, isImmediately);
        }

        // When the cell's bottom is below the visible area, the content grows by 100 to leave room
        // and scrolls until the bottom meets the viewport's lower edge.
        if (this.contentScroll + rectTransformBase.rect.height < endScrollVal)
        {
            var size = _origin_contentSize;
            size.y += 100.0f;
            content.sizeDelta = size;
            this.SetAutoScrollRate((endScrollVal - this.rectTransformBase.rect.height) / this.contentScrollSize, isImmediately);
        }
    }

}
