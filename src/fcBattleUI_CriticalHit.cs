/*
 * Shows localized critical-hit text and destroys itself once elapsed time reaches the length of
 * its animation clip.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcBattleUI_CriticalHit : MonoBehaviour
{
    [SerializeField]
    Text _berserkText;

    [SerializeField]
    Animation _ani;

    float _tick = 0f;

    void Awake()
    {
        _berserkText.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_CriticalHit_Text", true);

        _tick = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        _tick += Time.deltaTime;

        // Destruction waits until the full clip length has passed.
        if (_tick < _ani.clip.length)
            return;

        Object.Destroy(this.gameObject);
    }
}
