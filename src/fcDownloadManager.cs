/*
 * Downloads files one at a time over WWW and keeps the results, keyed by upper-case file name, for
 * later text or byte reads. Init creates the single component. AddDown either answers from the
 * result cache or queues a request, and Update starts the next queued request through the
 * _UpdateDown coroutine only while the state is Idle. Finished results feed a per-language index,
 * so a base file name can resolve to the download for the current service language.
 * GetDownloadText and GetDownloadBytes read through that index and decompress LZMA payloads when
 * flagged; Clear and RemoveDown release the held WWW objects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

using System.Security.Cryptography;

//--------------------------------------------------------------------------------------------------
public sealed class fcDownloadManager : MonoBehaviour
{
    /// <summary>
    /// Set only by Init and null until then, so callers check Instance before using it.
    /// </summary>
    static fcDownloadManager _Instance = null;
    /// <summary>
    /// WEB_URL joins this with _url_type, which SetUrlType sets on its own; _UpdateDown builds its
    /// request from each fcDownInfo's own _web_url instead.
    /// </summary>
    static string            _web_url  = string.Empty;
    static string            _url_type = string.Empty;
    
    Queue<fcDownInfo>                _queue_download   = new Queue<fcDownInfo>();
    /// <summary>
    /// Finished downloads available for reads, keyed by the upper-case file name without its
    /// folder; the first result stored for a name is kept.
    /// </summary>
    Dictionary< string, fcDownInfo > _dic_result_down  = new Dictionary< string, fcDownInfo >();    

    float                            _progress         = 0.0f;
    /// <summary>
    /// Idle lets Update start the next request, Download marks one in flight, and Stop (set by
    /// DownStop) holds the queue until DownStart.
    /// </summary>
    fcE_Down_State                   _state            = fcE_Down_State.Idle;

    public string                    _error_key        = string.Empty;
    
    /// <summary>
    /// Lookup index rebuilt by _AddResDownLanguage. It holds the Korean entries under their own
    /// names, overlaid by entries of the current service language under their names with the
    /// language suffix removed.
    /// </summary>
    Dictionary< string, fcFileInfo > _res_down_language = new Dictionary< string, fcFileInfo >();
    /// <summary>
    /// _res_down_kor collects names whose language type is KOR and _res_down_other all the rest;
    /// each keeps the first entry made for a name.
    /// </summary>
    Dictionary< string, fcFileInfo > _res_down_kor      = new Dictionary< string, fcFileInfo >();
    Dictionary< string, fcFileInfo > _res_down_other    = new Dictionary< string, fcFileInfo >();
    public float                     p_progress         { get { return _progress;            } }
    /// <summary>
    /// Counts only the requests still waiting, not the one in flight.
    /// </summary>
    public int                       p_count            { get { return _queue_download.Count; } }
    public fcE_Down_State            p_state            { get { return _state;               } }
    
    //--------------------------------------------------------------------------------------------------
    public static fcDownloadManager Instance { get { return _Instance; } }
    //--------------------------------------------------------------------------------------------------
    public static string WEB_URL     { get { return ( _web_url + _url_type ); } }
    //--------------------------------------------------------------------------------------------------
    public static void Init( string web_url )
    {
        _web_url   = web_url;
        // Each call makes a new GameObject, so calling Init again replaces Instance with another
        // component.
        GameObject obj = new GameObject( "DownLoader" );
        _Instance = obj.AddComponent< fcDownloadManager >();
    }
    //--------------------------------------------------------------------------------------------------
    public static void SetUrlType( string url_type ) { _url_type = url_type; }
    //--------------------------------------------------------------------------------------------------
    void Start()
    {
        // Keeps the downloader and its cached results alive across scene loads.
        DontDestroyOnLoad( this.gameObject );
    }
    //--------------------------------------------------------------------------------------------------
    void Update()
    {
        // Keeps a second download from starting while one is running or while the queue is
        // stopped.
        if( _state != fcE_Down_State.Idle ) return;

        if( _queue_download.Count > 0 )
        {
            // _UpdateDown sets the state to Download before its first yield, so the next frame's
            // Update returns early.
            StartCoroutine( _UpdateDown( _queue_download.Dequeue() ) );
        }
    }
    //--------------------------------------------------------------------------------------------------
    public void AddDown( fcDownInfo down_info )
    {
        // Keys use the bare name in upper case, so 'data/Text.txt' and 'TEXT.TXT' refer to the
        // same result.
        string file_name = Path.GetFileName( down_info._file_name );
        string upper_name = file_name.ToUpper();

        fcDownInfo old_down_info = null;
        // A cached result answers only requests that have _add_result set, and the name is
        // re-registered in the language index before the callback runs; any other request is
        // queued again even if its name is cached.
        if( down_info._add_result == true && _dic_result_down.TryGetValue( upper_name, out old_down_info ) == true )
        {
            //없으면 추가
            _AddResDownLanguage( upper_name, old_down_info );

            if( down_info._call_back_func != null )
            {
                // The second argument is the error flag, as in _UpdateDown; a cached result is no
                // error.
                down_info._call_back_func( old_down_info, false );
            }
        }
        else
        {
            // The callback for a queued request runs later, from _UpdateDown.
            _queue_download.Enqueue( down_info );
        }
    }
    //--------------------------------------------------------------------------------------------------
    IEnumerator _UpdateDown( fcDownInfo down_info )
    {
        // Set before the first yield; Update relies on the Download state to keep the rest of the
        // queue waiting.
        _progress = 0.0f;
        _state    = fcE_Down_State.Download;

        string file_name  = Path.GetFileName( down_info._file_name );
        string upper_name = file_name.ToUpper();

        // Only the bare file name is appended to the request's base URL, so any folder in
        // _file_name is dropped.
        WWW www = new WWW( down_info._web_url + file_name );

        // Polls once per frame, mirroring the request's progress into _progress until it finishes.
        while( www.isDone == false )
        {
            _progress = www.progress;
            yield return null;
        }

        bool bError = false;

        // On error a localized message box is shown when the UI manager exists, and nothing is
        // stored in the result cache.
        if( www.error != null )
        {
            if( null != fcSingleton<fcUIManager>.Instance )
            {
                fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText( "GT_DownLoad_Message_2", fcE_MESSAGEBOX_TYPE.NONE );
            }
            bError = true;
        }

        // Set even on error, so the callback can inspect the failed request through
        // down_info._down.
        down_info._down = www;

        if( true == bError )
        {
        }
        else if( true == down_info._add_result )
        {
            // A file queued twice before its first download finishes keeps the first result.
            if( _dic_result_down.ContainsKey( upper_name ) == false )
                _dic_result_down.Add( upper_name, down_info );
            _AddResDownLanguage( upper_name, down_info );
        }

        // Back to Idle before the callback, unless stopped meanwhile, so a download queued from
        // the callback can start on the next Update.
        if( _state == fcE_Down_State.Download ) _state = fcE_Down_State.Idle;
        
        if( down_info._call_back_func != null )
        {
            down_info._call_back_func( down_info, bError );
        }
    }
    //--------------------------------------------------------------------------------------------------
    public string GetDownloadText( string file_name )
    {
        // The upper-case name first goes through the language index, so a base name can be
        // redirected to the current language's file; the resulting name then selects the cached
        // download. Returns empty when nothing is cached or its WWW has been released.
        file_name = file_name.ToUpper();

        fcFileInfo res_file_info = null;
        if( _res_down_language.TryGetValue( file_name, out res_file_info ) )
        {
            file_name = res_file_info.m_strFileName.ToUpper();
        }

        fcDownInfo down_info = null;
        if( _dic_result_down.TryGetValue( file_name, out down_info ) == false ) return string.Empty;

        byte[] res_bytes = null;
        if( res_bytes == null )
        {
            WWW down = down_info._down;
            if( down == null ) return string.Empty;

            res_bytes = down.bytes;
        }

        // When Decompress returns null, the raw bytes are decoded as they are.
        if( down_info._is_compress == true )
        {
            byte[] res_data = Decompress( res_bytes );
            if( res_data != null )
            {
                res_bytes = res_data;
            }
        }

        // fcResourceUtil picks the text encoding from the bytes themselves before decoding.
        Encoding encode = fcResourceUtil.GetEncodingType( res_bytes );
        return encode.GetString( res_bytes );
    }
    //--------------------------------------------------------------------------------------------------
    public byte[] GetDownloadBytes( string file_name )
    {
        // Resolves the name the same way as GetDownloadText, but returns null rather than empty
        // when nothing is cached. Compressed data is decompressed again on every call.
        file_name = file_name.ToUpper();
        fcFileInfo res_file_info = null;
        if( _res_down_language.TryGetValue( file_name, out res_file_info ) )
        {
            file_name = res_file_info.m_strFileName.ToUpper();
        }

        fcDownInfo down_info = null;
        if( _dic_result_down.TryGetValue( file_name, out down_info ) == false ) return null;

        WWW down = down_info._down;
        if( down == null ) return null;

        if( down_info._is_compress == true )
        {
            byte[] res_data = Decompress( down.bytes );
            if( res_data != null )
            {
                return res_data;
            }
        }

        return down.bytes;
    }
    //--------------------------------------------------------------------------------------------------
    public void DownStop()
    {
        // Does not cancel a running download. That download finishes and runs its callback, and
        // the state stays Stop, so Update starts nothing more.
        _state = fcE_Down_State.Stop;
    }
    //--------------------------------------------------------------------------------------------------
    public void DownStart()
    {
        // Setting Idle lets the next Update dequeue a request, whether or not one is still
        // running.
        _state = fcE_Down_State.Idle;
    }
    //--------------------------------------------------------------------------------------------------
    void _AddResDownLanguage( string upper_name, fcDownInfo down_info )
    {
        // The language type comes from the name alone. KOR names go to _res_down_kor and all
        // others to _res_down_other, with each entry created only once per name.
        fcE_LANGUAGE_TYPE language_type = fcResourceUtil.GetLanguageType( upper_name );
        if( language_type != fcE_LANGUAGE_TYPE.KOR )
        {
            if( _res_down_other.ContainsKey( upper_name ) == false )
            {
                // The stored fcFileInfo carries the base URL as its path and the upper-case name
                // as its file name; GetDownloadText reads that name back after redirection.
                _res_down_other.Add( upper_name, new fcFileInfo( down_info._web_url, upper_name, string.Empty, language_type, fcE_VOICE_TYPE.Count ) );
            }
        }
        else
        {
            if( _res_down_kor.ContainsKey( upper_name ) == false )
            {
                _res_down_kor.Add( upper_name, new fcFileInfo( down_info._web_url, upper_name, string.Empty, language_type, fcE_VOICE_TYPE.Count ) );
            }
        }

        // The index is rebuilt from scratch on every call, starting from a copy of the Korean
        // entries, so a Korean file is the fallback for its base name.
        _res_down_language = new Dictionary< string, fcFileInfo >( _res_down_kor );

        // When KOR is the service language no overlay is added, and lookups use the Korean entries
        // only.
        if( fcGameServiceType.LANGUAGE_TYPE != fcE_LANGUAGE_TYPE.KOR )
        {
            foreach( var pair in _res_down_other )
            {
                if( fcGameServiceType.LANGUAGE_TYPE != pair.Value.m_eLanguageType ) continue;

                string file_name = pair.Key;
                // Removes '_' plus the language enum name in upper case from the key. For a
                // language named XX, 'ITEM_XX.TXT' becomes 'ITEM.TXT' and replaces the Korean
                // 'ITEM.TXT' entry. Replace removes every occurrence of that text in the name.
                file_name = file_name.Replace( "_" + pair.Value.m_eLanguageType.ToString().ToUpper(), string.Empty );

                if( _res_down_language.ContainsKey( file_name ) == true )
                {
                    _res_down_language[ file_name ] = pair.Value;
                }
                else
                {
                    _res_down_language.Add( file_name, pair.Value );
                }
            }
        }
    }

    //--------------------------------------------------------------------------------------------------
    public static byte[] Decompress(byte[] data)
    {
        // Reads the LZMA alone layout: a 5-byte properties header, then the uncompressed size as 8
        // little-endian bytes, then the compressed stream.
        using (MemoryStream outStream = new MemoryStream())              // The stream for output 
        using (MemoryStream inStream = new MemoryStream(data))           // Input stream      
        {
            SevenZip.Compression.LZMA.Decoder decoder = new SevenZip.Compression.LZMA.Decoder();    // Decoder init      

            byte[] datas = new byte[5];                                  // Read a tag        
            inStream.Read(datas, 0, 5);

            long fileSize = 0;                                          // Read an original file size             
            for (int i = 0; i < 8; i++)
            {
                int v = inStream.ReadByte();

                if (v < 0)
                {
                    // Input that ends inside the size field returns null, and both readers then
                    // fall back to the raw bytes.
                    return null;
                }

                // Byte i fills bits 8*i to 8*i+7, so the bytes 01 02 00 00 00 00 00 00 give 0x0201
                // = 513.
                fileSize |= ((long)(byte)v) << (8 * i);
            }

            // Every byte after the 13-byte header goes to the decoder as compressed input.
            long length = inStream.Length - inStream.Position;          // Input buffer length                   

            decoder.SetDecoderProperties(datas);                         // Set Decoder Properties
            decoder.Code(inStream, outStream, length, fileSize, null);   // Decompress                       

            return outStream.ToArray();                                  // Out buffer for decompressed data     

        }                                                               // end using outStream, inStream         
    } 
     
    //--------------------------------------------------------------------------------------------------
    public void Clear()
    {
        // Drops pending requests without calling their callbacks.
        _queue_download   . Clear();

        foreach( fcDownInfo down_info in _dic_result_down.Values )
        {
            if( down_info._down == null ) continue;

            if( down_info._down.assetBundle != null )
            {
                // Unload(false) frees the bundle but leaves objects already loaded from it alive.
                down_info._down.assetBundle.Unload( false );
            }

            down_info._down.Dispose();
            down_info._down = null;
        }
        _dic_result_down.Clear();
        
        _progress         = 0.0f;
        _state            = fcE_Down_State.Idle;
        _error_key        = string.Empty;

        // Also empties the language index, so later reads by name find nothing until new results
        // arrive.
        _res_down_language.Clear();
        _res_down_kor     .Clear();
        _res_down_other   .Clear();

    }
    //--------------------------------------------------------------------------------------------------
    public void RemoveDown( string file_name )
    {
        string upper_name = Path.GetFileName( file_name ).ToUpper();

        fcDownInfo down_info = null;
        if( _dic_result_down.TryGetValue( upper_name, out down_info ) == true )
        {
            if( down_info._down != null )
            {
                if( down_info._down.assetBundle != null )
                {                    
                    // Unlike Clear, Unload(true) also destroys objects already loaded from this
                    // bundle.
                    down_info._down.assetBundle.Unload( true );
                }
                down_info._down.Dispose();
            }

            _dic_result_down.Remove( upper_name );
        }

        // Only the exact upper-case name is removed from the indexes; a base-name entry in
        // _res_down_language that points to this file is left as it is.
        if( _res_down_language.ContainsKey( upper_name ) == true ) _res_down_language.Remove( upper_name );
        if( _res_down_kor     .ContainsKey( upper_name ) == true ) _res_down_kor     .Remove( upper_name );
        if( _res_down_other   .ContainsKey( upper_name ) == true ) _res_down_other   .Remove( upper_name );
    }
    //--------------------------------------------------------------------------------------------------
    public void SetDownInfo( string file_name, fcDownInfo down_info )
    {
        file_name = Path.GetFileName( file_name );
        string upper_name = file_name.ToUpper();

        // Registers a result obtained elsewhere without downloading it. It is ignored unless
        // _add_result is set, and an existing entry for the name is kept.
        if( down_info._add_result == false ) return;
        if( _dic_result_down.ContainsKey( upper_name ) == true ) return;

        _dic_result_down.Add( upper_name, down_info );
        _AddResDownLanguage( upper_name, down_info );
    }
}
