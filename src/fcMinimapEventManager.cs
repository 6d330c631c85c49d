/*
 * Keeps a singleton list of minimap event entries that are looked up and removed by their _index
 * value. Adding never checks for duplicates, so several entries can share one index.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcMinimapEventManager : fcSingleton<fcMinimapEventManager>
{

    #region == Public Param ==

    List<MinimapEventInfo> _event_list = new List<MinimapEventInfo>();
    #endregion

    #region == Construct ==
    public fcMinimapEventManager()
    {

    }
    #endregion
    #region == Public Function ==
    public void AddEventInfo( MinimapEventInfo event_info )
    {
        _event_list.Add( event_info );
    }

    public void AddEventList( List<MinimapEventInfo> event_list )
    {
        _event_list.AddRange( event_list );
    }

    /// <summary>
    /// Returns the first entry with the given index, or null when none matches.
    /// </summary>
    public MinimapEventInfo GetEventInfo( int index )
    {
        return _event_list.Find( item => item._index == index );
    }

    /// <summary>
    /// Collects every match first and removes them afterwards, because removing from _event_list
    /// while looping over it would shift later entries past the loop index; all entries with the
    /// index go.
    /// </summary>
    public void RemoveEventInfo( int index )
    {
        List<MinimapEventInfo> find_list = new List<MinimapEventInfo>();
        for ( int i = 0; i < _event_list.Count; ++i )
        {
            if ( _event_list[ i ]._index == index )
            {
                find_list.Add( _event_list[ i ] );
            }
        }
        for ( int i = 0; i < find_list.Count; ++i )
        {
            _event_list.Remove( find_list[ i ] );
        }
    }

    public void Clear()
    {
        _event_list.Clear();
    }

    public int Count()
    {
        return _event_list.Count;
    }
    #endregion
}
