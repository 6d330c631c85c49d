/*
 * Abstract base for a tree of frame data loaded from JSON. A root holds its JSON document and a
 * list of top-level fcFrameEdit children. LoadJson reads the text from the resource manager or
 * from a folder, and LoadJsonText parses it. ParseJsonToFrameData then turns each entry under
 * "class" into a child through the subclass's _CreateClassType. AddChild extends both the JSON and
 * the list, while Clone copies the child tree by reflection and shares the JSON document with the
 * copy.
 */
using UnityEngine;
using System.Reflection;
using System.Collections.Generic;
using System.IO; // use File..

using SimpleJSON; // Json;

public abstract class fcFrameRoot
{
    protected JSONNode _jsonClass = new JSONClass();
    public JSONNode p_jsonClass { get { return _jsonClass; } }

    List<fcFrameEdit> _listChilds = new List<fcFrameEdit>();

    public List<fcFrameEdit> p_lstChilds { get { return _listChilds; } }
    
    public void AddJsonRootNode( string classType, fcFrameEdit targetEdit)
    {
        JSONClass jsonRootNode = new JSONClass();
        jsonRootNode["name"] = targetEdit.p_Name;
        jsonRootNode["value"] = classType;

        // In SimpleJSON, index -1 appends a new element to the "class" array.
        _jsonClass["class"][-1] = jsonRootNode;
    }

    public fcFrameEdit AddChild(string classType, string className)
    {
        fcFrameEdit retVal = null;

        JSONClass jsonClass = new JSONClass();
        jsonClass["name"] = className;
        jsonClass["value"] = classType;

        // The JSON entry is appended before the child is created. If _CreateClassType returns
        // null, the last "class" element is removed again, so the JSON array and the child list
        // stay in step.
        _jsonClass["class"][-1] = jsonClass;

        retVal = _CreateClassType(classType, className, jsonClass);

        if (null == retVal)
        {
            int end = _jsonClass["class"].Count - IF_CONSTANT.ONE;
            _jsonClass["class"].Remove(end);
            return null;
        }

        retVal.p_value = classType;

        _listChilds.Add(retVal);

        return retVal;
    }

    public void RemoveChild(fcFrameEdit edit)
    {
        // Edits that are not direct children are ignored. RemoveAll runs on the edit before it
        // leaves the list.
        if (false == _listChilds.Contains(edit)) { return; }
        edit.RemoveAll();
        _listChilds.Remove(edit);
    }

    protected abstract fcFrameEdit _CreateClassType(string classType, string animName, JSONNode node);

    public fcFrameEdit GetChild(string strName)
    {
        // Returns the first direct child with that name, or null; nested children are not
        // searched.
        return _listChilds.Find(delegate (fcFrameEdit item) { return (item.p_Name == strName); });
    }

    /// <summary>
    /// Collects matches depth-first. A matching child is added without searching its own children,
    /// while a non-matching child is searched through its own GetChilds&lt;T&gt;.
    /// </summary>
    public List<T> GetChilds<T>()
        where T : fcFrameEdit
    {
        List<T> lstFrameEdt = new List<T>();
        for (int i = IF_CONSTANT.Zero; i < _listChilds.Count; i++)
        {
            T findEdit = _listChilds[i] as T;
            if (null != findEdit)
            {
                lstFrameEdt.Add(findEdit);
            }
            else
            {
                lstFrameEdt.AddRange(_listChilds[i].GetChilds<T>());
            }
        }

        return lstFrameEdt;
    }

    /// <summary>
    /// Builds an edit of the same runtime type through its (name, node) constructor and copies
    /// every instance field that GetFields returns for that type. Reference-typed fields are
    /// therefore shared with the source. The copy's children are then cleared and refilled with
    /// recursive clones, and children that fail to clone are skipped.
    /// </summary>
    private fcFrameEdit _MakeClone(fcFrameEdit frame_data)
    {
        System.Type edit_type = frame_data.GetType();
        fcFrameEdit result = null;
        result = System.Activator.CreateInstance(edit_type, new object[2]{frame_data.p_Name, frame_data.p_jsonNode }) as fcFrameEdit;

        if (null == result) { return null; }

        FieldInfo[] node_fields = edit_type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        foreach (FieldInfo field in node_fields)
        {
            field.SetValue(result, field.GetValue(frame_data));
        }

        result.ClearChild();

        for (int i_child = 0; i_child < frame_data.Count; ++i_child)
        {
            fcFrameEdit temp_child =_MakeClone(frame_data[i_child]);

            if (null != temp_child)
            {
                result.AddChild(temp_child);
            }
        }

        return result;
    }

