// Stand-in for the game server: the town's breaking (jewels, equipment, hero cards), answered from the player's inventory and the game's data sheets.
using System;
using System.Collections.Generic;
using System.IO;

public partial class GameServer
{
	bool HandleBreaking(fcPacketType type, BinaryReader r, PlayerState state)
	{
		switch (type)
		{
			case fcPacketType.Packet_BreakJewelReq:
				BreakJewels(r);
				break;
			case fcPacketType.Packet_BreakEquipmentReq:
				BreakEquipment(r);
				break;
			case fcPacketType.Packet_BreakHeroReq:
				BreakHeroCards(r);
				break;
			default:
				return false;
		}
		state.Save();
		return true;
	}

	/// <summary>
	/// Breaks up to ten of the player's jewels (none worn): each is taken away and brings the reward
	/// group of its JewelBreak row (the jewel's BreakGroupKey at its grade), closed by a RewardAck of
	/// JewelBreak. An unknown or worn jewel refuses the whole request.
	/// </summary>
	void BreakJewels(BinaryReader r)
	{
		List<PlayerState.JewelData> jewels = new List<PlayerState.JewelData>();
		byte result = 0;
		for (int i = 0; i < 10; i++)
		{
			ulong no = r.ReadUInt64();
			PlayerState.JewelData jewel = _player.Jewels.Find(j => j.JewelNo == no);
			if (no != 0 && (jewel == null || jewel.HeroKey != 0 || jewel.CostumeKey != 0))
			{
				result = 1;
			}
			else if (jewel != null && !jewels.Contains(jewel))
			{
				jewels.Add(jewel);
			}
		}
		if (jewels.Count == 0)
		{
			result = 1;
		}
		Send(fcPacketType.Packet_BreakJewelAck, w =>
		{
			w.Write(result);
			for (int i = 0; i < 10; i++)
			{
				w.Write(result == 0 && i < jewels.Count ? jewels[i].JewelNo : 0UL);
			}
		});
		if (result != 0)
		{
			return;
		}
		uint reward_no = NewRewardNo();
		foreach (PlayerState.JewelData jewel in jewels)
		{
			_player.Jewels.Remove(jewel);
			int group = CellInt(SheetRow("Jewel", jewel.Key), "BreakGroupKey");
			Dictionary<string, string> row = SheetRows("JewelBreak").Find(b => group != 0 && CellInt(b, "GroupKey") == group && CellInt(b, "UseGrade") == jewel.Grade);
			GrantRewardGroup(CellInt(row, "RewardGroupKey"), reward_no, ContentsRewardType.JewelBreak, REWARD_REASON.JewelBreak);
		}
		SendReward(reward_no, ContentsRewardType.JewelBreak);
	}

	/// <summary>
	/// Breaks up to ten pieces of the player's equipment (none worn): each is taken away and brings the
	/// reward group of its EquipmentBreak row (the piece's BreakGroupKey at its grade and level), closed
	/// by a RewardAck of EquipmentBreak. An unknown or worn piece refuses the whole request.
	/// </summary>
	void BreakEquipment(BinaryReader r)
	{
		List<PlayerState.EquipmentData> pieces = new List<PlayerState.EquipmentData>();
		byte result = 0;
		for (int i = 0; i < 10; i++)
		{
			ulong no = r.ReadUInt64();
			PlayerState.EquipmentData piece = _player.Equipments.Find(e => e.SerialNo == no);
			if (no != 0 && (piece == null || piece.HeroNo != 0))
			{
				result = 1;
			}
			else if (piece != null && !pieces.Contains(piece))
			{
				pieces.Add(piece);
			}
		}
		if (pieces.Count == 0)
		{
			result = 1;
		}
		Send(fcPacketType.Packet_BreakEquipmentAck, w =>
		{
			w.Write(result);
			for (int i = 0; i < 10; i++)
			{
				w.Write(result == 0 && i < pieces.Count ? pieces[i].SerialNo : 0UL);
			}
		});
		if (result != 0)
		{
			return;
		}
		uint reward_no = NewRewardNo();
		foreach (PlayerState.EquipmentData piece in pieces)
		{
			_player.Equipments.Remove(piece);
			int group = CellInt(SheetRow("Equipment", piece.Key), "BreakGroupKey");
			Dictionary<string, string> row = SheetRows("EquipmentBreak").Find(b => group != 0 && CellInt(b, "BreakGroupKey") == group && CellInt(b, "EquipmentGrade") == piece.Grade && CellInt(b, "EquipmentLevel") == piece.Level);
			GrantRewardGroup(CellInt(row, "RewardGroupKey"), reward_no, ContentsRewardType.EquipmentBreak, REWARD_REASON.EquipmentBreak);
		}
		SendReward(reward_no, ContentsRewardType.EquipmentBreak);
	}

	/// <summary>
	/// Breaks hero cards, up to five heroes with a count each: the cards are taken from the hero and
	/// bring the HeroBreak rows of its rarity (ItemValue of ItemKey per card), closed by a RewardAck of
	/// HeroBreak. The answer carries each hero's cards left; an unknown hero or a count over its cards
	/// refuses the whole request.
	/// </summary>
	void BreakHeroCards(BinaryReader r)
	{
		List<PlayerState.HeroData> heroes = new List<PlayerState.HeroData>();
		List<ushort> counts = new List<ushort>();
		byte result = 0;
		for (int i = 0; i < 5; i++)
		{
			ulong no = r.ReadUInt64();
			ushort count = r.ReadUInt16();
			PlayerState.HeroData hero = _player.Heroes.Find(h => h.HeroNo == no);
			if (no != 0 && (hero == null || heroes.Contains(hero) || count > hero.CardCount))
			{
				result = 1;
			}
			else if (hero != null && count > 0)
			{
				heroes.Add(hero);
				counts.Add(count);
			}
		}
		if (heroes.Count == 0)
		{
			result = 1;
		}
		if (result == 0)
		{
			for (int i = 0; i < heroes.Count; i++)
			{
				heroes[i].CardCount -= counts[i];
			}
		}
		Send(fcPacketType.Packet_BreakHeroAck, w =>
		{
			w.Write(result);
			for (int i = 0; i < 5; i++)
			{
				w.Write(result == 0 && i < heroes.Count ? heroes[i].HeroNo : 0UL);
				w.Write(result == 0 && i < heroes.Count ? heroes[i].CardCount : (ushort)0);
			}
		});
		if (result != 0)
		{
			return;
		}
		uint reward_no = NewRewardNo();
		for (int i = 0; i < heroes.Count; i++)
		{
			string rarity = SheetRow("Hero", heroes[i].HeroKey)?["HeroRarity"];
			foreach (Dictionary<string, string> row in SheetRows("HeroBreak").FindAll(b => b["HeroRarity"] == rarity))
			{
				AddItem(reward_no, ContentsRewardType.HeroBreak, REWARD_REASON.HeroBreak, (uint)CellInt(row, "ItemKey"), (uint)(CellInt(row, "ItemValue") * counts[i]));
			}
		}
		SendReward(reward_no, ContentsRewardType.HeroBreak);
	}
}
