/// <summary>
/// Drives timed animation events for a character. The MonoBehaviour gets the character's frame tree
/// from a shared cache keyed by object name, or loads it from JSON, and keeps its own clone. On
/// each Update it turns the Animator's state time into seconds within the current loop and fires
/// each event whose time has been reached. SetChangeAnimation must be called when the clip changes:
/// it ends the old event lists and takes new ones from the fcFrameAnim named after the clip.
/// fcFrameEdit is the JSON-backed tree node base, and the decal, effect, tag, dissolve and
/// lerp-direction classes are fcFrameBase events whose _AddChild returns null.
/// </summary>
[System.Serializable]
public class fcFrameData : UnityEngine.MonoBehaviour
{
    private UnityEngine.AnimationClip _animClip;

    private UnityEngine.Animator _animator;

    /// <summary>
    /// Position in _lstDefaultFrames of the next event to fire. Update stores the value returned by
    /// _UpdateFrames here, so events that have already fired are not run again within one pass of
    /// the clip.
    /// </summary>
    private int _defaultEvent;

    /// <summary>
    /// Position in _lstIndexFrames of the next event to fire, kept in the same way as
    /// _defaultEvent.
    /// </summary>
    private int _indexEvent;

    /// <summary>
    /// Zeroed by SetChangeAnimation and increased by Update, but the event times are read from
    /// GetAnimationTime.
    /// </summary>
    private float _frameDeltaTime;

    private fcFrameAnim _frameAnim;

    /// <summary>
    /// Events for the non-zero index passed to SetChangeAnimation. It stays null when that index is
    /// 0.
    /// </summary>
    private System.Collections.Generic.List<fcFrameBase> _lstIndexFrames;

    /// <summary>
    /// Events from GetFrameData(0) of the current fcFrameAnim. It is null when no fcFrameAnim
    /// matches the clip name.
    /// </summary>
    private System.Collections.Generic.List<fcFrameBase> _lstDefaultFrames;

    private int _index;

    /// <summary>
    /// Renderers under this object, found once in Start. Renderers added later are not checked by
    /// isVisible.
    /// </summary>
    private UnityEngine.Renderer[] _lstRender;

    private bool _isVisible;

    public const string FRAME_DATA_NAME = "FrameData_";

    public const string FRAME_DATA_EXTENTION = "_Json.json";

    public const string FRAME_DATA_LOBBY_EXTENTION = "_Lobby_Json.json";

    [UnityEngine.HideInInspector]
    public SimpleJSON.JSONNode p_frameJson = new SimpleJSON.JSONNode();

    /// <summary>
    /// Integer part of normalizedTime as of the previous Update. _UpdateFrames compares it with the
    /// current value to detect that a looping clip has wrapped.
    /// </summary>
    private int _loopCount;

    /// <summary>
    /// Per-instance copy of the character's frame tree. If loading fails it keeps this initial
    /// instance, so the lookups in Start and SetChangeAnimation work on that instance.
    /// </summary>
    private fcFrameCharacter _frameCharacter = new fcFrameCharacter();

    /// <summary>
    /// Maps each Animator state name to the first fcFrameAnim that lists it. Later anims naming the
    /// same state are ignored.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, fcFrameAnim> _state_contains = new System.Collections.Generic.Dictionary<string, fcFrameAnim>();

    [UnityEngine.HideInInspector]
    public fcFrameCharacter p_frameCharacter
    {
        get
        {
            return _frameCharacter;
        }
    }

    public System.Collections.Generic.List<fcFrameBase> lstDefaultFrames
    {
        get
        {
            return _lstDefaultFrames;
        }
    }

    /// <summary>
    /// The Animator is fetched here so that Update and GetAnimationTime can use it. LoadJson
    /// fetches it again because it can run before Awake.
    /// </summary>
    private void Awake()
    {
        _animator = base.gameObject.GetComponent<UnityEngine.Animator>();
    }

    private void Start()
    {
        _lstRender = GetComponentsInChildren<UnityEngine.Renderer>();
        // Must run before the loop below, because the loop reads _frameCharacter, which LoadJson
        // replaces with a clone.
        LoadCharacterFrame();

        // GetChilds searches the whole tree but does not descend into a node once it matches, so
        // fcFrameAnim nodes nested inside another fcFrameAnim are not collected.
        System.Collections.Generic.List<fcFrameAnim> child_frames = this._frameCharacter.GetChilds<fcFrameAnim>();
        for (int i = 0; i < child_frames.Count; ++i)
        {
            fcFrameAnim frame_anim = child_frames[i];
            for (int j = 0; j < frame_anim.p_state_names.Count; ++j)
            {
                // A state name that is already registered keeps its first anim, so the order of
                // the anims decides which one wins.
                if (this._state_contains.ContainsKey(frame_anim.p_state_names[j]))
                {
                    continue;
                }
                this._state_contains.Add(frame_anim.p_state_names[j], frame_anim);
            }

            // Each anim prepares its attack and lerp-direction lists once, after the tree is
            // loaded.
            frame_anim.CollectAttackList();
            frame_anim.CollectLerpDirectionList();
        }
    }

