/// <summary>
/// Holds one hero's transplant result: a copied HeroInfo, the card counts before and received, a
/// herald message number, and two jackpot card counts, each paired with a flag. The three
/// constructors build it from one indexed entry of a JackpotHeroInfo, from a bare HeroInfo with
/// both jackpots cleared, or from another TransplantInfo with new jackpot counts. Each constructor
/// sets a flag to true exactly when its count is above zero. Copy overwrites every field except
/// _receiveCardCount.
/// </summary>
public class TransplantInfo
{
	public int						_oldCardCount = 0;
	public int						_receiveCardCount = 0;
	public uint						_heraldMessageNo = 0;
	public int                        _first_jackpot_card_ctn = 0; //! 체력 최대 잭팟 보유 카드
	public int                        _second_jackpot_card_ctn = 0;//! 만족도 최대 잭팟 보유 카드
	public bool                       _isfirstjackpot = false;//! 체력 최대 잭팟
	public bool                       _issecondjackpot = false;//! 만족도 최대 잭팟
	public bool						_isNewHero = false;
	/// <summary>
	/// Allocated here so the constructors and Copy fill it through HeroInfo.Copy instead of
	/// assigning the source object.
	/// </summary>
	public HeroInfo					_heroInfo = new HeroInfo();

	public TransplantInfo()
	{
	}

	public TransplantInfo(JackpotHeroInfo jackpotInfo, int index, int oldcount, int receiveCount, bool isNewHero)
	{
		// The same index selects both the hero and its herald message, so both collections need at
		// least index+1 entries.
		_heroInfo.Copy(jackpotInfo._hero_info[index]);
		_oldCardCount = oldcount;
		_receiveCardCount = receiveCount;
		_heraldMessageNo = jackpotInfo._herald_message_no[index];
		// Both jackpot counts belong to the whole jackpotInfo, not to the indexed hero.
		_first_jackpot_card_ctn = jackpotInfo._first_jackpot_card_cnt;
		_second_jackpot_card_ctn = jackpotInfo._second_jackpot_card_cnt;
		// A count of 3 gives true and a count of 0 gives false.
		_isfirstjackpot = (jackpotInfo._first_jackpot_card_cnt > 0) ? true : false;
		_issecondjackpot = (jackpotInfo._second_jackpot_card_cnt > 0) ? true : false;
		_isNewHero = isNewHero;
	}

	/// <summary>
	/// _receiveCardCount is not set here and stays 0.
	/// </summary>
	public TransplantInfo(HeroInfo info, int oldcount, uint msg, bool isNewHero)
	{
		_heroInfo.Copy(info);
		_oldCardCount = oldcount;
		_heraldMessageNo = msg;
		_first_jackpot_card_ctn = 0;
		_second_jackpot_card_ctn = 0;
		_isfirstjackpot = false;
		_issecondjackpot = false;
		_isNewHero = isNewHero;
	}

	/// <summary>
	/// _receiveCardCount is not taken from copy and stays 0; the flags are recomputed from the new
	/// counts.
	/// </summary>
	public TransplantInfo(TransplantInfo copy, int firstCount, int secondCount)
	{
		_heroInfo.Copy(copy._heroInfo);
		_oldCardCount = copy._oldCardCount;
		_heraldMessageNo = copy._heraldMessageNo;
		_isNewHero = copy._isNewHero;

		_first_jackpot_card_ctn = firstCount;
		_isfirstjackpot = firstCount > 0;

		_second_jackpot_card_ctn = secondCount;
		_issecondjackpot = secondCount > 0;
	}

	public int first_jackpot_card_ctn
	{
		get
		{
			return _first_jackpot_card_ctn;
		}
		// Changes only the count and leaves _isfirstjackpot as it was.
		set
		{
			_first_jackpot_card_ctn = value;
		}
	}

	/// <summary>
	/// Takes the flags as stored rather than recomputing them, and keeps this instance's own
	/// _receiveCardCount.
	/// </summary>
	public void Copy(TransplantInfo original)
	{
		_heroInfo.Copy(original._heroInfo);
		_oldCardCount = original._oldCardCount;
		_heraldMessageNo = original._heraldMessageNo;
		_isNewHero = original._isNewHero;
		_first_jackpot_card_ctn = original._first_jackpot_card_ctn;
		_isfirstjackpot = original._isfirstjackpot;
		_second_jackpot_card_ctn = original._second_jackpot_card_ctn;
		_issecondjackpot = original._issecondjackpot;
	}
}