    /// <summary>
    /// Activator.CreateInstance needs a public parameterless constructor on the runtime type.
    /// </summary>
    public fcFrameRoot Clone()
    {
        System.Type frame_root_type = this.GetType();
        fcFrameRoot retVal = System.Activator.CreateInstance(frame_root_type) as fcFrameRoot;
        if (null == retVal) { return null; }

        FieldInfo[] node_fields = frame_root_type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        foreach (FieldInfo field in node_fields)
        {
            field.SetValue(retVal, field.GetValue(this));
        }


        // A new list replaces the one copied by reflection, so adding the clones leaves this
        // root's children unchanged.
        retVal._listChilds = new List<fcFrameEdit>();
        foreach (fcFrameEdit child in _listChilds)
        {
            fcFrameEdit temp_child = _MakeClone(child);
          
            if (null != temp_child)
            {
                retVal._listChilds.Add(temp_child);
            }
        }

        retVal._jsonClass = _jsonClass; // json 은 복제 하지 않고 넘겨줌, 덮붙이는일은 제외

        return _Clone(retVal);
    }

    protected virtual fcFrameRoot _Clone(fcFrameRoot root_clone) { return root_clone;}

    public bool LoadJson(string fileName, string filePath, bool isUseResourceManager = false)
    {
        string strJsonText = string.Empty;

        if (isUseResourceManager)
        {
            _LoadJsonFileFromResourceManger(fileName, ref strJsonText);
        }
        else
        {
            _LoadJsonFileFromFolder(fileName, filePath,  ref strJsonText);
        }

        // Both loaders leave the text empty when they fail, so an empty string is what marks a
        // failed load here.
        if (string.Empty == strJsonText) { return false; }

        return LoadJsonText(strJsonText);
    }

    public bool LoadJsonText(string jsonText)
    {
        if (string.Empty == jsonText) { return false; }

        // ROOT is replaced by the parse result. A result with no top-level members counts as a
        // failure.
        JSONNode ROOT = new JSONNode();
        if (false == ParseTextToJson(jsonText, ref ROOT)) { return false; }

        if (0 == ROOT.Count) { return false; }

        // The previous children come back if conversion fails, and _jsonClass is replaced only on
        // success.
        List<fcFrameEdit> prevChilds = _listChilds;
        _listChilds = new List<fcFrameEdit>();
        if (false == ParseJsonToFrameData(ROOT)) { _listChilds = prevChilds; return false; }

        _jsonClass = ROOT;

        return true;
    }


    bool _LoadJsonFileFromResourceManger(string fileName, ref string jsonText)
    {
        string targetFileName = _GetTargetFileName(fileName);
        // 테스트 코드
        if (targetFileName.Contains("_Lobby_Json.json"))
        {
            if (!fcResourceManager.IsExistResource(targetFileName))
                return false;
        }

        TextAsset textFile = fcResourceManager.Load<TextAsset>(targetFileName, fcE_Preload_Type.None);

        if (null == textFile) { return false; }

        jsonText = textFile.text;
        return true;
    }

    bool _LoadJsonFileFromFolder(string fileName, string filePath, ref string jsonText)
    {
        string strFilePath = filePath;
        string targetFileName = _GetTargetFileName(fileName);

        
        // Strips "<fileName>.prefab" from the path and appends the target name. For example,
        // "Assets/A/Hero.prefab" with "Hero" and the default target name becomes "Assets/A//Hero".
        strFilePath = strFilePath.Replace(fileName + ".prefab", string.Empty);
        strFilePath = strFilePath + "/" + targetFileName;                

        if ( !File.Exists( strFilePath ))
            return false;

        jsonText= fcFileUtil.ReadText(strFilePath);

        return true;
    }

    /// <summary> Json 데이터 Parsing 함수 </summary>
    public bool ParseTextToJson(string targetText, ref JSONNode targetJson)
    {
        // Only empty text is rejected here; whatever JSON.Parse returns is accepted, and the
        // caller checks the member count.
        if (0 == targetText.Length) { return false; }

        targetJson = JSON.Parse(targetText);
        return true;
    }

    public bool ParseJsonToFrameData(JSONNode jsonNode)
    {
        // The subclass's _LoadJson sees the whole document before any child is built. A missing or
        // empty "class" array fails the load.
        if (IF_CONSTANT.Zero >= jsonNode.Count) { return false; }
        if (false == _LoadJson( jsonNode ) ) { return false; }

        JSONNode classJson = jsonNode["class"];
        if (IF_CONSTANT.Zero == classJson.Count) { return false; }

        for (int i = IF_CONSTANT.Zero; i < classJson.Count; i++)
        {
            JSONNode classNode = classJson[i];
            fcFrameEdit edit = _CreateClassType((string)classNode["value"], (string)classNode["name"], classNode);

            // Entries the subclass cannot create, and those whose LoadJson returns false, are
            // skipped without failing the whole load.
            if (null == edit) { continue; }

            edit.p_value = (string)classNode["value"];

            if (edit.LoadJson())
            {
                _listChilds.Add(edit);
            }
        }

        return true;
    }

    protected virtual bool _LoadJson(JSONNode jsonNode) { return true; }

    protected virtual string _GetTargetFileName(string file_name) { return file_name; } 
}
