/*
 * A character viewer scene built on Unity's GUI. Awake sets up the download and resource managers
 * and starts loading the start bundles. It then scans the folders under Application.dataPath +
 * "/ResData/Character" for base and part prefabs to fill the combo box lists. Update steps through
 * a state machine: it waits for the start bundles, then for bundle caching, then loads the effect,
 * data and sound tables, and finally runs. While running, mouse clicks pick a character render UI.
 * Selections made in OnGUI only set flags, and Update acts on those flags, so loading and
 * destroying objects happens in Update and not inside OnGUI.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

public class fcCharacterMakerMain : MonoBehaviour
{
    #region GUI Things
    /// <summary>
    /// Combo boxes for the character, part and abnormal effect lists; ComboBox.List returns the
    /// chosen index and is compared with the stored index to detect a change.
    /// </summary>
    ComboBox _cbbCharacterLists = null;
    ComboBox _cbbCharacterPartLists = null;
    ComboBox _cbbAbnormalList = null;
    #endregion

    #region Render UI
    /// <summary>
    /// The render UI that is drawn in OnGUI and updated each Run frame; null until a character is
    /// loaded or clicked.
    /// </summary>
    fcCharacterRenderUI _currentCharacterRenderUi = null;
    /// <summary>
    /// Keyed by scene object, so clicking an object that already has a UI makes that UI current
    /// instead of building a second one.
    /// </summary>
    Dictionary<GameObject, fcCharacterRenderUI> _dicRenderedCharacterUI = new Dictionary<GameObject, fcCharacterRenderUI>();
    #endregion

    #region Character
    /// <summary>
    /// Parallel to _lstCharacterNames: index i in both lists refers to the same character, with the
    /// label here and the prefab file name there.
    /// </summary>
    List<GUIContent> _lstCharacterViewNames = new List<GUIContent>();
    List<string> _lstCharacterNames = new List<string>();
    #endregion

    #region Character Parts
    /// <summary>
    /// Maps a character label to the names of its part prefabs; only characters with at least one
    /// part file get an entry.
    /// </summary>
    Dictionary<string, List<GUIContent>>    _dicCharacterPartInfos = new Dictionary<string, List<GUIContent>>();
    /// <summary>
    /// A copy of the selected character's part names, rebuilt on every character change and shown
    /// in the part combo box.
    /// </summary>
    List<GUIContent> _lstCurrentCharacterPartInfos = new List<GUIContent>();
    #endregion
    
    #region inout effect
    GameObject _abnormalEffect = null;
    #endregion
    
    #region State Select
    /// <summary>
    /// -1 means nothing is selected, and the combo box then shows "Select Character" instead of
    /// indexing the list.
    /// </summary>
    int _selectedCharacterIndex = -1;
    /// <summary>
    /// Set by OnGUI and cleared by Update after it calls _ChangeCharacter.
    /// </summary>
    bool _isChangeCharacter = false;
    
    int _selectedCharacterPartIndex = -1;
    bool _isChangeCharacterPart = false;
    #endregion

    #region STep
    /// <summary>
    /// The steps run strictly in order; OnGUI draws nothing until Run is reached.
    /// </summary>
    enum Step
    {
        Start = 0,
        LoadStartBundle,
        StartCachingBundles,
        Run,
    }

    Step _step = Step.Start;
    #endregion

    #region abnormal_type
    /// <summary>
    /// Pairs of abnormal type and effect index, flattened from the effect manager; the pair at a
    /// combo index is what FindAbnormalEffectInfo receives.
    /// </summary>
    List<KeyValuePair<fcE_ABNORMAL_TYPE, int>> _lstAbnormalViewNames = new List<KeyValuePair<fcE_ABNORMAL_TYPE, int>>();
    #endregion

    #region test
    /// <summary>
    /// Text typed into the Key field; it is parsed as an int hero key when Load is pressed.
    /// </summary>
    string _key_number = string.Empty;
    /// <summary>
    /// Parent of every object created by "Load All Character"; once it is set, that button is no
    /// longer drawn.
    /// </summary>
    GameObject _all_characters = null;
    #endregion

    /// <summary>
    /// Must exist in the scene, because Init is called on it in the caching step without a null
    /// check.
    /// </summary>
    fcMakeFrameTestMissile _test_missile = null;

    #region Awake
    /// <summary>
    /// The managers are initialised before LoadStartBundles is called. The folder scan runs
    /// synchronously here, and setting the step to LoadStartBundle makes Update start polling.
    /// </summary>
    void Awake()
    {
        fcDownloadManager.Init(string.Empty);
        fcResourceManager.Init();
        fcResourceManager.LoadStartBundles();
        
        // Combobox init
        _cbbCharacterLists = new ComboBox();
        _cbbCharacterPartLists = new ComboBox();
        _cbbAbnormalList = new ComboBox();
        
        _selectedCharacterIndex = -1;

        // Pop Up List init
        _lstCharacterViewNames.Clear();
        _lstCharacterNames.Clear();
        _lstCurrentCharacterPartInfos.Clear();
        _dicCharacterPartInfos.Clear();

        _CollectCharacterDirectory();
        _test_missile = FindObjectOfType<fcMakeFrameTestMissile>();
        _step = Step.LoadStartBundle;
    }

    /// <summary>
    /// Walks two folder levels, Character/&lt;group&gt;/&lt;character&gt;/. It records every
    /// non-meta file whose lowercased name contains the lowercased folder name and "_base.prefab".
    /// For example, "ch_knight_base.prefab" in folder "knight" splits on '_' into
    /// ["ch","knight","base.prefab"], giving the label "knight". split[1] always exists because
    /// "_base.prefab" guarantees at least one underscore.
    /// </summary>
    private void _CollectCharacterDirectory()
    {
        // Load hero data
        System.IO.DirectoryInfo di = new DirectoryInfo(Application.dataPath + "/ResData/Character");

        if (di != null)
        {
            List<KeyValuePair<string, GUIContent>> lstCharacterNames = new List<KeyValuePair<string, GUIContent>>();
        
            var dirInfos = di.GetDirectories();
            for (int iidx = 0; iidx < dirInfos.Length; iidx++)
            {
                var dirSubInfos = dirInfos[iidx].GetDirectories();
                
                foreach (var subdir in dirSubInfos)
                {
                    System.IO.FileInfo[] subCharacterFiles = subdir.GetFiles();
                    // Lowercased so that the match against the file name is case-insensitive.
                    string upperDirName = subdir.Name.ToLower();

                    for (int i = 0; i < subCharacterFiles.Length; i++)
                    {
                        // Skips Unity meta files; otherwise "x_base.prefab.meta" would also match
                        // the prefab test below.
                        if (subCharacterFiles[i].Name.ToLower().Contains(".meta"))
                            continue;

                        if (subCharacterFiles[i].Name.ToLower().Contains(upperDirName) &&
                            subCharacterFiles[i].Name.ToLower().Contains("_base.prefab") )
                        {
                            string[] split = subCharacterFiles[i].Name.Split(new char[]{'_'});

                            // The key keeps the full file name with its extension; it is later
                            // passed to LoadPrefabAndInstantiateSetPos.
                            lstCharacterNames.Add( new KeyValuePair<string, GUIContent>(subCharacterFiles[i].Name, new GUIContent(split[1])));
                            
                            // Part files are gathered from the same folder under the label just
                            // computed.
                            _CollectCharacterSubDirectory(subdir.FullName, split[1]);
                        }
                    }
                }
            }

            // 정렬해서 추가하자
            lstCharacterNames.Sort( (KeyValuePair<string, GUIContent> x, KeyValuePair<string, GUIContent> y) => x.Value.text.CompareTo(y.Value.text));

            // The pairs were sorted by label above; splitting them here keeps both member lists in
            // the same sorted order.
            for ( int iidx = 0; iidx < lstCharacterNames.Count; ++iidx )
            {
                _lstCharacterNames.Add(lstCharacterNames[iidx].Key);
                _lstCharacterViewNames.Add(lstCharacterNames[iidx].Value);
            }
        }
    }
    
    /// <summary>
    /// Collects files in the character folder whose lowercased name contains "_parts.prefab". Each
    /// label is the text before the first '.', so "knight_helm_parts.prefab" becomes
    /// "knight_helm_parts". A label already in the dictionary keeps its first list, so when two
    /// folders share a label, the second folder's parts are dropped.
    /// </summary>
    private void _CollectCharacterSubDirectory(string full_path, string characterName)
    {
        // prefab 뿐만 아니라, parts 파일을 넣어줘야 한다.
        DirectoryInfo subdi = new DirectoryInfo(full_path);
        System.IO.FileInfo[] subCharacterSubFiles = subdi.GetFiles();

        List<GUIContent> contents = new List<GUIContent>();

        // 서브 파츠 
        for (int j = 0; j < subCharacterSubFiles.Length; j++)
        {
            if (subCharacterSubFiles[j].Name.ToLower().Contains(".meta"))
                continue;

            // The second test is case-sensitive, so a name whose extension is written in capitals
            // fails it even though it passed the lowercased first test.
            if (subCharacterSubFiles[j].Name.ToLower().Contains("_parts.prefab") && subCharacterSubFiles[j].Name.Contains(".prefab"))
            {
                string[] split = subCharacterSubFiles[j].Name.Split(new char[]{'.'});
                GUIContent newInfo = new GUIContent(split[0]);
                contents.Add(newInfo);
            }
        }

        if( contents.Count > 0 && ! _dicCharacterPartInfos.ContainsKey(characterName) )
            _dicCharacterPartInfos.Add(characterName, contents);
    }

    /// <summary>
    /// Appends the text before the first '.' of every file whose name contains ".prefab"
    /// (case-sensitive) to targetList, skipping names that contain ".meta"; the list is added to,
    /// not cleared.
    /// </summary>
    private void _CollectSubMeshInfo(System.IO.FileInfo[] subCharacterFiles, ref List<GUIContent> targetList)
    {
        for (int i = 0; i < subCharacterFiles.Length; i++)
        {
            if (subCharacterFiles[i].Name.Contains(".meta"))
                continue;

            if (subCharacterFiles[i].Name.Contains(".prefab"))
            {
                string[] split = subCharacterFiles[i].Name.Split(new char[] { '.' });

                GUIContent newInfo = new GUIContent(split[0]);
                targetList.Add(newInfo);
            }
        }
    }
    #endregion

    void Start()
    {
    }

    /// <summary>
    /// Returns true only for an object without a UI yet. In that case it builds the UI, makes it
    /// current, adds an fcAnimationController if none is attached, and passes the object's name to
    /// SetCharacterDataInfo. It returns false without changing the current UI, so the caller
    /// decides what to select.
    /// </summary>
    bool _CreateCharacterRenderUI(GameObject targetObject)
    {
        if (_dicRenderedCharacterUI.ContainsKey(targetObject) == false)
        {
            fcCharacterRenderUI newRenderUI = new fcCharacterRenderUI(targetObject);
            _dicRenderedCharacterUI.Add(targetObject, newRenderUI);
            _currentCharacterRenderUi = newRenderUI;

            if ( null == targetObject.GetComponent<fcAnimationController>() )
            {
                targetObject.AddComponent<fcAnimationController>();
            }

            _currentCharacterRenderUi.SetCharacterDataInfo(targetObject.name);

            return true;
        }

        return false;
    }
    
	// Update is called once per frame
	void Update () {
        switch (_step)
        {
            case Step.Start:
                break;

            case Step.LoadStartBundle:
                // Polled every frame; since the step changes right after, StartCachingBundles is
                // called exactly once.
                if (fcResourceManager.IsCompleteLoadStartBundles() == false)
                    break;

                fcResourceManager.StartCachingBundles();
                _step = Step.StartCachingBundles;
                break;

            case Step.StartCachingBundles:
                if (fcResourceManager.IsBundleLoadComplete() == false)
                    break;

                string errString = string.Empty;
                // The abnormal list is filled only if the effect list loads; otherwise the
                // abnormal combo box stays empty.
                if (fcSingleton<fcEffectManager>.Instance.LoadDataEffectList(ref errString) == true)
                {
                    foreach (var sublist in fcSingleton<fcEffectManager>.Instance.p_abnormal_effect_list.Values)
                    {
                        for (int iidx = 0; iidx < sublist.Count; ++iidx)
                        {
                            _lstAbnormalViewNames.Add(new KeyValuePair<fcE_ABNORMAL_TYPE, int>(sublist[iidx]._abnormal_type, sublist[iidx]._index));
                        }
                    }
                   
                }

                // The results of LoadData and LoadDataSoundList do not stop the scene, which moves
                // on to Run either way.
                if (fcSingleton<fcDataManager>.Instance.LoadData(false) == false)
                {
                }
                
                if( fcSingleton<fcSoundManager>.Instance.LoadDataSoundList() == false )
                {
                }
                _test_missile.Init();
                
                _step = Step.Run;
                break;
            case Step.Run:
                // A click casts an unlimited-length ray from the main camera. Only a hit
                // GameObject carrying an Animator counts. A miss returns from Update, so the
                // change flags and OnUpdate below wait until the next frame.
                if (Input.GetMouseButtonUp(0))
                {
                    if (Camera.main != null)
                    {
                        Ray mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);

                        RaycastHit mouseHit = new RaycastHit();

                        if( Physics.Raycast(mouseRay, out mouseHit, float.PositiveInfinity) == false)
                        {
                            return;
                        }

                        // ani가 check해서..
                        Animator aniobj = mouseHit.collider.gameObject.GetComponent<Animator>();
                        if (aniobj == null)
                            return;


                        // On false the object already has a UI, so the dictionary lookup cannot
                        // fail here.
                        if (_CreateCharacterRenderUI(mouseHit.collider.gameObject) == false)
                            _currentCharacterRenderUi = _dicRenderedCharacterUI[mouseHit.collider.gameObject];
                    }
                }

                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    Application.Quit();
                }

                if (_isChangeCharacter)
                {
                    // _selectedCharacterIndex was set by OnGUI in the same pass that raised the
                    // flag, so it indexes _lstCharacterNames.
                    _ChangeCharacter(_lstCharacterNames[_selectedCharacterIndex]);
                    _isChangeCharacter = false;
                }

                if (_isChangeCharacterPart)
                {
                    _ChangeCharacterPart( );
                    _isChangeCharacterPart = false;
                }               

                if (_currentCharacterRenderUi != null)
                {
                    _currentCharacterRenderUi.OnUpdate();
                }
                break;
        }
	}

    /// <summary>
    /// Draw order is the character and part lists, the current render UI, the abnormal list, then
    /// the load-all button.
    /// </summary>
    void OnGUI()
    {
        if (_step != Step.Run)
            return;

        // Character selection
        _OnGUICharacterList(new Rect(10, 10, 120, 20));
        // Character Information
        if (_currentCharacterRenderUi != null)
            _currentCharacterRenderUi.RenderUI(50.0f);
        // Abnormal Info
        _OnGUIAbnormalList(new Rect(150, 10, 120, 20));
        // 전체 캐릭터를 로드하는 버튼
        OnGUI_LoadAllCharacter(new Rect(300, 10, 120, 20));
    }

    /// <summary>
    /// Places every character in rows. x starts at -10, and each character with a CapsuleCollider
    /// advances x by its diameter plus 2; one without a collider advances it by 3. For radius 0.5,
    /// the first one lands at x = -10 + 1 + 2 = -7, and the row depth max_col becomes 2.5.
    /// </summary>
    void OnGUI_LoadAllCharacter( Rect rt )
    {
        if( _all_characters != null )
            return;

        if( GUI.Button(rt, "Load All Character") == true )
        {
            float x = -10.0f;
            float z = 0.0f;
            float max_col = 0.0f;
            
            if( _all_characters )
                DestroyImmediate(_all_characters);

            _all_characters = new GameObject("All_Characters");

            for( int iidx = 0; iidx < _lstCharacterNames.Count; ++iidx )
            {    
                GameObject character = fcResourceManager.LoadPrefabAndInstantiateSetPos(_lstCharacterNames[iidx]);
                fcCombineCharacter.Change_BaseParts(character, fcE_Preload_Type.None);
                fcCombineCharacter.AttachAnimatorController(character, fcE_GAME_SCENE_TYPE.BattleScene);

                CapsuleCollider cc = character.GetComponent<CapsuleCollider>();

                if( cc )
                {
                    character.transform.position = new Vector3(x += cc.radius * 2 + 2, 0, z);

                    max_col = Mathf.Max(cc.radius + 2 , max_col );
                } else
                {
                    character.transform.position = new Vector3(x += 3, 0, z);
                }

                character.transform.parent = _all_characters.transform;

                // The wrap is checked after placement, so the character that pushes x past 20
                // stays on the current row, and the next row starts max_col further along -z.
                if( x > 20 )
                {
                    x = -10;
                    z -= max_col;
                    max_col = 0;
                }
            }
        }
    }

    /// <summary>
    /// The Key/Load row bypasses the change flag and calls _ChangeCharacter directly with the
    /// hero's _hero_prefab. _selectedCharacterIndex is left as it is, so the part list follows the
    /// combo box choice. Exceptions from parsing or from the lookup are caught and discarded.
    /// </summary>
    void _OnGUICharacterList(Rect rt)
    {
        if (_cbbCharacterLists == null)
            return;

        int idx = _cbbCharacterLists.List(rt, _selectedCharacterIndex == -1 ? "Select Character" : _lstCharacterViewNames[_selectedCharacterIndex].text, _lstCharacterViewNames.ToArray());
        
        if (_selectedCharacterIndex != idx)
        {
            _selectedCharacterIndex = idx;
            _isChangeCharacter = true;
        }

        // Character Part list
        rt.y += 30.0f;



        // The part combo box is shown only when the current character has parts.
        if (_lstCurrentCharacterPartInfos.Count > 0)
        {
            int partIndex = _cbbCharacterPartLists.List(rt, _selectedCharacterPartIndex == -1 ? "Select Part " : _lstCurrentCharacterPartInfos[_selectedCharacterPartIndex].text, _lstCurrentCharacterPartInfos.ToArray());
            if (_selectedCharacterPartIndex != partIndex)
            {
                _selectedCharacterPartIndex = partIndex;
                _isChangeCharacterPart = true;
            }
        }

        rt.y += 30.0f;
        GUI.Label(new Rect(rt.x, rt.y, 30, 20), "Key");
        _key_number = GUI.TextField(new Rect(rt.x + 30, rt.y, 40, 20), _key_number);
        if( GUI.Button(new Rect(rt.x + 70, rt.y, 40, 20), "Load") == true )
        {
            int number = 0;

            try{
                number = int.Parse(_key_number);

                fcDataInfoHero heroData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(number, fcE_DATAINFO_TYPE.Hero);

                if( heroData != null )
                {
                    _ChangeCharacter(heroData._hero_prefab);
                } else
                {

                }

            }catch( Exception e )
            {

            }
        }
    }

    /// <summary>
    /// The current UI and its object are destroyed before the new prefab loads; if loading returns
    /// null, no current UI remains. Base parts and the BattleScene animator controller are applied
    /// before the render UI is built.
    /// </summary>
    void _ChangeCharacter(string character_name)
    {
        if( _currentCharacterRenderUi != null )
        {
            _currentCharacterRenderUi.DestroyObject();
            DestroyObject(_currentCharacterRenderUi._gameObject);
            _currentCharacterRenderUi = null;
        }

        GameObject character = fcResourceManager.LoadPrefabAndInstantiateSetPos(character_name);

        if (character == null)
            return;

        
        fcCombineCharacter.Change_BaseParts(character, fcE_Preload_Type.None);
        fcCombineCharacter.AttachAnimatorController(character, fcE_GAME_SCENE_TYPE.BattleScene);
        
        Update_CreateCharacterRenderUI(character);
    }

    /// <summary>
    /// Always resets the part selection to -1. It refills the part list from the dictionary using
    /// the label of the combo box selection, so parts follow _selectedCharacterIndex and not the
    /// loaded object.
    /// </summary>
    void Update_CreateCharacterRenderUI(GameObject objectCharacter)
    {
        if( null != objectCharacter )
        {
            this._CreateCharacterRenderUI(objectCharacter);

            // 서브 부품들을 콤보 박스에 갱신해 준다.
            _lstCurrentCharacterPartInfos.Clear();
            _selectedCharacterPartIndex = -1;

            if (_selectedCharacterIndex >= 0 && _selectedCharacterIndex < _lstCharacterViewNames.Count)
            {
                List<GUIContent> parts = new List<GUIContent>();

                if (_dicCharacterPartInfos.TryGetValue(_lstCharacterViewNames[_selectedCharacterIndex].text, out parts) == true)
                {
                    for (int iidx = 0; iidx < parts.Count; ++iidx)
                    {
                        _lstCurrentCharacterPartInfos.Add(new GUIContent(parts[iidx].text));
                    }                       
                }
            }
        }
    }

    /// <summary>
    /// The flag that leads here is raised only by the part combo box, so the index comes from the
    /// current part list.
    /// </summary>
    void _ChangeCharacterPart()
    {
        string changedPart = _lstCurrentCharacterPartInfos[_selectedCharacterPartIndex].text;
        _ChangeMesh(changedPart);
    }

    /// <summary>
    /// Reapplies the base parts to the current character's object, which must exist.
    /// </summary>
    void _ChangeMesh(string changeMeshName)
    {
        fcCombineCharacter.Change_BaseParts(_currentCharacterRenderUi._gameObject, fcE_Preload_Type.None);
    }

    #region Abnormal UI
    /// <summary>
    /// Labels are rebuilt from the type names on every OnGUI call. A pick spawns the matching
    /// effect at the marker position on the current character, using that character's rotation. The
    /// combo box is then reset once a character object exists.
    /// </summary>
    void _OnGUIAbnormalList(Rect rt)
    {
        if (_cbbCharacterLists == null)
            return;

        List<GUIContent> plist = new List<GUIContent>();

        for (int iidx = 0; iidx < _lstAbnormalViewNames.Count; ++iidx)
        {
            plist.Add(new GUIContent(_lstAbnormalViewNames[iidx].Key.ToString()));
        }

        int idx = _cbbAbnormalList.List(rt, "Select Abnormal", plist.ToArray());

        if (idx != -1)
        {
            if (_currentCharacterRenderUi != null )
            {
                if( _currentCharacterRenderUi._gameObject != null)
                {
                    fcAbnormalEffectInfo inout_info = fcSingleton<fcEffectManager>.Instance.FindAbnormalEffectInfo( _lstAbnormalViewNames[idx].Key, _lstAbnormalViewNames[idx].Value);

                    if (inout_info != null)
                    {
                        if (_abnormalEffect != null)
                            GameObject.Destroy(_abnormalEffect);

                        // battle에서는 계산으로 하지만 툴 상에서는 marker로만 구한다.
                        Vector3 apply_pos = fcEffectMarker.GetMakerPosition(_currentCharacterRenderUi._gameObject, inout_info.pos);

                        fcEffectObject e_object = fcSingleton<fcEffectManager>.Instance.CreateEffect( inout_info._buffEffect, apply_pos, _currentCharacterRenderUi._gameObject.transform.rotation, 1.0f, true);

                        if( e_object != null )
                        {
                            // A null effect is skipped; a created one receives 3.0 through
                            // SetDestroyLoop.
                            e_object.SetDestroyLoop(3.0f);
                        }
                    }
                    _cbbAbnormalList.Reset();
                }
            }
        }

    }
    #endregion
}
