/*
 * Tracks the player's up-to-three active missions, the pool of mission instances they are drawn
 * from, a difficulty grade, and a ten-entry history of recent mission kinds, and stores all of it
 * through PlayerPrefs. Initial must run first: it restores the history, builds and initializes the
 * pool, and refreshes the slots when they are empty or done. During play, OnOneGameStart,
 * SendMissionEvent and OnOneGameEnd pass game events to the active missions. A round that leaves
 * every counted slot complete raises the grade and draws new missions. Grades above 30 switch to a
 * single-mission stage, and GetFinalRward pays that stage's progress out as coins.
 */
using System;
using UnityEngine;

// 任务管理器。
public class OMissionManager
{
    /// <summary>
    /// Cleared by OnOneGameStart and at the top of OnOneGameEnd, then set there when some slot
    /// becomes complete during that round.
    /// </summary>
    public bool m_bLashHasMissionFinished = false;// 最后一次检查有没有任务完成。
    /// <summary>
    /// Copy of m_bMissionUpgrade from the last OnOneGameEnd: true when every counted slot was
    /// complete.
    /// </summary>
    public bool m_bLashHasAllMissionFinished = false;// 最后一次检查有没有所有任务完成。
    /// <summary>
    /// Per-slot flags whose index matches m_pCurrentMissions, marking which slot finished in the
    /// last round.
    /// </summary>
    public bool[] m_bLastMissionFinished = new bool[3]; // 最后检查完成的是哪个任务。
    
    /// <summary>
    /// Slots 0..2, where null means empty; from grade 31 upward only slot 0 is used.
    /// </summary>
    public IMissions[] m_pCurrentMissions = new IMissions[3];// 当前在进行的任务。
    /// <summary>
    /// Slot contents from before the last refresh, kept so that replaced missions can have their
    /// m_iMissionIndex set to -1.
    /// </summary>
    public IMissions[] m_pOldMissions = new IMissions[3];
    /// <summary>
    /// Pool indexed 0..15; entries 0 and 15 stay null, so a random draw over 1..15 that lands on 15
    /// just retries.
    /// </summary>
    public IMissions[] m_pAllMissions = new IMissions[16];// 所有任务的实例。
    public bool m_bMissionUpgrade = false; // 任务系统过渡完成了吗？
    protected bool m_bMasterMode = false; // 是否主公模式。
    /// <summary>
    /// Clamped to 1..61 on load. Grades 1..30 give three missions and 31 is the single-mission
    /// base. Each stage success adds one until 61 triggers the payout.
    /// </summary>
    public int m_iCurrentGrade = 1;  // 游戏难度系数1-30, 31。
    /// <summary>
    /// True only right after a round that reached grade 61.
    /// </summary>
    public bool m_bJustFinish1M;
    
    /// <summary>
    /// Ring of 10 recent mission records, read by HasSameMission and filled by RecordCache.
    /// </summary>
    protected SMissionCache[] m_sOldCaches = null;// 历史任务缓存。
    /// <summary>
    /// Next ring slot that RecordCache writes; it can sit at 10 after a write and wraps on the next
    /// call.
    /// </summary>
    protected int m_iCacheCursor = 0;// 游标。
    
