/*
 * Shows a shop NPC's face, speech bubble, name and a line of dialogue picked at random from an NPC
 * ment group. SetData loads the group by key and shows a first line; the status button picks a new
 * random line from the same group. Every line comes from the fixed NoCraft ment type.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;

/// <summary>
/// 상점 Npc 대사 창
/// </summary>
public class fcUI_Shop_NpcMent : fcMono
{
    /// <summary>
    /// Every line shown is taken from this one ment type.
    /// </summary>
    private const fcE_NpcMentType SHOP_MENT_TYPE = fcE_NpcMentType.NoCraft;

    [SerializeField]
    private Image _imgNpcFace = null;
    [SerializeField]
    private Image _imgMentBox = null;

    [SerializeField]
    private Text _txtNpcName = null;
    [SerializeField]
    private Text _txtMent = null;

    [SerializeField]
    private fcUIButton _btnUpdateStatus = null;
    [SerializeField]
    private fcUI_ClickAction_Wave _actionWave = null;

    private fcDataInfoNpcMentGroup _dataNpcMentGroup = null;

    //--------------------------------------------------------------------------
    private void Awake()
    {
        // Texts are cleared so that nothing is shown before SetData runs.
        if (_txtNpcName)
        { _txtNpcName.text = string.Empty; }

        if (_txtMent)
        { _txtMent.text = string.Empty; }

        // Each click draws a new random line, which can be the same line again.
        if (_btnUpdateStatus)
        { _btnUpdateStatus.onClick.AddListener(_UpdateStatus); }
    }

    /// <summary>
    /// 멘트 데이터 셋팅
    /// </summary>
    public void SetData(int npcMentGroupKey)
    {
        // When no group is found for the key, the field is left null and _UpdateStatus shows
        // nothing.
        fcSingleton<fcDataManager>.Instance.GetNpcMentGroupData(npcMentGroupKey, out _dataNpcMentGroup);
        _UpdateStatus( );
    }
    //--------------------------------------------------------------------------
    /// <summary>
    /// 상태 갱신
    /// </summary>
    private void _UpdateStatus()
    {
        if (_dataNpcMentGroup == null)
            return;

        SetMent(SHOP_MENT_TYPE);
    }
    //--------------------------------------------------------------------------
    /// <summary>
    /// 대사 설정
    /// </summary>
    /// <param name="npcMentType"></param>
    private void SetMent(fcE_NpcMentType npcMentType)
    {
        List<fcDataInfoNpcMent> listNpcMent = null;
        // A group with no list for this ment type leaves the current display unchanged.
        if (_dataNpcMentGroup.GetMentList(npcMentType, out listNpcMent) == false)
            return;

        // The int overload of Random.Range excludes its upper bound, so every index of the list
        // can be drawn.
        fcDataInfoNpcMent npcMent = listNpcMent[Random.Range(0, listNpcMent.Count)];
        if (_imgNpcFace)
        {
            Sprite __sprite = fcResourceManager.Load<Sprite>(npcMent._npcImg, fcE_Preload_Type.None);
            // A sprite that fails to load keeps the previous face instead of clearing it.
            if (__sprite)
            {
                _imgNpcFace.sprite = __sprite;
            }
        }

        if (_imgMentBox)
        {
            Sprite __sprite = fcResourceManager.Load<Sprite>(npcMent._speechBubbleImg, fcE_Preload_Type.None);
            if (__sprite)
            {
                _imgMentBox.sprite = __sprite;
            }
        }

        if (_txtMent)
        {
            _txtMent.text = npcMent._mentText;
        }

        if (_txtNpcName)
        {
            _txtNpcName.text = npcMent._npcName;
        }

        if (_actionWave)
        {
            // Plays the wave action each time a line is set.
            _actionWave.PlayAction(false);
        }
    }
}
