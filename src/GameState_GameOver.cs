/*
 * Game-over state: on entry it puts the player in the stand-idle animation, sets
 * m_fGameOverWaitForRestart to 4 and clears the second-chance flag. While this state is active,
 * level time and the far-plane drift continue, but m_fLevelY is not changed, so the level stops
 * scrolling. Once the second chance has been pressed, its countdown runs down. At zero the player
 * resumes, the state returns to EGS_Gaming, an EIPT_ParidiseBird item is used, the menu goes back
 * to the game view and a one-time achievement is reported.
 */
using UnityEngine;

public class GameState_GameOver : GameState
{
    public static bool m_bGameCenter10Win = false;
    public static bool m_bGameCenter9Lose = false;
    public static bool m_bGameCenter5Win = false;
    public static bool m_bGameCenter5Disconnet = false;
    public static bool m_bGameCenterperfectWin = false;
    public static bool m_bGameCenter15secWin = false;

    protected bool m_bReportScore;

    public GameState_GameOver()
    {
        m_eState = EGameState.EGS_GameOver;
    }

    public override void Enter(OGameManager pObj)
    {
        pObj.m_pJumpPlayer.PlayerAnimation(APlayer.EAnimationState.EAS_StandIdle);
        pObj.m_fGameOverWaitForRestart = 4.0f;
        pObj.m_bSecondChancePressed = false;
        m_bReportScore = false;
    }

    public override void Execute(OGameManager pObj)
    {
    }

    public override void Update(OGameManager pObj, float fDeltaTime)
    {
        pObj.m_fLevelTime += fDeltaTime;

        {
            // This uses the same 0-to-1 ramp over 200 seconds as the running states, so the far
            // plane stays where scrolling left it and moves only by this ramp.
            float fPersent = Mathf.Clamp(pObj.m_fLevelTime, 0.0f, 200.0f) / 200.0f;

            pObj.m_pFarPlane.transform.position = new Vector3(0.0f, pObj.m_fLevelY - 500.0f + 10.0f * fPersent, 400.0f);
            pObj.m_pFarPlane.renderer.material.mainTextureOffset -= new Vector2(0.0f, fDeltaTime * 0.01f);

            // The countdown only runs after m_bSecondChancePressed has been set, because Enter
            // clears it. Clearing it again after resuming keeps the countdown from firing twice.
            if (pObj.m_bSecondChancePressed)
            {
                pObj.m_fGameOverWaitForSecondChance -= fDeltaTime;
                if (pObj.m_fGameOverWaitForSecondChance <= 0.0f)
                {
                    pObj.m_pPlayer.GoGoGo();
                    pObj.SetState(EGameState.EGS_Gaming);

                    pObj.UseItem(EPropType.EIPT_ParidiseBird);
                    ScaleFormMainMenu.GetMenu().GoGame();
                    pObj.m_bSecondChancePressed = false;

                    // The flag lives on the manager, so the achievement is reported at most once
                    // while that flag stays set, however many second chances are used.
                    if (!pObj.m_bGameCenterSecnodChanceSend)
                    {
                        pObj.m_bGameCenterSecnodChanceSend = true;
                        StaticInfo.m_pGameCenter.ReportArchivement(EArchievmentsType.EAT_cheating_death);
                    }
                }
            }
        }
    }

    public override void Exit(OGameManager pObj)
    {
    }
}
