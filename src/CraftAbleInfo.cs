/// <summary>
/// Works out how many units of one company product the player can craft from current materials and
/// gold, then holds the chosen amount and its gold cost. Across the used source slots, the
/// constructor takes the smallest of possession ÷ required and gold ÷ cost, caps it at the
/// configured craft maximum, and falls back to 1 with p_result false when nothing is affordable.
/// CalValueChange is called with 1 at construction and afterwards with a slider value; it clamps
/// the amount into 1..max and recomputes p_need_gold.
/// </summary>
public class CraftAbleInfo
{
	public CraftAbleInfo(fcDataInfoCompanyProduct companyproductdata)
	{
		// With null data the constructor returns before CalValueChange, so the maximum and the
		// amount both stay at 0.
		if (companyproductdata == null)
		{
			return;
		}
		_companyproductdata = companyproductdata;

		for (int i = 0; i < 4; ++i)
		{
			if (_companyproductdata.sourceItemKey[i] == 0)
			{
				continue;
			}
			uint p_total_posession_count = fcPlayerInfo.Instance.GetRewardTypeCount(_companyproductdata.sourceType[i], _companyproductdata.sourceItemKey[i]);
			int p_need_count = _companyproductdata.sourceItemNum[i];
			// Example: owning 10 with 3 needed gives 10 / 3 = 3, and 500 gold at a cost of 200
			// allows 2, so the smaller value, 2, is kept.
			long result = p_total_posession_count > 0 ? p_total_posession_count / p_need_count : 0;
			long priceresult = (fcPlayerInfo.Instance.CurrentGold > 0 ? fcPlayerInfo.Instance.CurrentGold / _companyproductdata.costGold : 0);

			result = result >= priceresult ? priceresult : result;

			if (result == 0)
			{
				_craftable_amount_max = 0;
				break;
			}
			else
			{
				// Zero here means no slot has set a limit yet, because a zero result leaves the
				// loop at once.
				if (_craftable_amount_max == 0 || _craftable_amount_max > result)
				{
					_craftable_amount_max = (int)result;
				}
			}
		}
		//최고값 적용.
		if (_craftable_amount_max >= fcDataManager.Instance._other_data.p_company_maxCraftNumber)
		{
			_craftable_amount_max = fcDataManager.Instance._other_data.p_company_maxCraftNumber;
		}

		if (_craftable_amount_max == 0)
		{
			_craftable_amount_max = 1;
		}
		else
		{
			_result = true;
		}
		CalValueChange(1);
	}

	private bool _result = false;
	public bool p_result { get { return _result; } }

	private int _craftable_amount_max = 0;
	public int p_craftable_amount_max { get { return _craftable_amount_max; } }

	private int _need_gold = 0;
	public int p_need_gold { get { return _need_gold; } }

	private fcDataInfoCompanyProduct _companyproductdata;

	public fcDataInfoCompanyProduct p_companyproductdata { get { return _companyproductdata; } }

	private int _craftable_amount;
	public int p_craftable_amount { get { return _craftable_amount; } }


	public void CalValueChange(float slideAmount)
	{
		// Example: a slider value of 3.7 truncates to 3, is clamped to a maximum of 2, and at a
		// cost of 200 needs 400 gold.
		_craftable_amount = (int)slideAmount;

		if (_craftable_amount > _craftable_amount_max)
		{
			_craftable_amount = _craftable_amount_max;
		}
		if (_craftable_amount <= 0)
		{
			_craftable_amount = 1;
		}
		_need_gold = _companyproductdata.costGold * _craftable_amount;
	}
}
