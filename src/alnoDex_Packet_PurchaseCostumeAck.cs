/// <summary>
/// On a successful costume purchase (result 0), records the costume for the hero as a new costume
/// info in the equip slot and rechecks the costume tutorial condition. A nonzero result leaves
/// everything unchanged.
/// </summary>
public class alnoDex_Packet_PurchaseCostumeAck : fcGameMessage
{
	private byte _result = 0;

	private int _costume_key;
	private ushort _hero_key;
	public alnoDex_Packet_PurchaseCostumeAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_PurchaseCostumeAck packet = new fcPacket_PurchaseCostumeAck();
		packet.ByteToPacket(pData);

		this._result = packet.result;

		this._costume_key = packet.costume_key;
		this._hero_key = packet.hero_key;
	}

	public override bool Update()
	{
		if (_result != 0)
		{
			return false;
		}

		CostumeInfo costumeInfo = new CostumeInfo();

		costumeInfo._hero_key = _hero_key;
		costumeInfo._costume_key = _costume_key;
		// The purchased costume is recorded as equipped.
		costumeInfo._slot_no = (byte)CostumeSlotType.EQUIP;

		fcSingleton<fcPlayerInfo>.Instance.AddCostumeInfo( costumeInfo );

		fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.HasCostume);
		return false;
	}
}
