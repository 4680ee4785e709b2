/*
 * Implements the game manager's flow states as subclasses of TState over OGameManager: waiting at
 * the start, the normal and master-mode opening countdowns, and pause. Each subclass stamps its
 * EGameState in its constructor and resets per-run values on the manager in Enter. The two
 * countdown states drive timed events from Update until they call pObj.SetState to switch to
 * EGS_Gaming. The states share values on OGameManager and the StaticInfo singletons, including
 * m_fTickTimeScale, m_bJump and Unity's global Time.timeScale, so whatever one state's Exit leaves
 * behind is what the next state's Enter must overwrite.
 */
using UnityEngine;

public class GameState : TState< OGameManager > {
	
   /// <summary>
   /// Identifies which state this object is; the base constructor leaves the enum default, and
   /// every subclass below assigns its own value.
   /// </summary>
   public EGameState	m_eState;		
	
	/******************************************************************************************************
	                 構造函數.
	******************************************************************************************************/	
	/*-----------------------------------------------------------------------------------------------------
	    Function: GameState()
	        Purp : 構造函數.
	        return : 
	-----------------------------------------------------------------------------------------------------*/		
	public GameState()
	{
	}
	/******************************************************************************************************
                虛函數操作.	
	******************************************************************************************************/
	/*-----------------------------------------------------------------------------------------------------
	    Function: Enter()
	        Purp : 進入一個狀態.
	        return : 
	-----------------------------------------------------------------------------------------------------*/	
	public override void Enter(OGameManager pObj)
	{
	}
	/*-----------------------------------------------------------------------------------------------------
	    Function: Execute()
	        Purp : 執行一個狀態.
	        return : 
	-----------------------------------------------------------------------------------------------------*/	
	public override void Execute(OGameManager pObj)
	{
	}

        public override void Update(OGameManager pObj, float fDeltaTime)
        {
        }

	
	/*-----------------------------------------------------------------------------------------------------
	    Function: Exit()
	        Purp : 退出一個狀態.
	        return : 
	-----------------------------------------------------------------------------------------------------*/	
	public override void Exit(OGameManager pObj)
	{
	}

}
//---------------------------------子類（等待開始）--------------------------------------------------
public class GameState_WaitForStart : GameState
{
	
	public GameState_WaitForStart()
	{
		m_eState = EGameState.EGS_WaitForStart;
	}	
	
	public override void Enter(OGameManager pObj)
	{
		pObj.m_pJumpPlayer.PlayerAnimation(APlayer.EAnimationState.EAS_StandIdle);

		// Restores normal Unity time and clears the tick scale and frozen-camera timer, since a
		// Pause can have left Time.timeScale at 0.05 and m_fTickTimeScale at 0.
		Time.timeScale = 1f;
		pObj.m_fTickTimeScale = 1;
		pObj.m_fFrozenCameraTime = 0;

		OJumperController pJumper = pObj.m_pJumpPlayer.m_pController as OJumperController;
		if(null != pJumper)
            pJumper.m_bToDoor = false;
          

		// Calls Gone on each non-null entry of the item pool; null slots are skipped.
		foreach( ItemBase pItem in pObj.m_pItemPool )
		{
			if( null != pItem )
				pItem.Gone();
		}
	}
	public override void Execute(OGameManager pObj)
	{

	}
	
    public override void Update(OGameManager pObj, float fDeltaTime)
    {
    }
	
	
	public override void Exit(OGameManager pObj)
	{
	}
}

//------------------------------------------------------------------------------------------------------
//開場動畫
public class GameState_StartMovie: GameState
{
	
	public GameState_StartMovie()
	{
		m_eState = EGameState.EGS_StartMovie;
	}	
	
	public override void Enter(OGameManager pObj)
	{
		// Clears the jump flag and countdown so Update's start condition, which needs
		// m_fBeforeJumpCount at exactly 0, can fire again on this entry.
		pObj.m_bJump = false;
		pObj.m_fBeforeJumpCount = 0;
                            
		Time.timeScale = 1f;
		pObj.m_fTickTimeScale = 1;
		pObj.m_fFrozenCameraTime = 0;
		
	}
	public override void Execute(OGameManager pObj)
	{
		
	}
	
