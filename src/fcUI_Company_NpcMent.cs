/*
 * Shows an NPC's line for one company, chosen by the state of its crafting slots. SetData resets
 * the remembered state so the next UpdateStatus always picks a line; later calls pick a new random
 * line only when the state has changed, so repeated updates don't shuffle the text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_Company_NpcMent : fcMono
{
	[SerializeField] Text _txtMent = null;
	[SerializeField] Text _txtNpcName = null;
	[SerializeField] Image _imgNpc = null;
	[SerializeField] Image _imgSpeechBubble = null;

	fcDataInfoCompany _companyData = null;
	/// <summary>
	/// Count marks no state yet; _GetMentType never returns it, which forces the first update
	/// through.
	/// </summary>
	fcE_NpcMentType _currentType = fcE_NpcMentType.Count;

	public void SetData(fcDataInfoCompany companyData)
	{
		_companyData = companyData;
		_currentType = fcE_NpcMentType.Count;
		UpdateStatus();
	}

	public void UpdateStatus()
	{
		if (_companyData == null)
			return;

		fcE_NpcMentType type = _GetMentType();
		if (type == _currentType)
			return;
		_currentType = type;

		fcDataInfoNpcMentGroup group;
		List<fcDataInfoNpcMent> lstMent;
		// Missing group data or an empty line list for this state leaves the old text shown, while
		// _currentType already records the new state.
		if (!fcSingleton<fcDataManager>.Instance.GetNpcMentGroupData(_companyData.npcMentGroupKey, out group) || !group.GetMentList(type, out lstMent) || lstMent.Count == 0)
			return;

		fcDataInfoNpcMent ment = lstMent[fcUIUtil.p_Random.Next(0, lstMent.Count)];
		if (_txtMent != null)
			_txtMent.text = ment._mentText;
		if (_txtNpcName != null)
			_txtNpcName.text = ment._npcName;
		// An empty image name keeps the current sprite.
		if (_imgNpc != null && !string.IsNullOrEmpty(ment._npcImg))
			_imgNpc.sprite = fcResourceManager.Load<Sprite>(ment._npcImg);
		if (_imgSpeechBubble != null && !string.IsNullOrEmpty(ment._speechBubbleImg))
			_imgSpeechBubble.sprite = fcResourceManager.Load<Sprite>(ment._speechBubbleImg);
	}

	fcE_NpcMentType _GetMentType()
	{
		fcPlayerInfo player = fcSingleton<fcPlayerInfo>.Instance;
		int crafting = 0;
		// Only slots below both slotNum and the key array's length are checked; slots without
		// product info are skipped.
		for (int i = 0; i < _companyData.slotNum && i < _companyData.slotProductKey.Length; i++)
		{
			CompanyProductClientInfo info = player.GetCompanyProductInfo(_companyData.slotProductKey[i]);
			if (info == null)
				continue;
			// Any slot whose finish time has passed wins at once, ahead of every other state.
			if (info.p_Remain_time <= DateTime.Now)
				return fcE_NpcMentType.CraftComplete;
			crafting++;
		}

		// All slots busy: slotNum 3 with 3 running products gives AllCrafting even if more could
		// be made.
		if (crafting > 0 && crafting >= _companyData.slotNum)
			return fcE_NpcMentType.AllCrafting;

		int canMake;
		if (player.GetCanMakeProductCount(_companyData._key, out canMake) && canMake > 0)
			return fcE_NpcMentType.CraftReady;

		// With free slots, CraftReady when anything can be made, else AllCrafting while something
		// runs, and NoCraft when idle.
		return crafting > 0 ? fcE_NpcMentType.AllCrafting : fcE_NpcMentType.NoCraft;
	}
}
