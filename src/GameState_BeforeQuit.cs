/*
 * Game state for the end of a run before quitting. On entry it sends a player-killed message when
 * the network is connected and the player has not gone via GoGoGo. It then runs GameOverCalc when
 * m_bNativeDeul is set, or the menu's GameOverSingle otherwise. Each update keeps ticking the
 * network sync and keeps the level scrolling down at the fixed fall speed, with the far plane
 * following.
 */
using UnityEngine;

public class GameState_BeforeQuit : GameState
{
    public GameState_BeforeQuit()
    {
        m_eState = EGameState.EGS_BeforeQuit;
    }

    public override void Enter(OGameManager pObj)
    {
        if (StaticInfo.m_pNetwork.m_bConnected && !pObj.m_pPlayer.m_bGoGoGo)
        {
            StaticInfo.m_pNetwork.SendPlayerKilled();
        }

        if(pObj.m_bNativeDeul)
        {
            pObj.GameOverCalc();
        }
        else
        {
            ScaleFormMainMenu.GetMenu().GameOverSingle();
        }
    }

    public override void Execute(OGameManager pObj)
    {
    }

    public override void Update(OGameManager pObj, float fDeltaTime)
    {
        StaticInfo.m_pNetwork.TickSync(fDeltaTime);

        pObj.m_fLevelTime += fDeltaTime;
        pObj.m_fLevelY -= fDeltaTime * ConstantValues.m_fDownSpeed;
        pObj.m_fLevelYSpeed = ConstantValues.m_fDownSpeed;

        {
            // fPersent grows from 0 to 1 over the first 200 seconds of level time and lifts the
            // far plane by up to 10 units; at 50 s it is 0.25, a 2.5-unit lift.
            float fPersent = Mathf.Clamp(pObj.m_fLevelTime, 0.0f, 200.0f) / 200.0f;

            pObj.m_pFarPlane.transform.position = new Vector3(0.0f, pObj.m_fLevelY - 500.0f + 10.0f * fPersent, 400.0f);
            pObj.m_pFarPlane.renderer.material.mainTextureOffset -= new Vector2(0.0f, fDeltaTime * 0.01f);
        }
    }

    public override void Exit(OGameManager pObj)
    {
    }
}
