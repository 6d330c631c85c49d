/*
 * Shared base for option panels: Start calls the subclass's SetListener after Awake, and the
 * options popup drives UpdateOption, CloseAction and ResetAction on every panel.
 */
using UnityEngine.UI;
using UnityEngine.Events;

public abstract class fcUI_GameOptionBase : fcMono
{
    protected abstract void SetListener();
    public abstract void UpdateOption();

    void Start()
    {
       SetListener();
    }

    protected void _AddListener(Toggle ui_toggle, UnityAction<bool> add_event)
    {
        ui_toggle.onValueChanged.AddListener(add_event);
        // Toggles also play the option click sound on every change; sliders get no sound.
        ui_toggle.onValueChanged.AddListener((bool On) => { _PlaySound(); });
    }

    protected void _AddListener(Slider ui_slider, UnityAction<float> add_event)
    {
        ui_slider.onValueChanged.AddListener(add_event);
    }

    private void _PlaySound()
    {
        fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.OPTION_CHECK_CLICK, true);
    }

    public virtual void CloseAction()
    {
        
    }

    public virtual void ResetAction()
    {

    }
}
