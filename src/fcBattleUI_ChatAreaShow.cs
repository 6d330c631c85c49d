/*
 * Keeps a chat area fully visible for _disable_time seconds after each ResetAlpha. It then fades
 * the canvas group out at one alpha unit per second and deactivates the object when alpha reaches
 * 0.
 */
using UnityEngine;

public class fcBattleUI_ChatAreaShow : fcMono
{
    [SerializeField]
    private CanvasGroup _cv_group = null;

    private float _deltaTick = 0.0f;
    [SerializeField]
    private float _disable_time = 10.0f;

    public void ResetAlpha(bool chatOnOffFlag)//채팅이 오거나 채팅창이 닫혀있다면 여기로 오게대
    {
        if (_cv_group)
        {
            _cv_group.alpha = 1;
        }
        _deltaTick = 0;

        // The object is reactivated only when the flag is true; otherwise only alpha and the timer
        // are reset.
        if (chatOnOffFlag == true)//채팅창이 닫혀있을때
        {
            fcUIUtil.SetActive(gameObject, true);
        }
        
    }

    /// <summary>
    /// delta time만큼 투명해진다. 완전히 투명해지면 비활성화된다.
    /// </summary>
    void Update()
    {
        _deltaTick += Time.deltaTime;
        // With the default of 10 seconds, fading starts after 10 seconds and ends about a second
        // later.
        if (_deltaTick <= _disable_time)
            return;

        if (_cv_group != null)
        {
            _cv_group.alpha -= Time.deltaTime;
            if (_cv_group.alpha <= 0)
            {
                _cv_group.alpha = 0;
                fcUIUtil.SetActive(this.gameObject, false);
            }
        }
        else
        {
            // Without a canvas group, the object is deactivated as soon as the delay has passed.
            fcUIUtil.SetActive(this.gameObject, false);
        }
    }
}
