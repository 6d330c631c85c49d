/// <summary>
/// Holds one start condition of a tutorial as fcTutorialInfo.Load fills it: a type, generic int,
/// string, bool and float parameters, a checked flag read by the completeness checks, and a
/// read-only link to its owning tutorial.
/// </summary>
public class fcTutorialCondition
{

    public fcE_Tutorial_Condition_Type _condition_type = fcE_Tutorial_Condition_Type.OpenWindow;

    public int _param_int;

    public int _param_int2;

    public int _param_int3;

    public int _param_int4;

    public string _param_string = string.Empty;

    public bool _param_bool;

    public float _param_float;

    public bool _is_checked;

    private fcTutorialInfo _tutorial_info;

    

    public fcTutorialCondition(fcTutorialInfo parent)
    {
        _tutorial_info = parent;
    }

    
    public fcTutorialInfo p_tutorial_info
    {
        get { return _tutorial_info; }
    }
}
