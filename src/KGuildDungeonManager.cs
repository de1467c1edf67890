/*
 * Runs a guild dungeon session as a singleton. CoCreateEverything builds the map, champion, pets
 * and monsters, and then a state machine driven by Tick moves through READY, PLAY and CLEAR or
 * FAIL. Tick applies any pending state through ChangeUpdate, which runs the old exit, rebinds the
 * three delegates and runs the new enter, then calls the current update. The boss counter is
 * seeded from dungeon data and lowered through DestoryEnemy, which is handed to the monster
 * factory. PLAY_UPDATE watches that counter to end the fight.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KGuildDungeonManager : KMonoSingletonGeneratable<KGuildDungeonManager> {
    /// <summary>
    /// The state the machine is in now. ChangeUpdate copies m_nextState into it, and both start at
    /// the enum's default, so no enter runs until a different state is requested.
    /// </summary>
    eGUILDDUNGEON_STATE m_currentState;
    eGUILDDUNGEON_STATE m_nextState;
    /// <summary>
    /// Monster infos queued by AddMonsterInfo and handed out in first-in, first-out order by
    /// PopMonsterInfo.
    /// </summary>
    List<TypeDefine.W2MonsterInfo> m_monsterInfos = new List<TypeDefine.W2MonsterInfo>();
    /// <summary>
    /// Bosses remaining. CoCreateEverything sets it to the dungeon's boss count, DestoryEnemy
    /// decrements it, and PLAY_UPDATE ends the fight once it drops below 1.
    /// </summary>
    int m_enemyCount;
    Vector3 m_controlDirection;

    ulong m_instanceWorldID;
    /// <summary>
    /// The instance world last entered, paired with m_enteredCount; SetEnteredInstanceWorldID sets
    /// both together.
    /// </summary>
    ulong m_enteredInstanceWorldID;
    int m_enteredCount;

    public Vector3 ControlDirection { set { m_controlDirection = value; } }

    public bool Init() {
        return true;
    }

    public bool IsEnteredInstanceWorld(ulong ID) {
        if(m_enteredInstanceWorldID == ID) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the stored count only for the recorded world ID and 0 for any other ID, so a count
    /// is never reported against a different world.
    /// </summary>
    public int GetEnteredCount(ulong ID) {
        if(m_enteredInstanceWorldID == ID) {
            return m_enteredCount;
        }
        return 0;
    }

    public void SetEnteredInstanceWorldID(ulong ID, int enteredCount) {
        m_enteredInstanceWorldID = ID;
        m_enteredCount = enteredCount;
    }

    public void SetInstanceWorldID(ulong ID) {
        m_instanceWorldID = ID;
    }

    public void ClearMonsterInfo() { m_monsterInfos.Clear(); }
    public void AddMonsterInfo(TypeDefine.W2MonsterInfo info) {
        m_monsterInfos.Add(info);
    }
    /// <summary>
    /// Returns null when the queue is empty. Otherwise it takes index 0, and Remove deletes the
    /// first equal element, which is that same front entry, so items come out in the order they
    /// were added.
    /// </summary>
    public TypeDefine.W2MonsterInfo PopMonsterInfo() {
        if (1 > m_monsterInfos.Count) {
            return null;
        }

        var info = m_monsterInfos[0];
        m_monsterInfos.Remove(info);

        return info;
    }

    // Game Loop
    public void Tick() {
        // Pending transitions are applied before the update, so a state requested during this
        // tick's update runs its enter and first update on the next Tick.
        ChangeUpdate();

        DoFsmUpdate();
    }


    // field monster 갯수
    public int GetEnemeyCount() { return m_enemyCount; }
    /// <summary>
    /// Passed as the callback to the agent zone's CreateMonsters. The count has no lower bound
    /// here, and PLAY_UPDATE only tests for less than 1.
    /// </summary>
    public void DestoryEnemy() { m_enemyCount--; }

    // create
    public IEnumerator CoCreateEverything() {
        List<int> bossTable = new List<int>();
        bossTable.Add(510004);
        bossTable.Add(804003);
        // Dungeon type is treated as one-based here: type 1 gives index 0 and bossTable[0], type 2
        // gives bossTable[1], and type 3 wraps back to bossTable[0]. C# keeps the sign of %, so
        // the type must be at least 1 to index the table.
        int tempIdx = (int)KMonoSingletonGeneratable<KMy>.Instance.MyGuildDungeonInfo.m_dungeonType - 1;
        int lastBossTableIdx = tempIdx % 2;
        int lastBossMonsterIdx = bossTable[lastBossTableIdx];
        // Boss level and boss count both come from the data for the player's current guild dungeon
        // level, and the count seeds m_enemyCount before any monster exists.
        KGuildDungeonData dungeonData = KMonoSingletonGeneratable<KDataManager>.Instance.GetGuildDungeonData(KMonoSingletonGeneratable<KMy>.Instance.m_currentGuildDungeonLevel);

        int bossLevel = dungeonData.m_monsterLevel;
        m_enemyCount = dungeonData.m_bossMonsterCount;

        // 맵 생성
        yield return StartCoroutine(KMonoSingletonGeneratable<KMapManager>.Instance.CreateEnvironment(false));
        yield return StartCoroutine(KMonoSingletonGeneratable<KMapManager>.Instance.CoCreateGuildDungeon());
        // The loading bar moves to 40, 60 and 80 percent after the map, actor and monster stages
        // finish.
        KMonoSingletonGeneratable<KGUI>.Instance.LoadingWindow.SetLoadingPercent(40f);

        // 유닛 생성
        KAgentZone az = KMonoSingletonGeneratable<KMapManager>.Instance.GetCurrentAgentZone();
        yield return StartCoroutine(az.CreateChampion());
        // Init and InitAbility run only after the CreateChampion coroutine has completed, because
        // they act on the champion that the zone created.
        KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Init();
        KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.InitAbility(1);

        // 위치 조정
        KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Avatar.gameObject.transform.localPosition = Vector3.zero;
        KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Shadow.gameObject.SetActive(false);
        // The champion starts with auto action off, facing 135 degrees of yaw. CoStartFX turns
        // auto action on one second after READY begins.
        KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.AutoAction = false;
        KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.TM.rotation = Quaternion.Euler(0f, 135f, 0f);
        yield return StartCoroutine(az.CreatePet());

        KBattlePet battlePet = KMonoSingletonGeneratable<KActorManager>.Instance.GetEquipBattlePet();
        if (null != battlePet) {
            battlePet.Avatar.gameObject.transform.localPosition = Vector3.zero;
            // The battle pet's attack is set from the champion's level. The battle pet and the cat
            // are optional and are skipped when the actor manager returns null.
            battlePet.SetAttackAbility(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_level, true);
        }

        KPet cat = KMonoSingletonGeneratable<KActorManager>.Instance.GetCat();
        if (null != cat) {
            cat.Avatar.gameObject.transform.localPosition = Vector3.zero;
        }

        KMonoSingletonGeneratable<KGUI>.Instance.LoadingWindow.SetLoadingPercent(60f);

        // 몬스터 생성
        az.AddBossMonsterIndex(lastBossMonsterIdx);
        yield return StartCoroutine(az.LoadMonster());
        yield return StartCoroutine(az.CreateMonsters(bossLevel, KMonoSingletonGeneratable<KGuildDungeonManager>.Instance.DestoryEnemy));
        KMonoSingletonGeneratable<KGUI>.Instance.LoadingWindow.SetLoadingPercent(80f);

        yield return null;
    }

    /// <summary>
    /// Manual input for the champion, run on each PLAY update. Outside whirlwind, a press with
    /// enough MP requests the SKILL state. During whirlwind, releasing cancels the skill and
    /// returns control to auto, while pressing or dragging keeps manual control and feeds the input
    /// offset and direction to the skill movement.
    /// </summary>
    void UpdateControll() {
        KChampion champ = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion;
        if(!champ.IsPossibleControl()) {
            return;
        }

        if(!champ.IsWhirlwind()) {
            if (KMonoSingletonGeneratable<KInputSystem>.Instance.IsDown) {
                if (champ.Ablility.m_MP < DEFINE.REQUIRE_WHIRLWIND_MP) {
                    return;
                }

                champ.IsManualControl = true;

                champ.SetNextState(eUNIT_STATE.SKILL);
            }
        } else {
            if (KMonoSingletonGeneratable<KInputSystem>.Instance.IsDown) {
                champ.CancelAutoSkill();
                champ.IsManualControl = true;
                champ.SkillMoveOffset = KMonoSingletonGeneratable<KInputSystem>.Instance.Offset;
            }

            if (!KMonoSingletonGeneratable<KInputSystem>.Instance.IsDown) {
                champ.CancelSkill();
                champ.IsManualControl = false;
                champ.SkillMoveOffset = KMonoSingletonGeneratable<KInputSystem>.Instance.Offset;
                return;
            }

            if (KMonoSingletonGeneratable<KInputSystem>.Instance.IsDrag) {
                champ.CancelAutoSkill();
                champ.IsManualControl = true;

                Quaternion qResult = Quaternion.Euler(new Vector3(1.0f, 0.0f, -1.0f));
                // A drag becomes a world direction relative to the camera: the camera forward is
                // flattened onto the ground, and its yaw rotates the input. For example, forward
                // (1, -1, 1) flattens to (1, 0, 1), a yaw of 45 degrees, so input (0, 0, 1)
                // becomes about (0.707, 0, 0.707) after Normalize.
                Vector3 camForward = KMonoSingletonGeneratable<KCameraManager>.Instance.GCam.transform.forward;
                camForward.y = 0;

                Quaternion q1 = Quaternion.LookRotation(camForward);
                m_controlDirection = q1 * KMonoSingletonGeneratable<KInputSystem>.Instance.Direction;
                m_controlDirection.Normalize();

                champ.SkillMoveDirection = m_controlDirection;
                champ.SkillMoveOffset = KMonoSingletonGeneratable<KInputSystem>.Instance.Offset;
            }
        }
    }

    public void Pause() {
        KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.Pause();
    }

    #region FSM
    public void SetNextState(eGUILDDUNGEON_STATE state) {
        m_nextState = state;
    }

    /// <summary>
    /// Runs only when a different state is pending. The old DoFsmExit is called before the
    /// delegates are rebuilt, so the exit of the state being left runs, although m_currentState
    /// already holds the new state at that point. Ktl.ConfigureDelegate then builds the ENTER,
    /// UPDATE and EXIT actions for the new state, with Ktl.DoNothing passed as the default, and the
    /// new enter runs last.
    /// </summary>
    public void ChangeUpdate() {
        if (m_nextState == m_currentState) {
            return;
        }

        m_currentState = m_nextState;

        DoFsmExit();

        DoFsmEnter = Ktl.ConfigureDelegate<Action, KGuildDungeonManager, eGUILDDUNGEON_STATE>("ENTER", this, Ktl.DoNothing, m_currentState);
        DoFsmUpdate = Ktl.ConfigureDelegate<Action, KGuildDungeonManager, eGUILDDUNGEON_STATE>("UPDATE", this, Ktl.DoNothing, m_currentState);
        DoFsmExit = Ktl.ConfigureDelegate<Action, KGuildDungeonManager, eGUILDDUNGEON_STATE>("EXIT", this, Ktl.DoNothing, m_currentState);

        DoFsmEnter();
    }

    public void ChangeUpdateImmediate(eGUILDDUNGEON_STATE state) {
        SetNextState(state);
        ChangeUpdate();
    }

    // READY
    protected virtual void READY_ENTER() {
        // Puts the champion and every mercenary into STAND and lets the mercenaries act on their
        // own. It then starts CoStartFX by name, which requests PLAY after one second.
        KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.SetNextState(eUNIT_STATE.STAND);
        for (int i = 0; i < KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys.Count; ++i) {
            KUnit pet = KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys[i];
            pet.AutoAction = true;
            pet.SetNextState(eUNIT_STATE.STAND);
        }
        StartCoroutine("CoStartFX");
    }
    protected virtual void READY_UPDATE() { }
    protected virtual void READY_EXIT() { }
    IEnumerator CoStartFX() {
        yield return new WaitForSeconds(1.0f);
        KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.AutoAction = true;
        SetNextState(eGUILDDUNGEON_STATE.PLAY);
    }

    IEnumerator CoPetGen() {
        yield return new WaitForSeconds(1.0f);
        for (int i = 0; i < KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys.Count; ++i) {
            KUnit pet = KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys[i];
            pet.SetNextState(eUNIT_STATE.STAND);
            yield return new WaitForSeconds(1.0f);
        }
    }
    // PLAY
    protected virtual void PLAY_ENTER() {
        KMonoSingletonGeneratable<KInputSystem>.Instance.SetActive(true);
    }
    protected virtual void PLAY_UPDATE() {
        // Input is handled first, and a boss count below 1 requests CLEAR and returns at once.
        UpdateControll();

        if (1 > m_enemyCount) {
            SetNextState(eGUILDDUNGEON_STATE.CLEAR);
            return;
        }
        // CLEAR is also requested when all enemies are dead and the zone does not report clear.
        // This branch does not return, so a champion death in the same tick overwrites the request
        // with FAIL.
        if (KMonoSingletonGeneratable<KActorManager>.Instance.IsAllDieEnemy()) {
            KAgentZone az = KMonoSingletonGeneratable<KMapManager>.Instance.GetCurrentAgentZone();
            if (!az.IsClear()) {
                SetNextState(eGUILDDUNGEON_STATE.CLEAR);
            }
        }

        //  챔피언이 죽어서 전투가 끝날 경우
        if (KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.IsDie()) {
            SetNextState(eGUILDDUNGEON_STATE.FAIL);
            KMonoSingletonGeneratable<KInputSystem>.Instance.SetActive(false);
        }
    }
    protected virtual void PLAY_EXIT() { }
    // END
    protected virtual void END_ENTER() { }
    protected virtual void END_UPDATE() { }
    protected virtual void END_EXIT() { }
    /// <summary>
    /// m_isClear is written by CLEAR_EXIT or FAIL_EXIT. Because ChangeUpdate runs the old exit
    /// before the new enter, moving from CLEAR to RESULT sets it to true in time. A clear shows the
    /// result window with the gained piece type, level and count; otherwise the scene returns to
    /// the lobby.
    /// </summary>
    protected virtual void RESULT_ENTER() {
        if (m_isClear) {
            KMonoSingletonGeneratable<KGUI>.Instance.CreateUIGuildDungeonResult();
            KMonoSingletonGeneratable<KGUI>.Instance.GuildDungeonResultWindow.SetResultInfo(KMonoSingletonGeneratable<KMy>.Instance.m_gainPieceType, KMonoSingletonGeneratable<KMy>.Instance.m_currentGuildDungeonLevel, KMonoSingletonGeneratable<KMy>.Instance.m_gainPieceCount);
        }
        else {
            KMonoSingletonGeneratable<KSceneManager>.Instance.ChangeScene(eSCENE_TYPE.LOBBY);
        }
    }
    protected virtual void RESULT_UPDATE() { }
    protected virtual void RESULT_EXIT() { }

    /// <summary>
    /// On clear, input is disabled, an active whirlwind is cancelled, auto action stops, and the
    /// leave request is sent with true; FAIL_ENTER sends false.
    /// </summary>
    protected virtual void CLEAR_ENTER() {
        KMonoSingletonGeneratable<KInputSystem>.Instance.SetActive(false);
        KChampion champ = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion;
        if (champ.IsWhirlwind()) {
            champ.CancelSkill();
        }
        champ.AutoAction = false;
        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_LEAVE_GUILD_DUNGEON(true);
    }
    protected virtual void CLEAR_UPDATE() { }
    protected virtual void CLEAR_EXIT() { m_isClear = true; }

    /// <summary>
    /// After six seconds, repeats the clear cleanup of input, whirlwind and auto action, then
    /// requests END.
    /// </summary>
    IEnumerator CoWait() {
        yield return new WaitForSeconds(6f);
        KMonoSingletonGeneratable<KInputSystem>.Instance.SetActive(false);
        KChampion champ = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion;
        if (champ.IsWhirlwind()) {
            champ.CancelSkill();
        }
        champ.AutoAction = false;
        SetNextState(eGUILDDUNGEON_STATE.END);
    }

    protected virtual void FAIL_ENTER() {
        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_LEAVE_GUILD_DUNGEON(false);
    }
    protected virtual void FAIL_UPDATE() { }
    protected virtual void FAIL_EXIT() { m_isClear = false; }
    #endregion

    /// <summary>
    /// These delegates start as Ktl.DoNothing, so Tick can run before the first transition.
    /// ChangeUpdate replaces all three on every state change.
    /// </summary>
    public Action DoFsmEnter = Ktl.DoNothing;
    public Action DoFsmUpdate = Ktl.DoNothing;
    public Action DoFsmExit = Ktl.DoNothing;

    bool m_isClear;
}
