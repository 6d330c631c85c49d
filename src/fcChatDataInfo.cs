/*
 * Chat message models. fcChatItemBase trims and stores type, sender, receiver and text, and
 * Factory picks the subclass from the raw type byte. Display text is built in one static
 * StringBuilder shared by every instance, with fcChatRichTextHelp wrapping notice text in a color
 * tag that its Dispose closes at the end of the using block. Whisper and notice items override the
 * layout, and guild items can also be system log lines built with no real sender.
 */
using UnityEngine;
using System;
using System.Text;


public abstract class fcChatItemBase
{
    protected CHAT_TYPE                 _type = new CHAT_TYPE();
    protected ulong                     _recv_player_no = 0;
    protected ulong                     _send_player_no = 0;
	protected AUTH_LEVEL			    _sender_auth_level;
    protected string                    _text = string.Empty;
    protected string                    _sender_name = string.Empty;

    public fcChatItemBase(byte type, ulong recv_no, ulong sender_no, string sender_name, string text, AUTH_LEVEL senderAuthLevel)
    {        
        _type           = (CHAT_TYPE)type;
        // Trim is called on text and sender_name, so both must be non-null.
        _text           = text.Trim();
        _sender_name    = sender_name.Trim();
        
        
        _recv_player_no = recv_no;
        _send_player_no = sender_no;
		
		
		_sender_auth_level = senderAuthLevel;
    }

    public static fcChatItemBase Factory(byte type, ulong recv_no, ulong sender_no, string sender_name, string text, AUTH_LEVEL senderAuthLevel)
    {
        switch ((CHAT_TYPE)type) 
        {            
            case CHAT_TYPE.Channel:
                return new fcChatItem_Chennel(type, recv_no, sender_no, sender_name, text, senderAuthLevel);
            case CHAT_TYPE.Whisper:
                return new fcChatItem_Whisper(type, recv_no, sender_no, sender_name, text, senderAuthLevel);
            case CHAT_TYPE.Notice:
                return new fcChatItem_Notice(type, recv_no, sender_no, sender_name, text, senderAuthLevel);
			case CHAT_TYPE.Guild:
				return new fcChatItem_Guild(type, recv_no, sender_no, sender_name, text, senderAuthLevel);
        }
        // Types outside the four cases return null, which callers must check.
        return null;
    }    
    
	public string 		p_Sender_name		{ get{ return _sender_name; } }
	// 메세지 보낸 유저의 id값이다.
	public ulong 		p_Send_player_no	{ get{ return _send_player_no; } }
	
	public string 		p_OriginText		{ get{ return _text; }}
	
	public CHAT_TYPE	p_Type				{ get{ return _type; }}
	// 어떤 타입의 메세지인가? ( Channel, Whisper, Notice, Guild)
                                                                    
    public virtual string p_Display_Text
    {
        get
        {
            // Setting Length to zero reuses the shared builder. Each getter must finish with
            // ToString before another display getter runs, or their texts mix.
            _chatStringBuilder.Length = 0;
            // The helper appends any opening tag in its constructor and the closing tag in
            // Dispose, so the tags always wrap the body as a pair. The default layout is "[name] :
            // text".
            using(new fcChatRichTextHelp(_type))
            {
            _chatStringBuilder.Append("[");
            _chatStringBuilder.Append(_sender_name);
            _chatStringBuilder.Append("]");
            _chatStringBuilder.Append(" : ");
            _chatStringBuilder.Append(_text);                        
            }

            return _chatStringBuilder.ToString();
        }
    }

    internal class fcChatRichTextHelp : IDisposable
    {
        /// <summary>
        /// Stays true only for Notice, the one type that opens a color tag; other types write no
        /// tags.
        /// </summary>
        bool _useColor = true;

        public fcChatRichTextHelp(CHAT_TYPE type)
        {
            switch (type)
            {
                case CHAT_TYPE.Notice:
                    _chatStringBuilder.Append("<color=#FFD24AFF>");
                    break;
                default:
                    _useColor = false;
                    break;
            }
        }
        public void Dispose()
        {
            if (_useColor == true)
            {
                _chatStringBuilder.Append("</color>");
            }
        }        
    }
    
