/*
 * Links a hero to its unique costume: Load reads the hero key and the costume key, looks the
 * costume up among the loaded Costume data and registers it with fcDataManager under the hero key.
 * The costume table therefore has to be loaded before this one, because an unknown costume key
 * fails the row. The translation, after-load and check overrides return true without calling the
 * base versions.
 */
using UnityEngine;
using System.Xml.Serialization;

/*! 동료 기사단의 유니크 스킨 class
 */

public class fcDataInfoHeroCostume : fcDataInfoBase
{
    public int _characterKey = 0;          //해당 동료 Key
    public int _costume_key = 0;           //의상 Key : CostumeKey
    

    public fcDataInfoHeroCostume()
    {

    }

    // 로딩 함수

    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT data_load_result = base.Load(dataSheet);
        if (data_load_result != fcE_DATA_LOAD_RESULT.OK)
            return data_load_result;

        if (dataSheet.GetData<int>("CharacterKey", ref _characterKey, false) == false)  //해당 동료 Key
            return fcE_DATA_LOAD_RESULT.FAIL;             

        //### DataCostume Info          
        if (dataSheet.GetData<int>("CostumeKey", ref _costume_key, false) == false)  //의상 Key : CostumeKey
            return fcE_DATA_LOAD_RESULT.FAIL;

        // A null lookup means the costume key is not among the loaded Costume rows, and the row
        // fails before anything is registered.
        fcDataInfoCostume costume_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCostume>(_costume_key, fcE_DATAINFO_TYPE.Costume);
        if (costume_data == null)
            return fcE_DATA_LOAD_RESULT.FAIL;

        fcSingleton<fcDataManager>.Instance.SetCostumeData(_characterKey, costume_data);


        
        

        return fcE_DATA_LOAD_RESULT.OK;
    }


    public override bool Load_Trans(fcDataSheet dataSheet, bool load_text = true)
    {
        return true;
    }


    public override bool DoSubAfterLoad()
    {
        return true;
    }


    public override bool CheckData()
    {
        return true;
    }



}
