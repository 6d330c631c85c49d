/// <summary>
/// Recommendation state: registered flag, count received, then the reward flags indexed by
/// fcE_RecommendType (slot 0 unused).
/// </summary>
public class RecommendRewardInfo : fcSerializedObject
{
	public bool _is_recommended = false;
	public int _receive_recommend_count = 0;
	public bool[] _is_rewarded = new bool[4];

	public RecommendRewardInfo() { }

	public override void Serialize(ref fcByteStream stream)
	{
		Serialize(ref stream, _is_recommended);
		Serialize(ref stream, _receive_recommend_count);
		Serialize(ref stream, _is_rewarded);
	}

	public override void Deserialize(ref fcByteStream stream)
	{
		Deserialize(ref stream, ref _is_recommended);
		Deserialize(ref stream, ref _receive_recommend_count);
		Deserialize(ref stream, ref _is_rewarded);
	}
}