    /// <summary>
    /// When a cached tree is passed in, no file is read: the method only clones it. When null is
    /// passed, it builds a new tree from JSON named after this object.
    /// </summary>
    public fcFrameCharacter LoadJson(fcFrameCharacter loaded_frame = null)
    {
        string object_name = base.gameObject.name;
        // Instances created with Instantiate carry a "(Clone)" suffix. Removing it lets every copy
        // share the same file and the same cache key, for example "Knight(Clone)" becomes
        // "Knight".
        object_name = object_name.Replace("(Clone)", string.Empty);
        string file_path = string.Empty;
        bool isResources = true;

        if (loaded_frame == null)
        {
            loaded_frame = new fcFrameCharacter();

            // Read again here instead of relying on Awake, so the lobby check also works when this
            // is called before Awake has run.
            this._animator = base.gameObject.GetComponent<UnityEngine.Animator>();
            if (this._animator.runtimeAnimatorController != null)
            {
                string anim_name = this._animator.runtimeAnimatorController.name;
                // Controllers whose name contains "_Lobby" or "_lobby" mark the tree as a lobby
                // variant before loading, so fcFrameCharacter can choose its data from that flag.
                if (anim_name.Contains("_Lobby") || anim_name.Contains("_lobby"))
                {
                    loaded_frame.p_is_lobby = true;
                }
            }

            // file_path is empty and isResources is true, so the file location is left to
            // fcFrameCharacter.LoadJson.
            bool result = loaded_frame.LoadJson(object_name, file_path, isResources);
            if (result == false)
            {
                return null;
            }

            this.p_frameJson = loaded_frame.p_jsonClass;

            // Runs only on freshly loaded trees; trees taken from the cache are cloned as they
            // are.
            loaded_frame.CollectFrameSort();
        }

        // The component keeps the clone while the caller receives loaded_frame, which
        // LoadCharacterFrame stores in the cache. Per-instance state, such as an effect's
        // _effectObject, therefore lives in the clone.
        this._frameCharacter = loaded_frame.Clone() as fcFrameCharacter;

        return loaded_frame;
    }

    private void Update()
    {
        // A clip of length 0 would make every event time unreachable and GetAnimationTime always
        // 0, so Update does nothing until a usable clip and a matching fcFrameAnim are set.
        if (this._animClip == null || this._animClip.length == 0 || this._frameAnim == null)
        {
            return;
        }

        if (this._lstDefaultFrames == null && this._lstIndexFrames == null)
        {
            return;
        }

        this._frameDeltaTime += UnityEngine.Time.deltaTime * this._animator.speed;
        float currentTime = this._frameDeltaTime;
        // The time actually used is the position within the current loop, in seconds. For example,
        // a normalizedTime of 2.25 on a 1.2 s clip gives 0.3 s.
        currentTime = this.GetAnimationTime();
        // Both lists are advanced with the same time, and each one keeps its own cursor.
        if (this._lstDefaultFrames != null)
        {
            this._defaultEvent = this._UpdateFrames(this._defaultEvent, this._lstDefaultFrames, currentTime);
        }

        if (this._lstIndexFrames != null)
        {
            this._indexEvent = this._UpdateFrames(this._indexEvent, this._lstIndexFrames, currentTime);
        }

        // Updated only after both lists have run, so both see the same wrap check in this frame.
        this._loopCount = (int)this._animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
    }

    /// <summary>
    /// Fires every event in frames, from event_index onward, whose p_frameTime is at or before
    /// currentTime, and returns the new cursor. The list must be in ascending time order, because
    /// the loop stops at the first event that is not yet due. For example, with times 0.1, 0.3 and
    /// 0.5, a currentTime of 0.35 and an index of 0, the events at 0.1 and 0.3 fire and the method
    /// returns 2.
    /// </summary>
    private int _UpdateFrames(int event_index, System.Collections.Generic.List<fcFrameBase> frames, float currentTime)
    {
        // When normalizedTime has passed into a new whole loop since the last Update and the clip
        // loops, the cursor restarts at 0 so the events fire again in each pass. Non-looping clips
        // never restart here.
        if (this._loopCount < UnityEngine.Mathf.FloorToInt(this._animator.GetCurrentAnimatorStateInfo(0).normalizedTime) && this._animClip.wrapMode == UnityEngine.WrapMode.Loop)
        {
            event_index = 0;
        }

        // Once the cursor is at the end of the list, nothing fires until a wrap or
        // SetChangeAnimation resets it.
        if (event_index < frames.Count)
        {
            this._isVisible = this.isVisible();
            // Visibility is checked once per call and passed to every event, so a decal, for
            // example, can skip spawning when no renderer is visible.
            while (currentTime >= frames[event_index].p_frameTime)
            {
                if (frames[event_index] != null)
                {
                    frames[event_index].Execute(this.gameObject, currentTime, this._isVisible);
                }

                ++event_index;

                // An event can end up clearing _frameAnim. The loop then stops, and the cursor is
                // returned past the event that just ran.
                if (this._frameAnim == null)
                {
                    break;
                }

                if (event_index >= frames.Count)
                {
                    break;
                }
            }
        }

        return event_index;
    }

    /// <summary>
    /// Tells every event in the list that its animation is ending, so that looping effects stop or
    /// tag changes are applied again. A null list is ignored.
    /// </summary>
    private void _EndProcess(System.Collections.Generic.List<fcFrameBase> call_list)
    {
        if (call_list == null)
        {
            return;
        }

        foreach (fcFrameBase index in call_list)
        {
            index.EndProcess(this.gameObject);
        }
    }

