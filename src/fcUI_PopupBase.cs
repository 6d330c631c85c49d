/*
 * Base class for popup windows. During _OnAwake it registers itself with the UI manager at Depth1.
 * It plays the open and close sounds and toggles the object's active state. The sealed overrides
 * route awake, bind and unbind through the virtual hooks OnAwake, _Inner_Bind and _Inner_UnBind.
 * Subclasses therefore extend these steps without being able to skip the base behavior or the
 * registration.
 */
using UnityEngine;

public abstract class fcUI_PopupBase : fcUIBase, fcUI_IPopUp
{
    protected bool _isFirstOpen = false;

    protected string _soundNameOpen = AssetName.Sound.UISOUND_COMMON_POPUP_OPEN;
    protected string _soundNameClose = AssetName.Sound.UISOUND_COMMON_POPUP_CLOSE;

    public string soundNameOpen
    {
        get { return _soundNameOpen; }
        set { _soundNameOpen = value; }
    }

    public string soundNameClose
    {
        get { return _soundNameClose; }
        set { _soundNameClose = value; }
    }

    void Start()
    {
        // Marks the popup as started; close sounds depend on this flag.
        _isFirstOpen = true;

        OnStart();
    }

    protected virtual void OnAwake() { }
    protected virtual void OnStart() { }

    protected sealed override void _OnAwake()
    {
        OnAwake();

        fcSingleton<fcUIManager>.Instance.RegistPopUpUI(this, fcE_PopupDepth.Depth1);
    }

    protected sealed override void Inner_Bind()
    {
        base.Inner_Bind();
        _Inner_Bind();
    }
    protected virtual void _Inner_Bind() { }

    protected sealed override void Inner_UnBind()
    {
        base.Inner_UnBind();
        _Inner_UnBind();
    }
    protected virtual void _Inner_UnBind() { }

    protected override void _OpenUI(object param = null)
    {
        // The open sound plays only when the popup goes from inactive to active. The popup is
        // always moved last so it draws above its siblings.
        if (gameObject.activeInHierarchy == false)
        {
            _PlaySoundOpen();
            gameObject.SetActive(true);
        }

        SetAsLastSibling();
    }

    public void SetAsLastSibling(bool isUpdateRenderQueue = true)
    {
        transform.SetAsLastSibling();
    }

    protected override void _CloseWindow()
    {
        if (this.gameObject.activeInHierarchy == false)
            return;

        // Closing before Start has run is silent.
        if (_isFirstOpen)
        {
            _PlaySoundClose();
        }

        gameObject.SetActive(false);
    }

    protected void _PlaySoundOpen()
    {
        // A null or empty sound name turns the sound off.
        if (!string.IsNullOrEmpty(_soundNameOpen))
        {
            fcSingleton<fcSoundManager>.Instance.PlaySound(_soundNameOpen, true, fcE_SOUND_MIXER_GROUP.UI, 1f, false);
        }
    }

    protected void _PlaySoundClose()
    {
        if (!string.IsNullOrEmpty(_soundNameClose))
        {
            fcSingleton<fcSoundManager>.Instance.PlaySound(_soundNameClose, true, fcE_SOUND_MIXER_GROUP.UI, 1f, false);
        }
    }
}
