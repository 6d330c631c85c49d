/*
 * Static front end that loads game resources by file name through a fcResourcesAssetBundles
 * component and keeps per-category caches of loaded objects. Init must run first: it builds one
 * cache dictionary per fcE_Preload_Type member, creates the loader component, and fills the Global
 * cache from Resources. Load checks every cache before asking the loader and stores new results
 * under the requested category. Preloads are queued with AddPreload, run by StartPreload, and come
 * back through SetPreload. Text and bytes are taken from fcDownloadManager results first and from
 * TextAsset resources otherwise.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using Object = UnityEngine.Object;

//===================================================================================================
public class fcPreloadInfo
{
    /// <summary>
    /// An entry's _preload_type can differ from the dictionary holding it; AddPreloadObject stores
    /// None whichever category it files the entry under.
    /// </summary>
    public fcE_Preload_Type _preload_type = fcE_Preload_Type.None;
    public Type             _res_type     = null;
    public Object           _object       = null;
    public string           _file_name   = string.Empty;
}

//===================================================================================================
public class fcAsyncLoadQueueInfo
{
    public Type                      _type              = null;
    public fcE_Preload_Type          _preload_type      = fcE_Preload_Type.None;
    public string                    _file_name         = string.Empty;

    /// <summary>
    /// Parallel lists: the parameter at index i belongs to the callback at index i, a null
    /// parameter included.
    /// </summary>
    public List< LoadAsyncCallback > _complete_call_list = new List< LoadAsyncCallback >();
    public List< object >            _param_list         = new List< object >();
}

//===================================================================================================
public sealed class fcResourceManager : fcSingleton< fcResourceManager >
{
    static fcResource _resources = null;
    /// <summary>
    /// Indexed by the int value of fcE_Preload_Type and null until Init, so every method that
    /// indexes it needs Init to have run.
    /// </summary>
    static Dictionary< string, fcPreloadInfo >[]                                            _dic_preload        = null;
    /// <summary>
    /// Files waiting for StartPreload, each mapped to its target category and type; a name appears
    /// here at most once.
    /// </summary>
    static Dictionary< string, KeyValuePair< fcE_Preload_Type, Type > >                     _dic_preload_list   = new Dictionary< string, KeyValuePair< fcE_Preload_Type, Type > >();

    public static float _progress = 0.0f;

    public static float _progress_total_count    = 0;
    public static float _progress_complete_count = 0;
    public static bool  _is_download             = false;
    public static bool  _is_first_caching        = false;
    public static long  _total_download_size     = 0;
    public static long  _current_download_size   = 0;

    public static string _error_key = string.Empty;

    //---------------------------------------------------------------------------------------------[[
    public static void Init()
    {
        // Preload는 항상 None이상의 모자라지 않는 공간을 가지도록 한다
        int preload_type_length = System.Enum.GetValues( typeof( fcE_Preload_Type ) ).Length;
        // One dictionary per enum member, so a cast enum value indexes the array directly.
        _dic_preload = new Dictionary< string, fcPreloadInfo >[ preload_type_length ];

        for( int i = 0; i < preload_type_length; ++i )
        {
            _dic_preload[ i ] = new Dictionary<string,fcPreloadInfo>();
        }

        GameObject obj = new GameObject( "ResourceObject" );
        // _resources is typed as fcResource but holds the fcResourcesAssetBundles component, which
        // is initialized before anything is loaded.
        _resources = obj.AddComponent< fcResourcesAssetBundles >();
        _resources.Init();
        
        // Seeds the Global cache with the text, prefab, texture and shader assets found under this
        // Resources path.
        _CollectResources( "Global/GameStartText", ( int )fcE_Preload_Type.Global );
    } 
    //---------------------------------------------------------------------------------------------[[
    public static void AddPreloadObject( fcE_Preload_Type preload_type, string file_name_upper, Object obj )
    {
        // A failed load is never cached, so the next Load asks the loader again.
        if( obj == null )
        {
            return;
        }

        int preload_index = ( int )preload_type;

        // An existing entry for the name is kept, and the new object is not stored.
        if( _dic_preload[ preload_index ].ContainsKey( file_name_upper ) == false )
        {
            fcPreloadInfo preload_info = new fcPreloadInfo();
            preload_info._preload_type              = fcE_Preload_Type.None;  //이 시점엔 private이니까 이리 저장한다
            preload_info._object                    = obj;
            preload_info._res_type                  = obj.GetType();
            preload_info._file_name                = file_name_upper;

            _dic_preload[ preload_index ].Add( file_name_upper, preload_info );
        }
    }
    
    //---------------------------------------------------------------------------------------------[[
    public static T Load< T >( string file_name, fcE_Preload_Type preload_type = fcE_Preload_Type.None, bool is_log = true ) where T : Object
    {
        // Sprites are looked up by their source image, so 'Icon.png' requested as a Sprite becomes
        // 'Icon.psd'.
        if( typeof( T ) == typeof( Sprite ) )
        {
            file_name = Path.GetFileNameWithoutExtension( file_name ) + ".psd";
        }

        return Load( file_name, typeof( T ), preload_type, is_log ) as T;
    }

    //---------------------------------------------------------------------------------------------[[
    public static Object Load( string file_name, System.Type type, fcE_Preload_Type preload_type = fcE_Preload_Type.None, bool is_log = true )
    {
        if( _resources == null || file_name.Length <= 0 ) return null;

        file_name = Path.GetFileName( file_name );               // 경로를 제외한 파일 이름을 추출 해낸다
        string upper_name = file_name.ToUpper();

        fcPreloadInfo preload_info = null;
        // Every category is searched in enum order, and a cached object is returned whatever type
        // was asked for.
        foreach( var dic_preload in _dic_preload )
        {
            if( dic_preload.TryGetValue( upper_name, out preload_info ) == true )
            {
                return preload_info._object;
            }
        }


        // Only the bare upper-case name reaches the loader; any folders in file_name are ignored.
        Object obj = _resources.Load( upper_name, type, is_log );
        // Skip loads without caching; any other category keeps the result in that category's
        // dictionary.
        if( preload_type != fcE_Preload_Type.Skip )
        {
            AddPreloadObject( preload_type, upper_name, obj );
        }

        return obj;
    }

    //---------------------------------------------------------------------------------------------[[
    // path생략하고 동일 이름의 파일명만 알고도 Load할 때 다음 함수를 사용하자
    public static GameObject LoadPrefab( string file_name, fcE_Preload_Type type = fcE_Preload_Type.None, bool is_log = true )
    {
        if( file_name.Length <= 0 ) return null;

        // Any extension is replaced, so 'Hero.asset' and 'Hero' both load 'Hero.prefab'.
        string prefab_name = Path.GetFileNameWithoutExtension( file_name );
        prefab_name += ".prefab";

        return Load< GameObject >( prefab_name, type, is_log );
    }
    //---------------------------------------------------------------------------------------------[[
    public static GameObject LoadPrefabAndInstantiate( string file_name )
    {
        GameObject prefab = LoadPrefab( file_name, fcE_Preload_Type.None, true );
        if( prefab == null ) return null;
        
        GameObject new_obj = UnityEngine.Object.Instantiate< GameObject>( prefab );

        // Resetting the name drops the '(Clone)' suffix that Unity adds to instances.
        new_obj.name = prefab.name;

        return new_obj;
    }
    //---------------------------------------------------------------------------------------------[[
    public static GameObject LoadPrefabAndInstantiateSetPos( string file_name )
    {
        GameObject prefab = LoadPrefab( file_name, fcE_Preload_Type.None, true );
        if( prefab == null ) return null;
        
        // Placed at the prefab's saved position with no rotation.
        GameObject new_obj = UnityEngine.Object.Instantiate<GameObject>( prefab, prefab.transform.position, Quaternion.identity );

        new_obj.name = prefab.name;

        return new_obj;
    }
    //---------------------------------------------------------------------------------------------[[
    public static byte[] LoadBytes( string file_name, bool is_log = true )
    {
        string upper_name = file_name.ToUpper();

        // Downloaded data takes priority over a bundled TextAsset of the same name.
        if( fcDownloadManager.Instance != null )
        {
            byte[] down_bytes = fcDownloadManager.Instance.GetDownloadBytes( upper_name );
            if( down_bytes != null ) return down_bytes;
        }

        // The fallback goes through Load, so the TextAsset is cached under None.
        TextAsset obj = Load< TextAsset >( upper_name, fcE_Preload_Type.None, is_log );
        if( obj == null ) return null;

        return obj.bytes;
    }
    //---------------------------------------------------------------------------------------------[[
    public static string LoadText( string file_name )
    {
        string upper_name = file_name.ToUpper();

        if( fcDownloadManager.Instance != null )
        {
            string down_text = fcDownloadManager.Instance.GetDownloadText( upper_name );
            // An empty string from GetDownloadText means nothing was downloaded, so the resource
            // fallback runs; downloaded text that is empty also falls through to it.
            if( 0 < down_text.Length )
            {
                // 65279 is U+FEFF, the byte order mark; it is removed so the returned text starts
                // with its first real character.
                if( down_text[ 0 ] == 65279 )
                {
                    down_text = down_text.Substring( 1, down_text.Length - 1 );
                }
                return down_text;
            }
        }

        // Unlike LoadBytes, this passes the name as given, not upper-cased, to Load, which
        // upper-cases it itself.
        TextAsset obj = Load<TextAsset>( file_name );
        if( obj == null ) return string.Empty;
        
        return obj.text;
    }
    //---------------------------------------------------------------------------------------------[[
    // 폴더에 추가적으로 생성된 파일들이 있을 수 있으니 폴더 리소스정보를 새로고침한다.
    public static void Refresh()
    {
        if( _resources == null ) return;

        // Only the None category is emptied; objects in the other categories stay cached across
        // the refresh.
        ClearPreload( fcE_Preload_Type.None );     // 로딩된 리소스를 clear
        _resources.Refresh();
    }
    //-------------------------------------------------------------------------------[[
    public static void LoadStartBundles()
    {
        if( _resources == null ) return;
        _resources.LoadStartBundles();
    }

    public static bool IsCompleteLoadStartBundles()
    {
        if( _resources == null ) return false;
        return _resources.IsCompleteLoadStartBundles();
    }

    public static void StartCachingBundles()
    {
        if( _resources == null ) return;
        _resources.StartCachingBundles();
    }

    public static bool IsBundleLoadComplete()
    {
        if( _resources == null ) return false;
        return _resources.IsBundleLoadComplete();
    }

    //-------------------------------------------------------------------------------[[
    public static void AddPreload( fcE_Preload_Type load_type, string file_name )
    {
        // Empty names are ignored, and the type Object leaves the extension unchanged.
        if( file_name.Length == 0 )
        {
            return;
        }

        AddPreload( load_type, file_name, typeof( Object ) );
    }
    //-------------------------------------------------------------------------------[[
    public static void AddPreload( fcE_Preload_Type load_type, string file_name, Type type )
    {
        if( file_name.Length == 0 ) return;

        // Same rewrites as Load<T>: Sprite names end in .psd and AudioClip names in .ogg, so
        // 'Bgm.mp3' requested as an AudioClip is queued as 'BGM.OGG'.
        if( type == typeof( Sprite ) )
        {
            file_name = Path.GetFileNameWithoutExtension( file_name ) + ".psd";
        }
        else if( type == typeof( AudioClip ) )
        {
            file_name = Path.GetFileNameWithoutExtension( file_name ) + ".ogg";
        }

        string upper_name = file_name.ToUpper();

        // 기존 리스트에 있을 경우, 삭제 후 추가해준다(리스트는 fcResourcePreloadLoader의 For문 동작 순서대로 함)
        if( _dic_preload_list.ContainsKey( upper_name ) )
        {
            // A name that is already queued keeps one entry, now carrying the latest category and
            // type.
            _dic_preload_list.Remove( upper_name );
            _dic_preload_list.Add( upper_name, new KeyValuePair< fcE_Preload_Type, Type>( load_type, type ) );
            return;
        }

        // An object already loaded in any category is moved into load_type's dictionary instead of
        // being queued again, and its entry's _preload_type is updated to match.
        foreach( var pair in _dic_preload )
        {
            fcPreloadInfo preload_info = null;
            if( pair.TryGetValue( upper_name, out preload_info ) )
            {
                pair.Remove( upper_name );

                preload_info._preload_type = load_type;
                if( _dic_preload[ ( int )load_type ].ContainsKey( upper_name ) )
                {
                    _dic_preload[ ( int )load_type ][ upper_name ] = preload_info;
                }
                else
                {
                    _dic_preload[ ( int )load_type ].Add( upper_name, preload_info );
                }

                return;
            }
        }

        // Neither loaded nor queued yet, so the name waits here for StartPreload.
        _dic_preload_list.Add( upper_name, new KeyValuePair< fcE_Preload_Type, Type >( load_type, type ) );
    }
    //-------------------------------------------------------------------------------[[
    static void _CollectResources( string path, int preload_index )
    {
        // Keeps only GameObject, TextAsset, Texture2D and Shader objects, each keyed by name plus
        // a fixed extension; a TextAsset named 'Title' becomes 'TITLE.TXT'.
        Object[] objs = Resources.LoadAll( path );

        Type prefab_type = typeof( GameObject );
        Type text_type   = typeof( TextAsset );
        Type texture_type= typeof( Texture2D );
        Type shader_type = typeof( Shader );

        foreach( Object obj in objs )
        {
            string file_extention = string.Empty;

            Type type = obj.GetType();
            if( type == prefab_type )
            {
                file_extention = ".prefab";
            }
            else if( type == text_type )
            {
                file_extention = ".txt";
            }
            else if( type == texture_type )
            {
                file_extention = ".png";
            }
            else if( type == shader_type )
            {
                file_extention = ".shader";
            }
            else
            {
                continue;
            }

            string file_name = obj.name + file_extention;
            file_name = file_name.ToUpper();

            // When several objects share a key, the first one wins.
            if( _dic_preload[ preload_index ].ContainsKey( file_name ) )
            {
                continue;
            }

            fcPreloadInfo preload_info =        new fcPreloadInfo();
            preload_info._preload_type              = ( fcE_Preload_Type )preload_index;
            preload_info._object                    = obj;
            preload_info._res_type                  = obj.GetType();
            preload_info._file_name                = file_name;

            _dic_preload[ preload_index ].Add( file_name, preload_info );
        }
    }

    public static void AddPreloadPrefab( fcE_Preload_Type load_type, string file_name )
    {
        if( file_name.Length == 0 ) return;
        // Any extension is replaced with .prefab before queueing.
        AddPreload( load_type, Path.GetFileNameWithoutExtension(file_name) + ".prefab", typeof( GameObject ) );
    }
    //---------------------------------------------------------------------------------------------[[
    public static void AddPreloadPrefab( fcE_Preload_Type load_type, fcE_UI_Type ui_type )
    {
        // The prefab name comes from the UI attribute lookup for ui_type.
        AddPreloadPrefab( load_type, fcUIUtil.GetUIAttrResource( ui_type ) );
    }
    //---------------------------------------------------------------------------------------------[[
    public static bool IsExistResource( string file_name )
    {
        if( _resources == null ) return false;
        return _resources.IsExistResource( file_name.ToUpper() );
    }

    //---------------------------------------------------------------------------------------------[[
    // preload에 등록되어 있는지 확인
    public static bool IsPreload( string file_name )
    {
        if( _resources == null ) return false;

        string upper_name = file_name.ToUpper();
        // True when the name is cached in any category, regardless of type.
        foreach( var dic_preload in _dic_preload )
        {
            if( dic_preload.ContainsKey( upper_name ) == true )
            {
                return true;
            }
        }

        return false;
    }

    //---------------------------------------------------------------------------------------------[[
    public static void StartPreload()
    {
        // Nothing starts when no preload is queued; the loader reports each result through
        // SetPreload.
        if( _resources == null || _dic_preload_list.Count == 0 ) return;
        
        _resources.StartPreload( _dic_preload_list, SetPreload );
    }
    
    //---------------------------------------------------------------------------------------------[[
    public static bool IsPreloadComplete()
    {
        // Returns true when there is no loader, so a wait on this ends at once.
        if( _resources == null ) return true;
        return _resources.IsAsyncLoadComplete();
    }

    //--------------------------------------------------------------------------------------------------
    // [ static method ] 비동기 로딩을 요청한다
    public static bool AddAsyncLoadData( fcE_Preload_Type preload_type, string file_name, Type type, LoadAsyncCallback complete_call_back = null, object call_param = null, bool is_add = true )
    {
        // Without a loader nothing is queued, yet the result is still true; every path returns
        // true.
        if( _resources == null ) return true;

        string upper_name = file_name.ToUpper();
        // Looks first for a pending request with the same upper-case name and type.
        fcAsyncLoadQueueInfo load_info = _resources.GetAsyncInfo( upper_name, type );

        // With is_add set, a pending request just gains this callback and parameter, so one load
        // serves all callers; with is_add false, a separate request is queued even if one is
        // already pending.
        if( load_info != null && is_add == true )
        {
            if( complete_call_back != null )
            {
                load_info._complete_call_list.Add( complete_call_back );
                load_info._param_list        .Add( call_param );
            }
        }
        else
        {
            fcAsyncLoadQueueInfo data = new fcAsyncLoadQueueInfo();
            data._file_name  = upper_name;
            data._type               = type;
            data._preload_type        = preload_type;

            if( complete_call_back != null )
            {
                data._complete_call_list.Add( complete_call_back );
                data._param_list        .Add( call_param );
            }    

            _resources.AddAsyncLoadData( data );
        }

        return true;
    }

    //-------------------------------------------------------------------------------[[
    public bool IsAsyncLoad( string file_name, Type type )
    {
        // True while a request for this name and type is pending in the loader.
        if( _resources == null ) return false;

        string upper_name = file_name.ToUpper();
        fcAsyncLoadQueueInfo load_info = _resources.GetAsyncInfo( upper_name, type );

        return ( load_info == null ? false : true );
    }

    //---------------------------------------------------------------------------------------------[[
    public static void ClearPreload( fcE_Preload_Type load_type )
    {
        // Empties only the given category; the other categories keep their objects.
        _dic_preload[ ( int )load_type ].Clear();
    }
    
    //---------------------------------------------------------------------------------------------[[
    // [ Static Method ] 프리로드한 리소스를 프리로드 정보 리스트에 추가
    public static void SetPreload( string upper_name, fcE_Preload_Type load_type, Object obj )
    {
        int preload_index = ( int )load_type;

        // The first result for a name in a category is kept, and later results for it are dropped.
        if( _dic_preload[ preload_index ].ContainsKey( upper_name ) == false )
        {
            fcPreloadInfo preload_info =    new fcPreloadInfo();
            preload_info._preload_type          = load_type;
            preload_info._object                = obj;
            preload_info._res_type              = obj.GetType();
            preload_info._file_name             = upper_name;

            _dic_preload[ preload_index ].Add( upper_name, preload_info );
        }
    }

    //---------------------------------------------------------------------------------------------[[
    public static void ClearAsyncList()
    {
        if( _resources == null ) return;
        _resources.ClearAsyncList();
    }

    //---------------------------------------------------------------------------------------------[[
    public static bool RemovePreload( string file_name )
    {
        if( _resources == null ) return false;

        string upper_name = file_name.ToUpper();
        // Removes the name from the first category that holds it and stops there.
        foreach( var dic_preload in _dic_preload )
        {
            if( dic_preload.ContainsKey( upper_name ) )
            {
                dic_preload.Remove( upper_name );
                return true;
            }
        }
        return false;
    }

    //---------------------------------------------------------------------------------------------[[
    public static void Clear()
    {
        // Resets the preload queue, every category's cache and the loader. Init's dictionaries and
        // loader object remain, so loading can continue afterwards, but the Global objects
        // collected in Init are dropped too.
        _progress = 0.0f;

        // Preload list clear
        _dic_preload_list.Clear();

        // Preload clear
        for( int i = 0; i < _dic_preload.Length; ++i )
        {
            _dic_preload[ i ].Clear();
        }

        if( _resources != null )
        {
            _resources.Clear();
        }
    }
}
