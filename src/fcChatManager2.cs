/*
 * Keeps the client's chat state: a list of received items for each chat type, herald messages, a
 * guild log, a block list, and the current chat type, room and whisper target. Incoming lines go
 * through AddChatQueue. It builds an item, shows it as the last-message banner (or as a herald for
 * notices), and stores it newest first in that type's container. Outgoing text goes through
 * SendChatMessage, which runs the ChatLimitCheck rate limiter before filling a request with the
 * current type, room and whisper target. Channel names come from the room number: its upper 32
 * bits are a hash of a channel name, and its lower 32 bits are the channel number.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class fcChatManager2 : fcSingleton<fcChatManager2>
{
    /// <summary>
    /// Caps for the per-type chat lists, the herald list and the guild log. Each list keeps only
    /// this many of the newest entries.
    /// </summary>
    public const int _chatItem_MAX = 100;
    public const int _heraldMessage_MAX = 5;
    public const int _guildLogMessage_MAX = 3;
    /// <summary>
    /// Upper 32 bits are matched against string_Expension.Hash of channel names. Lower 32 bits are
    /// shown as the channel number.
    /// </summary>
    private ulong _current_room_no;
    private ulong _current_to_whisper_PlayerNo;
    private string _current_to_whisper_name = string.Empty;
    /// <summary>
    /// Starts at the enum's zero value until SetChatType is called. It chooses which container
    /// GetChatItems returns, and which type outgoing messages carry.
    /// </summary>
    private CHAT_TYPE _current_chat_type;
    /// <summary>
    /// Indexed by the CHAT_TYPE / raw chat type byte, so every type value must stay below Count.
    /// </summary>
    private fcChatManager2.fcChatItemContainer[] _chat_items = new fcChatManager2.fcChatItemContainer[(int)CHAT_TYPE.Count];
    private List<fcChatItemBase> _chat_guildLog = new List<fcChatItemBase>();
    private List<fcChatItem_Herald> _heraldMessages = new List<fcChatItem_Herald>();
    private string _last_message = string.Empty;
    /// <summary>
    /// Measures the counting window. It is reset only when a new window starts in ChatLimitCheck.
    /// </summary>
    private fcSimpleTimer _chatLimit_Timer = new fcSimpleTimer();
    /// <summary>
    /// Reset on every ChatLimitCheck and ChatLimitSet, so its elapsed time is just the interval
    /// since the last of those calls.
    /// </summary>
    private fcSimpleTimer _restriction_Timer = new fcSimpleTimer();
    /// <summary>
    /// Messages counted in the current window. ChatLimitCheck compares this against the restriction
    /// data's _checkCount.
    /// </summary>
    private int _chatLimit_Count;
    private double _restriction_remainTime;
    private bool _chatLimitOn;
    private List<fcBlackListItemInfo> _blackList = new List<fcBlackListItemInfo>();
    /// <summary>
    /// Cached localized default channel name, filled on first use by GetDefaultChannelName.
    /// </summary>
    public string _default_channel = string.Empty;
    /// <summary>
    /// Maps the hash of each country name to that name. It is filled once, on demand, by
    /// _CollectChannel.
    /// </summary>
    private Dictionary<uint, string> _collect_channel = new Dictionary<uint, string>();

    /// <summary>
    /// Creates one empty container for every chat type value, so each index below Count is non-null
    /// before any message arrives.
    /// </summary>
    public fcChatManager2()
    {
        for (int i = 0; i < (int)CHAT_TYPE.Count; i++)
        {
            this._chat_items[i] = new fcChatManager2.fcChatItemContainer();
            this._chat_items[i].Clear();
        }
    }

    public string p_Current_to_whisper_name
    {
        get
        {
            return this._current_to_whisper_name;
        }
    }

    public List<fcBlackListItemInfo> p_BlackList
    {
        get
        {
            return this._blackList;
        }
    }

    public ulong p_Current_room_no
    {
        get
        {
            return this._current_room_no;
        }
    }

    public List<fcChatItem_Herald> p_HeraldMessages
    {
        get
        {
            return this._heraldMessages;
        }
    }

    public List<fcChatItemBase> p_Chat_guildLog
    {
        get
        {
            return this._chat_guildLog;
        }
    }

    public CHAT_TYPE p_Current_chat_type
    {
        get
        {
            return this._current_chat_type;
        }
    }

    /// <summary>
    /// New guild log lines go to the front. A fourth line drops the oldest one, and the chat popup
    /// is then told to refresh its Guild type view.
    /// </summary>
    public void AddChatGuildLog(string message)
    {
        fcChatItem_Guild item = new fcChatItem_Guild(message, true);
        this._chat_guildLog.Insert(0, item);
        if (this._chat_guildLog.Count > _guildLogMessage_MAX)
            this._chat_guildLog.RemoveAt(this._chat_guildLog.Count - 1);
        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Common_Chatting, (int)SYSTEM_CHAT_REFRESH_TYPE.NEW_CHAT, (int)CHAT_TYPE.Guild);
    }

    public void ClearChatGuildLog()
    {
        this._chat_guildLog.Clear();
    }

    public void ClearBlackListItem()
    {
        this._blackList.Clear();
    }

    public void AddBlackListItem(string name, ulong playerNo)
    {
        this._blackList.Add(new fcBlackListItemInfo(name, playerNo));
    }

    /// <summary>
    /// Removes only the first entry with that player number. An unknown number does nothing.
    /// </summary>
    public void RemoveBlackListItem(ulong playerNo)
    {
        fcBlackListItemInfo blackListItemInfo = this._blackList.Find((x => x.p_PlayerNo == playerNo));
        if (blackListItemInfo == null)
            return;
        this._blackList.Remove(blackListItemInfo);
    }

    public void SetChatType(CHAT_TYPE type)
    {
        this._current_chat_type = type;
    }

    /// <summary>
    /// Reading p_Chatitems also clears the container's IsAddNew flag.
    /// </summary>
    public List<fcChatItemBase> GetChatItems()
    {
        return this._chat_items[(int) this._current_chat_type].p_Chatitems;
    }

    public List<fcChatItemBase> GetNoticeChatItems()
    {
        // Notices are the type that AddChatQueue also routes to herald messages.
        return this._chat_items[(int)CHAT_TYPE.Notice].p_Chatitems;
    }

    /// <summary>
    /// Drops the oldest item of that type, which is at the end of the list. The list must not be
    /// empty, or RemoveAt(-1) throws.
    /// </summary>
    public void Delete_ChatItem_One(CHAT_TYPE type)
    {
        List<fcChatItemBase> p_Chatitems = this._chat_items[(int)type].p_Chatitems;
        p_Chatitems.RemoveAt(p_Chatitems.Count - 1);
    }

    /// <summary>
    /// If the boss data or the monster data is missing, the monster placeholder becomes empty text,
    /// and the herald is still posted.
    /// </summary>
    public void AddRegionBossMessage(string finder_name, int region_boss_data_key)
    {
        string monsterName = string.Empty;
        fcDataInfoRegionBossData regionBossData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoRegionBossData>(region_boss_data_key, fcE_DATAINFO_TYPE.RegionBossData);
        if (regionBossData != null)
        {
            fcDataInfoMonster monster = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMonster>(regionBossData._monster_key, fcE_DATAINFO_TYPE.Monster);
            if (monster != null)
                monsterName = monster._name;
        }
        string message = fcSingleton<fcGameText>.Instance.GetText("UI_RegionBoss_Chat_Message", true);
        // Fills the {Finder} and {Monster} placeholders of the localized template.
        message = message.Replace("{Finder}", finder_name).Replace("{Monster}", monsterName);
        fcChatItem_Herald chatHerald = new fcChatItem_Herald(message);
        this.AddHeraldMessage(chatHerald);
    }

    public void AddNoticeHerald(string noticeMassage)
    {
        fcChatItem_Herald chatHerald = new fcChatItem_Herald(noticeMassage);
        this.AddHeraldMessage(chatHerald);
    }

    /// <summary>
    /// A null from the factory drops the message entirely. A notice becomes a herald instead of the
    /// last-message banner, but is still stored in its list.
    /// </summary>
    public void AddChatQueue(byte type, ulong recv_no, ulong sender_no, string sender_name, string text, AUTH_LEVEL senderAuthLevel)
    {
        fcChatItemBase chatItemBase = fcChatItemBase.Factory(type, recv_no, sender_no, sender_name, text, senderAuthLevel);
        if (chatItemBase == null)
            return;
        if (type == (byte)CHAT_TYPE.Notice)
            this.AddNoticeHerald(chatItemBase.p_Display_Text);
        else
            this._SetLastMessage(chatItemBase.p_Display_Text, chatItemBase.GetDisplayColor(), false);
        // The raw type byte indexes _chat_items directly. A value at or above CHAT_TYPE.Count
        // would throw here, after the banner was already shown.
        this._chat_items[(int)type].Add(chatItemBase);
    }

    /// <summary>
    /// Newest first, shown on the banner as white rich text. On the sixth herald, the oldest is
    /// removed after the banner is set, so the count stays at 5.
    /// </summary>
    public void AddHeraldMessage(fcChatItem_Herald chatHerald)
    {
        this._heraldMessages.Insert(0, chatHerald);
        this._SetLastMessage(chatHerald.p_HeraldMessageString, Color.white, true);
        if (this._heraldMessages.Count <= _heraldMessage_MAX)
            return;
        this._heraldMessages.RemoveAt(this._heraldMessages.Count - 1);
    }

    public void SetCurrentRoom_NO(ulong no)
    {
        this._current_room_no = no;
    }

    public void SetCurrent_WhisperInfo(string wispername, ulong playerNo)
    {
        this._current_to_whisper_name = wispername;
        this._current_to_whisper_PlayerNo = playerNo;
    }

    /// <summary>
    /// Starts a restriction of remainTime, counted down in ChatLimitCheck by the elapsed time of
    /// _restriction_Timer.
    /// </summary>
    public void ChatLimitSet(long remainTime)
    {
        this._restriction_remainTime = (double)remainTime;
        this._chatLimitOn = true;
        // Resetting the timer here means the next ChatLimitCheck subtracts only the time elapsed
        // since the restriction began.
        this._restriction_Timer.Reset();
    }

    /// <summary>
    /// Pushes the same text to the player status UI and the battle UI, to whichever of those
    /// instances exist at the moment.
    /// </summary>
    private void _SetLastMessage(string message, Color setcolor, bool richtext = false)
    {
        this._last_message = message;
        if (fcUI_PlayerStatus.instance != null)
            fcUI_PlayerStatus.instance.ShowSimpleMessage(this._last_message, setcolor, richtext);
        if (!(fcBattleUIManager.instance != null))
            return;
        fcBattleUIManager.instance.ShowSimpleMessage(this._last_message, setcolor, richtext);
    }

    /// <summary>
    /// Returns true when a message may be sent. Example with _checkTime 10 and _checkCount 5: the
    /// first message after a quiet spell longer than 10 sets the count to 1 and restarts the
    /// window. Messages 2 to 6 inside the window raise the count, and the sixth (count 6, more than
    /// 5) starts a restriction of _restriction_KeepTime. That sixth message is already refused.
    /// While restricted, the window is never restarted, so later attempts keep adding to the count
    /// until the remaining time falls below zero.
    /// </summary>
    private bool ChatLimitCheck()
    {
        fcChatRestriction chatRestriction = fcSingleton<fcDataManager>.Instance._other_data.p_ChatRestriction;
        double windowElapsed = this._chatLimit_Timer.Get_Elapse();
        // Subtract, then reset, so each interval is counted once, even across calls that return
        // false.
        this._restriction_remainTime -= this._restriction_Timer.Get_Elapse();
        this._restriction_Timer.Reset();
        // The flag clears only when the remaining time is strictly negative. At exactly 0 the flag
        // stays set, but the final check below still allows sending.
        if (this._chatLimitOn && this._restriction_remainTime < 0.0)
            this._chatLimitOn = false;
        if (windowElapsed > (double) chatRestriction._checkTime && !this._chatLimitOn)
        {
            this._chatLimit_Count = 1;
            this._chatLimit_Timer.Reset();
        }
        else
        {
            ++this._chatLimit_Count;
            if (this._chatLimit_Count > chatRestriction._checkCount && !this._chatLimitOn)
                this.ChatLimitSet(chatRestriction._restriction_KeepTime);
        }
        if (!this._chatLimitOn || this._restriction_remainTime <= 0.0)
            return true;
        this.ShowChatRestrictionDesc();
        return false;
    }

    /// <summary>
    /// Only acts while restriction time remains. It posts a system line with the remaining time,
    /// truncated to whole units, into the current chat type's list through AddChatQueue. That also
    /// sets the banner. It then refreshes the chat popup for that type.
    /// </summary>
    public void ShowChatRestrictionDesc()
    {
        if (this._restriction_remainTime <= 0.0)
            return;
        string text = fcSingleton<fcGameText>.Instance.GetText("UI_Chat_Restriction_Desc", true);
        string message = text.Replace("{Time}", ((long) this._restriction_remainTime).ToString());
        // Sender number 0 keeps fcChatMessageInfo from opening a user menu on this line.
        fcSingleton<fcChatManager2>.Instance.AddChatQueue((byte) this._current_chat_type, 0UL, 0UL, fcSingleton<fcGameText>.Instance.GetText("UI_Chat_Sender_System", true), message, AUTH_LEVEL.Admin);
        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Common_Chatting, (int)SYSTEM_CHAT_REFRESH_TYPE.NEW_CHAT, (int) this._current_chat_type);
    }

    public void SendChatMessage(string message)
    {
        // Empty text returns before the limiter, so it isn't counted. Any other text is counted
        // even if the factory rejects it, or if a whisper has no target below.
        if (message == string.Empty || !this.ChatLimitCheck())
            return;
        fcPacket_ChatBaseReq request = fcPacket_ChatBaseReq.Factory(message);
        if (request == null)
            return;
        request._chat_base_info._type = (byte)this._current_chat_type;
        request._chat_base_info._room_no = this._current_room_no;
        request._chat_base_info._language_type = (byte)fcSingleton<fcPlayerInfo>.Instance._user_language;
        request._chat_base_info._auth_level_type = (byte)fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.authlevel;
        // A whisper needs a target set through SetCurrent_WhisperInfo. Without one, an error box
        // is shown and nothing is sent.
        if (this._current_chat_type == CHAT_TYPE.Whisper)
        {
            if (this._current_to_whisper_name == string.Empty)
            {
                string message1 = fcSingleton<fcGameText>.Instance.GetText("UI_Chat_Whisper_Error1", true);
                fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(message1, fcE_MESSAGEBOX_TYPE.OK, null, 0.0f);
                return;
            }
            request._chat_base_info._recv_player_no = this._current_to_whisper_PlayerNo;
            // Copies the target name's characters into the request's existing _recv_name array
            // from index 0. The array must be at least as long as the name, or CopyTo throws.
            this._current_to_whisper_name.CopyTo(0, request._chat_base_info._recv_name, 0, this._current_to_whisper_name.Length);
        }
        fcNetManagerExtend.Send(request, false, 10f);
    }

    /// <summary>
    /// Joins the channel type and number with a dash, for example "171-3".
    /// </summary>
    public string GetCurrentChannelFullName()
    {
        return string.Format("{0}-{1}", (object)this.GetCurrentChannelType(), (object)this.GetCurrentChannelNumber());
    }

    /// <summary>
    /// If the room's upper 32 bits equal the hash of the default channel name, that name is
    /// returned. Otherwise the country names are searched. Example: room number 0x000000AB00000003
    /// has roomHash 171, and if no country name hashes to 171, the result is "171".
    /// </summary>
    public string GetCurrentChannelType()
    {
        string channelName = this.GetDefaultChannelName();
        uint hash = string_Expension.Hash(channelName);

        uint roomHash = (uint) (this.p_Current_room_no >> 32);
        if (hash != roomHash)
        {
            this._CollectChannel();
            if (!this._collect_channel.TryGetValue(roomHash, out channelName))
                channelName = roomHash.ToString();
        }
        return channelName;
    }

    /// <summary>
    /// Runs once. A non-empty map means the work is already done. Dictionary.Add needs every
    /// country name to hash to a distinct value.
    /// </summary>
    private void _CollectChannel()
    {
        if (this._collect_channel.Count > 0)
            return;
        for (int index = 0; index < fcVersionInfo.s_country_list.Count; ++index)
        {
            string countryName = fcVersionInfo.s_country_list[index];
            this._collect_channel.Add(string_Expension.Hash(countryName), countryName);
        }
    }

    public string GetCurrentChannelNumber()
    {
        // Takes the low 32 bits and reads them as a signed int, so 0xFFFFFFFF prints as "-1".
        return ((int)(uint)this.p_Current_room_no).ToString();
    }

    public string GetDefaultChannelName()
    {
        // Cached only once the text is non-empty. An empty lookup is retried on the next call.
        if (this._default_channel.Length == 0)
            this._default_channel = fcSingleton<fcGameText>.Instance.GetText("UI_GameOption_Language_Select", true);
        return this._default_channel;
    }

    /// <summary>
    /// True when the hash belongs to one of the country names gathered by _CollectChannel.
    /// </summary>
    public bool IsChannelType(uint hash)
    {
        this._CollectChannel();
        string str = string.Empty;
        return this._collect_channel.TryGetValue(hash, out str);
    }

    /// <summary>
    /// True when no last channel is saved (0), or when the saved number's upper 32 bits equal the
    /// hash of the default channel name.
    /// </summary>
    public bool IsCurrentDefaultChannel()
    {
        uint hash = string_Expension.Hash(fcSingleton<fcChatManager2>.Instance.GetDefaultChannelName());
        uint lastChannelHash = (uint) (fcSingleton<fcUserConfig>.Instance.p_last_channel_number >> 32);
        return fcSingleton<fcUserConfig>.Instance.p_last_channel_number == 0UL || (int) hash == (int) lastChannelHash;
    }

    /// <summary>
    /// One chat type's items, newest at index 0 and capped at _chatItem_MAX. IsAddNew is set by Add
    /// and cleared whenever the list is read through p_Chatitems.
    /// </summary>
    internal class fcChatItemContainer
    {
        private bool _isAddNew;
        private List<fcChatItemBase> _chatitems;

        public fcChatItemContainer()
        {
            this._chatitems = new List<fcChatItemBase>();
        }

        public bool IsAddNew
        {
            get
            {
                return this._isAddNew;
            }
        }

        public List<fcChatItemBase> p_Chatitems
        {
            get
            {
                // Reading clears the flag even if the caller then shows nothing.
                this._isAddNew = false;
                return this._chatitems;
            }
        }

        public void Add(fcChatItemBase item)
        {
            this._isAddNew = true;
            this._chatitems.Insert(0, item);
            if (this._chatitems.Count <= _chatItem_MAX)
                return;
            // The 101st item pushes out the oldest, which is at the end of the list.
            this._chatitems.RemoveAt(this._chatitems.Count - 1);
        }

        public void Clear()
        {
            this._chatitems.Clear();
            this._isAddNew = false;
        }
    }
}
