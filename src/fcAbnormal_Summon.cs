/*
 * Subclass of fcAbnormal that adds no behaviour of its own and passes Apply and Update to the
 * base.
 */
using UnityEngine;

public class fcAbnormal_Summon : fcAbnormal
{

    public fcAbnormal_Summon() : base() 
    {

    }

    public override bool Apply(bool is_set)
    {
        return base.Apply( is_set );
    }

    public override bool Update()
    {
        return base.Update();
    }
}
