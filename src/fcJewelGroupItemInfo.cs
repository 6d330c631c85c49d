/// <summary>
/// Pairs a jewel with an index; the data accessor returns null when no jewel is held.
/// </summary>
public class fcJewelGroupItemInfo
{
	fcJewelInfo _jewelInfo;
	int _index;

	public fcJewelGroupItemInfo(fcJewelInfo jewelInfo, int index)
	{
		_jewelInfo = jewelInfo;
		_index = index;
	}

	public fcJewelInfo p_Jewelinfo { get { return _jewelInfo; } }
	public fcDataInfoJewel p_Jeweldata { get { return _jewelInfo != null ? _jewelInfo.JewelData : null; } }
	public int p_Index { get { return _index; } }
}
