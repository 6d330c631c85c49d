/*
 * Builds the abnormal-state object for a character. It picks a subclass from the data record's
 * abnormal type, or uses the plain fcAbnormal for any type without a case. It then passes every
 * creation argument to SetInfo, so the caller gets back an object already filled with its data,
 * target, attacker, time and parameter value.
 */
using UnityEngine;

public class fcAbnormalFactory
{
    public static fcAbnormal CreateAbnormal(
        fcDataInfoAbnormal data_abn
        , ulong abnormal_uid
        , fcCharacter target
        , fcCharacter attacker
        , float apply_time
        , float param_value )
    {
        fcAbnormal ret = null;

        switch (data_abn._abnormal_type)
        {
            case fcE_ABNORMAL_TYPE.Polymorph_Sheep:
            { ret = new fcAbnormal_Polymorph_Sheep(); } break;

            case fcE_ABNORMAL_TYPE.Transform:
            { ret = new fcAbnormal_Polymorph_Transform(); } break;

            case fcE_ABNORMAL_TYPE.Summon:
            { ret = new fcAbnormal_Summon(); } break;

            case fcE_ABNORMAL_TYPE.Illusion:
            { ret = new fcAbnormal_Illusion(); } break;

            case fcE_ABNORMAL_TYPE.Rage:
            { ret = new fcAbnormal_Rage(); } break;

            // Every branch assigns ret, so SetInfo below never runs on null.
            default:
                { ret = new fcAbnormal(); } break;
        }

        ret.SetInfo(
            data_abn
            , abnormal_uid
            , target
            , attacker
            , apply_time
            , param_value
            );

        return ret;
    }
}
