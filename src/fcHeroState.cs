public enum fcHeroState
{
    /// <summary>
    /// HS_MOVE is set to 0, so it is the default of an unset fcHeroState; later members count up by
    /// one.
    /// </summary>
    HS_MOVE = 0,                   //이동 중
    HS_WAIT,                       //대기 중
    HS_SEARCH_MOVE,                //일반 공격 재사용 대기 시간 이동 중
    HS_ATTACK,                     //일반 공격 중
    HS_SKILL_ATTACK,               //스킬 공격 중
    HS_FLEE_ATTACK,                //이동하면서 공격 중
    HS_FORCE_MOVE,                 //강제이동 중. 스턴, 빙결 등
    HS_DEAD,                       //죽음
    HS_WAITING_MOVE,               //대기장소로 이동 중
    HS_FEAR_MOVE,                  //공포에 의해 도망 치는 중
    HS_RUSH,                       //돌진 중
    HS_SPAWN,                      //스폰
    HS_WB_POWERUP,                 //월드보스 버프 중.
    HS_RETREAT,                    //후퇴 <- 원거리 캐릭터들만 하는 예외적 행동~
}
