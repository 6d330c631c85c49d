/// <summary>
/// The notes list which pAsset fields each log type fills. Values follow order, so
/// GLT_GUILD_BATTLE_MATCH_FINISH is 9.
/// </summary>
internal enum GUILD_LOG_TYPE : byte
{
    GLT_JOIN,               // 길드 가입 - pAsset 가입한 유저 이름
    GLT_LEAVE,              // 길드 탈퇴 - pAsset 탈퇴한 유저 이름
    GLT_SECEDE,             // 길드 추방 - pAsset 추방시킨 마스터이름, pAsset2 추방당한 유저 이름
    GLT_GUILD_LEVEL_UP,     // 길드 레벨 업 - iAsset 업그레이드 된 길드 레벨
    GLT_CHANGE_NOTICE,      // 길드 공지 변경 - pAsset 길드 공지 수정한 마스터 이름
	GLT_MANDATE,			// 길드 마스터 위임 - pAsset 마스터 이름, pAsset2 위입당한 유저 이름
	GLT_CREATE_NOTORIOUS,	// 악명 보스 - pAsset 보스구역, pAsset2 보스이름
	GLT_DELETE_NOTORIOUS,	// 악명보스 처치 - pAsset 보스구역, pAsset2 보스이름, pAsset3 처치자
	GLT_GUILD_BATTLE_MATCH_START, // 길드 사냥 매칭 시작
	GLT_GUILD_BATTLE_MATCH_FINISH, // 길드 사냥 전쟁 정해짐
}
