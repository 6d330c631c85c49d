/// <summary>
/// Reads one dialogue line of a hero story. Load reads the group, step, sequence number, speaker
/// character, display time and speaker icon, and Load_Trans reads the speaker name and line text. A
/// row reaches the manager's SetheroStoryMent only after every column in Load is read, because any
/// failed read returns FAIL before registration.
/// </summary>
public class fcDataInfoHeroStoryMent : fcDataInfoBase {
	public int 		_groupKey;				// 그룹키값 0 : 스토리 그룹키 1 : 이벤트 그룹키
	public int 		_stageStep;				// 실행할 스텝값
	
	// Ment
	public int		_sequenceNum;			// 대사 시퀀스
	public int		_speakerChar;			// 화자 캐릭터 번호
	public float	_sequenceIntervalTime;	// 대사 표시 시간
	
	private string	_speakerNameTextKey = string.Empty;
	public string _speakerNameText = string.Empty;	// 화자 이름 텍스트
	
	private string	_sequenceMentTextKey = string.Empty;
	public string _sequenceMentText = string.Empty;		// 대사 텍스트
	
	/// <summary>
	/// Icon name, read as a plain string from the SpeakerCharIcon column rather than through
	/// Load_Trans.
	/// </summary>
	public string _speakerCharIcon = string.Empty;

	public fcDataInfoHeroStoryMent()
	{
	}

	public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
	{
		fcE_DATA_LOAD_RESULT t_rt = base.Load(dataSheet);
		if (t_rt != fcE_DATA_LOAD_RESULT.OK) return t_rt;
		
		if (!dataSheet.GetData("GroupKey", ref _groupKey, false)) return fcE_DATA_LOAD_RESULT.FAIL;
		if (!dataSheet.GetData("StageStep", ref _stageStep, false)) return fcE_DATA_LOAD_RESULT.FAIL;

		// Ment
		if (!dataSheet.GetData("SequenceNum", ref _sequenceNum, false)) return fcE_DATA_LOAD_RESULT.FAIL;
		if (!dataSheet.GetData("SpeakerChar", ref _speakerChar, false)) return fcE_DATA_LOAD_RESULT.FAIL;
		if (!dataSheet.GetData("SequenceIntervalTime", ref _sequenceIntervalTime, false)) return fcE_DATA_LOAD_RESULT.FAIL;
		if (!dataSheet.GetData("SpeakerCharIcon", ref _speakerCharIcon, false)) return fcE_DATA_LOAD_RESULT.FAIL;
	
		fcSingleton<fcDataManager>.Instance.SetheroStoryMent(this);

		return fcE_DATA_LOAD_RESULT.OK;
	}

	public override bool Load_Trans(fcDataSheet dataSheet, bool load_text = true)
	{
		// Ment
		Load_Trans_String(dataSheet, "SpeakerNameText", ref _speakerNameTextKey, ref _speakerNameText, load_text);
		// Each text field has its own key field, and Load_Trans returns true whatever these calls
		// do.
		Load_Trans_String(dataSheet, "SequenceMentText", ref _sequenceMentTextKey, ref _sequenceMentText, load_text); 

		return true;
	}
}