        public override void Update(OGameManager pObj, float fDeltaTime)
        {
            // Starts the 3-second jump countdown only once: it requires the countdown to be at its
            // entry value of zero, so later frames while jumping do not restart it.
            if(pObj.m_pJumpPlayer.m_bOnJumpReady && pObj.m_bJump && pObj.m_fBeforeJumpCount==0)
            {
		pObj.m_pJumpPlayer.PlayerAnimation(APlayer.EAnimationState.EAS_JumpOff);
            	pObj.m_fBeforeJumpCount = 3f;
            }
            // Offline, the countdown itself ends the opening: when it drops below zero the state
            // switches to EGS_Gaming and starts the replay and weather for the run.
            if(!StaticInfo.m_pNetwork.m_bConnected)
            {
            	if(pObj.m_fBeforeJumpCount>0)
            	{
            		pObj.m_fBeforeJumpCount-=fDeltaTime;
                	if(pObj.m_fBeforeJumpCount<0) 
                	{
                		pObj.SetState(EGameState.EGS_Gaming);
				StaticInfo.m_pSocial.StartReplay();
				StaticInfo.m_pWeather.OnGameStart( StaticInfo.m_pGame.m_bTrainningMode );
                	}
                	
                	// True only on the frame the countdown crosses 1 second: for example 1.02
                	// minus a 0.033 delta gives 0.987, which is at most 1 while 0.987 + 0.033 is
                	// above 1, so the fade and ready sound fire once.
                	if(pObj.m_fBeforeJumpCount<=1f && pObj.m_fBeforeJumpCount+fDeltaTime > 1f)
                	{
			        ScaleFormMainMenu.GetMenu().Fade(0);
				StaticInfo.m_pSound.PlayerUISound( EUISound.EUIS_Ready );
                	}
            	}
            }
            else
            {
            	// Online, the countdown is not stopped at zero: once it is negative it stays
            	// negative, and every later frame repeats the readiness check below.
            	if(pObj.m_fBeforeJumpCount>0)
            	{
            		pObj.m_fBeforeJumpCount-=fDeltaTime;
            	}
            	
            	if(pObj.m_fBeforeJumpCount<0)
            	{
            		// Sends this side's ready signal only once, then shows the wait dialog each
            		// frame until both m_bImReady and m_bOtherReady are set; this branch never
            		// calls SetState itself.
            		if(!StaticInfo.m_pNetwork.m_bImReady)
	            		StaticInfo.m_pNetwork.CallReady();
            		if(!StaticInfo.m_pNetwork.m_bImReady || !StaticInfo.m_pNetwork.m_bOtherReady)
			        ScaleFormMainMenu.GetMenu().CallWaitDialog();
			    else
			    {
			    	StaticInfo.m_pNetwork.StartGame();
				ScaleFormMainMenu.GetMenu().Fade(2);
				StaticInfo.m_pSound.PlayerUISound( EUISound.EUIS_Ready );
			    }
            	}
            }
        }

	
	public override void Exit(OGameManager pObj)
	{
	}

}
//------------------------------------------------------------------------------------------------------
//開場動畫
public class GameState_StartMovieMasterMode: GameState
{
	
	public GameState_StartMovieMasterMode()
	{
		m_eState = EGameState.EGS_StartMovieMasterMode;
	}	
	
	public override void Enter(OGameManager pObj)
	{
		pObj.m_bJump = false;
		// The master-mode opening runs on its own 4-second countdown, and unlike the normal
		// opening the replay starts on entry rather than when the countdown ends.
		pObj.m_fMasterModeCountDown = 4f;
		
		Time.timeScale = 1f;
		pObj.m_fTickTimeScale = 1;
		pObj.m_fFrozenCameraTime = 0;

		StaticInfo.m_pSocial.StartReplay();
		
	}
	public override void Execute(OGameManager pObj)
	{
		
	}
	
