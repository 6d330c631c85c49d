/// <summary>
/// NPC line sound entry: a line group key, a random count and a sound resource name.
/// </summary>
public class fcNpcMentSound
{
    public int _npc_ment_group_key;
    public int _random_count;
    public string _sound_resource = string.Empty;
}
