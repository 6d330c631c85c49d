/*
 * Scans a folder under ASSETS recursively and records each asset file of the listed types in a
 * static table keyed by upper-case file name. CollectFilePath resets the table and works out the
 * root folder name used as each file's group. _AddFiles then reads one folder, and _SubDirectorys
 * walks its subfolders depth-first. GetFileInfo looks names up case-insensitively and returns null
 * for names that were never collected.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
//===================================================================================================[[
public class fcFilePath
{
    static Dictionary< string, fcFileInfo >     _dicFileContains    = new Dictionary< string, fcFileInfo >();
    static string                               _strRootFolderName  = string.Empty;
    /// <summary>
    /// A path segment that contains this text and has no extension marks a bundle folder, and its
    /// name becomes the group of the files beneath it.
    /// </summary>
    const string KEYWORD = "_BUNDLE";
    /// <summary>
    /// Matched as a substring anywhere in the upper-case name, so 'A.TXT.BAK' also passes through
    /// '.TXT'.
    /// </summary>
    static string[] _OBJECT_TYPE = 
    {
        ".PREFAB",
        ".MAT",
        ".PNG",
        ".EXR",
        ".SHADER",
        ".TXT",
        ".BYTES",
        ".XML",
        ".ASSET",
        ".MP3",
        ".JSON",
        ".PSD",
        ".OGG",
        ".CONTROLLER",
        ".TIF",
        ".MIXER",
    };

    static Dictionary< string, string > _voice_list = new Dictionary< string, string >();

    public static Dictionary< string, fcFileInfo > p_dicFileContains { get { return _dicFileContains; } }
    //---------------------------------------------------------------------------------------------[[
    public static void CollectFilePath( string strFolder )
    {
        _dicFileContains.Clear();
            
        // The whole path is upper-cased, including the path handed to Directory.GetFiles.
        strFolder = strFolder.ToUpper();
        string strFullPath = string.Empty;
        // 'Data' becomes 'ASSETS/DATA' with root 'DATA'; 'Assets/Data/Sound' stays whole, and its
        // last segment 'SOUND' becomes the root.
        if( false == strFolder.Contains( "ASSETS/" ) )
        {
            strFullPath = "ASSETS/" + strFolder;
            _strRootFolderName = strFolder;
        }
        else
        {
            strFullPath = strFolder;

            string [] strFolders = strFolder.Split( '/' );
            _strRootFolderName = strFolders[ strFolders.Length - 1 ];
        }

        _voice_list.Clear();
        
        _AddFiles( strFullPath );
        _SubDirectorys( strFullPath );
    }

    //---------------------------------------------------------------------------------------------[[
    public static fcFileInfo GetFileInfo( string strFileName )
    {
        fcFileInfo FI = null;

        string upper_name = strFileName.ToUpper();
        _dicFileContains.TryGetValue( upper_name, out FI );

        return FI;
    }

    //---------------------------------------------------------------------------------------------[[
    static void _AddFiles( string dirPath )
    {
        string[] FileNames = Directory.GetFiles( dirPath, "*.*", SearchOption.TopDirectoryOnly );

        for ( int i = 0 ; i < FileNames.Length; ++i )
        {
            // Upper-cased with '/' separators, so the keys and the KEYWORD check match whatever
            // case and separator the file system returns.
            string replace_path = FileNames[ i ].ToUpper().Replace( '\\', '/' );
            
            // Any path containing .META anywhere is skipped, not only names that end with it.
            if ( replace_path.Contains( ".META" ) == true )
            {
                continue;
            }
            //번들폴더면 경로를 틀어주자!
            string strRootFolderName = _strRootFolderName;
            if( replace_path.Contains( KEYWORD ) )
            {
                string [] bundle_folders = replace_path.Split( '/' );
                // The last matching segment wins: in 'ASSETS/A_BUNDLE/B_BUNDLE/X.PNG' the group is
                // 'B_BUNDLE'. A file name containing the keyword is passed over by the extension
                // check.
                foreach( var bundle_folder in bundle_folders )
                {
                    if( false == bundle_folder.Contains( KEYWORD ) )
                    {
                        continue;
                    }
                    
                    if( true == Path.HasExtension( bundle_folder ) )
                    {
                        continue;
                    }
                    
                    strRootFolderName = bundle_folder;
                }
            }


            string file_name = Path.GetFileName( replace_path );
            string upper_name = file_name.ToUpper();
            
            if( _TypeCheck( upper_name ) == false ) continue;
            fcE_LANGUAGE_TYPE language_type = fcResourceUtil.GetLanguageType( file_name );

            fcE_VOICE_TYPE voice_type = fcE_VOICE_TYPE.Count;
            // Only names present in _voice_list get a voice type, derived from the file's
            // language; all others keep Count.
            if( true == _voice_list.ContainsKey( upper_name ) )
            {
                voice_type = fcResourceUtil.ConvertToVoice( language_type );
            }            

            // When the same name appears in several folders, the first file found is kept.
            if ( false == _dicFileContains.ContainsKey( upper_name ) )
            {
                 _dicFileContains.Add( upper_name, new fcFileInfo( replace_path, upper_name, strRootFolderName, language_type, voice_type ) );
            }
        }
    }
    
    //---------------------------------------------------------------------------------------------[[
    static void _SubDirectorys( string dirPath )
    {
        string[] SubDirPath = Directory.GetDirectories( dirPath );
        for ( int i = 0; i < SubDirPath.Length; ++i )
        {
            DirectoryInfo di = new DirectoryInfo( SubDirPath[ i ] );
            // A hidden folder is skipped together with all of its subfolders.
            if ( ( di.Attributes & System.IO.FileAttributes.Hidden ) == System.IO.FileAttributes.Hidden )
            {
                continue;
            }

            _AddFiles( SubDirPath[ i ] );
            _SubDirectorys( SubDirPath[ i ] );
        }
    }
    
    //---------------------------------------------------------------------------------------------[[
    static bool _TypeCheck( string file_name )
    {
        for( int i = 0; i < _OBJECT_TYPE.Length; ++i )
        {
            if( false == file_name.Contains( _OBJECT_TYPE[ i ] ) ) continue;
            return true;
        }
        return false;
    }
}