        public override void Update(OGameManager pObj, float fDeltaTime)
        {
        	if(pObj.m_fMasterModeCountDown>0)
        	{
        		pObj.m_fMasterModeCountDown-=fDeltaTime;
        		
        		// Each "<= t && + delta > t" test fires once, on the frame the countdown crosses
        		// t: at 3 s the rocket is shown, offset 5 units against its forward direction from
        		// m_vRocketPos.
        		if(pObj.m_fMasterModeCountDown<=3f && pObj.m_fMasterModeCountDown+fDeltaTime > 3f)
        		{
					StaticInfo.m_pCamera.ShakeCamera();
        			pObj.m_pRocket.transform.localPosition = -pObj.m_pRocket.transform.forward*5f + pObj.m_vRocketPos;
        			pObj.m_pRocket.enabled = true;
        			pObj.m_pRocketExplode.Emit();
        		    		
				pObj.m_pJumpPlayer.PlayerAnimation(APlayer.EAnimationState.EAS_MasterMode);
				StaticInfo.m_pSound.PlayerUISound( EUISound.EUIS_MasterModeIn );
		}
        		if(pObj.m_fMasterModeCountDown<3f && pObj.m_fMasterModeCountDown >= 2.7f)
        		{
        			// Slides the rocket home between 3 and 2.7 s: the factor (count - 2.7) / 0.3
        			// falls from 1 to 0, so at 2.85 the rocket sits 2.5 units back.
        			pObj.m_pRocket.transform.localPosition = -pObj.m_pRocket.transform.forward*5f*((pObj.m_fMasterModeCountDown-2.7f)/0.3f) + pObj.m_vRocketPos;
        		}
        		if(pObj.m_fMasterModeCountDown<=2f && pObj.m_fMasterModeCountDown+fDeltaTime > 2f)
        		{
					StaticInfo.m_pCamera.ShakeCamera();
        			pObj.m_pRocket.enabled = false;
        			pObj.m_pRocketIn.emit = true;
        			pObj.m_pRocketExplode2.Emit();
					StaticInfo.m_pSound.PlayerUISound( EUISound.EUIS_MasterModeExplode, 1 );
        		}
        		if(pObj.m_fMasterModeCountDown<=1f && pObj.m_fMasterModeCountDown+fDeltaTime > 1f)
        		{
			        ScaleFormMainMenu.GetMenu().Fade(1);
        		}
        		if(pObj.m_fMasterModeCountDown<0)
        		{
			pObj.SetState(EGameState.EGS_Gaming);
			StaticInfo.m_pWeather.OnGameStart( StaticInfo.m_pGame.m_bTrainningMode );
		}
        	}
        }

	
	public override void Exit(OGameManager pObj)
	{
		// Turns off the rocket and both emitters, since m_pRocketIn is left emitting after the
		// 2-second mark and Update does not stop it.
		pObj.m_pRocket.enabled = false;
        	pObj.m_pRocketIn.emit = false;
        	pObj.m_pRocketExplode.emit = false;
	}
}
//---------------------------------子類（暫停遊戲）--------------------------------------------------
public class GameState_Pause : GameState
{
	
	public GameState_Pause()
	{
		m_eState = EGameState.EGS_Pause;
	}
	
	public override void Enter(OGameManager pObj)
	{
		pObj.m_fTickTimeScale = 0;
	}
	public override void Execute(OGameManager pObj)
	{
		
	}
	
    public override void Update(OGameManager pObj, float fDeltaTime)
    {
        
    }
	
	public override void Exit(OGameManager pObj)
	{
		// Leaves Unity's time scale at 0.05 and m_fTickTimeScale at the 0 set by Enter; the next
		// state's Enter is what restores them.
		pObj.m_fWaitForResume = 0.151f;
		Time.timeScale = 0.05f;
	}
}
