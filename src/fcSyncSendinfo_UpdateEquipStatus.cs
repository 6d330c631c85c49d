/*
 * Collects the nonzero attached and detached equipment numbers into two lists for the
 * HeroPanel_UpdateEquipStatus sync message, built either from one attach/detach pair or from batch
 * lists.
 */
using System.Collections.Generic;

/// <summary>
/// Equipment numbers attached and detached by an equip reply; a number 0 means none.
/// </summary>
public class fcSyncSendinfo_UpdateEquipStatus : fcSyncSendInfoBase
{
	public List<ulong> _attach_equipmentNo = new List<ulong>();
	public List<ulong> _detach_equipmentNo = new List<ulong>();

	public fcSyncSendinfo_UpdateEquipStatus(ulong attach_equipment_no, ulong detach_equipment_no)
	{
		// Zero is skipped, so (0, 42) gives an empty attach list and a detach list of [42].
		if (attach_equipment_no != 0)
		{
			_attach_equipmentNo.Add(attach_equipment_no);
		}
		if (detach_equipment_no != 0)
		{
			_detach_equipmentNo.Add(detach_equipment_no);
		}
	}

	public fcSyncSendinfo_UpdateEquipStatus(List<AttachEquipmentInfo> attach_infos, List<ulong> detach_equipment_nos)
	{
		// Both input lists must be non-null, since foreach over null throws; duplicates are kept
		// as given.
		foreach (AttachEquipmentInfo info in attach_infos)
		{
			if (info._attach_equipment_no != 0)
			{
				_attach_equipmentNo.Add(info._attach_equipment_no);
			}
		}
		foreach (ulong no in detach_equipment_nos)
		{
			if (no != 0)
			{
				_detach_equipmentNo.Add(no);
			}
		}
	}

	/// <summary>
	/// The type is fixed here, unlike the click payloads, which take theirs from the sender.
	/// </summary>
	public override fcE_SyncSpecific p_type { get { return fcE_SyncSpecific.HeroPanel_UpdateEquipStatus; } }
}
