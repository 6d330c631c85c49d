/// <summary>
/// The pending additional stats of an equipment option change: one entry per option slot.
/// </summary>
public class EquipmentChangeAddStatInfo : fcSerializedObject
{
	public EquipmentStatInfo[] _addStatInfo = new EquipmentStatInfo[3];

	public EquipmentChangeAddStatInfo()
	{
		for (int i = 0; i < _addStatInfo.Length; i++)
		{
			_addStatInfo[i] = new EquipmentStatInfo();
		}
	}

	public override void Serialize(ref fcByteStream stream)
	{
		for (int i = 0; i < _addStatInfo.Length; i++)
		{
			_addStatInfo[i].Serialize(ref stream);
		}
	}

	public override void Deserialize(ref fcByteStream stream)
	{
		for (int i = 0; i < _addStatInfo.Length; i++)
		{
			_addStatInfo[i] = new EquipmentStatInfo();
			_addStatInfo[i].Deserialize(ref stream);
		}
	}
}
