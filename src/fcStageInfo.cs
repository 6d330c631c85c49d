/*
 * Root of a stage description. Load reads a JSON file either through the resource manager or
 * straight from disk, then takes the map name, two background music names and the sector list from
 * the StageInfo object. FindSector then looks sectors up by index.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;
using System;

[Serializable()]
public class fcStageInfo
{
	public List<fcStageSector>		_sectorList		= new List<fcStageSector>();
	
	public string					_mapInfoName	= string.Empty;
	public string					_bgm			= string.Empty;
	public string					_bgm2			= string.Empty;

    public fcStageInfo()
    {
    }

    public bool Load(string fileName, bool isUseResourceManager = false)
    {
        // Appends the extension unless ".json" already appears anywhere in the name.
        if (fileName.Contains(".json") == false)
            fileName += ".json";

		JSONNode	jsonNode = null;
		if(isUseResourceManager == true)
		{
			TextAsset		jsonText	= fcResourceManager.Load<TextAsset>(fileName, fcE_Preload_Type.None, true);
			jsonNode = JSON.Parse(jsonText.text);
		}
		else
		{
			string	jsonText	= fcFileUtil.ReadText(fileName);
			jsonNode			= JSON.Parse(jsonText);
		}

        // An empty parse returns false before any field is touched.
        if (jsonNode.Count <= 0)
            return false;

        var     jsonstage   = jsonNode["StageInfo"];

		_mapInfoName	= (string)jsonstage["MapInfoName"];
		_bgm			= (string)jsonstage["Bgm"];
		_bgm2			= (string)jsonstage["Bgm2"];

		// Sectors are appended, so calling Load twice keeps the first set as well.
		var		json_sector			= jsonstage["Sector"];
		if(null != json_sector)
		{
            for (int i = 0; i < json_sector.Count; ++i)
            {
                var     sector    = new global::fcStageSector(0);

                sector.Load(json_sector[i]);
				
				_sectorList.Add(sector);
            }
		}

        return true;
    }

	/// <summary>
	/// Linear search by _index that returns the first match, or null when no sector has that index.
	/// </summary>
	public fcStageSector FindSector(int sector)
	{
		foreach(var	ss in _sectorList)
		{
			if(ss._index == sector)
			{
				return ss;
			}
		}

		return null;
	}

    /// <summary>
    /// currentSector is not used; every sector draws its gizmos.
    /// </summary>
    public void GizmoRender(int currentSector)
    {
        foreach (var sector in _sectorList)
			sector.OnDrawGizmos();
    }
}