    /// <summary>
    /// Switches the active event lists to the fcFrameAnim whose name matches animClip.name. index
    /// selects an extra list besides list 0. A null clip leaves everything unchanged.
    /// </summary>
    public void SetChangeAnimation(UnityEngine.AnimationClip animClip, int index)
    {
        if (animClip == null)
        {
            return;
        }

        this._frameDeltaTime = 0;
        // On the first call there is no previous clip, so the new clip is used as the previous
        // one. The comparison below then sees the same name.
        if (null == this._animClip)
        {
            this._animClip = animClip;
        }

        // Re-entering the same looping clip keeps both cursors, so events that already fired in
        // this pass do not fire twice. Any other change starts both lists from 0.
        bool is_loop = (this._animClip.name == animClip.name) && (this._animClip.wrapMode == UnityEngine.WrapMode.Loop);
        if (!is_loop)
        {
            this._defaultEvent = 0;
            this._indexEvent = 0;
        }

        this._animClip = animClip;
        this._index = index;

        // Must happen before the lists are replaced below. Once they are nulled, the old events
        // can no longer be told to end.
        this._EndProcess(this._lstDefaultFrames);
        this._EndProcess(this._lstIndexFrames);

        this._lstIndexFrames = null;
        this._lstDefaultFrames = null;

        // GetChild is given the new clip's name. When it returns null, both lists stay null and
        // Update does nothing.
        this._frameAnim = this._frameCharacter.GetChild(this._animClip.name) as fcFrameAnim;


        if (this._frameAnim != null)
        {
            // List 0 is always taken, and the indexed list only for a non-zero index.
            this._lstDefaultFrames = this._frameAnim.GetFrameData(0);
            if (this._index != 0)
            {
                this._lstIndexFrames = this._frameAnim.GetFrameData(this._index);
            }
        }
    }

    public void CollectPreloadAsset()
    {
        this._frameCharacter.CollectPreloadAsset();
    }