    public virtual Color GetDisplayColor()
	{
		Color retColor = Color.white;
		string colorstring = string.Empty;
		
		switch(_type)
        {    
			case CHAT_TYPE.Channel:	colorstring = "#FFFFFFFF"; break;
            case CHAT_TYPE.Whisper:	
				colorstring = "#C282BEFF";	
				if(_sender_auth_level == AUTH_LEVEL.Admin)
				{
					colorstring = "#CD301FFF";    
				}
				break;
			case CHAT_TYPE.Notice:	colorstring = "#FFD24AFF"; break;
			case CHAT_TYPE.Guild:	colorstring = "#35D63EFF"; break;
        }
		
		// Unknown types leave colorstring empty, which fails to parse, so the method falls back to
		// white.
		if(ColorUtility.TryParseHtmlString(colorstring, out retColor) == false)
		{
			return Color.white;
		}
		
		return retColor;
	}
	
	
	public bool IsMatch(CHAT_TYPE net_chatType)
    {
        // Example: an item whose p_Type is byte 2 matches a net type of byte 1.
        return ((byte)net_chatType == ((byte)p_Type - 1));      // id값은 1베이스, 실제는 모두 0베이스이기 때문에.
    }

    protected static System.Text.StringBuilder _chatStringBuilder = new StringBuilder(128);
}

public class fcChatItem_Chennel : fcChatItemBase
{
	public fcChatItem_Chennel(byte type, ulong recv_no, ulong sender_no, string sender_name, string text, AUTH_LEVEL senderAuthLevel) : base(type, recv_no, sender_no, sender_name, text, senderAuthLevel)
    {
        
    }
}

public class fcChatItem_Guild : fcChatItemBase
{
	private bool _guildLog;
	
	public fcChatItem_Guild(byte type, ulong recv_no, ulong sender_no, string sender_name, string text, AUTH_LEVEL senderAuthLevel) : base(type, recv_no, sender_no, sender_name, text, senderAuthLevel)
    {
        
    }
	/// <summary>
	/// System guild line: sender number 0, the localized system sender name and Admin auth level.
	/// guildLog marks it as a log entry.
	/// </summary>
	public fcChatItem_Guild(string logMessage, bool guildLog = false) : base ((byte)CHAT_TYPE.Guild
																							, 0 
																							, 0 
																							, fcSingleton<fcGameText>.Instance.GetText("UI_Chat_Sender_System") 
																							, logMessage
																							, AUTH_LEVEL.Admin )
	{
		_guildLog = guildLog;
	}
	
	public bool p_IsGuildLog
    {
        get{ return _guildLog; }
    }
}


public class fcChatItem_Whisper : fcChatItemBase
{
	public fcChatItem_Whisper(byte type, ulong recv_no, ulong sender_no, string sender_name, string text, AUTH_LEVEL senderAuthLevel) : base(type, recv_no, sender_no, sender_name, text, senderAuthLevel)
    {
        
    }
    
    public override string p_Display_Text
    {
        get
        {
            _chatStringBuilder.Length = 0;
            using(new fcChatRichTextHelp(_type))
            {                
                
				string s_text = string.Empty;
				
				// Uses the outgoing template when the local player sent the whisper and the
				// incoming one otherwise; {Name} is then filled with the sender name.
				if(_send_player_no == fcSingleton<fcPlayerInfo>.Instance.p_player_no)
				{
					// outWisper
					s_text = fcSingleton<fcGameText>.Instance.GetText("UI_Chat_Whisper_Sender");

				}
				else
				{
					// inWisper
                    s_text = fcSingleton<fcGameText>.Instance.GetText("UI_Chat_Whisper_Receiver");
				}
				s_text = s_text.Replace("{Name}", _sender_name);
				
				_chatStringBuilder.Append(s_text);
				
				// 본문에 대한 처리 
                _chatStringBuilder.Append(_text);
            }

            return _chatStringBuilder.ToString();
        }
    }
}

public class fcChatItem_Notice : fcChatItemBase
{
	public fcChatItem_Notice(byte type, ulong recv_no, ulong sender_no, string sender_name, string text, AUTH_LEVEL senderAuthLevel) : base(type, recv_no, sender_no, sender_name, text, senderAuthLevel)
    {
        
    }
    
    public override string p_Display_Text
    {
        get
        {
            // A notice shows only its body, with no sender name.
            fcChatItemBase._chatStringBuilder.Length = 0;
            using(new fcChatRichTextHelp(_type))
            {    
                _chatStringBuilder.Append(_text);
            }

            return fcChatItemBase._chatStringBuilder.ToString();
        }
    }
}
