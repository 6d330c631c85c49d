/*
 * Displays one invitable friend row with a nickname, profile picture and invite button. SetData
 * fills the row, restarts the picture download and sets the button from the stored invite state.
 * When the grid recycles the row, UpdateItem finds the friend by index in the manager's current
 * list and calls SetData again. Pressing invite asks for confirmation before the manager sends the
 * invite message.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 카카오 - 친구초대 항목
/// </summary>
public class fcUI_KakaoFriendItem : ScrollItem
{
    [SerializeField]
    private Image _userIcon;            // 유저 아이콘
    [SerializeField]
    private Text _userName;             // 친구 이름

    [SerializeField]
    private fcUIButton _inviteBtn;       // 초대 버튼
    [SerializeField]
    private Text _btn_text;             // 초대버튼 텍스트
    [SerializeField]
    private Image _btn_invite_Image;    // 초대하기 버튼이미지

    [SerializeField]
    private GameObject _recommendObject;    // 추천 오브젝트
    [SerializeField]
    private Text _recommendText;            // "추천친구" 라고 나오는 텍스트

    private fcKaKaoInvitableFriendInfo _invitableFriendInfo;    // 초대가능 친구 데이터
    /// <summary>
    /// Holds the running download so that a newer SetData can stop it before it overwrites the icon
    /// with an older picture.
    /// </summary>
    private Coroutine _setImageCo;                              // 동기화 불량을 방지 하기 위해 중복 코루틴 방지
    /// <summary>
    /// Sprite made from the downloaded texture; this item destroys both before it makes a new one.
    /// </summary>
    private Sprite _iconSprite;                                 // 생성한 프로필 스프라이트

    protected override void _OnAwake()
    {
        base._OnAwake();

        _inviteBtn.onClick.AddListener(_invite);

        _recommendText.text = fcGameText.Instance.GetText("UI_KakaoInvite_RecommendTag");
    }

    public void SetData(fcKaKaoInvitableFriendInfo info)
    {
        if (info == null) return;

        _invitableFriendInfo = info;

        _userName.text = _invitableFriendInfo._nickname;
        _recommendObject.SetActive(false);

        if(this._setImageCo != null)
        {
            this.StopCoroutine(this._setImageCo);
        }

        this._setImageCo = this.StartCoroutine(this.SetImage(this._invitableFriendInfo._thumbnailImgUrl));

        // A friend with no stored invite record is treated as invitable.
        var info_ = fcPlayerInfo.Instance.GetKaKaoInviteUserInfo(_invitableFriendInfo._uuid);

        if (info_ != null) 
        {
            _CanInviteBtnChange(info_.p_CanInvite); 
        }
        else
        {
            _CanInviteBtnChange(true);
        }
    }

    /// <summary>
    /// 초대 버튼의 기능 변화
    /// </summary>
    /// <param name="canInvite"></param>
    private void _CanInviteBtnChange(bool canInvite)
    {
        // An already invited friend gets a disabled button with the alternate label.
        _inviteBtn.interactable = canInvite;

        _btn_text.text = canInvite ? fcGameText.Instance.GetText("UI_KakaoInvite_Invite_Ready") : fcGameText.Instance.GetText("UI_KakaoInvite_Invite_On");
        
    }

    /// <summary>
    /// 프로필 이미지 가져오기
    /// </summary>
    /// <returns></returns>
    private IEnumerator SetImage(string url)
    {
        var www = new WWW(url);
        fcSimpleTimer tempTimer = new fcSimpleTimer();
        
        yield return www;

        // Clears the icon and destroys the previous sprite and its texture only after the download
        // ends, so the old picture stays visible while loading.
        _userIcon.overrideSprite = null;
        if (_iconSprite != null)
        {
            Destroy(_iconSprite.texture);
            Destroy(_iconSprite);
            _iconSprite = null;
        }

        if (url != string.Empty)
        {
            Texture2D tex = www.texture;
            // Uses the whole texture with a bottom-left pivot; an empty url leaves the icon
            // without an override.
            _iconSprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0f, 0f));
            _userIcon.overrideSprite = _iconSprite;
        }
        else
        {
            _userIcon.overrideSprite = null;
        }
    }

    /// <summary>
    /// 실시간 체크
    /// </summary>
    /// <param name="index"></param>
    public override void UpdateItem(ulong index)
    {
        List<fcKaKaoInvitableFriendInfo> invitableFriends = fcKakao_InGameManager.Instance.p_KaKakaoInvitableFrinedInfo_CurrentAll;
        // The local variable hides the field, and the index is compared with each friend's _index,
        // not a list position; with no match the row keeps its old data.
        fcKaKaoInvitableFriendInfo _invitableFriendInfo = invitableFriends.Find(x => x._index == (int)index);

        if (_invitableFriendInfo != null)
        {
            SetData(_invitableFriendInfo);
        }
    }

    /// <summary>
    /// 초대
    /// </summary>
    private void _invite()
    {
        if (_invitableFriendInfo == null) return;

        string text = fcGameText.Instance.GetText("UI_KakaoInvite_SendMessage");
        // Puts the friend's nickname in place of the {Name} placeholder in the confirmation text.
        text = text.Replace("{Name}", _invitableFriendInfo._nickname);

        fcUIManager.Instance.ShowMessageBox(text, fcE_MESSAGEBOX_TYPE.OKCANCEL, (type) =>
        {
            // The invite is sent only when the player confirms with OK.
            if (type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
            {
                fcKakao_InGameManager.Instance.SendInviteMessage_KaKao(_invitableFriendInfo, 0);
            }
        });
        
    }
}
