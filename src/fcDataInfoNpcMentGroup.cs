/*
 * Groups NPC ment rows by _npcMentType: SetData appends each row to its type's list, creating the
 * list the first time that type appears, and GetMentList returns that list with rows in the order
 * they were added.
 */
using System.Collections.Generic;

public class fcDataInfoNpcMentGroup
{
    private Dictionary<fcE_NpcMentType, List<fcDataInfoNpcMent>> _dicGroupData = new Dictionary<fcE_NpcMentType, List<fcDataInfoNpcMent>>();

	public fcDataInfoNpcMentGroup()
    {}

    public void SetData(fcDataInfoNpcMent data)
    {
        List<fcDataInfoNpcMent> member_list = null;
        bool is_find = _dicGroupData.TryGetValue(data._npcMentType, out member_list);
        if (is_find)
        {
            member_list.Add(data);
        }
        else
        {
            member_list = new List<fcDataInfoNpcMent>();
            member_list.Add(data);
            _dicGroupData.Add(data._npcMentType, member_list);
        }
    }

    /// <summary>
    /// Hands out the stored list itself, not a copy, so changes a caller makes show up in the
    /// group; false with a null target means no row of that type was ever added.
    /// </summary>
    public bool GetMentList(fcE_NpcMentType ment_type, out List<fcDataInfoNpcMent> target)
    {
        List<fcDataInfoNpcMent> member_list = null;
        bool is_find = _dicGroupData.TryGetValue(ment_type, out member_list);
        if (is_find)
            target = member_list;
        else
            target = null;

        return target != null;
    }
}
