/*
 * Guild settings: the level and gold needed to create a guild, the attendance reward group,
 * authorize seconds, and point values.
 */
using UnityEngine;

public class fcGuildConditionInfo
{
    public int _create_user_level;
    public int _create_need_gold;
    public int _attendance_reward_groupKey;
    public int _authorize_second;
    public int _attendance_point;
    public int _notoriousBoss_point;
}