    /// <summary>
    /// Returns true when at least one cached renderer is visible to any camera, and false when
    /// Start has not yet cached the renderers.
    /// </summary>
    public bool isVisible()
    {
        if (this._lstRender == null)
        {
            return false;
        }

        // Renderers destroyed since Start compare equal to null and are skipped.
        for (int i = 0; i < this._lstRender.Length; ++i)
        {
            if (this._lstRender[i] == null)
            {
                continue;
            }

            if (this._lstRender[i].isVisible)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Converts the Animator's normalized time on layer 0 into seconds within the current loop. It
    /// returns 0 when no clip is set.
    /// </summary>
    public float GetAnimationTime()
    {
        if (!this._animClip)
        {
            return 0;
        }

        float time = this._animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
        // Dropping the whole loops keeps only the fraction. For example, 3.4 becomes 0.4, which on
        // a 2 s clip gives 0.8 s.
        time -= (int)time;

        return this._animClip.length * time;
    }

    /// <summary>
    /// Uses the shared cache when it already holds this character. Otherwise it loads the JSON and
    /// stores the loaded tree in the cache for later instances.
    /// </summary>
    public fcFrameCharacter LoadCharacterFrame()
    {
        string object_name = base.gameObject.name;
        object_name = object_name.Replace("(Clone)", string.Empty);

        // The cache key is the object name without "(Clone)", the same name LoadJson uses for the
        // file.
        fcFrameCharacter frame_character = fcSingleton<fcFrameDataManager>.Instance.GetFrameCharacter(object_name);

        frame_character = this.LoadJson(frame_character);
        if (frame_character != null)
        {
            // AddFrameCharacter ignores names that are already stored, and it stores nothing in
            // the test scenes.
            fcSingleton<fcFrameDataManager>.Instance.AddFrameCharacter(object_name, frame_character);
        }
        else
        {
            bool error = true;
            if (this._animator != null && this._animator.runtimeAnimatorController != null)
            {
                string anim_name = this._animator.runtimeAnimatorController.name;
                if (anim_name.Contains("_Lobby") || anim_name.Contains("_lobby"))
                {
                    error = false;
                }
            }

            if (error)
            {
            }
        }

        return frame_character;
    }

    /// <summary>
    /// Returns the fcFrameAnim that Start registered for the Animator state name, or null. It
    /// returns null for every name until Start has run.
    /// </summary>
    public fcFrameAnim GetFrameAnim(string state_name)
    {
        fcFrameAnim frame_anim = null;
        if (this._state_contains.TryGetValue(state_name, out frame_anim))
        {
            return frame_anim;
        }
        return null;
    }
}
/// <summary>
/// Battle에서 사용되는 FrameData 정보 Cache Data.
/// </summary>
public class fcFrameDataManager : fcSingleton<fcFrameDataManager>
{
    /// <summary>
    /// Caches frame trees by object name so that later instances of the same character skip reading
    /// JSON.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, fcFrameCharacter> _dicFrameData = new System.Collections.Generic.Dictionary<string, fcFrameCharacter>();
    /// <summary>
    /// The first tree stored under a name is kept, and later calls with that name do nothing.
    /// </summary>
    public void AddFrameCharacter(string name, fcFrameCharacter frame_char)
    {
        // In the character test scenes nothing is cached, so each instance there loads its JSON
        // again.
        if (fcFrameEdit.GetTestScene())
        {
            return;
        }

        if (this._dicFrameData.ContainsKey(name))
        {
            return;
        }

        this._dicFrameData.Add(name, frame_char);
    }

    /// <summary>
    /// Returns null when nothing is stored under the name.
    /// </summary>
    public fcFrameCharacter GetFrameCharacter(string name)
    {
        fcFrameCharacter frame = null;
        this._dicFrameData.TryGetValue(name, out frame);
        return frame;
    }

    public void Clear()
    {
        this._dicFrameData.Clear();
    }
}

/// <summary>
/// Event that spawns a prefab placed relative to the character, or at a given world point.
/// </summary>
public class fcFrameDecal : fcFrameEdit, fcFrameBase
{
    private string _prefabName = string.Empty;
    private UnityEngine.Vector3 _localPosition = UnityEngine.Vector3.zero;
    private UnityEngine.Vector3 _localAngle = UnityEngine.Vector4.zero;
    private float _frameTime;
    public float p_frameTime
    {
        get
        {
            return _frameTime;
        }
        set
        {
            _frameTime = value;
        }
    }

    public fcFrameDecal(string name, SimpleJSON.JSONNode node) :
        base(name, node)
    {
    }
    protected override fcFrameEdit _AddChild(SimpleJSON.JSONNode node, string classType, string animName)
    {
        return null;
    }
    /// <summary>
    /// A node with no entries fails to load, so fcFrameEdit.LoadJson leaves this decal out of the
    /// parent's children.
    /// </summary>
    protected override bool _Load(SimpleJSON.JSONNode node)
    {
        if (node.Count == 0)
        {
            return false;
        }

        this._frameTime = node["Time"].AsFloat;

        this._prefabName = node["PrefabName"];
        this._localPosition = node["LocalPosition"].AsVector3;
        this._localAngle = node["LocalAngle"].AsVector3;
        return true;
    }

    /// <summary>
    /// Does nothing while no renderer of the character is visible, so no decal is spawned for a
    /// character that is not seen on screen.
    /// </summary>
    public void Execute(UnityEngine.GameObject parent, float currentTime, bool isVisible)
    {
        if (!isVisible)
        {
            return;
        }

        UnityEngine.GameObject decal_object = fcResourceManager.LoadPrefabAndInstantiate(_prefabName);
        if (decal_object != null)
        {
            // The stored offset is moved through the parent's local-to-world matrix, so it follows
            // the parent's position, rotation and scale. For example, an offset of (0,0,1) lands
            // one unit in front of a parent with unit scale.
            UnityEngine.Matrix4x4 mat = parent.transform.localToWorldMatrix;
            decal_object.transform.localPosition = mat.MultiplyPoint(_localPosition);
            // The stored angle is combined with the parent's rotation, and the parent's local
            // scale is copied.
            decal_object.transform.localRotation = UnityEngine.Quaternion.Euler(_localAngle) * parent.transform.rotation; ;
            decal_object.transform.localScale = parent.transform.localScale;
            decal_object.SetActive(true);
        }
    }
    /// <summary>
    /// Variant for a world point. The stored offset and angle are applied first, then worldPosition
    /// is added to the resulting position.
    /// </summary>
    public void Execute(UnityEngine.Vector3 worldPosition)
    {
        UnityEngine.GameObject decal_object = fcResourceManager.LoadPrefabAndInstantiate(_prefabName);
        if (decal_object == null)
        {
            return;
        }

        decal_object.transform.localPosition = _localPosition;
        decal_object.transform.localRotation = UnityEngine.Quaternion.Euler(_localAngle);
        decal_object.transform.position += worldPosition;
        decal_object.SetActive(true);
    }
    /// <summary>
    /// Decals are not removed when the animation changes.
    /// </summary>
    public void EndProcess(UnityEngine.GameObject parent)
    {
    }

    /// <summary>
    /// Registers the prefab for preloading under the battle manager's current preload type.
    /// </summary>
    public void CollectPreloadAsset()
    {
        fcE_Preload_Type type = fcSingleton<fcBattleManager>.Instance.p_current_preload_type;
        fcResourceManager.AddPreloadPrefab(type, this._prefabName);
    }
}


/// <summary>
/// State 에 Edit에 대한 기본 Class.
/// </summary>
public abstract class fcFrameEdit
{
    /// <summary>
    /// Factory that subclasses use to build a child of the given class type. Returning null rejects
    /// the child.
    /// </summary>
    protected abstract fcFrameEdit _AddChild(SimpleJSON.JSONNode node, string classType, string animName);
    /// <summary>
    /// Reads this node's own fields. Returning false makes the parent drop this node during
    /// LoadJson.
    /// </summary>
    protected abstract bool _Load(SimpleJSON.JSONNode node);

    protected string _Name = string.Empty;
    protected string _value = string.Empty;

    protected SimpleJSON.JSONNode _jsonNode = new SimpleJSON.JSONNode();

    /// <summary>
    /// Children in the order they were loaded or added. The indexer, Count and GetChilds work on
    /// this list.
    /// </summary>
    protected System.Collections.Generic.List<fcFrameEdit> _listChilds = new System.Collections.Generic.List<fcFrameEdit>();

    public fcFrameEdit(string name, SimpleJSON.JSONNode node)
    {
        this._Name = name;
        this._jsonNode = node;
    }

    public string p_Name
    {
        get
        {
            return this._Name;
        }
    }

    public string p_value
    {
        get
        {
            return this._value;
        }
        set
        {
            this._value = value;
        }
    }

    public SimpleJSON.JSONNode p_jsonNode
    {
        get
        {
            return this._jsonNode;
        }
        set
        {
            this._jsonNode = value;
        }
    }

    public int Count
    {
        get
        {
            return this._listChilds.Count;
        }
    }

    public virtual void Sort()
    {
    }

    /// <summary>
    /// True only when the active scene is one of the two character viewer scenes. The manager uses
    /// it to skip caching.
    /// </summary>
    public static bool GetTestScene()
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Character" ||
            UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Character_ModelingViewer")
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Uses the List indexer directly, so an out-of-range index throws.
    /// </summary>
    public virtual fcFrameEdit this[int index]
    {
        get
        {
            return this._listChilds[index];
        }
    }

    // FrameData type Add
    public fcFrameEdit AddChild(string childType, string childName)
    {
        // Appends a {name, value} entry to this node's "type" array, then asks the subclass to
        // build the child from it.
        fcFrameEdit child = null;

        SimpleJSON.JSONClass type = new SimpleJSON.JSONClass();

        type["name"] = (SimpleJSON.JSONNode)childName;
        type["value"] = (SimpleJSON.JSONNode)childType;

        // In SimpleJSON, index -1 appends, so the new entry is always the last one.
        this._jsonNode["type"][-1] = type;

        child = this._AddChild(type, childType, childName);
        // When the subclass rejects the type, the entry just appended, which is the last one, is
        // removed again. The JSON then does not list a child that the list lacks.
        if (child == null)
        {
            int count = this._jsonNode["type"].Count - 1;
            this._jsonNode["type"].Remove(count);
            return null;
        }
        child._value = childType;

        this._listChilds.Add(child);
        return child;
    }

    /// <summary>
    /// Adds the node to the child list only. The JSON "type" array is left unchanged.
    /// </summary>
    public void AddChild(fcFrameEdit frameData)
    {
        this._listChilds.Add(frameData);
    }

    /// <summary>
    /// Empties every child recursively before clearing this node's list.
    /// </summary>
    public void RemoveAll()
    {
        for (int i = 0; i < this._listChilds.Count; ++i)
        {
            this._listChilds[i].RemoveAll();
            this._jsonNode.Remove(this._listChilds[i]._jsonNode.Value);
        }
        this._listChilds.Clear();
    }

    /// <summary>
    /// Empties the child, then removes it from both the child list and the "type" array. This keeps
    /// the JSON in step with the list.
    /// </summary>
    public void RemoveChild(fcFrameEdit edit)
    {
        edit.RemoveAll();
        this._listChilds.Remove(edit);
        this._jsonNode["type"].Remove(edit._jsonNode);

    }

    /// <summary>
    /// 자식을 통한 JSON 읽기 시작.
    /// </summary>
    public bool LoadJson()
    {
        // Reads this node first, and only builds children when that succeeds. The returned value
        // reflects this node alone, not its children.
        bool success = this._Load(this._jsonNode);
        if (success)
        {
            SimpleJSON.JSONNode childs = this._jsonNode["type"];
            if (0 < childs.Count)
            {
                for (int i = 0; i < childs.Count; ++i)
                {
                    SimpleJSON.JSONNode child = childs[i];
                    string classType = child["value"];
                    string childName = child["name"];
                    // Entries without a class type or a name are skipped.
                    if (classType == string.Empty || childName == string.Empty)
                    {
                        continue;
                    }

                    // Types the subclass does not build are skipped without error.
                    fcFrameEdit child_edit = this._AddChild(child, classType, childName);
                    if (child_edit == null)
                    {
                        continue;
                    }
                    child_edit._value = classType;
                    // Children are loaded recursively, and one whose own load fails is not added.
                    bool childResult = child_edit.LoadJson();
                    if (childResult == true)
                    {
                        this._listChilds.Add(child_edit);
                    }
                }
            }
        }
        return success;
    }

    /// <summary>
    /// Replaces the list with an empty one. The JSON "type" array is not changed.
    /// </summary>
    public void ClearChild()
    {
        _listChilds = new System.Collections.Generic.List<fcFrameEdit>();
    }

    /// <summary>
    /// Collects every descendant of type T, depth first and in list order. A matching node is
    /// returned without searching below it. A non-matching node is searched instead.
    /// </summary>
    public System.Collections.Generic.List<T> GetChilds<T>() where T : fcFrameEdit
    {
        System.Collections.Generic.List<T> childs = new System.Collections.Generic.List<T>();
        for (int i = 0; i < this._listChilds.Count; ++i)
        {
            if (this._listChilds[i] is T)
            {
                childs.Add(this._listChilds[i] as T);
            }
            else
            {
                childs.AddRange(this._listChilds[i].GetChilds<T>());
            }
        }
        return childs;
    }
}

/// <summary>
/// Event that spawns a particle effect on the character, on one of its bones, or on its current
/// target, with options for following, facing and terrain snapping.
/// </summary>
public class fcFrameEffect : fcFrameEdit, fcFrameBase
{
    private string _boneName = string.Empty;

    private UnityEngine.Vector3 _localPosition = UnityEngine.Vector3.zero;

    private UnityEngine.Quaternion _localRotation = UnityEngine.Quaternion.identity;

    private bool _isFollow = true;

    private string _effectName = string.Empty; // EffectName.

    private UnityEngine.GameObject _effectGameObject;

    /// <summary>
    /// Set the first time a prefab load is attempted, so a prefab that is missing is not looked up
    /// again on every Execute.
    /// </summary>
    private bool _bCreatedEffect;

    private float _scale = 1.0f;

    private float _frameTime;

    private float _lifeTime;
    private bool _attackerDirection;

    private bool _mesh_sharing; //Mesh 공유.

    private fcE_FrameEffectTargetType _targetType;

    private fcEffectObject _effectObject;

    /// <summary>
    /// When set, this instance spawns at most one effect, because _effectObject is set after a
    /// spawn and never cleared here.
    /// </summary>
    private bool _isOnlyOne;

    private fcBattleCamera.ActionCameraMode _action_cam_mode;

    private bool _isTerrainPosition;

    public float p_frameTime
    {
        get
        {
            return this._frameTime;
        }
        set
        {
            this._frameTime = value;
        }
    }

    public fcFrameEffect(string name, SimpleJSON.JSONNode node) :
        base(name, node)
    {
    }

    protected override fcFrameEdit _AddChild(SimpleJSON.JSONNode node, string classType, string animName)
    {
        return null;
    }

    /// <summary>
    /// Enum.Parse throws when the TargetType string does not name an fcE_FrameEffectTargetType
    /// value.
    /// </summary>
    protected override bool _Load(SimpleJSON.JSONNode node)
    {
        this._frameTime = node["Time"].AsFloat;
        this._effectName = node["ResName"];
        this._mesh_sharing = node["MeshSharing"].AsBool;
        this._boneName = node["Bone"];
        this._lifeTime = node["Life"].AsFloat;
        this._isFollow = node["Follow"].AsBool;
        this._localPosition = node["Pos"].AsVector3;
        this._localRotation.eulerAngles = node["Rot"].AsVector3;
        this._scale = node["Scale"].AsFloat;
        this._targetType = (fcE_FrameEffectTargetType)System.Enum.Parse(typeof(fcE_FrameEffectTargetType), node["TargetType"]);
        this._isOnlyOne = node["OnlyOne"].AsBool;
        this._attackerDirection = node["AttackerDirection"].AsBool;
        this._action_cam_mode = (fcBattleCamera.ActionCameraMode)node["UseActionCam"].AsInt;
        this._isTerrainPosition = node["TerrainPosition"].AsBool;
        return true;
    }

    public void Execute(UnityEngine.GameObject parent, float currentTime, bool isVisible)
    {
        // When a battle camera exists, the effect is spawned only if the camera accepts this
        // event's action-camera mode for this parent.
        if (fcSingleton<fcBattleManager>.Instance != null && null != fcSingleton<fcBattleManager>.Instance.battleCamera)
        {
            if (!fcSingleton<fcBattleManager>.Instance.battleCamera.CheckActionCameraMode(this._action_cam_mode, parent))
            {
                return;
            }
        }


        if (parent == null)
        {
            return;
        }

        if (this._isOnlyOne)
        {
            if (this._effectObject != null)
            {
                return;
            }
        }


        // The prefab is loaded once per instance and reused by later spawns.
        if (this._effectGameObject == null && !this._bCreatedEffect)
        {
            this._bCreatedEffect = true;
            this._effectGameObject = fcResourceManager.LoadPrefab(this._effectName, fcE_Preload_Type.None, true);
        }

        if (this._effectGameObject == null)
        {
            if (parent != null)
            {
                fcAnimationController controller = parent.GetComponent<fcAnimationController>();
                if (controller != null)
                {
                }
            }
            return;
        }

        UnityEngine.Vector3 point = UnityEngine.Vector3.zero;

        // The original parent is kept as attacker, because parent may be replaced by the target
        // below.
        fcAnimationController animController = parent.GetComponent<fcAnimationController>();
        UnityEngine.GameObject attacker = parent;

        // Any target type other than None moves the effect onto the current target's object when
        // one exists, otherwise it stays on the caster.
        if (this._targetType != fcE_FrameEffectTargetType.None)
        {
            // Any target type other than None moves the effect onto the current target's object
            // when one exists. Otherwise it stays on the caster.
            if (null != animController)
            {
                if (null != animController.character && null != animController.character.targetCharacter)
                {
                    parent = animController.character.targetCharacter.characterObject;
                }
            }
            // Center raises the effect to half the target's capsule height. For example, a height
            // of 2 gives an offset of (0,1,0).
            if (this._targetType == fcE_FrameEffectTargetType.Center)
            {
                if (parent != null)
                {
                    UnityEngine.CapsuleCollider c = parent.GetComponent<UnityEngine.Collider>() as UnityEngine.CapsuleCollider;
                    if (null != c)
                    {
                        point = UnityEngine.Vector3.up * c.height * 0.5f;
                    }
                }
            }
        }

        if (parent == null)
        {
            return;
        }

        UnityEngine.Transform objTransform = parent.transform;

        // GetComponentsInChildren includes the object itself, and the first transform whose name
        // equals the bone name is used. When no name matches, the effect sits on the object's
        // root.
        if (this._boneName.Length > 0) // BoneName에 대해서 따라 다니기.
        {
            UnityEngine.Transform[] childs = parent.GetComponentsInChildren<UnityEngine.Transform>();
            for (int i = 0; i < childs.Length; ++i)
            {
                if (childs[i].name == this._boneName)
                {
                    objTransform = childs[i];
                    break;
                }
            }
        }

        if (objTransform == null || parent.transform == null)
        {
            return;
        }

        // The effect scale is multiplied by the x component of the local scale of the chosen
        // object, which may be the target.
        fcEffectObject effect = fcSingleton<fcEffectManager>.Instance.CreateEffect(this._effectGameObject, objTransform.position, objTransform.rotation, this._scale *
                                                                           parent.transform.localScale.x, false);
        if (null == effect)
        {
            return;
        }

        // The effect is first attached to the anchor, so the local offset and rotation below are
        // relative to the bone or root.
        effect.gameObject.transform.parent = objTransform;
        effect.gameObject.transform.position = objTransform.position;
        effect.gameObject.transform.rotation = objTransform.rotation;
        effect.gameObject.transform.localPosition = this._localPosition + point;
        effect.gameObject.transform.localRotation = this._localRotation;
        // Casts downward from 2 units above the effect, up to 1000 units, against the terrain pick
        // layer, and moves the effect to the hit point. It stays where it is when nothing is hit.
        if (this._isTerrainPosition)
        {
            UnityEngine.Vector3 pos = effect.gameObject.transform.position;
            UnityEngine.RaycastHit hit_temp;
            UnityEngine.Ray tempRay = new UnityEngine.Ray(new UnityEngine.Vector3(pos.x, pos.y + 2, pos.z), new UnityEngine.Vector3(0, -1, 0));
            if (UnityEngine.Physics.Raycast(tempRay, out hit_temp, 1000f, fcLayer.p_pick_terrain))
            {
                effect.gameObject.transform.position = hit_temp.point;
            }
        }

        // Non-following effects are detached and stay at their world position.
        if (!this._isFollow) // Global Position EffectObject
        {
            effect.gameObject.transform.parent = null;
        }

        // The effect is detached and given the caster's rotation, even when it was placed on the
        // target.
        if (this._attackerDirection)
        {
            effect.gameObject.transform.parent = null;
            effect.gameObject.transform.rotation = attacker.transform.rotation;
        }
        effect.gameObject.SetActive(true);

        // A lifetime of 0 or less leaves the effect to end itself, or to be ended by EndProcess
        // when it loops.
        if (this._lifeTime > 0.0f)
        {
            effect.SetDestroyLoop(this._lifeTime);
        }

        if (this._mesh_sharing)
        {
            fcMeshSharing[] com_list = effect.gameObject.GetComponentsInChildren<fcMeshSharing>();
            for (int i = 0; i < com_list.Length; ++i)
            {
                if (com_list[i] != null)
                {
                    com_list[i].SetMeshSharing(parent);
                }
            }
        }

        this._effectObject = effect;

        // Each particle system's current simulation speed is multiplied by the caster's animation
        // speed, so the effect plays in step with the animation.
        if (null != animController && null != animController.character && null != this._effectObject.arrayParticleSystem)
        {
            foreach (var particle in this._effectObject.arrayParticleSystem)
            {
                if (null == particle)
                {
                    continue;
                }
                var main = particle.main;
                main.simulationSpeed = main.simulationSpeed * animController.character.GetAnimationSpeed();
            }
        }
    }

    /// <summary>
    /// Only looping effects with no lifetime are stopped when the animation changes, after a short
    /// 0.1 s delay. Effects with a lifetime run it out.
    /// </summary>
    public void EndProcess(UnityEngine.GameObject parent)
    {
        if (this._lifeTime == 0 && this._effectObject != null && this._effectObject.p_isLoopEffect)
        {
            this._effectObject.SetDestroyLoop(0.1f);
        }
    }

    public void CollectPreloadAsset()
    {
        fcE_Preload_Type type = fcSingleton<fcBattleManager>.Instance.p_current_preload_type;
        fcResourceManager.AddPreloadPrefab(type, this._effectName);
    }
}

/// <summary>
/// Event that turns the renderers and particle systems of tagged child objects on or off, either at
/// once or with an alpha fade.
/// </summary>
public class fcFrameEnableTag : fcFrameEdit, fcFrameBase
{
    private float _frameTime;

    private string _tag = string.Empty;

    private bool _enable;

    private bool _allChild;

    private float _duration;

    /// <summary>
    /// Records that Execute has run, so EndProcess acts only when this event actually fired.
    /// </summary>
    private bool _executed;

    public fcFrameEnableTag(string name, SimpleJSON.JSONNode node) :
        base(name, node)
    {
    }

    public float p_frameTime
    {
        get
        {
            return _frameTime;
        }
        set
        {
            _frameTime = value;
        }
    }
    protected override fcFrameEdit _AddChild(SimpleJSON.JSONNode node, string classType, string ChildName)
    {
        return null;
    }

    protected override bool _Load(SimpleJSON.JSONNode node)
    {
        this._frameTime = node["Time"].AsFloat;
        this._tag = node["Tag"];
        this._enable = node["Enable"].AsBool;
        this._allChild = node["AllChild"].AsBool;
        this._duration = node["Duration"].AsFloat;
        return true;
    }

    public void Execute(UnityEngine.GameObject parent, float currentTime, bool isVisible)
    {
        this._executed = true;
        this.Run_SetRenderer(parent);
    }

    /// <summary>
    /// Applies SetRenderer to the direct children that match, then to tagged objects anywhere below
    /// the parent, and then refreshes the shadow texture.
    /// </summary>
    private void Run_SetRenderer(UnityEngine.GameObject parent)
    {
        for (int i = 0; i < parent.transform.childCount; ++i)
        {
            UnityEngine.Transform child = parent.transform.GetChild(i);
            // When AllChild is set, every direct child is affected and the tag is ignored for this
            // step.
            if (this._allChild || (this._tag != string.Empty && child.CompareTag(this._tag)))
            {
                this.SetRenderer(child.gameObject);
            }
        }

        // FindGameObjectsWithTag returns only active objects in the whole scene, so each result is
        // kept only if the parent is one of its ancestors.
        if (this._tag != string.Empty)
        {
            UnityEngine.GameObject[] findObjectList = UnityEngine.GameObject.FindGameObjectsWithTag(this._tag);
            for (int i = 0; i < findObjectList.Length; ++i)
            {
                bool bFindCharacter = false;
                for (UnityEngine.Transform tr = findObjectList[i].transform.parent; tr != null; tr = tr.parent)
                {
                    if (tr.gameObject == parent)
                    {
                        bFindCharacter = true;
                        break;
                    }
                }

                if (!bFindCharacter)
                {
                    continue;
                }

                this.SetRenderer(findObjectList[i]);
            }
        }

        // The shadow buffer is updated so that the shadow matches the renderers that were just
        // switched.
        fcShadowTextureRenderer shadowRndr = parent.GetComponentInChildren<fcShadowTextureRenderer>(true);
        if (shadowRndr != null)
        {
            shadowRndr.UpdateBuffer();
        }
    }

    /// <summary>
    /// Applies _enable to every mesh renderer and skinned mesh renderer under go, including
    /// inactive ones. The same value activates or deactivates the GameObjects that carry particle
    /// systems.
    /// </summary>
    private void SetRenderer(UnityEngine.GameObject go)
    {
        UnityEngine.SkinnedMeshRenderer[] skinnedMeshRenderList = go.GetComponentsInChildren<UnityEngine.SkinnedMeshRenderer>(true);
        UnityEngine.MeshRenderer[] meshRenderList = go.GetComponentsInChildren<UnityEngine.MeshRenderer>(true);

        // Durations above 0.1 s fade alpha over that time through fcTimer_ObjectAlpha. Shorter
        // ones switch the renderers at once.
        if (this._duration > 0.1f)
        {
            for (int i = 0; i < skinnedMeshRenderList.Length; ++i)
            {
                fcTimer_ObjectAlpha.Begin(skinnedMeshRenderList[i].gameObject, this._duration, this._enable, true);
            }

            for (int i = 0; i < meshRenderList.Length; ++i)
            {
                fcTimer_ObjectAlpha.Begin(meshRenderList[i].gameObject, this._duration, this._enable, true);
            }

        }
        else
        {
            for (int i = 0; i < skinnedMeshRenderList.Length; ++i)
            {
                skinnedMeshRenderList[i].enabled = this._enable;
            }

            for (int i = 0; i < meshRenderList.Length; ++i)
            {
                meshRenderList[i].enabled = this._enable;
            }
        }

        UnityEngine.ParticleSystem[] particleSystemList = go.GetComponentsInChildren<UnityEngine.ParticleSystem>(true);
        for (int i = 0; i < particleSystemList.Length; ++i)
        {
            if (this._enable)
            {
                particleSystemList[i].gameObject.SetActive(true);
            }
            else
            {
                particleSystemList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Runs only after Execute and clears the flag, so the second call happens once. It applies the
    /// same _enable value again to the same objects.
    /// </summary>
    public void EndProcess(UnityEngine.GameObject parent)
    {
        if (!this._executed)
        {
            return;
        }
        this._executed = false;
        this.Run_SetRenderer(parent);
    }

    public void CollectPreloadAsset()
    {
    }
}

/// <summary>
/// Event that starts a dissolve effect on the character using a named texture, colours and edge
/// settings.
/// </summary>
public class fcFrameDissolveCharacter : fcFrameEdit, fcFrameBase
{
    private UnityEngine.Texture2D _tex;

    private UnityEngine.Color _color;

    private float _frameTime;

    private float _thin;

    private UnityEngine.Color _thin_color;

    private bool _is_alpha;

    private float _time;

    private bool _is_return;

    private fcTimer_Dissolve _dissolve_timer;

    private string _tex_name = string.Empty;

    public float p_frameTime
    {
        get
        {
            return this._frameTime;
        }
        set
        {
            this._frameTime = value;
        }
    }

    public fcFrameDissolveCharacter(string name, SimpleJSON.JSONNode node) :
        base(name, node)
    {
    }

    protected override fcFrameEdit _AddChild(SimpleJSON.JSONNode node, string classType, string ChildName)
    {
        return null;
    }

    public void CollectPreloadAsset()
    {
        fcE_Preload_Type type = fcSingleton<fcBattleManager>.Instance.p_current_preload_type;
        fcResourceManager.AddPreload(type, this._tex_name, typeof(UnityEngine.Texture2D));
    }

    protected override bool _Load(SimpleJSON.JSONNode node)
    {
        this._frameTime = node["Time"].AsFloat;

        this._time = node["TimerTime"].AsFloat;
        this._is_return = node["IsReturn"].AsBool;
        this._is_alpha = node["IsAlpha"].AsBool;
        this._color = node["Color"].AsColor;
        this._thin = node["Thin"].AsFloat;
        this._thin_color = node["ThinColor"].AsColor;
        this._tex_name = node["TextureName"];

        return true;
    }

    /// <summary>
    /// Loads the texture by its name with ".psd" appended on every call, then starts a dissolve
    /// timer on the parent and keeps it so EndProcess can finish it.
    /// </summary>
    public void Execute(UnityEngine.GameObject parent, float currentTime, bool isVisible)
    {
        //Load Texture with psd extention
        this._tex = fcResourceManager.Load<UnityEngine.Texture2D>(this._tex_name + ".psd", fcE_Preload_Type.None, true);

        this._dissolve_timer = fcTimer_Dissolve.Begin(parent, this._time, this._is_return, this._is_alpha, this._tex, this._color, this._thin, this._thin_color);
    }

    public void EndProcess(UnityEngine.GameObject parent)
    {
        // Only reversible dissolves are finished early. The Unity object check also skips a timer
        // that has already been destroyed.
        if (this._is_return && this._dissolve_timer)
        {
            this._dissolve_timer.Finished();
        }
    }
}

/// <summary>
/// Event that tells the character's current state to turn toward a direction at a given lerp speed.
/// </summary>
public class fcFrameLerpDirection : fcFrameEdit, fcFrameBase
{
    private fcE_LerpDirection_Type _direction_type;

    private float _frameTime;

    private float _lerp_speed = 1.0f;

    /// <summary>
    /// Takes a JSONClass rather than a JSONNode, unlike the other event constructors.
    /// </summary>
    public fcFrameLerpDirection(string name, SimpleJSON.JSONClass node) :
        base(name, node)
    {
    }

    public float p_frameTime
    {
        get
        {
            return this._frameTime;
        }
        set
        {
            this._frameTime = value;
        }
    }

    protected override fcFrameEdit _AddChild(SimpleJSON.JSONNode node, string classType, string animName)
    {
        return null;
    }

    protected override bool _Load(SimpleJSON.JSONNode node)
    {
        this._frameTime = node["Time"].AsFloat;
        this._direction_type = (fcE_LerpDirection_Type)System.Enum.Parse(typeof(fcE_LerpDirection_Type), node["Direction"]);
        this._lerp_speed = node["LerpSpeed"].AsFloat;

        return true;
    }

    /// <summary>
    /// Does nothing unless the parent has an fcAnimationController with a character.
    /// </summary>
    public void Execute(UnityEngine.GameObject parent, float current_time, bool is_visible)
    {
        if (parent == null)
        {
            return;
        }

        fcAnimationController anim_cont = parent.GetComponent<fcAnimationController>();
        if (anim_cont == null)
        {
            return;
        }
        if (anim_cont.character == null)
        {
            return;
        }

        // Applies to the state the character is in when the event fires, looked up from p_state.
        fcCharacterState state = anim_cont.character.GetState(anim_cont.character.p_state);
        if (state != null)
        {
            state.SetLerpDirection(this._direction_type, this._lerp_speed);
        }
    }

    public void EndProcess(UnityEngine.GameObject parent)
    {
    }

    public void CollectPreloadAsset()
    {
    }
}
