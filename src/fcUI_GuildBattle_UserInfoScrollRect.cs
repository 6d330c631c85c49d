/*
 * Runs a vertical scroll view of guild-battle user rows. Awake finds the row group under the
 * content, and RefreshItem has that group update one row. UpdateContentObjectSize then stacks the
 * rows top-down and sizes the content to fit them. SetFocusChildObject scrolls so a chosen row is
 * fully visible, either at once or by setting an auto-scroll target rate. The scroll position is
 * held as a rate that is multiplied by contentScrollSize.
 */
using UnityEngine;


public class fcUI_GuildBattle_UserInfoScrollRect : fcUI_ScrollRect
{
    /// <summary>
    /// The rate is always stored, but it becomes a pixel offset only when content exists; for
    /// example, a rate of 0.5 with a scroll size of 400 sets contentScroll to 200.
    /// </summary>
    public override float contentScrollRate {
        get{ return _scrollRate; }
        set{
            _scrollRate = value;
            if( content )
            {
                contentScroll = contentScrollSize * _scrollRate;
            }
        }
    }
   
    private fcUI_GuildBattle_UserInfoGroupItem _guildBattleGroupItem;

    protected override void Awake()
    {
        base.Awake();

        // The group is found by child name under content, and both layout and RefreshItem read
        // their rows from it.
        _guildBattleGroupItem = fcUIUtil.FindComponent<fcUI_GuildBattle_UserInfoGroupItem>( content.gameObject, "SquadWarGroupItem" );

    }

    protected override void Start()
    {
        base.Start();
        _parentScrollRect = fcUI_MainSlidePanelView.instance;
    }

    public override void SetAutoScrollRate(float scrollRate, bool isImmediately=false) 
    {
        // An immediate request sets the rate now and clears the auto-scroll flag; otherwise only
        // the target rate is stored and the flag is set.
        _isAutoScrollRate = !isImmediately;
        if( isImmediately )
        {
            contentScrollRate = scrollRate;
        }
        else
        {
            _autoScrollRate = scrollRate;
        }
    }

    public void RefreshItem( ulong playerno, bool isEnable )
    {
        fcUI_GuildBattle_UserItem focusChildItem = null;
        // The flag is cleared before the refresh, so a new auto-scroll starts only if the focus
        // call below sets it again.
        _isAutoScrollRate = false;
        if( _guildBattleGroupItem )
        {
            focusChildItem = _guildBattleGroupItem.RefreshItem( playerno, isEnable );
        }

        // A row's height changes when its detail panel opens or closes, so the layout is redone
        // before focusing, because focusing reads the row positions.
        UpdateContentObjectSize();
        if( focusChildItem != null )
            SetFocusChildObject( focusChildItem.gameObject );
    }


    public override void UpdateContentObjectSize()
    {
        if (content == null)
            return;

        // The rows are stacked downward from startPosition, each one lower by its height plus
        // spacing; for example, heights 100 and 250 with spacing 10 place rows at 0 and -110, and
        // iter ends at -370.
        Vector2 newSize = _defaultContentSize;
        Vector2 iter = Vector2.zero;
        Vector2 startPos = _guildBattleGroupItem.startPosition;

        foreach (fcUI_GuildBattle_UserItem item in _guildBattleGroupItem.lstGuildItem) {
            item.rectTransform.anchoredPosition = startPos + iter;
            iter.y -= item.preferredHeight + _guildBattleGroupItem._spacing.y;

            newSize.x = Mathf.Max(newSize.x, item.preferredWidth);
        }

        newSize.y = Mathf.Max(newSize.y, Mathf.Abs(iter.y));
        // The extra margin is added only when content has at least one child.
        if (content.transform.childCount > 0)
            newSize.y += _contentMarginHeight;

        // The scroll offset is saved and restored around the resize, so the view does not jump
        // when the content height changes.
        float curScroll = contentScroll;
        content.sizeDelta = newSize;

        contentScroll = curScroll;
    }

    public override void SetFocusChildObject( GameObject childObject, bool isImmediately = false )
    {
        fcUI_GuildBattle_UserItem guildItem = childObject.GetComponent<fcUI_GuildBattle_UserItem>();
        if( !guildItem )
            return;

        float marginY = 5f;

        // The row's position relative to content is turned into a downward scroll offset, then
        // reduced by half its rect height and a 5-unit margin; bottomLimit adds the full preferred
        // height and both margins.
        float topLimit = fcUIUtil.ComputeRealLocalPositionRecursively(guildItem.rectTransform, content).y * -1f - guildItem.rectTransform.rect.height * 0.5f - marginY;
        float bottomLimit = topLimit + guildItem.preferredHeight + marginY * 2f;

        // If the row starts above the view, scroll so its top meets the view top; if its bottom is
        // below the view, scroll so the bottoms align. For example, view 300, scroll 0, bottom 520
        // gives a rate of 220/contentScrollSize; a row already inside the view causes no scroll.
        if( contentScroll > topLimit )
        {
            //이동하여 맨앞에 있음
            SetAutoScrollRate( topLimit / contentScrollSize, isImmediately );

        }
        else if( contentScroll + rectTransformBase.rect.height < bottomLimit )
        {
            SetAutoScrollRate( (bottomLimit - rectTransformBase.rect.height) / contentScrollSize, isImmediately );
        }
    }


}
