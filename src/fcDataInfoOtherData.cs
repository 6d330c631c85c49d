/// <summary>
/// Loads one row holding a name, an int, a string and a float column, after base.Load, whose non-OK
/// result is passed straight back. It returns FAIL at the first column that can't be read. Only
/// when all four columns succeed does it register itself with the data manager's _other_data
/// through SetData.
/// </summary>
public class fcDataInfoOtherData : fcDataInfoBase
{
    public int _int_data1;
    public string _string_data1;
    public float _float_data1;

    public fcDataInfoOtherData()
    { }

    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT result = base.Load(dataSheet);
        if (result != fcE_DATA_LOAD_RESULT.OK)
        {
            return result;
        }

        if (!dataSheet.GetData("Name", ref _name))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }

        if (!dataSheet.GetData("Int1", ref _int_data1))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }

        if (!dataSheet.GetData("String1", ref _string_data1))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }

        if (!dataSheet.GetData("Float1", ref _float_data1))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }

        fcSingleton<fcDataManager>.Instance._other_data.SetData(this);

        return fcE_DATA_LOAD_RESULT.OK;
    }
}
