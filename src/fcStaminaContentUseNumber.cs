/*
 * Stamina costs: stamina to use, stamina to continue, and a stamina type that defaults to Normal.
 */
using UnityEngine;

public class fcStaminaContentUseNumber
{
    public int _use_stamina;
    public int _continue_stamina;
    public STAMINA_TYPE _stage_type = STAMINA_TYPE.Normal;
}
