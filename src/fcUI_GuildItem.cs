/*
 * Displays one guild in a guild list, with its name, introduction, level, rank, member count and
 * join condition. The list type and the guild's join option decide which join buttons are shown.
 * Join clicks check the player's level and whether the guild is full before sending a join
 * request, and the request button sends a cancel instead when a request is already pending.
 * UpdateItem reloads the guild from the guild manager by key.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_GuildItem : ScrollItem
{

    [SerializeField]
    private fcUIButton _joinRequest_button;
    [SerializeField]
    private fcUIButton _autoJoin_button;
    [SerializeField]
    private Text _joinRequest_lable;
    [SerializeField]
    private Text _autoJoin_lable;
    [SerializeField]
    private Text _joinCondition_text;
    [SerializeField]
    private Text _member_count;
    [SerializeField]
    private Text _guild_name;
    [SerializeField]
    private Text _guild_introduce;
    [SerializeField]
    private Text _guild_level;
    [SerializeField]
    private Text _guild_ranking;


    fcRecommendGuildInfo _guildInfo;
    /// <summary>
    /// Only the two-argument SetData sets the list type, so the one-argument form keeps the
    /// previous type.
    /// </summary>
    fcE_GuildList_Type _activeType;

    protected override void _OnAwake()
    {
        base._OnAwake();

        _joinRequest_lable.text = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Join_Request");
        _autoJoin_lable.text = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_GuildItem_Join_Free");
        _autoJoin_button.onClick.AddListener(_OnClick_AutoJoin);
        _joinRequest_button.onClick.AddListener(_OnClick_JoinRequest);
    }

    public void SetData( fcRecommendGuildInfo guildInfo , fcE_GuildList_Type activeType )
    {
        _activeType = activeType;
        SetData( guildInfo );
    }

    public void SetData( fcRecommendGuildInfo guildInfo )
    {
        _guildInfo = guildInfo;
        _SetData();
    }

    /// <summary>
    /// Rows that are inactive in the hierarchy are skipped and keep their old contents.
    /// </summary>
    public void Refresh()
    {
        if( gameObject.activeInHierarchy )
        {
            _SetData();
        }
    }

    private void _SetData()
    {
        // With no guild info, the previous texts stay on screen.
        if( _guildInfo == null ) return;

        _guild_name.text = _guildInfo.p_Name;
        _guild_introduce.text = _guildInfo.p_Guild_introduce;

        string _levelKey = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_GuildItem_Level");

        _levelKey = _levelKey.Replace( "{GuildLevel}" , _guildInfo.p_Level.ToString() );
        _guild_level.text = _levelKey;
        _guild_ranking.text = _guildInfo.p_RankText;
        _member_count.text = _guildInfo.p_Member_count_string;
        
        string _joinConditonKey = string.Empty;

        // A positive limit shows the level condition with {Level} filled in, and 0 shows the
        // no-condition text; a negative limit leaves the condition empty.
        if( _guildInfo.p_limit_level > 0 )
        {
            _joinConditonKey = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_GuildItem_JoinCondition");
            _joinConditonKey = _joinConditonKey.Replace( "{Level}" , _guildInfo.p_limit_level.ToString() );
        }
        else if( _guildInfo.p_limit_level == 0 )
        {
            _joinConditonKey = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_GuildItem_JoinCondition_None");
        }
        
        _joinCondition_text.text = _joinConditonKey;

        // Both join list types show only the auto-join button for auto-join guilds and otherwise
        // the request button, whose label reads as cancel when already requested. Ranking hides
        // all join controls, and any other type leaves them as they were.
        switch( _activeType )
        {
            case fcE_GuildList_Type.Join_Recommend:
            case fcE_GuildList_Type.Join_Ranking:
            
                _SetJoinButtonActive( true );
                bool _IsFreeJoin = ( _guildInfo.p_Guild_option == GUILD_JOIN_OPTION.GJO_AUTO );

                _autoJoin_button.SetActive( _IsFreeJoin );
                _joinRequest_button.SetActive( !_IsFreeJoin );

                if( _IsFreeJoin == false && fcSingleton<fcGuildManager>.Instance.IsJoinRequested_Guild( _guildInfo ) )
                {
                    _joinRequest_lable.text = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Join_Cancel");
                }
                else
                {
                    _joinRequest_lable.text = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Join_Request");
                }

                break;

            case fcE_GuildList_Type.Ranking:
                _SetJoinButtonActive( false );
                break;
        }
       

    }

    private void _SetJoinButtonActive( bool on )
    {
        _joinRequest_button.gameObject.SetActive( on );
        _autoJoin_button.gameObject.SetActive( on );
        _joinCondition_text.gameObject.SetActive( on );
    }

    /// <summary>
    /// An existing request is cancelled by sending a packet with this guild's number; otherwise the
    /// same checks as auto-join apply.
    /// </summary>
    void _OnClick_JoinRequest()
    {
        if( fcSingleton<fcGuildManager>.Instance.IsJoinRequested_Guild( _guildInfo ) )
        {          
            fcNetManagerExtend.Send( new fcPacket_CancelGuildReq() 
            {
                guild_no = _guildInfo.p_GuildNo
            } , false , 10f );
        }
        else
        {
            _Check_Join();
        }
    }
    void _OnClick_AutoJoin()
    {
        _Check_Join();
    }

    private void _Check_Join()
    {
        // A level limit above the player's level blocks the join; for example, a limit of 30
        // against a player at level 25 shows the message and sends nothing.
        if( _guildInfo.p_limit_level > fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.level )
        {
            fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Join_Condition1") , fcE_MESSAGEBOX_TYPE.OK );
            return;
        }

        if( _guildInfo.p_IsFull )
        {
            fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Join_Condition2") , fcE_MESSAGEBOX_TYPE.OK );
            return;
        }

        // The request carries the guild number and the player's current level.
        fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.JoinGuildReq( 
            _guildInfo.p_GuildNo,
            fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.level
            );

    }
    
    public override void UpdateItem( ulong key )
    {
        // The key is cast to long to match guild numbers; if no guild is found, null is stored and
        // the displayed texts stay unchanged.
        fcRecommendGuildInfo target = fcSingleton<fcGuildManager>.Instance.FindGuildInfo( (long)key );
        SetData( target );
    }
}
