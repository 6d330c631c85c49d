/*
 * Displays one guild battle member row: the name and deck score, looked up in the guild manager by
 * player number. The win-rate block is hidden on awake.
 */
using UnityEngine;
using UnityEngine.UI;


public class fcUI_GuildBattle_MemberItem : ScrollItem, fcI_AutoSetUIComp
{
    [fcUIAttrAutoSetUIComp("PlayerName")]
    private Text _UserNameText = null;

    [fcUIAttrAutoSetUIComp("Text", "DeckPoint")]
    private Text _deckPoint = null;

    [fcUIAttrAutoSetUIComp("Text", "WinRate")]
    private Text _WinRateText = null;

    fcGuildBattle_MemberInfo _memberInfo = null;
    protected override void _OnAwake()
    {
        base._OnAwake();
        _WinRateText.transform.parent.gameObject.SetActive(false);
    }


    /// <summary>
    /// If no member matches playerNo, the row keeps its previous texts.
    /// </summary>
    public void SetData(System.UInt64 playerNo)
    {
        _memberInfo = fcSingleton<fcGuildManager>.Instance.p_GuildBattle_memberinfos.Find(x => x.p_Player_no == playerNo);
        if (_memberInfo == null) return;
        _UserNameText.text = _memberInfo.p_MemberName;
        
        _deckPoint.text = fcUIUtil.ConvertNumberToString(_memberInfo.p_DeckScore);
    }


    public override void UpdateItem(System.UInt64 playerno)
    {
        SetData(playerno);
    }
}
