/*
 * Drives one interactive element of a tutorial step. Load reads its button, function and find
 * types, target names, parameters and condition group from JSON, Execute builds the on-screen
 * pieces, and a click on them runs the configured function. Depending on the button type, Execute
 * either lays a dimming full-screen click catcher on the tutorial canvas, or locates a scene
 * object (by name, by component type, by index, by matching conditions on UI data, or as a battle
 * character) and places a cursor on it, plus a clone whose root button and toggle are disabled.
 * Clicks on the cursor or background reach _CallbackFunc, which ignores anything within half a
 * second of Execute and then advances the tutorial, calls back, replays the original button or
 * selects the found character as enemy target. End destroys everything Execute created so the next
 * Execute rebuilds it.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class fcTutorialClickButton
{
    /// <summary>
    /// One condition a component must meet in _FindConditionObject; what the int, float and string
    /// parameters mean depends on the condition type.
    /// </summary>
    public class ConditionInfo
    {
        public fcE_TutorialScriptCondition_Type _condition_type;

        public int _param_int;

        public float _param_float;

        public string _param_string = string.Empty;

        public void Load(JSONNode jsonNode)
        {
            string condition_type = jsonNode["ConditionType"];
            try
            {
                _condition_type = (fcE_TutorialScriptCondition_Type)System.Enum.Parse(typeof(fcE_TutorialScriptCondition_Type), condition_type);
            }
            catch
            {
                // An unknown or missing type becomes None, and since _FindConditionObject has no
                // case for None, such a condition matches no component at all.
                _condition_type = fcE_TutorialScriptCondition_Type.None;
            }

            _param_string = jsonNode["ParamString"];
            _param_int = jsonNode["ParamInt"].AsInt;
            _param_float = jsonNode["ParamFloat"].AsFloat;
        }

    }

    /// <summary>
    /// Selects which case of Execute runs.
    /// </summary>
    public fcE_TutorialButton_Type _button_type;

    /// <summary>
    /// Decides what a click does; Load overwrites this default.
    /// </summary>
    public fcE_TutorialFunc_Type _func_type = fcE_TutorialFunc_Type.NextStep;

    /// <summary>
    /// Whether ObjectName and ChildName are matched as GameObject names (Object) or as component
    /// type names (Script) in the CopyButton and DragItemButton cases.
    /// </summary>
    public fcE_TutorialFind_Type _find_type;

    public List<ConditionInfo> _condition_list = new List<ConditionInfo>();

    public string _parent_name = string.Empty;

    public string _object_name = string.Empty;

    /// <summary>
    /// Zero-based pick among several matches in DragItemButton; ChildIndex does the same one level
    /// down.
    /// </summary>
    public int _object_index;

    public string _child_name = string.Empty;

    public int _child_index;

    /// <summary>
    /// Read as the team name in the Character case and as the child name under the matched item in
    /// the scroll case.
    /// </summary>
    public string _param_string = string.Empty;

    /// <summary>
    /// Acts as a switch whose meaning depends on the button type: 1 turns on the alpha override for
    /// Background, and for the two condition cases it makes the matched object itself the clone
    /// instead of a named child.
    /// </summary>
    public int _param_int;
    
    public int _param_int2;
    
    /// <summary>
    /// Alpha given to the Background dim layer when ParamInt is 1.
    /// </summary>
    public float _param_float;

    /// <summary>
    /// Invoked only for the CallBack function type, with this instance as argument, and without
    /// advancing the tutorial.
    /// </summary>
    public Callback<fcTutorialClickButton> _callback;

    /// <summary>
    /// Built lazily by _CreateCursor and kept until End, so repeated Execute calls reuse one
    /// cursor.
    /// </summary>
    private GameObject _cursor;

    private GameObject _copy_object;

    private List<string> _background_types = new List<string>();

    private List<string> _copy_button_types = new List<string>();

    private List<string> _character_types = new List<string>();
    
    private GameObject _background;

    /// <summary>
    /// The target's own button, or its toggle when there is no button, replayed by OriginInvoke.
    /// </summary>
    private fcUIButton _origion_button;

    private fcUIToggle _origion_toggle;

    /// <summary>
    /// Set by the Character case; FocusTarget hands it to the battle manager.
    /// </summary>
    private fcCharacter _find_character;

    private bool _show_cursor = true;
    
    /// <summary>
    /// Holds the realtimeSinceStartup of the last Execute for the click debounce; the initial 1 is
    /// replaced on the first Execute.
    /// </summary>
    private float _delay_time = 1f;
    
    /// <summary>
    /// Fills three name lists with the string forms of function types: None and NextStep in each,
    /// plus OriginInvoke for copy buttons and FocusTarget for characters.
    /// </summary>
    public fcTutorialClickButton()
    {
        _background_types.Add(fcE_TutorialFunc_Type.None.ToString());
        _background_types.Add(fcE_TutorialFunc_Type.NextStep.ToString());

        _copy_button_types.Add(fcE_TutorialFunc_Type.None.ToString());
        _copy_button_types.Add(fcE_TutorialFunc_Type.NextStep.ToString());
        _copy_button_types.Add(fcE_TutorialFunc_Type.OriginInvoke.ToString());


        _character_types.Add(fcE_TutorialFunc_Type.None.ToString());
        _character_types.Add(fcE_TutorialFunc_Type.NextStep.ToString());
        _character_types.Add(fcE_TutorialFunc_Type.FocusTarget.ToString());
    }

    public bool Load(JSONNode jsonNode)
    {
        string type = jsonNode["ButtonType"];
        // Unlike ConditionInfo.Load, these three parses have no fallback, so an unknown or missing
        // ButtonType, FuncType or FindType throws out of Load.
        _button_type = (fcE_TutorialButton_Type)System.Enum.Parse(typeof(fcE_TutorialButton_Type), type);
        
        string func_type = jsonNode["FuncType"];
        _func_type = (fcE_TutorialFunc_Type)System.Enum.Parse(typeof(fcE_TutorialFunc_Type), func_type);
        
        string find_type = jsonNode["FindType"];
        _find_type = (fcE_TutorialFind_Type)System.Enum.Parse(typeof(fcE_TutorialFind_Type), find_type);

        var condition_json = jsonNode["ConditionGroup"];
        if (condition_json != null)
        {
            for (int i = 0; i < condition_json.Count; i++)
            {
                ConditionInfo condition_info = new ConditionInfo();
                condition_info.Load(condition_json[i]);

                // Conditions are appended to the existing list, so a second Load on the same
                // instance keeps the earlier ones too.
                _condition_list.Add(condition_info);
            }
        }


        // A missing ShowCursor reads as false, replacing the default of true and hiding the
        // cursor.
        _show_cursor = jsonNode["ShowCursor"].AsBool;
        _parent_name = jsonNode["ParentName"];
        _object_name = jsonNode["ObjectName"];
        _object_index = jsonNode["ObjectIndex"].AsInt;
        _child_name = jsonNode["ChildName"];
        _child_index = jsonNode["ChildIndex"].AsInt;
        _param_string = jsonNode["ParamString"];
        _param_int = jsonNode["ParamInt"].AsInt;
        _param_int2 = jsonNode["ParamInt2"].AsInt;
        _param_float = jsonNode["ParamFloat"].AsFloat;
        return true;
    }

    public void Execute()
    {
        // Starts the debounce window that _CallbackFunc checks.
        _delay_time = Time.realtimeSinceStartup;
        
        switch (_button_type)
        {
            case fcE_TutorialButton_Type.Background:
            {
                // Only one background per instance; a second Execute before End keeps the existing
                // one.
                if (_background == null)
                {
                    _background = new GameObject("Tutorial_Background");
                    
                    Canvas canvas = fcSingleton<fcUIManager>.Instance.GetCanvas(fcE_Canvas_SortOrder.Tutorial);

                    _background.transform.SetParent(canvas.transform);

                    // Anchors at 0 and 1 with zero sizeDelta stretch the rect over the whole
                    // tutorial canvas.
                    _background.AddComponent<RectTransform>();
                    
                    _background.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
                    _background.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
                    _background.GetComponent<RectTransform>().anchorMin = new Vector2(0,0);
                    _background.GetComponent<RectTransform>().anchorMax = new Vector2(1,1);
                    
                    Image bg_image = _background.AddComponent<Image>();
                    bg_image.color = new Color(0, 0, 0, 0.6f);

                    CanvasGroup bg_canvas_group = _background.AddComponent<CanvasGroup>();
                    // With ParamInt 1 the group alpha takes over, e.g. ParamFloat 0 hides the dim
                    // layer while its Image still catches clicks.
                    if(_param_int == 1)
                        bg_canvas_group.alpha = _param_float;
                    
                    fcUIButton ui_button = _background.AddComponent<fcUIButton>();
                    // No press sound from the button itself; _BackgroundCallcabkFunc plays its own
                    // sound instead.
                    ui_button.soundNamePressRelease = string.Empty;
                    ui_button.onClick.AddListener(_BackgroundCallcabkFunc); 
                }
            }
                break;

            case fcE_TutorialButton_Type.CopyButton:
            {
                // _CreateCopyButton uses _cursor whenever ShowCursor is on, so the cursor has to
                // be built before any target is cloned.
                _CreateCursor();


                string find_obj_name = string.Empty;

                GameObject parent_obj = null;
                //Find parent obj
                if (_parent_name.Length > 0)
                {
                    // GameObject.Find matches active objects only, and a name containing slashes
                    // is read as a hierarchy path.
                    parent_obj = GameObject.Find(_parent_name);
                    find_obj_name = _parent_name;
                }

                //Find parent child
                GameObject find_object = null;
                if (_object_name.Length > 0)
                {

                    // With no parent found, Object falls back to a scene-wide search, but Script
                    // needs a parent and leaves the target null.
                    if (_find_type == fcE_TutorialFind_Type.Object)
                    {
                        if (parent_obj != null)
                        {
                            find_object = fcUIUtil.FindChild(parent_obj, _object_name);
                        }
                        else
                        {
                            find_object = GameObject.Find(_object_name);
                        }

                    }
                    else if (_find_type == fcE_TutorialFind_Type.Script)
                    {
                        if (parent_obj != null)
                        {
                            // Type.GetType resolves a bare type name only from the calling
                            // assembly and the core library, so types elsewhere need an
                            // assembly-qualified name.
                            System.Type type = System.Type.GetType(_object_name);
                            if (type != null)
                            {
                                // GetComponentInChildren also checks the parent itself and returns
                                // the first active match.
                                Component find_script = parent_obj.GetComponentInChildren(type);
                                if (find_script != null)
                                {
                                    find_object = find_script.gameObject;
                                }
                            }
                            else
                            {
                                _LogTutorialError("Tutorial not found script!!! [" + _object_name + "]");
                            }
                        }
                    }

                    find_obj_name = _object_name;
                }
                else
                {
                    // With no ObjectName the parent itself is the target; with neither name set
                    // the target stays null and the error branch runs.
                    find_object = parent_obj;
                }

                if (find_object != null)
                {
                    _CreateCopyButton(find_object);
                }
                else
                {
                    _LogTutorialError("Tutorial not found object - " + find_obj_name);
                }
            }
                break;

            case fcE_TutorialButton_Type.DragItemButton:
            {
                _CreateCursor();

                GameObject parent_obj = null;
                //Find parent obj
                if (_parent_name.Length > 0)
                {
                    parent_obj = GameObject.Find(_parent_name);
                }

                // Unlike CopyButton, this case requires a parent and has no scene-wide search.
                if (parent_obj == null)
                {
                    _LogTutorialError("Tutorial not found object - " + _parent_name);
                    break;
                }

                string find_obj_name = string.Empty;

              
                GameObject find_object = null;

                if (_object_name.Length > 0)
                {
                    find_object = _GetFindObjectList(parent_obj,_find_type,_object_name, _object_index);
                    find_obj_name = _object_name;
                }
                else
                {
                    find_object = parent_obj;
                }

                // Optional second level inside the first match, e.g. ObjectName Slot with
                // ObjectIndex 2 and ChildName Icon with ChildIndex 0 targets the first Icon under
                // the third Slot.
                if (find_object != null && _child_name.Length > 0)
                {
                    parent_obj = find_object;
                    find_object = _GetFindObjectList(parent_obj, _find_type, _child_name, _child_index);
                    find_obj_name = _child_name;

                }


                if (find_object != null)
                {
                    _CreateCopyButton(find_object);
                }
                else
                {
                    _LogTutorialError("Tutorial not found object - " + find_obj_name);
                }
            }
                break;
            case fcE_TutorialButton_Type.Character:
                {
                    _CreateCursor();

                    // Without the battle root the case ends with the cursor still inactive, so
                    // nothing is shown.
                    var battle_root = GameObject.Find("Root_CharacterObject");
                    if(battle_root == null)
                        break;

                    // Characters are matched by comparing the hash of ObjectName with
                    // characterInfo.p_Hash, within the chosen team.
                    uint target_hash = _object_name.Hash();
                    

                    TeamType team_type = TeamType.MonsterTeam;
                    try
                    {
                        team_type = (TeamType)System.Enum.Parse(typeof(TeamType), _param_string);
                    }
                    catch
                    {
                        // An unparseable ParamString selects the monster team.
                        team_type = TeamType.MonsterTeam;
                    }
                    

                    GameObject find_character = null;
                    
                    var animation_list = battle_root.GetComponentsInChildren<fcAnimationController>();

                    for (int i = 0; i < animation_list.Length; i++)
                    {
                        if(animation_list[i].character == null)
                            continue;
                        if(animation_list[i].character.teamType != team_type)
                            continue;
                        
                        if (target_hash == animation_list[i].character.characterInfo.p_Hash)
                        {
                            find_character = animation_list[i].character.characterObject;
                            
                            _find_character = animation_list[i].character;
                            break;
                        }
                    }

                    // With no hash match, the first character of that team is used instead.
                    if (find_character == null)
                    {
                        for (int i = 0; i < animation_list.Length; i++)
                        {
                            if(animation_list[i].character == null)
                                continue;
                            
                            if(animation_list[i].character.teamType != team_type)
                                continue;

                            find_character = animation_list[i].character.characterObject;
                            
                            _find_character = animation_list[i].character;
                            
                            break;
                        }
                    }

                    // With ShowCursor false, _CreateCursor leaves _cursor null and no pointer is
                    // shown.
                    if (_cursor != null)
                        _cursor.SetActive(true);
                    

                    if (find_character != null && _cursor != null)
                    {
                        // No clone is made here; fcTutorialCursor keeps the cursor over the
                        // character's screen position every frame.
                        var tutorial_cursor = _cursor.AddComponent<fcTutorialCursor>();
                        tutorial_cursor.SetCharacterPosition(find_character.transform.position);
                    }
                }
                break;
            
            case fcE_TutorialButton_Type.ConditionButton:
                {
                    _CreateCursor();
        
                    GameObject parent_obj = null;
                    //Find parent obj
                    if (_parent_name.Length > 0)
                    {
                        parent_obj = GameObject.Find(_parent_name);
                    }
        
                    if (parent_obj == null)
                    {
                        _LogTutorialError("Tutorial not found object - " + _parent_name);
                        break;
                    }
        
                    // Here ObjectName is a component type name, not an object name; the first
                    // component of that type whose conditions all hold is used.
                    GameObject copy_object = _FindConditionObject(parent_obj, _object_name);
                    if (copy_object == null)
                    {
                        _LogTutorialError("Tutorial not found object - " + _object_name);
                        break;
                    }
                    
        
                    if (_param_int == 1)
                    {
                        _CreateCopyButton(copy_object);
                        
                    }
                    else
                    {
                        // Otherwise the clone is the child named ChildName inside the matched
                        // object.
                        var child_object = fcUIUtil.FindChild(copy_object, _child_name);
                        if (child_object != null)
                        {
                            _CreateCopyButton(child_object);
                        }
                        else
                        {
                            _LogTutorialError("Tutorial not found object - " + _child_name);        
                        }
                    }
                }
                break;
            case fcE_TutorialButton_Type.ScrollCondtionButton:
            {
                _CreateCursor();

                GameObject parent_obj = null;
                //Find parent obj
                if (_parent_name.Length > 0)
                {
                    parent_obj = GameObject.Find(_parent_name);
                }

                if (parent_obj == null)
                {
                    _LogTutorialError("Tutorial not found object - " + _parent_name);
                    break;
                }

                // ObjectName names the scroll view under the parent, and that object must carry
                // fcUI_ScrollRect.
                GameObject find_object = fcUIUtil.FindChild(parent_obj, _object_name);

                if (find_object == null)
                {
                    _LogTutorialError("Tutorial not found object - " + _object_name);
                    break;
                }


                var scroll_rect = find_object.GetComponent<fcUI_ScrollRect>();
                if(scroll_rect == null)
                {
                    _LogTutorialError("Tutorial not support script[fcUI_ScrollRect] - " + _object_name);
                    break;
                }

                // ChildName is the component type of the list items; the first item whose
                // conditions hold is chosen.
                GameObject condition_object = _FindConditionObject(find_object, _child_name);

                if (condition_object == null)
                {
                    _LogTutorialError("Tutorial not found object - " + _child_name); 
                    break;
                }






                // The focus is requested before cloning because _CreateCopyButton takes the
                // original's world position at the moment it runs.
                scroll_rect.SetFocusChildObject(condition_object, true);

                if (_param_int == 1)
                {
                    _CreateCopyButton(condition_object);
                        
                }
                else
                {
                    
                    var child_object = fcUIUtil.FindChild(condition_object, _param_string);
                    if (child_object != null)
                    {
                        _CreateCopyButton(child_object);
                    }
                    else
                    {
                        _LogTutorialError("Tutorial not found object - " + _param_string);        
                    }
                }
            }
                break;
        }


        // Runs after every case, including those left early, so the tutorial canvas ends on the UI
        // camera whatever _CreateCopyButton assigned.
        Canvas tutorial_canvas = fcSingleton<fcUIManager>.Instance.GetCanvas(fcE_Canvas_SortOrder.Tutorial);
        tutorial_canvas.worldCamera = fcSingleton<fcUIManager>.Instance.uiCamera;
    }

    /// <summary>
    /// Returns the GameObject of the first component of the type named script_name under
    /// parent_object, itself included, whose every entry in _condition_list holds; null when the
    /// type is unknown or nothing matches, and with an empty condition list the first non-null
    /// component wins.
    /// </summary>
    private GameObject _FindConditionObject(GameObject parent_object, string script_name)
    {
        System.Type type = System.Type.GetType(script_name);
        if (type == null)
        {   
            _LogTutorialError("Tutorial not found script - " + script_name);
            return null;
        }

        Component[] find_component_list = parent_object.GetComponentsInChildren(type);

        if (find_component_list.Length == 0)
            return null;
        
        GameObject find_object = null;

        for (int i = 0; i < find_component_list.Length; i++)
        {
            if (find_component_list[i] == null)
                continue;

            Component find_component = find_component_list[i];

            bool is_equal_condition = true;
            for (int j = 0; j < _condition_list.Count; j++)
            {
                ConditionInfo condition_info = _condition_list[j];
                // Each condition starts false and has to set true; the first failing condition
                // stops checks on that component.
                is_equal_condition = false;
                
                switch (condition_info._condition_type)
                {
                    case fcE_TutorialScriptCondition_Type.Character_HP:
                    {
                        var icharacter = find_component as fcUI_ICharacter;
                        if (icharacter == null)
                        {
                            // A component lacking the required interface fails this condition
                            // rather than being skipped.
                            _LogTutorialError("Tutorial not support script[fcUI_ICharacter] - " + find_component.name);                            
                        }
                        else
                        {
                            if(icharacter.p_character == null)
                                break;
                            
                            float hp_ratio = icharacter.p_character.characterInfo.p_Hp / icharacter.p_character.characterInfo.p_Max_hp;
                            // ParamFloat is a percentage: 30 gives a threshold of 0.3, so a ratio
                            // of 0.25 matches and 0.5 does not.
                            if (hp_ratio <= (condition_info._param_float * 0.01f))
                            {
                                is_equal_condition = true;
                            }
                        }
                    }
                        break;
                    
                    case fcE_TutorialScriptCondition_Type.HeroInfo_HeroKey:
                    {
                        var ihero_info = find_component as fcUI_IHeroInfo;
                        if (ihero_info == null)
                        {
                            _LogTutorialError("Tutorial not support script[fcUI_IHeroInfo] - " + find_component.name);
                        }
                        else
                        {
                            if(ihero_info.p_hero_info == null)
                                break;
                            
                            // A missing hero info fails the condition; otherwise ParamInt must
                            // equal hero_key.
                            is_equal_condition = condition_info._param_int == ihero_info.p_hero_info.hero_key;
                        }

                    }
                        break;
                    case fcE_TutorialScriptCondition_Type.DataInfo_Key:
                    {
                        var icommon_data = find_component as fcUI_IDataInfo;
                        if (icommon_data == null)
                        {
                            _LogTutorialError("Tutorial not support script[fcUI_IDataInfo] - " + find_component.name);
                        }
                        else
                        {
                            // A key of zero is treated as no data and fails the condition.
                            if (icommon_data.p_data_key == 0)
                            {
                                _LogTutorialError("Tutorial not found key[fcUI_IDataInfo] - " + find_component.name + "[key:" + condition_info._param_int.ToString() + "]" );       
                            }
                            else
                            {
                                is_equal_condition = condition_info._param_int == icommon_data.p_data_key;  
                            }
                        }
                    }
                        break;
                    case fcE_TutorialScriptCondition_Type.ShopInfo_Key:
                    {
                        var ishop_info = find_component as fcUI_IShopInfo;
                        if (ishop_info == null)
                        {
                            _LogTutorialError("Tutorial not support script[fcUI_IShopInfo] - " + find_component.name);    
                        }
                        else
                        {
                            if (ishop_info.p_data_key == 0)
                            {
                                _LogTutorialError("Tutorial not found key[fcUI_IShopInfo] - " + find_component.name + "[key:" + condition_info._param_int.ToString() + "]" );       
                            }
                            else
                            {
                                // Shop items must match both the product type name in ParamString
                                // and the key in ParamInt.
                                if(ishop_info.p_product_type.ToString() != condition_info._param_string)
                                    break;
                                
                                is_equal_condition = condition_info._param_int == ishop_info.p_data_key; 
                            }
                        }
                    }
                        break;
                }

                if (is_equal_condition == false)
                    break;
            }

            
            
            
            if(is_equal_condition)
            {
                find_object = find_component.gameObject;
                break;
            }

        }
        
        return find_object;

    }

    /// <summary>
    /// Builds the shared cursor at most once; it returns early when the cursor is hidden or already
    /// built, so _cursor stays null while ShowCursor is false.
    /// </summary>
    private void _CreateCursor()
    {
        if (_show_cursor == false)
            return;

        if (_cursor != null)
            return;

        Canvas cursor_canvas = fcSingleton<fcTutorialManager>.Instance.GetCursorCanvas();

        GameObject cursor_prefab = fcResourceManager.LoadPrefab("UIT_Cursor");

        fcUIUtil.CreateUIInstanceObject(out _cursor, cursor_prefab, cursor_canvas.gameObject,"Tutorial_Cursor");
        fcUIUtil.SetLayerRecursively(_cursor, fcLayer.p_ui);

        // Stays inactive until a case places it.
        _cursor.SetActive(false);

        _cursor.transform.localScale = new Vector3(1.5f, 1.5f, 1);
        
        var canvas_group = _cursor.GetComponent<CanvasGroup>();
        if (canvas_group == null)
        {
            canvas_group = _cursor.AddComponent<CanvasGroup>();
        }
        // The group must take raycasts so a click on the cursor reaches the button added below.
        canvas_group.interactable = true;
        canvas_group.blocksRaycasts = true;
        
        
        fcUIButton ui_button = _cursor.AddComponent<fcUIButton>();

         
        ui_button.soundNamePressRelease = fcSingleton<fcSoundManager>.Instance.GetFileName(fcE_SOUND_TYPE.COMMON_TUTORIALGUIDE_BUTTON_1);
        ui_button.transition = Selectable.Transition.None;


        ui_button.onClick.AddListener(_CallbackFunc);
    }

    /// <summary>
    /// Clones the target onto the cursor canvas at the same place, size and scale, disables the
    /// clone's root button and toggle, sorts it above via its own canvas, and sets the cursor on
    /// the target.
    /// </summary>
    private void _CreateCopyButton(GameObject find_object)
    {
        // Kept for OriginInvoke; the toggle is looked up only when there is no button.
        _origion_button = find_object.GetComponentInChildren<fcUIButton>();
        if (_origion_button == null)
        {
            _origion_toggle = find_object.GetComponentInChildren<fcUIToggle>();
        }

        Canvas canvas = find_object.GetComponentInChildren<Canvas>();
        //Find root canvas
        if (canvas == null)
        {
            // Without a Canvas in the target, the first Canvas under its scene root is used, and
            // its root canvas camera is lent to the tutorial canvas.
            canvas = find_object.transform.root.GetComponentInChildren<Canvas>();
        }

        //tutorial canvas camera setting
        Canvas tutorial_canvas = fcSingleton<fcUIManager>.Instance.GetCanvas(fcE_Canvas_SortOrder.Tutorial);
        tutorial_canvas.worldCamera = canvas.rootCanvas.worldCamera;

        //Copy button setting
        Canvas cursor_canvas = fcSingleton<fcTutorialManager>.Instance.GetCursorCanvas();

        // Keeping world position clones the whole target hierarchy under the cursor canvas where
        // the original sits.
        _copy_object = GameObject.Instantiate(find_object, cursor_canvas.transform, true);

        Image[] origin_list = find_object.GetComponentsInChildren<Image>(true);
        Image[] copy_list = _copy_object.gameObject.GetComponentsInChildren<Image>(true);
        // Pairs images by index, which lines up because the clone has the same hierarchy and both
        // arrays include inactive children.
        for (int i = 0; i < origin_list.Length; i++)
        {
            copy_list[i].overrideSprite = origin_list[i].overrideSprite;
        }

        RectTransform copy_rect = _copy_object.GetComponent<RectTransform>();
        if (copy_rect != null)
        {
            copy_rect.sizeDelta = find_object.GetComponent<RectTransform>().sizeDelta;
        }

        _copy_object.transform.position = find_object.transform.position;

        // The original's world scale becomes the clone's local scale under the cursor canvas.
        _copy_object.transform.localScale = find_object.transform.lossyScale;

        fcUIUtil.SetLayerRecursively(_copy_object, fcLayer.p_ui);

        if (_show_cursor)
        {
            _cursor.SetActive(true);
            // Parenting to the target and zeroing anchoredPosition3D puts the cursor on the
            // target's anchor point; moving it back to the cursor canvas keeps that world
            // position.
            _cursor.transform.SetParent(find_object.transform);
            _cursor.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            _cursor.transform.SetParent(cursor_canvas.transform);
        }


        // Disabling the clone's root toggle and button keeps them from responding to input.
        if (_copy_object.GetComponent<fcUIToggle>() != null)
        {
            _copy_object.GetComponent<fcUIToggle>().enabled = false;
        }

        if (_copy_object.GetComponent<fcUIButton>() != null)
        {
            _copy_object.GetComponent<fcUIButton>().enabled = false;
        }

        Canvas copy_canvas = _copy_object.GetComponent<Canvas>();
        if (copy_canvas == null)
        {
            copy_canvas = _copy_object.AddComponent<Canvas>();
        }
        // Override sorting lets the clone draw at the sorting order the tutorial manager supplies.
        copy_canvas.overrideSorting = true;
        copy_canvas.sortingOrder = fcSingleton<fcTutorialManager>.Instance.p_ui_sorting_order;

    }

    /// <summary>
    /// Returns the match at index among children named child_name (Object) or components of that
    /// type (Script), or null when there are fewer matches, e.g. index 3 with three matches gives
    /// null.
    /// </summary>
    private GameObject _GetFindObjectList(GameObject parent_object, fcE_TutorialFind_Type find_type, string child_name, int index)
    {
        GameObject find_object = null;

        if (find_type == fcE_TutorialFind_Type.Object)
        {
            List<GameObject> find_object_list = fcUIUtil.FindChildList(parent_object, child_name);
            
            if (find_object_list.Count > 0 && index < find_object_list.Count)
            {
                find_object = find_object_list[index];
            }
        }
        else if (find_type == fcE_TutorialFind_Type.Script)
        {
            System.Type type = System.Type.GetType(child_name);
            if (type != null)
            {
                Component[] find_script = parent_object.GetComponentsInChildren(type);
                if (find_script.Length > 0 && index < find_script.Length)
                {
                    find_object = find_script[index].gameObject;
                }
            }
            else
            {
                _LogTutorialError("Tutorial not found script!!! [" + child_name + "]");
            }
        }

        return find_object;
    }

    public void End()
    {
        if (_cursor != null)
        {
            GameObject.Destroy(_cursor);
        }
        if (_copy_object != null)
        {
            GameObject.Destroy(_copy_object);
        }
        if (_background != null)
        {
            GameObject.Destroy(_background);
        }
        
        // Clearing the fields matters because the Background case and _CreateCursor build their
        // objects only while the field is null.
        _cursor = null;
        _copy_object = null;
        _background = null;
    }

    
    //배경 클릭시 호출
    private void _BackgroundCallcabkFunc()
    {
        // Only background clicks that do something play the talk sound.
        if(_func_type != fcE_TutorialFunc_Type.None)
            fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.COMMON_QUESTTALK_1, true);

        _CallbackFunc();
    }

    private void _CallbackFunc()
    {
        // Clicks within half a second of Execute are ignored, e.g. Execute at 10.0 s drops a click
        // at 10.3 s and handles one at 10.6 s.
        if((Time.realtimeSinceStartup - _delay_time) < 0.5f)
            return;
        
        switch (_func_type)
        {
            // None does nothing, so the background only blocks input.
            case fcE_TutorialFunc_Type.None:
                break;
            case fcE_TutorialFunc_Type.CallBack:
                if (_callback != null)
                {
                    _callback(this);
                }
                break;
            case fcE_TutorialFunc_Type.OriginInvoke:
                // Replays the press, release and click events of the original button, or turns the
                // toggle on, so the real screen reacts as if it had been clicked.
                if (_origion_button != null)
                {
                    _origion_button.onPressDown.Invoke();
                    _origion_button.onPressUp.Invoke();
                    _origion_button.onClick.Invoke();
                }
                else if (_origion_toggle != null)
                {
                    _origion_toggle.isOn = true;
                }

                fcSingleton<fcTutorialManager>.Instance.NextStep();
                break;
            case fcE_TutorialFunc_Type.NextStep:
                fcSingleton<fcTutorialManager>.Instance.NextStep();
                break;
            case fcE_TutorialFunc_Type.FocusTarget:
                // Uses the character found by the Character case.
                fcSingleton<fcBattleManager>.Instance.SelectEnemyTarget(_find_character);
                fcSingleton<fcTutorialManager>.Instance.NextStep();
                break;
        }

    }

    private void _LogTutorialError(string contents)
    {
        if (fcSingleton<fcTutorialManager>.Instance.p_current_tutorial != null)
        {
        }
    }


}
