using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Apply and Update only defer to fcAbnormal.
/// </summary>
public class fcAbnormal_Illusion : fcAbnormal
{
    // 변신되었다는 상대 관련 데이터
    private fcCharacter _polymorph = new fcCharacter();

    // 변신 당한 대상의 렌더러들을 담아 놓자.
    private List<SkinnedMeshRenderer> _origin_renderers = new List<SkinnedMeshRenderer>();


    public fcAbnormal_Illusion() : base() 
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