    public OMissionManager ()
    {
    }
    public void Initial(EGameMode eMode)
    {
        m_pCurrentMissions[0] = null;
        m_pCurrentMissions[1] = null;
        m_pCurrentMissions[2] = null;
        m_pOldMissions[0] = null;
        m_pOldMissions[1] = null;
        m_pOldMissions[2] = null;
        m_bLastMissionFinished[0] = false;
        m_bLastMissionFinished[1] = false;
        m_bLastMissionFinished[2] = false;
        // 历史任务记录。
        m_sOldCaches = new SMissionCache[10];
        // Each key carries the slot number formatted with invariant culture; -1 is the default for
        // a slot that was never written.
        for (int i = 0; i < 10; ++ i)
        {
            m_sOldCaches[i] = new SMissionCache();
            m_sOldCaches[i].m_iType = 
                PlayerPrefs.GetInt("mission_cache_type_" + i.ToString(System.Globalization.CultureInfo.InvariantCulture), -1);
            m_sOldCaches[i].m_iOneGame =
                PlayerPrefs.GetInt("mission_cache_onegame_" + i.ToString(System.Globalization.CultureInfo.InvariantCulture), -1);
            m_sOldCaches[i].m_iItem = 
                PlayerPrefs.GetInt("mission_cache_item_" + i.ToString(System.Globalization.CultureInfo.InvariantCulture), -1);
        }
        m_iCacheCursor = PlayerPrefs.GetInt("mission_cache_cursor", 0);
        
        // Slot 0 stays null, so index 0 never holds a mission.
        m_pAllMissions[0] = null;
        m_pAllMissions[1] = new Mission_SurviveSec();
        m_pAllMissions[2] = new Mission_DestroyPlane();
        m_pAllMissions[3] = new Mission_DestroyTurret();
        m_pAllMissions[4] = new Mission_NearMissRocket();
        m_pAllMissions[5] = new Mission_NoDamage();
        m_pAllMissions[6] = new Mission_DefeatAI();
        m_pAllMissions[7] = new Mission_ScoreOnCoin();
        m_pAllMissions[8] = new Mission_ScoreOnItemUse();
        m_pAllMissions[9] = new Mission_Dash();
        
        m_pAllMissions[10] = new Mission_Play();
        m_pAllMissions[11] = new Mission_Score(); // 分数。
        m_pAllMissions[12] = new Mission_Eat();
        m_pAllMissions[13] = new Mission_UseItem();
        m_pAllMissions[14] = new Mission_HitAI();
        
        // Replaces the object put in slot 4 above before any Init call, so only this one is
        // initialized and drawn.
        m_pAllMissions[4] = new Mission_DestoryRocket();
        
        // Init receives this manager and runs before the slot cleanup below, which relies on the
        // current slots it may have filled.
        for (int i = 0; i < 16; ++ i)
        {
            if (m_pAllMissions[i] != null)
            {
                m_pAllMissions[i].Init(this);
            }
        } // end for each.

        // Each mission's Load put it back into its saved slot; one whose slot a later mission
        // took has its index cleared here.
        for (int i = 0; i < 16; ++ i)
        {
            if (m_pAllMissions[i] != null && m_pAllMissions[i].m_iMissionIndex == 0
			    && m_pAllMissions[i] != m_pCurrentMissions[0])
                m_pAllMissions[i].m_iMissionIndex = -1;
            if (m_pAllMissions[i] != null && m_pAllMissions[i].m_iMissionIndex == 1 
			    && m_pAllMissions[i] != m_pCurrentMissions[1])
                m_pAllMissions[i].m_iMissionIndex = -1;
            if (m_pAllMissions[i] != null && m_pAllMissions[i].m_iMissionIndex == 2 
			    && m_pAllMissions[i] != m_pCurrentMissions[2])
                m_pAllMissions[i].m_iMissionIndex = -1;
        }

        // An out-of-range stored value is pulled to 1 or 61.
        m_iCurrentGrade = PlayerPrefs.GetInt("Mission_Grade", 1);
        m_iCurrentGrade = Mathf.Clamp(m_iCurrentGrade, 1, 61);
        // These nested checks mean a refresh happens only when all three slots are empty or
        // complete.
        if (m_pCurrentMissions[0] == null || m_pCurrentMissions[0].IsCompleted())
            if (m_pCurrentMissions[1] == null || m_pCurrentMissions[1].IsCompleted())
                if (m_pCurrentMissions[2] == null || m_pCurrentMissions[2].IsCompleted())
                {
                	RefreshAllMission();
                }
        
        // 育婴模式检查。
        if (m_iCurrentGrade < 31)
        {
            // Below grade 31 every slot must be filled, so any empty slot forces a full refresh
            // that replaces all three.
            if (m_pCurrentMissions[0] == null || m_pCurrentMissions[1] == null || m_pCurrentMissions[2] == null)
            {
                RefreshAllMission();
            }
        }
        // 1000万元。
        if (m_iCurrentGrade > 30 && m_pCurrentMissions[0] == null)
        {
        	RefreshAllMission();
        }
        
        // Reports the last unfinished round to the restored missions. m_bMasterMode keeps its
        // value from the last OnOneGameStart and is false on a new manager.
        OnGameNotFinish();
        
        // 刷新任务花铜币。
		StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_SkipMission].m_iPrices[0] = this.GetRefreshMissionCoin();
        m_bJustFinish1M = false;
    }
    
    /// <summary>
    /// Saves the current slots, draws replacements, then sets m_iMissionIndex to -1 on any old
    /// mission not kept in the same slot. Below grade 31 all three slots are drawn. Otherwise only
    /// slot 0 is drawn, with grade 30 and the short and stage flags forced, and slots 1 and 2 are
    /// emptied.
    /// </summary>
    public void RefreshAllMission()
    {
        m_pOldMissions[0] = m_pCurrentMissions[0];
        m_pOldMissions[1] = m_pCurrentMissions[1];
        m_pOldMissions[2] = m_pCurrentMissions[2];
        // 搞到3个新的任务。
        if (m_iCurrentGrade <= 30)
        {
	        for (int i = 0; i < 3; ++ i)
	        {
	            bool bFinished = false;
	            // Draws until a pool entry's GenerateMission accepts; a refusal or a null entry
	            // just rolls again.
	            while (!bFinished)
	            {
	                bFinished = false;
	                // The integer overload of Range excludes the upper bound, giving indexes
	                // 1..15.
	                int iRandomIndex = UnityEngine.Random.Range(1, 16); // 16
	
	                bool bShort = UnityEngine.Random.Range(0.0f, 1.0f) > 0.5f;
	                // The no-rocket flag can only be true above grade 10, and then on about 30% of
	                // draws.
	                bool bNoRocket = (UnityEngine.Random.Range(0.0f, 1.0f) > 0.7f && m_iCurrentGrade > 10);
	                if (m_pAllMissions[iRandomIndex] != null)
	                {
	                    if (m_pAllMissions[iRandomIndex].GenerateMission(m_iCurrentGrade, bShort, false, bNoRocket, i))
	                    {
	                        bFinished = true;
	                        m_pCurrentMissions[i] = m_pAllMissions[iRandomIndex];
	                    }
	                }
	            }
	        }
        }
        else
        {
            // 任务提升到1000万元。
            bool bFinished = false;
            while (!bFinished)
            {
                bFinished = false;
                int iRandomIndex = UnityEngine.Random.Range(1, 16); // 16
                if (m_pAllMissions[iRandomIndex] != null)
                {
                    if (m_pAllMissions[iRandomIndex].GenerateMission(30, true, true, false, 0))
                    {
                        bFinished = true;
                        m_pCurrentMissions[0] = m_pAllMissions[iRandomIndex];
                    }
                }
            }
            m_pCurrentMissions[1] = null;
            m_pCurrentMissions[2] = null;
        }

        // Example: if slot 1 changed from the Mission_Dash instance to Mission_Eat, the
        // Mission_Dash instance gets index -1. A mission redrawn into its own slot keeps its
        // index.
        for (int i = 0; i < 3; ++ i)
        { // 把并不会出现在游戏中的任务按掉。
            if (m_pOldMissions[i] != null && m_pOldMissions[i] != m_pCurrentMissions[i])
                m_pOldMissions[i].m_iMissionIndex = -1;
        }
    }
    
    /// <summary>
    /// Like RefreshAllMission, but below grade 31 only non-empty, unfinished slots are redrawn; in
    /// the single-mission stage slot 0 is always redrawn.
    /// </summary>
    public void RefreshNoCompleteMission()
    {
        // Both counters are bumped on every call, before any redraw.
        ODataManager.m_iItemUse++;
        ODataManager.m_iWarPlaneUse++;
        
        if (m_iCurrentGrade < 31)
        {
            m_pOldMissions[0] = m_pCurrentMissions[0];
            m_pOldMissions[1] = m_pCurrentMissions[1];
            m_pOldMissions[2] = m_pCurrentMissions[2];
            for (int i = 0; i < 3; ++ i)
            {
                // Empty slots are left empty here, unlike in Initial, which refills them.
                if (m_pCurrentMissions[i] != null && m_pCurrentMissions[i].IsCompleted() == false)
                {
                    bool bFinished = false;
                    while (!bFinished)
                    {
                        bFinished = false;
                        int iRandomIndex = UnityEngine.Random.Range(1, 16);
                        
                        bool bShort = UnityEngine.Random.Range(0.0f, 1.0f) > 0.5f;
	                    bool bNoRocket = (UnityEngine.Random.Range(0.0f, 1.0f) > 0.7f && m_iCurrentGrade > 10);
                        if (m_pAllMissions[iRandomIndex] != null)
                        {
                            if (m_pAllMissions[iRandomIndex].GenerateMission(m_iCurrentGrade, bShort, false, bNoRocket, i))
                            {
                                bFinished = true;
                                m_pCurrentMissions[i] = m_pAllMissions[iRandomIndex];
                            }
                        }
                    }
                } // 刷新任务。
            }
            for (int i = 0; i < 3; ++ i)
            { // 把并不会出现在游戏中的任务按掉。
                if (m_pOldMissions[i] != null && m_pOldMissions[i] != m_pCurrentMissions[i])
                    m_pOldMissions[i].m_iMissionIndex = -1;
            }
        }
        else
        { // 1000万元任务。
            m_pOldMissions[0] = m_pCurrentMissions[0];
            bool bFinished = false;
            while (!bFinished)
            {
                bFinished = false;
                int iRandomIndex = UnityEngine.Random.Range(1, 16);
                if (m_pAllMissions[iRandomIndex] != null)
                {
                    if (m_pAllMissions[iRandomIndex].GenerateMission(30, true, true, false, 0))
                    {
                        bFinished = true;
                        m_pCurrentMissions[0] = m_pAllMissions[iRandomIndex];
                    }
                }
            }
            // The new pick is never the old instance: GenerateMission refuses a mission that holds
            // a slot or shares the old one's type.
            if (m_pOldMissions[0] != null)
                m_pOldMissions[0].m_iMissionIndex = -1;
        }
    }
    
    // 刷新所有没成功的任务需要花多少点铜币。
    public int GetRefreshMissionCoin()
    {
        int iRefreshNumber = 0;
        for (int i = 0; i < 3; ++ i)
        {
            if (m_pCurrentMissions[i] != null && m_pCurrentMissions[i].IsCompleted() == false)
                ++ iRefreshNumber;            
        }
        // Base price per unfinished slot is (grade+1)×50 up to grade 30 and (grade−30)×1000 above
        // it. For example, grade 5 with two unfinished slots costs 2×300 = 600, and grade 33 with
        // slot 0 unfinished costs 3000.
        int iBasePrice = (m_iCurrentGrade > 30) ? (m_iCurrentGrade - 30) * 1000 :
            (m_iCurrentGrade + 1) * 50;
        return iRefreshNumber * iBasePrice;
    }

    // 任务完成了。
    public void OnMissionComplete(int iMissionIndex)
    {
        // The index must be 0..2; shows the completion UI for that slot's mission.
        ScaleFormMainMenu.GetMenu().ShowMissionComplete(m_pCurrentMissions[iMissionIndex]);
        return;
    }
    
    /// <summary>
    /// Static, so one report per app run covers every manager instance.
    /// </summary>
    public static bool m_bGameCenterMilSend = false;
    // 一局游戏开始。
    public void OnOneGameStart(bool bMasterMode, bool bConnect, bool bTrain, bool bNativeDuel)
    {
        m_bLashHasMissionFinished = false;
        m_bLashHasAllMissionFinished = false;
        m_bLastMissionFinished[0] = false;
        m_bLastMissionFinished[1] = false;
        m_bLastMissionFinished[2] = false;
        
        // Training and native-duel rounds count as master mode, which stops mission updates here,
        // in OnGameNotFinish and in SendMissionEvent.
        m_bMasterMode = (bMasterMode || bTrain || bNativeDuel);
        m_bJustFinish1M = false;
        
        if (m_bMasterMode == false)
        { // 不是主公模式。更新每个任务。
            // Connected rounds restart missions only below grade 31; in the single-mission stage
            // they are skipped.
            if (bConnect == false || m_iCurrentGrade < 31)
            {
                for (int i = 0; i < 3; ++ i)
                {
                    if (m_pCurrentMissions[i] != null)
                    {
                        // Missions already really completed are left untouched.
                        if (m_pCurrentMissions[i].m_bRealCompleted == false)
                        {
                            m_pCurrentMissions[i].OnGameRestart();
                        }
                    }
                }
            }
        }
    }
    
    // 结束了。放弃了。
    public void OnGameNotFinish()
    {
        // Same skip rules as at round start: no master mode, and no really completed missions.
        if (m_bMasterMode == false)
        {
            for (int i = 0; i < 3; ++ i)
            {
                if (m_pCurrentMissions[i] != null)
                {
                    if (m_pCurrentMissions[i].m_bRealCompleted == false)
                    {
                        m_pCurrentMissions[i].OnGameNotFinish();
                    }
                }
            }
        }
    }
    
    // 一局游戏结束了。死翘翘。。
    public void OnOneGameEnd(EResultType eResult)
    {
        m_bLashHasMissionFinished = false;
        m_bLashHasAllMissionFinished = false;
        m_bLastMissionFinished[0] = false;
        m_bLastMissionFinished[1] = false;
        m_bLastMissionFinished[2] = false;
        
        // Above grade 30 only single-player results count toward the stage mission; other results
        // leave the missions and the grade untouched.
        if (eResult == EResultType.ERT_SinglePlayer || m_iCurrentGrade < 31)
        {
            for (int i = 0; i < 3; ++ i)
            {
                if (m_pCurrentMissions[i] != null)
                {
                    if (m_pCurrentMissions[i].m_bRealCompleted == false)
                    {
                        m_pCurrentMissions[i].OnGameEnd(eResult);
                        if (m_pCurrentMissions[i].IsCompleted()) 
                        {
                            m_bLashHasMissionFinished = true;
                            m_bLastMissionFinished[i] = true;
                        }
                    }
                } // 故意没用else。
            }
            // Empty slots count as done, and slots 1 and 2 can only block the upgrade below grade
            // 31.
            m_bMissionUpgrade = true;
            if (m_pCurrentMissions[0] != null && m_pCurrentMissions[0].IsCompleted() == false)
                m_bMissionUpgrade = false;
            if (m_pCurrentMissions[1] != null && m_pCurrentMissions[1].IsCompleted() == false && m_iCurrentGrade < 31)
                m_bMissionUpgrade = false;
            if (m_pCurrentMissions[2] != null && m_pCurrentMissions[2].IsCompleted() == false && m_iCurrentGrade < 31)
                m_bMissionUpgrade = false;

            m_bLashHasAllMissionFinished = m_bMissionUpgrade;
            if (m_bMissionUpgrade)
            {
                // Example: grade 30 with all three slots done becomes 31, and the refresh below
                // then draws one mission. Grade 60 with slot 0 done becomes 61.
                ++ m_iCurrentGrade;
                if (m_iCurrentGrade > 30)
                {
                    m_bJustFinish1M = false;
                    // At 61 the payout runs at once and resets the grade to 31, and both stores
                    // are saved; the refresh below then starts a new stage.
                    if (m_iCurrentGrade == 61)
                    {
                        m_bJustFinish1M = true;
                        GetFinalRward();
                        ODataManager.Save();
                        Save();
                    }
                }
                RefreshAllMission();
            }
            else
            {
                // A missed stage round drops any grade above 31 back to 31.
                if (m_iCurrentGrade > 31)
                    m_iCurrentGrade = 31;
            }
            // Saved after every counted round, whether or not the grade moved.
            Save();
            
            // 刷新任务花铜币。
            StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_SkipMission].m_iPrices[0] = this.GetRefreshMissionCoin();
        } // end if(not MasterMode, result == single player.)
    }
    
    // 获取提升到1000万的时候的奖励铜币数。
    public int GetFinalRewardCoin(int iOffset)
    {
        // Stage reward for grade plus offset is (10 + (g−30)×33)², and zero outside 31..60. g=31
        // gives 43² = 1849 and g=60 gives 1000² = 1,000,000. An offset of −1 matches what
        // GetFinalRward pays at the current grade.
        int iGradeCache = m_iCurrentGrade + iOffset;
        if (iGradeCache > 30 && iGradeCache <= 60)
        {
            int iInc = 10 + (iGradeCache - 30) * 33;
            int retValue = iInc * iInc;
            return retValue;
        }
        else
        {
            return 0;
        }
    }
    
    // 有没有可领取的任务奖励？
    public bool HasFinalReward()
    {
        // Grade 31 is the stage base, so anything above it means at least one stage success is
        // unpaid.
        return m_iCurrentGrade > 31;
    }
    
    // 领取最终奖励。
    public void GetFinalRward()
    {
        // Nothing to pay at grade 31 or below.
        if (m_iCurrentGrade < 32)
            return;
        m_iCurrentGrade = Mathf.Clamp(m_iCurrentGrade, 32, 61);
        // The achievement is reported only when the full 61 is reached, and the static flag limits
        // it to once per run.
        if (m_iCurrentGrade == 61 && m_bGameCenterMilSend == false)
        {
            m_bGameCenterMilSend = true;
            StaticInfo.m_pGameCenter.ReportArchivement(EArchievmentsType.EAT_millionaire);
        }
        // Payout is (10 + (grade−31)×33)²: grade 32 pays 1849 and grade 61 pays 1,000,000. The sum
        // is added to the lifetime total and through AddCoin, then the grade returns to 31.
        int iIncome = 10 + (m_iCurrentGrade - 31) * 33;
        ODataManager.m_iTotalCoin += iIncome * iIncome;
        ODataManager.AddCoin(iIncome * iIncome);
        
        m_iCurrentGrade = 31;
    }
    
    // 保存。
    public void Save()
    {
        // Each mission writes its own state first, then the history ring, the cursor and the grade
        // are written.
        for (int i = 0; i < 16; ++ i)
        {
            if (m_pAllMissions[i] != null)
            {
                m_pAllMissions[i].Save();
            }
        }

        // Write.
        for (int i = 0; i < 10; ++ i)
        {
            PlayerPrefs.SetInt("mission_cache_type_" + 
                i.ToString(), m_sOldCaches[i].m_iType);
            PlayerPrefs.SetInt("mission_cache_onegame_" + 
                i.ToString(), m_sOldCaches[i].m_iOneGame);
            PlayerPrefs.SetInt("mission_cache_item_" +
                i.ToString(), m_sOldCaches[i].m_iItem);
        }
        PlayerPrefs.SetInt("mission_cache_cursor", m_iCacheCursor);
        PlayerPrefs.SetInt("Mission_Grade", m_iCurrentGrade);
    }

    /// <summary>
    /// True when any history record has the same type and one-game flag. For pickup, use-item and
    /// hit-AI missions the recorded item must also equal the mission's item type, so those kinds
    /// can repeat with a different item.
    /// </summary>
    public bool HasSameMission(IMissions pMission)
    {
        for (int i = 0; i < 10; ++ i)
        {
            if (m_sOldCaches[i].m_iType == (int)pMission.m_eType)
            {
                if (m_sOldCaches[i].m_iOneGame == (pMission.m_bOneGameMission ? 1 : 0))
                {
                    if (pMission.m_eType == EMissionType.EMT_PickupItem)
                    {
                        Mission_Eat pEat = pMission as Mission_Eat;
                        if (m_sOldCaches[i].m_iItem == pEat.m_iItemType)
                        {
                            return true;
                        }
                    }
                    else if (pMission.m_eType == EMissionType.EMT_UseItem)
                    {
                        Mission_UseItem pOne = pMission as Mission_UseItem;
                        if (m_sOldCaches[i].m_iItem == pOne.m_iItemType)
                        {
                            return true;
                        }
                    }
                    else if (pMission.m_eType == EMissionType.EMT_HitAI)
                    {
                        Mission_HitAI pOne = pMission as Mission_HitAI;
                        if (m_sOldCaches[i].m_iItem == pOne.m_iItemType)
                        {
                            return true;
                        }                    
                    }
                    else
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Writes at the cursor and advances it. For example, cursor 9 writes slot 9 and becomes 10;
    /// the next call wraps to 0 before writing, overwriting the oldest record.
    /// </summary>
    public void RecordCache(int iType, int iOneGame, int iItem)
    {
        if (m_iCacheCursor >= 10 || m_iCacheCursor < 0)
            m_iCacheCursor = 0;
        m_sOldCaches[m_iCacheCursor].m_iType = iType;
        m_sOldCaches[m_iCacheCursor].m_iOneGame = iOneGame;
        m_sOldCaches[m_iCacheCursor].m_iItem = iItem;
        ++ m_iCacheCursor;
    }

    // 传递各种游戏事件。
    public void SendMissionEvent(SMissionEvent sEvent)
    {
        // Master-mode rounds feed no events, and completed missions also stop receiving them.
        if (m_bMasterMode == false)
        {
            for (int i = 0; i < 3; ++ i)
            {
                if (m_pCurrentMissions[i] != null && m_pCurrentMissions[i].IsCompleted() == false)
                {
                    m_pCurrentMissions[i].OnEventReceive(sEvent);
                }
            }
        }
    }
}
