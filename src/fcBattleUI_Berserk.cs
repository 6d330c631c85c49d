/*
 * Shows a berserk banner that plays a sound on Start and destroys itself once its animation clip
 * has run its length. Through the sync base class it binds a handler to the
 * Battle_UI_WorldBoss_Recovery event and unbinds it later. When the battle manager reports a
 * berserk step above zero, the handler writes a localized step message into both text fields.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 광폭화 이펙트 & 광폭화 단계.
/// </summary>
public class fcBattleUI_Berserk : fcMonoSync
{
    [SerializeField]
    Text _berserkText;

    [SerializeField]
    Text _berserkText2;

    [SerializeField]
    Animation _ani;

    protected override void Inner_Bind()
    {
        this.Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_UI_WorldBoss_Recovery, _WorldBoss_Berserk);
    }

    protected override void Inner_UnBind()
    {
        this.UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_UI_WorldBoss_Recovery, _WorldBoss_Berserk);
    }

    float _tick = 0f;

    protected override void _OnAwake()
    {
        base._OnAwake();

        _berserkText.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_Berserk_Text", true);

        _tick = 0f;
    }

    void Start()
    {
        fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.WORLDBOSS_BERSERK, true, 1f, false);
    }

    void Update()
    {
        _tick += Time.deltaTime;

        // The object is destroyed once accumulated time reaches the clip length. For example, a
        // 2-second clip is removed on the first frame where _tick is at least 2.
        if (_tick < _ani.clip.length)
            return;

        Object.Destroy(gameObject);
    }

    void _WorldBoss_Berserk(fcSyncSendInfo_Basic send_info)
    {
        // A step of 0 or less keeps the default text set in _OnAwake.
        if (fcSingleton<fcBattleManager>.Instance.p_WorldBoss_berserk_step > 0)
        {
            string ___temp = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WorldBoss_Berserk_Step", true);

            ___temp = ___temp.Replace("{value}", fcSingleton<fcBattleManager>.Instance.p_WorldBoss_berserk_step.ToString());

            _berserkText.text = ___temp;
            _berserkText2.text = ___temp;
        }
    }
}
