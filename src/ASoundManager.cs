/*
 * Plays all of the game's audio from one component: menu and game music, ambient loops, UI clicks,
 * player and enemy voices, bomb blasts and a capped set of item sounds. Initial must run first. It
 * adds the AudioSources, fills the UI clip table, caches clip lengths, builds a ring of positioned
 * bomb sources and enters the main-menu state. SwitchState then swaps the music and ambient loops
 * as the game moves between menu, in-plane and out-of-plane states. OnTick recomputes volumes
 * every frame from the ODataManager music and sound switches, a fading flash dim and a halving
 * flag, and slows pitch while the game's frozen-camera timer runs. PutPlayer and PutEnemy must
 * attach the voice sources before the play methods run, or before OnTick runs while that timer is
 * above zero.
 */
using System;
using System.Globalization;
using UnityEngine;

public class ASoundManager : MonoBehaviour
{
	/// <summary>
	/// OnTick returns at once while this is true, so volumes, flash and pitch stop updating.
	/// Initial resets it to false.
	/// </summary>
	[HideInInspector]
	public bool m_bStopMusic = false;
	
	//Ambi 
	[HideInInspector]
	public AudioSource m_pUISound1;
	[HideInInspector]
	public AudioSource m_pUISound2;
	[HideInInspector]
	public AudioSource m_pMusicSound;
	[HideInInspector]
	public AudioSource m_pAmbiInPlaneSound;
	[HideInInspector]
	public AudioSource m_pAmbiOutPlaneSound;
	[HideInInspector]
	public AudioSource m_pAmbiWarSound;
	
	/// <summary>
	/// SwitchState sets these four flags to record which loops the current state wants running.
	/// </summary>
	[HideInInspector]
	public bool m_bMusicOn = false;
	[HideInInspector]
	public bool m_bInOn = false;
	[HideInInspector]
	public bool m_bOutOn = false;
	[HideInInspector]
	public bool m_bWarOn = false;
	/// <summary>
	/// Not hidden in the Inspector, so its starting value is whatever the scene holds. SwitchState
	/// compares against it and returns early when they match.
	/// </summary>
	public EAmbiState m_eCurrentAmbiState;
	//Player Sound
	[HideInInspector]
	public AudioSource m_pPlayerHitSound;
	[HideInInspector]
	public AudioSource m_pPlayerMouthSound;
	[HideInInspector]
	public AudioSource m_pPlayerHeartBeat;
	
	//Enemy Sound
	[HideInInspector]
	public AudioSource m_pEnemySound;
	
	//Clip pool
	//UI
	public AudioClip m_pUIButton;
	public AudioClip m_pUIStartButton;
	public AudioClip m_pUISpawnButton;
	public AudioClip m_pUIResume;
	public AudioClip m_pUIAddItem;
	public AudioClip m_pUIRemoveItem;
	public AudioClip m_pUISwitch;
	public AudioClip m_pUIRepalce;
	public AudioClip m_pUISlide;
	public AudioClip m_pUIPopWindow;
	public AudioClip m_pUICloseWindow;
	public AudioClip m_pUIScorePad;
	public AudioClip m_pUIScoreJumpNumber;
	public AudioClip m_pUIUnlockResearch;
	public AudioClip m_pUIHint;
	public AudioClip m_pUIGetCoin;
	public AudioClip m_pUIError;
	public AudioClip m_pUICoolDown;
	public AudioClip m_pUICollectOpen;
	public AudioClip m_pUICollectClose;
	public AudioClip m_pUICollectChange;
	public AudioClip m_pUILuckBoxOpen;
	public AudioClip m_pUILuckBoxOpenGood;
	public AudioClip m_pUIJumpScore;
	public AudioClip m_pUIMasterModeIn;
	public AudioClip m_pUIMasterModeExplode;
	public AudioClip m_pUIHitCamera;
	public AudioClip m_pUIHitToCamera;
	public AudioClip m_pUIReady;
	//ambi
	public AudioClip m_pMainMenuMusic;
	public AudioClip m_pMainMenuSlowMusic;
	public AudioClip m_pGameMusic;
	public AudioClip	m_pInPlane;
	public AudioClip	m_pOutPlane;
	public AudioClip	m_pWind;
	public AudioClip	m_pWar;
	public AudioClip	m_pRocketLoop;
	public AudioClip m_pPlaneLoop;
	public AudioClip m_pJatpackLoop;
	public AudioClip m_pRocketExplode;
	public AudioClip m_pJetpackExplode;
	public AudioClip m_pBombBeep;
	
	//Music Clip Length
	[HideInInspector]
	public float m_fMusicClipLength;
	[HideInInspector]
	public float m_fMusicClipSample;
	[HideInInspector]
	public float m_fMusicClipSep;
	/// <summary>
	/// Length, sample rate and crossfade width of whichever clip SwitchState last put on the
	/// out-plane source, wind or out-plane. They are shaped to be passed to CheckLoop.
	/// </summary>
	[HideInInspector]
	public float m_fOutAmbiClipLength;
	[HideInInspector]
	public float m_fOutAmbiClipSample;
	[HideInInspector]
	public float m_fOutAmbiClipSep;
	
	//Music Clip Length
	[HideInInspector]
	public float m_fMainMenuClipLength;
	[HideInInspector]
	public float m_fMainMenuClipSample;
	/// <summary>
	/// Crossfade widths in seconds for the matching clips. CheckLoop fades over this many seconds
	/// before the clip ends.
	/// </summary>
	protected float m_fMainMenuClipSep = 0.5f;
	[HideInInspector]
	public float m_fMenuSlowClipLength;
	[HideInInspector]
	public float m_fMenuSlowClipSample;
	protected float m_fIntClipSep = 0.5f;
	protected float m_fMenuSlowClipSep = 0.5f;
	[HideInInspector]
	public float m_fGameClipLength;
	[HideInInspector]
	public float m_fGameClipSample;
	protected float m_fGameClipSep = 0.5f;
	//Ambi Clip Length
	[HideInInspector]
	public float m_fInClipLength;
	[HideInInspector]
	public float m_fInClipSample;
	[HideInInspector]
	public float m_fOutClipLength;
	[HideInInspector]
	public float m_fOutClipSample;
	protected float m_fOutClipSep = 1;
	[HideInInspector]
	public float m_fWarClipLength;
	[HideInInspector]
	public float m_fWarClipSample;
	protected float m_fWarClipSep = 0.5f;
	[HideInInspector]
	public float m_fWindClipLength;
	[HideInInspector]
	public float m_fWindClipSample;
	protected float m_fWindClipSep = 0.5f;
	
	/// <summary>
	/// UI clip table indexed by EUISound cast to an integer, sized 30 in Initial. Slots Initial
	/// does not assign stay null, so those sounds play nothing.
	/// </summary>
	[HideInInspector]
	public AudioClip[]	m_pUIClips;
	
	[HideInInspector]
	public float m_fMusicVolume; 
	[HideInInspector]
	public float m_fSoundVolume;
	/// <summary>
	/// Seconds left of the flash dim. FlashOn sets 2, OnTick counts it down, and while it is above
	/// zero every volume factor is m_fFlashTime/4 + 0.5.
	/// </summary>
	[HideInInspector]
	public float m_fFlashTime;
	/// <summary>
	/// When true, every loop volume and the listener volume are halved on top of the flash factor.
	/// </summary>
	[HideInInspector]
	public bool m_bLowDown;
	/// <summary>
	/// Records that frozen-camera slowdown was applied, so OnTick resets pitches to 1 only once
	/// when the timer ends.
	/// </summary>
	[HideInInspector]
	public bool m_bFronzenMode;
	
	/// <summary>
	/// Slot counts for WantToPlay and for the bomb source ring, chosen in Initial from
	/// ODataManager.m_iUseHD.
	/// </summary>
	protected int m_iItemSoundLimit;
	protected int m_iExplodeSoundLimit;
	/// <summary>
	/// Scene objects found by path in Initial. The squared distance between them sets the out-plane
	/// ambient volume in mode 3 of the volume helpers.
	/// </summary>
	[HideInInspector]
	public GameObject m_pJumper;
	[HideInInspector]
	public GameObject m_pJumperPawn;
	
	public AudioClip m_pPlayerHurt1;
	public AudioClip m_pPlayerHurt2;
	public AudioClip m_pPlayerHurt3;
	public AudioClip m_pExciting1;
	public AudioClip m_pExciting2;
	public AudioClip m_pPlayerTired;
	public AudioClip m_pPlayerEatChiken;
	public AudioClip m_pPlayerDie;
	public AudioClip m_pPlayerBackToLife;
	public AudioClip m_pPlayerThrow;
	public AudioClip m_pPlayerDash;
	public AudioClip m_pPlayerSuper;
	
	public AudioClip m_pHitByMagnet;
	public AudioClip m_pHitByFire;
	public AudioClip m_pHitByGas;
	public AudioClip m_pHitByFlash;
	public AudioClip m_pHitByConfuse;
	public AudioClip m_pHitByStun;
	public AudioClip m_pHitByIce;
	public AudioClip m_pHitEvade;
	
	public AudioClip m_pRejectBullet1;
	public AudioClip m_pRejectBullet2;
	public AudioClip m_pRejectBullet3;
	
	public AudioClip m_pHeartBeat;
	
	public AudioClip m_pEnemyHurt1;
	public AudioClip m_pEnemyHurt2;
	public AudioClip m_pEnemyHurt3;
	
	public AudioClip m_pEnemyExcited1;
	public AudioClip m_pEnemyExcited2;
	
	public AudioClip m_pEnemyPanic;
	
	public AudioClip m_pEatCoin;
	public AudioClip m_pEatStar;
	public AudioClip m_pEatEatableFirstaid;
	public AudioClip m_pEatCase;
	
	public AudioClip m_pXmasGift;
	public AudioClip m_pXmasFull;
	public AudioClip m_pGoShop;
	public AudioClip m_pAirDash;
	
	public AudioClip m_pBombFire;
	public AudioClip m_pBombFlash;
	public AudioClip m_pBombConfuse;
	public AudioClip m_pBombIce;
	public AudioClip m_pBombPoison;
	public AudioClip m_pBombStun;
	public AudioClip m_pPlaneFire;
	public AudioClip m_pPlaneExplode;
	public AudioClip m_pPlaneHit;
	public AudioClip m_pAirshipFire;
	public AudioClip m_pAirshipCannonExplode;
	public AudioClip m_pBombLaunch;
	public AudioClip m_pBombExplode;
	/// <summary>
	/// Ring of world-positioned sources for bomb sounds, with m_iBombExplodeIndex marking the next
	/// one to reuse.
	/// </summary>
	protected AudioSource[] m_pBombExplodeSource;
	protected int m_iBombExplodeIndex;
	
	/// <summary>
	/// Slots of item sounds currently allowed to play, managed only by WantToPlay.
	/// </summary>
	protected AudioSource[] m_pItemSounds;
    
    public void Initial(EGameMode eMode)
    {
		m_bStopMusic = false;
		// With m_iUseHD at 2 there are more item and blast slots (8 and 3 instead of 4 and 2), but
		// the three ambient sources are not created at all.
		if(ODataManager.m_iUseHD == 2)
		{
			m_iItemSoundLimit = 8;
			m_iExplodeSoundLimit = 3;
		}
		else
		{
			m_iItemSoundLimit = 4;
			m_iExplodeSoundLimit = 2;
		}
		// Slots start empty, so the first calls to WantToPlay fill them in order.
		m_pItemSounds = new AudioSource[m_iItemSoundLimit];
		for(int i=0; i<m_iItemSoundLimit; i++)
		{
			m_pItemSounds[i] = null;
		}
		
        // UI, music and ambient sources ignore the listener volume. OnTick drives
        // AudioListener.volume to 0 in the menu states, and these sources must stay audible then.
        // Their volumes are set directly instead.
        m_pUISound1 = gameObject.AddComponent<AudioSource>();
        m_pUISound1.ignoreListenerVolume = true;
		// Unity priority runs from 0, the most important, to 256, the least. The first UI channel
		// is kept near the top, and music and ambience sit at the bottom.
		m_pUISound1.priority = 10;
		m_pUISound2 = gameObject.AddComponent<AudioSource>();
        m_pUISound2.ignoreListenerVolume = true;
		m_pUISound2.priority = 127; 
        m_pMusicSound = gameObject.AddComponent<AudioSource>();
        m_pMusicSound.ignoreListenerVolume = true;
		m_pMusicSound.priority = 256;
		
		if(ODataManager.m_iUseHD != 2)
		{
	        m_pAmbiInPlaneSound = gameObject.AddComponent<AudioSource>();
	        m_pAmbiInPlaneSound.ignoreListenerVolume = true;
			m_pAmbiInPlaneSound.priority = 256;
	        m_pAmbiOutPlaneSound = gameObject.AddComponent<AudioSource>();
	        m_pAmbiOutPlaneSound.ignoreListenerVolume = true;
			m_pAmbiOutPlaneSound.priority = 256;
	        m_pAmbiWarSound = gameObject.AddComponent<AudioSource>();
	        m_pAmbiWarSound.ignoreListenerVolume = true;
			m_pAmbiWarSound.priority = 256;
		}
		else
		{
			m_pAmbiInPlaneSound = null;
			m_pAmbiOutPlaneSound = null;
			m_pAmbiWarSound = null;
		}
		
        // Fixed size 30, so every EUISound value used with PlayerUISound must be below 30 or
        // indexing throws.
        m_pUIClips = new AudioClip[30];
        m_pUIClips[(int)EUISound.EUIS_Button] = m_pUIButton;
		m_pUIClips[(int)EUISound.EUIS_StartButton]   = m_pUIStartButton;
        m_pUIClips[(int)EUISound.EUIS_AddItem] = m_pUIAddItem;
        m_pUIClips[(int)EUISound.EUIS_RemoveItem] = m_pUIRemoveItem;
		m_pUIClips[(int)EUISound.EUIS_Resume]  = m_pUIResume;
		m_pUIClips[(int)EUISound.EUIS_Slide]   = m_pUISlide;
		m_pUIClips[(int)EUISound.EUIS_BuyCoin] = m_pUIGetCoin;
        m_pUIClips[(int)EUISound.EUIS_Switch]  = m_pUISwitch;
        m_pUIClips[(int)EUISound.EUIS_PopWindow] = m_pUIPopWindow;
        m_pUIClips[(int)EUISound.EUIS_CloseWindow] = m_pUICloseWindow;
		m_pUIClips[(int)EUISound.EUIS_SpawnButton] = m_pUISpawnButton;
		m_pUIClips[(int)EUISound.EUIS_UnlockResearch]=m_pUIUnlockResearch;
		m_pUIClips[(int)EUISound.EUIS_RefreshMission] = m_pUIRepalce;
		m_pUIClips[(int)EUISound.EUIS_Hint] = m_pUIHint;
		m_pUIClips[(int)EUISound.EUIS_ScorePad] = m_pUIScorePad;
		m_pUIClips[(int)EUISound.EUIS_ScoreJumpNumber] = m_pUIScoreJumpNumber;
		// Select reuses the same clip as Slide.
		m_pUIClips[(int)EUISound.EUIS_Select] = m_pUISlide;
		m_pUIClips[(int)EUISound.EUIS_Error] = m_pUIError;
		m_pUIClips[(int)EUISound.EUIS_CoolDown]=m_pUICoolDown;
		m_pUIClips[(int)EUISound.EUIS_CollecOpen] = m_pUICollectOpen;
		m_pUIClips[(int)EUISound.EUIS_CollecClose]=m_pUICollectClose;
		m_pUIClips[(int)EUISound.EUIS_CollectChange]=m_pUICollectChange;
		m_pUIClips[(int)EUISound.EUIS_LuckBoxOpen] = m_pUILuckBoxOpen;
		m_pUIClips[(int)EUISound.EUIS_LuckBoxOpenGood] = m_pUILuckBoxOpenGood;
		m_pUIClips[(int)EUISound.EUIS_JumpScore] = m_pUIJumpScore;
		m_pUIClips[(int)EUISound.EUIS_MasterModeExplode] = m_pUIMasterModeExplode;
		m_pUIClips[(int)EUISound.EUIS_MasterModeIn] = m_pUIMasterModeIn;
		m_pUIClips[(int)EUISound.EUIS_HitCamera] = m_pUIHitCamera;
		m_pUIClips[(int)EUISound.EUIS_HitToCamera] = m_pUIHitToCamera;
		m_pUIClips[(int)EUISound.EUIS_Ready] = m_pUIReady;

		if(m_pMainMenuMusic != null)
		{
			// Length in seconds is samples over sample rate, for example 1,323,000 samples at
			// 44100 Hz gives 30 s. A missing clip leaves its length and rate at 0.
			m_fMainMenuClipLength = (float)m_pMainMenuMusic.samples / (float)m_pMainMenuMusic.frequency;
			m_fMainMenuClipSample = m_pMainMenuMusic.frequency;
		}
		if(m_pMainMenuSlowMusic != null)
		{
			m_fMenuSlowClipLength = (float)m_pMainMenuSlowMusic.samples / (float)m_pMainMenuSlowMusic.frequency;
			m_fMenuSlowClipSample = m_pMainMenuSlowMusic.frequency;
		}
		if(m_pGameMusic != null)
		{
			m_fGameClipLength = (float)m_pGameMusic.samples / (float)m_pGameMusic.frequency;
			m_fGameClipSample = m_pGameMusic.frequency;
		}
		if(m_pInPlane != null)
		{
			m_fInClipLength = (float)m_pInPlane.samples / (float)m_pInPlane.frequency;
            m_fInClipSample = m_pInPlane.frequency;
		}
		if(m_pOutPlane != null)
		{
			m_fOutClipLength = (float)m_pOutPlane.samples / (float)m_pOutPlane.frequency;
            m_fOutClipSample = m_pOutPlane.frequency;
		}
		if(m_pWar != null)
		{
			m_fWarClipLength = (float)m_pWar.samples / (float)m_pWar.frequency;
            m_fWarClipSample = m_pWar.frequency;
		}
		if(m_pWind != null)
		{
			m_fWindClipLength = (float)m_pWind.samples / (float)m_pWind.frequency;
            m_fWindClipSample = m_pWind.frequency;
		}
		// Either object may not be found. Mode 3 volume math then dereferences it, so it needs
		// both to exist while not in the out-of-plane state.
		m_pJumper = GameObject.Find("Level/Armoury/Stand/Pawn/Bip01");
		m_pJumperPawn = GameObject.Find("Level/Armoury/Jumper/Pawn/Bip01");
		
        // Settings are on/off only: 1 means full volume and anything else means mute.
        m_fMusicVolume = ODataManager.m_iMusicOn == 1 ? 1f : 0f;
        m_fSoundVolume = ODataManager.m_iSoundOn == 1 ? 1f : 0f;
        AudioListener.volume = m_fSoundVolume;
		m_fFlashTime = 0;
		m_bLowDown = false; 
		
		// If m_eCurrentAmbiState already equals EAS_MainMenu here, SwitchState returns at once and
		// menu music is not started by this call.
		SwitchState(EAmbiState.EAS_MainMenu);
		m_pBombExplodeSource = new AudioSource[m_iExplodeSoundLimit];
		for(int i=0; i<m_iExplodeSoundLimit; i++)
		{
			// Each blast source lives on its own object cloned from the "Empty" resource, so it
			// can be moved to the explosion point without moving this manager. Linear rolloff
			// fades it out by 150 units, and the Doppler effect is turned off.
			GameObject pbj = (GameObject)Instantiate((Resources.Load("Empty", typeof(GameObject))as GameObject));
			pbj.name = "BombSound"+i.ToString(CultureInfo.InvariantCulture);
			m_pBombExplodeSource[i] = pbj.AddComponent<AudioSource>();
    		m_pBombExplodeSource[i].rolloffMode = AudioRolloffMode.Linear;
    		m_pBombExplodeSource[i].maxDistance = 150f;
    		m_pBombExplodeSource[i].minDistance = 0.1f;
    		m_pBombExplodeSource[i].dopplerLevel = 0.0f;
    		m_pBombExplodeSource[i].loop = false;
    		m_pBombExplodeSource[i].enabled = true;
		}
		m_iBombExplodeIndex = 0;
    }
	
	public void OnTick(float fDeltaTime)
	{
		if(m_bStopMusic)
			return;
		
		// These volume checks run before the on/off settings are re-read below, so a changed
		// setting reaches the loops one tick later. The out-plane source uses plain sound volume
		// in the out-of-plane state and the distance-based mode 3 otherwise.
		CheckLoopSoundVolune(m_pMusicSound, 1);
		CheckLoopSoundVolune(m_pAmbiInPlaneSound, 0);
		CheckLoopSoundVolune(m_pAmbiOutPlaneSound, m_eCurrentAmbiState==EAmbiState.EAS_OutPlane?0:3);
		CheckLoopSoundVolune(m_pAmbiWarSound, 0);
		
		if(m_fFlashTime > 0)
		{
			// It may go below zero, which the > 0 checks treat as no flash.
			m_fFlashTime -= fDeltaTime;
		}
		
		m_fMusicVolume = ODataManager.m_iMusicOn == 1 ? 1f : 0f;
        m_fSoundVolume = ODataManager.m_iSoundOn == 1 ? 1f : 0f;
		
		// Both UI channels follow only the sound switch, because flash and halving do not apply to
		// them.
		m_pUISound1.volume = m_fSoundVolume;
		m_pUISound2.volume = m_fSoundVolume;
		
		float fMah = 1f;
		if(m_fFlashTime > 0)
		{
			// Worked values: at 2 s left the factor is 1.0, at 1 s it is 0.75, and just above 0 it
			// is 0.5. Once the timer runs out the factor jumps back to 1.
			fMah = m_fFlashTime/4 + 0.5f;
		}
		if(m_bLowDown)
		{
			fMah *= 0.5f;
		}
		
		if(m_eCurrentAmbiState == EAmbiState.EAS_MainMenu  || m_eCurrentAmbiState == EAmbiState.EAS_MainMenuSlowMusic)
		{
			// In both menu states the listener is muted, which silences every source that does not
			// ignore listener volume, such as player, enemy, bomb and item sounds.
			AudioListener.volume = 0;
		}
		else
		{
			AudioListener.volume = m_fSoundVolume*fMah;
		}
		
		if(StaticInfo.m_pGame.m_fFrozenCameraTime > 0)
		{
			// The pitch factor dips and recovers as the frozen timer counts down. At 3 s left it
			// is 1.0, at 1.5 s it is 0.2, at 0.75 s it is 0.6, and values above 4.5 s clamp to
			// 1.0.
			float fSlow = Mathf.Clamp01(Mathf.Abs((StaticInfo.m_pGame.m_fFrozenCameraTime - 1.5f) / 1.5f));
			fSlow = 0.2f + fSlow * 0.8f;
			m_bFronzenMode = true;
			
			m_pMusicSound.pitch = fSlow;
			if(m_pAmbiInPlaneSound != null)
				m_pAmbiInPlaneSound.pitch = fSlow;
			if(m_pAmbiOutPlaneSound != null)
				m_pAmbiOutPlaneSound.pitch = fSlow;
			if(m_pAmbiWarSound != null)
				m_pAmbiWarSound.pitch = fSlow;
			// The player and enemy sources are used without null checks, so PutPlayer and PutEnemy
			// must have run before any frozen-camera time.
			m_pPlayerHitSound.pitch = fSlow;
			m_pPlayerMouthSound.pitch = fSlow;
			m_pPlayerHeartBeat.pitch = fSlow;
			m_pEnemySound.pitch = fSlow;
		}
		else
		{
			if(m_bFronzenMode)
			{
				m_bFronzenMode = false;
				
				// Resets pitch to exactly 1.0, which also replaces any random pitch a one-shot on
				// these sources was started with.
				m_pMusicSound.pitch = 1.0f;
				if(m_pAmbiInPlaneSound != null)
					m_pAmbiInPlaneSound.pitch = 1.0f;
				if(m_pAmbiOutPlaneSound != null)
					m_pAmbiOutPlaneSound.pitch = 1.0f;
				if(m_pAmbiWarSound != null)
					m_pAmbiWarSound.pitch = 1.0f;
				m_pPlayerHitSound.pitch = 1.0f;
				m_pPlayerMouthSound.pitch = 1.0f;
				m_pPlayerHeartBeat.pitch = 1.0f;
				m_pEnemySound.pitch = 1.0f;
			}
		}
	}
	
	/// <summary>
	/// Drives a seamless loop by crossfading between two sources playing the same clip. When the
	/// active one enters the last fSep seconds, the other starts from zero and the volumes trade
	/// linearly. iSM selects the volume scale: 0 uses sound volume, 1 uses music volume, and 3 uses
	/// the distance factor alone. Any other value leaves only the flash and halving factors.
	/// </summary>
	public void CheckLoop(AudioSource pSound1,AudioSource pSound2 , float fLength, float fSep, float fSampleRate, bool bOn, int iSM)
	{
		float fMah = 1f;
		if(m_fFlashTime > 0)
		{
			fMah = m_fFlashTime/4 + 0.5f;
		}
		if(m_bLowDown)
		{
			fMah *= 0.5f;
		}
		
		if(iSM == 0)
		{
			fMah *= m_fSoundVolume;
		}
		else if(iSM == 1)
		{
			fMah *= m_fMusicVolume;
		}
		else if(iSM == 3)
		{
			// The distance factor is 3 over the squared distance, plus 0.01 to avoid dividing by
			// zero, clamped to 0..2. At 1 unit apart it is about 2.97, which clamps to 2, and at 3
			// units it is about 0.33.
			float fDis = 3 / ((m_pJumper.transform.position - m_pJumperPawn.transform.position).sqrMagnitude + 0.01f);

			fDis = Mathf.Clamp(fDis, 0, 2);
			
			fMah *= fDis;
		}
		
		if(pSound1.isPlaying)
		{
			// The first source's position is measured as timeSamples divided by the given sample
			// rate. The second source below uses its time property in seconds.
			if(pSound1.timeSamples/fSampleRate > fLength - fSep)
			{
				if(!pSound2.isPlaying)
				{
					// The partner is started non-looping from the start at volume 0. It ends by
					// itself, and the next handover starts the other source again.
					pSound2.Stop();
					pSound2.clip = pSound1.clip;
					
					pSound2.loop = false;
					pSound2.volume = 0;
					pSound2.Play();
				}
				// Fraction of the fade done. With length 10 and fade width 0.5, position 9.75
				// gives 0.5, so both sources sit at half volume. The tiny addend keeps a zero fade
				// width from dividing by zero.
				float fPer = (pSound1.timeSamples/fSampleRate - (fLength-fSep))/(fSep+0.0000001f);
				
				pSound1.volume = Mathf.Clamp01(1 - fPer)*fMah;
				pSound2.volume = Mathf.Clamp01(fPer)*fMah;
			}
			else
			{
				pSound1.volume = fMah;
			}
		}
		
		if(pSound2.isPlaying)
		{
			if(pSound2.time > fLength - fSep)
			{
				if(!pSound1.isPlaying)
				{
					pSound1.Stop();
					pSound1.clip = pSound2.clip;
					
					pSound1.loop = false;
					pSound1.volume = 0;
					pSound1.Play();
				}
				float fPer = (pSound2.time - (fLength-fSep))/(fSep+0.0000001f);
				
				pSound2.volume = Mathf.Clamp01(1 - fPer)*fMah;
				pSound1.volume = Mathf.Clamp01(fPer)*fMah;
			}
			else
			{
				pSound2.volume = fMah;
			}
		}

		// If the loop should be on but both sources have stopped, it restarts from the first
		// source alone.
		if(bOn && !pSound1.isPlaying && !pSound2.isPlaying)
		{
			pSound1.volume = fMah;
			pSound2.volume = 0;
			pSound1.Play();
		}
	}
	
	/// <summary>
	/// Sets a single source's volume with the same scale rules as CheckLoop. In mode 3 the distance
	/// factor is also multiplied by sound volume here. A null source is skipped, which covers the
	/// ambient sources not created when m_iUseHD is 2.
	/// </summary>
	public void CheckLoopSoundVolune(AudioSource pSource, int iSM)
	{
		if(null == pSource)
			return;
		
		float fMah = 1f;
		if(m_fFlashTime > 0)
		{
			fMah = m_fFlashTime/4 + 0.5f;
		}
		if(m_bLowDown)
		{
			fMah *= 0.5f;
		}
		
		if(iSM == 0)
		{
			fMah *= m_fSoundVolume;
		}
		else if(iSM == 1)
		{
			fMah *= m_fMusicVolume;
		}
		else if(iSM == 3)
		{
			float fDis = 3 / ((m_pJumper.transform.position - m_pJumperPawn.transform.position).sqrMagnitude + 0.01f);
			
			fDis = Mathf.Clamp(fDis, 0, 2);
			
			fMah *= fDis;
			fMah *= m_fSoundVolume;
		}
		
		pSource.volume = fMah;
	}
	
	public void PlayerUISound(EUISound eSound)
	{
		// Pop and close window sounds do not cut off a UI sound already playing. Any other sound
		// stops the channel and replaces it.
		if(eSound == EUISound.EUIS_PopWindow || eSound == EUISound.EUIS_CloseWindow)
		{
			if(m_pUISound1.isPlaying)
				return;
		}
		
		m_pUISound1.Stop();
		m_pUISound1.clip = m_pUIClips[(byte)eSound];
		m_pUISound1.Play();
	}
	public void PlayerUISound(EUISound eSound, int iChannel)
	{
		if(iChannel == 0)
		{
			if(eSound == EUISound.EUIS_PopWindow || eSound == EUISound.EUIS_CloseWindow)
			{
				if(m_pUISound1.isPlaying)
					return;
			}
			m_pUISound1.Stop();
			m_pUISound1.clip = m_pUIClips[(byte)eSound];
			m_pUISound1.Play();
		}
		else
		{
			// The second channel is disabled by SwitchState in the out-of-plane state, and
			// requests for it are dropped silently there.
			if(!m_pUISound2.enabled)
			{
				return;
			}
			
			if(eSound == EUISound.EUIS_PopWindow || eSound == EUISound.EUIS_CloseWindow)
			{
				if(m_pUISound2.isPlaying)
					return;
			}
			m_pUISound2.Stop();
			m_pUISound2.clip = m_pUIClips[(byte)eSound];
			m_pUISound2.Play();
		}
	}
	
	/// <summary>
	/// This overload skips the pop/close guard and the enabled check. The delay is passed to
	/// AudioSource.Play(ulong), which counts it in samples, not seconds.
	/// </summary>
	public void PlayerUISound(EUISound eSound, int iChannel, ulong iDelay)
	{
		if(iChannel == 0)
		{
			m_pUISound1.Stop();
			m_pUISound1.clip = m_pUIClips[(byte)eSound];
			m_pUISound1.Play(iDelay);
		}
		else
		{
			m_pUISound2.Stop();
			m_pUISound2.clip = m_pUIClips[(byte)eSound];
			m_pUISound2.Play(iDelay);
		}
	}
	
	public void SwitchState(EAmbiState eState)
	{
		// Re-entering the current state does nothing, so per-frame calls with the same state do
		// not restart music.
		if(eState == m_eCurrentAmbiState)
			return;
		m_eCurrentAmbiState = eState;
		if(m_eCurrentAmbiState == EAmbiState.EAS_MainMenu)
		{
			m_pUISound2.enabled = true;
			if(null != m_pAmbiInPlaneSound)
				m_pAmbiInPlaneSound.enabled = true;
			
			m_pUISound2.Stop();
			if(null != m_pAmbiInPlaneSound)
				m_pAmbiInPlaneSound.Stop();
			
			if(m_pAmbiInPlaneSound != null)
				m_pAmbiInPlaneSound.Stop();
			if(m_pAmbiOutPlaneSound != null)
				m_pAmbiOutPlaneSound.Stop();
			if(m_pAmbiWarSound != null)
				m_pAmbiWarSound.Stop();
			
			// Menu music is always restarted from the start here. The slow-music and in-plane
			// branches keep slow music running if it is already playing.
			m_pMusicSound.Stop();
			m_fMusicClipLength = m_fMainMenuClipLength;
			m_fMusicClipSep = m_fMainMenuClipSep;
			m_fMusicClipSample = m_fMainMenuClipSample;
			m_pMusicSound.clip = m_pMainMenuMusic;
			m_pMusicSound.volume = m_fMusicVolume;
			m_pMusicSound.loop = true;
			m_pMusicSound.Play();
			
			m_bMusicOn = true;
			m_bInOn = false;
			m_bOutOn = false;
			m_bWarOn = false;
		}
		else if(m_eCurrentAmbiState == EAmbiState.EAS_MainMenuSlowMusic)
		{
			m_pUISound2.enabled = true;
			if(m_pAmbiInPlaneSound != null)
				m_pAmbiInPlaneSound.enabled = true;
			
			m_pUISound2.Stop();
			if(m_pAmbiInPlaneSound != null)
			{
				m_pAmbiInPlaneSound.Stop();
				m_pAmbiInPlaneSound.Stop();
			}
			if(m_pAmbiOutPlaneSound != null)
				m_pAmbiOutPlaneSound.Stop();
			if(m_pAmbiWarSound != null)
				m_pAmbiWarSound.Stop();
			
			if((m_pMusicSound.clip != m_pMainMenuSlowMusic) || !m_pMusicSound.isPlaying)
			{
				m_pMusicSound.Stop();
				m_fMusicClipLength = m_fMenuSlowClipLength;
				m_fMusicClipSep = m_fMenuSlowClipSep;
				m_fMusicClipSample = m_fMenuSlowClipSample;
				m_pMusicSound.clip = m_pMainMenuSlowMusic;
				m_pMusicSound.volume = m_fMusicVolume;
				m_pMusicSound.loop = true;
				m_pMusicSound.Play();
			}
			m_bMusicOn = true;
			m_bInOn = false;
			m_bOutOn = false;
			m_bWarOn = false;
		}
		else if(m_eCurrentAmbiState == EAmbiState.EAS_InPlane)
		{
			// In-plane starts all three ambient loops only when they are silent. The out-plane
			// source is forced onto the wind clip and its crossfade values are switched to match.
			m_pUISound2.enabled = true;
			if(m_pAmbiInPlaneSound != null)
				m_pAmbiInPlaneSound.enabled = true;
			
			m_pUISound2.Stop();
			if(m_pAmbiInPlaneSound != null)
				m_pAmbiInPlaneSound.Stop();
			
			if((m_pMusicSound.clip != m_pMainMenuSlowMusic) || !m_pMusicSound.isPlaying)
			{
				m_pMusicSound.Stop();
				m_fMusicClipLength = m_fMenuSlowClipLength;
				m_fMusicClipSep = m_fMenuSlowClipSep;
				m_fMusicClipSample = m_fMenuSlowClipSample;
				m_pMusicSound.clip = m_pMainMenuSlowMusic;
				m_pMusicSound.volume = m_fMusicVolume;
				m_pMusicSound.loop = true;
				m_pMusicSound.Play();
			}
			
			if(m_pAmbiInPlaneSound != null)
			{
				if(!m_pAmbiInPlaneSound.isPlaying)
				{
					m_pAmbiInPlaneSound.clip = m_pInPlane;
					m_pAmbiInPlaneSound.volume = m_fSoundVolume;
					m_pAmbiInPlaneSound.loop = true;
					m_pAmbiInPlaneSound.Play();
				}
			}
			if(m_pAmbiWarSound != null)
			{
				if(!m_pAmbiWarSound.isPlaying)
				{
					m_pAmbiWarSound.clip = m_pWar;
					m_pAmbiWarSound.volume = m_fSoundVolume;
					m_pAmbiWarSound.loop = true;
					m_pAmbiWarSound.Play();
				}
			}
			if(m_pAmbiOutPlaneSound != null)
			{
				if(!m_pAmbiOutPlaneSound.isPlaying || m_pAmbiOutPlaneSound.clip != m_pWind)
				{
					m_fOutAmbiClipLength = m_fWindClipLength;
					m_fOutAmbiClipSample = m_fWindClipSample;
					m_fOutAmbiClipSep = m_fWindClipSep;
					m_pAmbiOutPlaneSound.clip = m_pWind;
					m_pAmbiOutPlaneSound.volume = m_fSoundVolume;
					m_pAmbiOutPlaneSound.loop = true;
					m_pAmbiOutPlaneSound.Play();
				}
			}
			
			m_bMusicOn = true;
			m_bInOn = true;
			m_bOutOn = true;
			m_bWarOn = true;
		}
		else if(m_eCurrentAmbiState == EAmbiState.EAS_OutPlane)
		{
			if(m_pAmbiInPlaneSound != null)
				m_pAmbiInPlaneSound.Stop();
			
			// Game music is started only when it is not already the clip playing, so repeated
			// entries keep its position.
			if((m_pMusicSound.clip != m_pGameMusic) || !m_pMusicSound.isPlaying)
			{
				m_pMusicSound.Stop();
				m_fMusicClipLength = m_fGameClipLength;
				m_fMusicClipSep = m_fGameClipSep;
				m_fMusicClipSample = m_fGameClipSample;
				m_pMusicSound.clip = m_pGameMusic;
				m_pMusicSound.volume = m_fMusicVolume;
				m_pMusicSound.loop = true;
				m_pMusicSound.Play();
			}
			
			if(m_pAmbiOutPlaneSound != null)
			{
				// The out-plane source swaps from wind to the out-plane clip. The war loop
				// continues from the in-plane state if it is already playing.
				if(!m_pAmbiOutPlaneSound.isPlaying || m_pAmbiOutPlaneSound.clip != m_pOutPlane)
				{
					m_fOutAmbiClipLength = m_fOutClipLength;
					m_fOutAmbiClipSample = m_fOutClipSample;
					m_fOutAmbiClipSep = m_fOutClipSep;
					m_pAmbiOutPlaneSound.clip = m_pOutPlane;
					m_pAmbiOutPlaneSound.volume = m_fSoundVolume;
					m_pAmbiOutPlaneSound.loop = true;
					m_pAmbiOutPlaneSound.Play();
				}
			}
			
			if(m_pAmbiWarSound != null)
			{
				if(!m_pAmbiWarSound.isPlaying)
				{
					m_pAmbiWarSound.clip = m_pWar;
					m_pAmbiWarSound.volume = m_fSoundVolume;
					m_pAmbiWarSound.loop = true;
					m_pAmbiWarSound.Play();
				}
			}
			
			m_bMusicOn = true;
			m_bInOn = false;
			m_bOutOn = true;
			m_bWarOn = true;
			
			// Disabled after the loops are set up. This blocks second-channel UI sounds until a
			// later state re-enables it.
			m_pUISound2.enabled = false;
			if(null != m_pAmbiInPlaneSound)
				m_pAmbiInPlaneSound.enabled = false;
		}
	}
	
	public void FlashOn()
	{
		// Starts a 2-second dim that fades volumes from 1.0 down to 0.5 (see OnTick).
		m_fFlashTime = 2f;
	}
	
	public void PutPlayer(APlayer pPlayer)
	{
		// Each source is created only if still null, so later calls keep the sources on the first
		// player's object. They are 3D sources with linear rolloff from 15 to 200 units and no
		// Doppler effect.
		if(null == m_pPlayerHitSound)
		{
			m_pPlayerHitSound = pPlayer.gameObject.AddComponent<AudioSource>();
			m_pPlayerHitSound.maxDistance = 200f;
			m_pPlayerHitSound.minDistance = 15f;
			m_pPlayerHitSound.rolloffMode = AudioRolloffMode.Linear;
			m_pPlayerHitSound.priority = 10;
			m_pPlayerHitSound.dopplerLevel = 0;
		}
		if(null == m_pPlayerMouthSound)
		{
			m_pPlayerMouthSound = pPlayer.gameObject.AddComponent<AudioSource>();
			m_pPlayerMouthSound.maxDistance = 200f;
			m_pPlayerMouthSound.minDistance = 15f;
			m_pPlayerMouthSound.rolloffMode = AudioRolloffMode.Linear;
			m_pPlayerMouthSound.priority = 256;
			m_pPlayerMouthSound.dopplerLevel = 0;
		}
		if(null == m_pPlayerHeartBeat)
		{
			m_pPlayerHeartBeat = pPlayer.gameObject.AddComponent<AudioSource>();
			m_pPlayerHeartBeat.maxDistance = 200f;
			m_pPlayerHeartBeat.minDistance = 15f;
			m_pPlayerHeartBeat.rolloffMode = AudioRolloffMode.Linear;
			m_pPlayerHeartBeat.priority = 240;
			m_pPlayerHeartBeat.dopplerLevel = 0;
		}
	}
	
	public void PutEnemy(APlayer pPlayer)
	{
		// Unlike PutPlayer, this always adds a new source and repoints the field, so enemy sounds
		// follow the most recent enemy passed in.
		m_pEnemySound = pPlayer.gameObject.AddComponent<AudioSource>();
		m_pEnemySound.maxDistance = 200f;
		m_pEnemySound.minDistance = 15f;
		m_pEnemySound.rolloffMode = AudioRolloffMode.Linear;
		m_pEnemySound.priority = 256;
		m_pEnemySound.dopplerLevel = 0;
	}
	
	public void EatSound(AudioClip pClip, float fPitch)
	{
		PlayerPlayerSound(pClip, m_pPlayerHitSound, fPitch);
	}
	
	public void PlayerHitSound(AudioClip pClip, float fPitch)
	{
		PlayerPlayerSound(pClip, m_pPlayerHitSound, fPitch);
	}
	
	/// <summary>
	/// Stops whatever the source was playing, so each source carries one sound at a time. The pitch
	/// is the frozen slowdown times the requested pitch, for example 0.2 × 1.1 = 0.22 at 1.5 s of
	/// frozen time.
	/// </summary>
	public void PlayerPlayerSound(AudioClip pClip, AudioSource pSource, float fPitch)
	{
		pSource.Stop();
		
		float fSlow = 1;
		if(StaticInfo.m_pGame.m_fFrozenCameraTime > 0)
		{
			fSlow = Mathf.Clamp01(Mathf.Abs((StaticInfo.m_pGame.m_fFrozenCameraTime - 1.5f) / 1.5f));
			fSlow = 0.2f + fSlow * 0.8f;
		}
		
		pSource.clip = pClip;
		pSource.pitch = fSlow*fPitch;
		pSource.Play();
	}
	
	public void PlayPlayerSound(EPlayerSound eSound)
	{
		switch((byte)eSound)
		{
		case (byte)EPlayerSound.EPS_Hurt:
			// Hurt voices play on about half of calls. The integer Random.Range upper bound is
			// exclusive, so rnd is 0, 1 or 2.
			if(UnityEngine.Random.Range(0f,1f) > 0.5f)
			{
				int rnd = UnityEngine.Random.Range(0, 3);
				if(rnd == 0)
				{
					PlayerPlayerSound(m_pPlayerHurt1, m_pPlayerMouthSound, UnityEngine.Random.Range(0.8f, 1.2f));
				}
				else if(rnd == 1)
				{
					PlayerPlayerSound(m_pPlayerHurt2, m_pPlayerMouthSound, UnityEngine.Random.Range(0.8f, 1.2f));
				}
				else if(rnd == 2)
				{
					PlayerPlayerSound(m_pPlayerHurt3, m_pPlayerMouthSound, UnityEngine.Random.Range(0.8f, 1.2f));
				}
			}
			break;
		case (byte)EPlayerSound.EPS_Flashed:
			PlayerPlayerSound(m_pHitByFlash, m_pPlayerHitSound, UnityEngine.Random.Range(0.8f, 1.2f));
			// Besides the hit sound, this starts the 2-second volume dim.
			FlashOn();
			break;
		case (byte)EPlayerSound.EPS_Exciting:
			// Exciting voices play on about 30% of calls.
			if(UnityEngine.Random.Range(0f,1f) > 0.7f)
			{
				int rnd = UnityEngine.Random.Range(0,2);
				if(rnd == 0)
				{
					PlayerPlayerSound(m_pExciting1, m_pPlayerMouthSound, UnityEngine.Random.Range(0.8f, 1.2f));
				}
				else if(rnd == 1)
				{
					PlayerPlayerSound(m_pExciting2, m_pPlayerMouthSound, UnityEngine.Random.Range(0.8f, 1.2f));
				}
			}
			break;
		case (byte)EPlayerSound.EPS_Tired:
			PlayerPlayerSound(m_pPlayerTired, m_pPlayerMouthSound, UnityEngine.Random.Range(0.8f, 1.2f));
			break;
		case (byte)EPlayerSound.EPS_Throw:
			PlayerPlayerSound(m_pPlayerThrow, m_pPlayerHitSound, UnityEngine.Random.Range(0.8f, 1.2f));
			break;
		case (byte)EPlayerSound.EPS_EatChiken:
			PlayerPlayerSound(m_pPlayerEatChiken, m_pPlayerMouthSound, UnityEngine.Random.Range(0.8f, 1.2f));
			break;
		case (byte)EPlayerSound.EPS_BackLife:
			PlayerPlayerSound(m_pPlayerBackToLife, m_pPlayerMouthSound, UnityEngine.Random.Range(0.8f, 1.2f));
			break;
		case (byte)EPlayerSound.EPS_Die:
			PlayerPlayerSound(m_pPlayerDie, m_pPlayerMouthSound, UnityEngine.Random.Range(0.8f, 1.2f));
			break;
		case (byte)EPlayerSound.EPS_HeartBeatOn:
			// The heartbeat loops until HeartBeatOff. The check avoids restarting it on each
			// HeartBeatOn.
			if(!m_pPlayerHeartBeat.isPlaying)
			{
				m_pPlayerHeartBeat.loop = true;
				m_pPlayerHeartBeat.clip = m_pHeartBeat;
				m_pPlayerHeartBeat.Play();
			}
			break;
		case (byte)EPlayerSound.EPS_HeartBeatOff:
			if(m_pPlayerHeartBeat.isPlaying)
			{
				m_pPlayerHeartBeat.Stop();
			}
			break;
		case (byte)EPlayerSound.EPS_Gas:
			PlayerPlayerSound(m_pHitByGas, m_pPlayerHitSound, UnityEngine.Random.Range(0.8f, 1.2f));
			break;
		case (byte)EPlayerSound.EPS_Magnet:
			PlayerPlayerSound(m_pHitByMagnet, m_pPlayerHitSound, UnityEngine.Random.Range(0.8f, 1.2f));
			break;
		case (byte)EPlayerSound.EPS_Stun:
			PlayerPlayerSound(m_pHitByStun, m_pPlayerHitSound, UnityEngine.Random.Range(0.8f, 1.2f));
			break;
		case (byte)EPlayerSound.EPS_Confuse:
			PlayerPlayerSound(m_pHitByConfuse, m_pPlayerHitSound, UnityEngine.Random.Range(0.8f, 1.2f));
			break;
		case (byte)EPlayerSound.EPS_Fire:
			PlayerPlayerSound(m_pHitByFire, m_pPlayerHitSound, UnityEngine.Random.Range(0.8f, 1.2f));
			break;
		case (byte)EPlayerSound.EPS_Ice:
			PlayerPlayerSound(m_pHitByIce, m_pPlayerHitSound, UnityEngine.Random.Range(0.8f, 1.2f));
			break;
		case (byte)EPlayerSound.EPS_Super:
			PlayerPlayerSound(m_pPlayerSuper, m_pPlayerHitSound, UnityEngine.Random.Range(0.8f, 1.2f));
			break;
		case (byte)EPlayerSound.EPS_Dash:
			PlayerPlayerSound(m_pPlayerDash, m_pPlayerHitSound, UnityEngine.Random.Range(0.8f, 1.2f));
			break;
		// Panic is silent for the player and plays only for enemies.
		case (byte)EPlayerSound.EPS_Panic:
			break;
		case (byte)EPlayerSound.EPS_Evade:
			PlayerPlayerSound(m_pHitEvade, m_pPlayerHitSound, UnityEngine.Random.Range(0.8f, 1.2f));
			break;
		case (byte)EPlayerSound.EPS_RejectBullet:
			int rnd3 = UnityEngine.Random.Range(0, 3);
			if(rnd3 == 0)
			{
				PlayerPlayerSound(m_pRejectBullet1, m_pPlayerHitSound, UnityEngine.Random.Range(0.8f, 1.2f));
			}
			else if(rnd3 == 1)
			{
				PlayerPlayerSound(m_pRejectBullet2, m_pPlayerHitSound, UnityEngine.Random.Range(0.8f, 1.2f));
			}
			else if(rnd3 == 2)
			{
				PlayerPlayerSound(m_pRejectBullet3, m_pPlayerHitSound, UnityEngine.Random.Range(0.8f, 1.2f));
			}
			break;
		case (byte)EPlayerSound.EPS_StartRun:
			// Reuses the first exciting clip at a fixed pitch, with no random chance.
			PlayerPlayerSound(m_pExciting1, m_pPlayerMouthSound, 1.0f);
			break;
		case (byte)EPlayerSound.EPS_GoShop:
			PlayerPlayerSound(m_pGoShop, m_pPlayerHitSound, 1.0f);
			break;
		case (byte)EPlayerSound.EPS_XmasFull:
			PlayerPlayerSound(m_pXmasFull, m_pPlayerHitSound, 1.0f);
			break;
		case (byte)EPlayerSound.EPS_XmasGift:
			PlayerPlayerSound(m_pXmasGift, m_pPlayerHitSound, UnityEngine.Random.Range(0.9f, 1.1f));
			break;
		case (byte)EPlayerSound.EPS_AirHit:
			PlayerPlayerSound(m_pAirDash, m_pPlayerHitSound, 1.0f);
			break;
		}
	}
	
	public void PlayEnemySound(EPlayerSound eSound)
	{
		switch((byte)eSound)
		{
		// Unlike the player, enemy hurt voices play on every call.
		case (byte)EPlayerSound.EPS_Hurt:
			int rnd =  UnityEngine.Random.Range(0,3);
			if(rnd == 0)
			{
				PlayerPlayerSound(m_pEnemyHurt1, m_pEnemySound, UnityEngine.Random.Range(0.8f, 1.2f));
			}
			else if(rnd == 1)
			{
				PlayerPlayerSound(m_pEnemyHurt2, m_pEnemySound, UnityEngine.Random.Range(0.8f, 1.2f));
			}
			else if(rnd == 2)
			{
				PlayerPlayerSound(m_pEnemyHurt3, m_pEnemySound, UnityEngine.Random.Range(0.8f, 1.2f));
			}
			break;
		case (byte)EPlayerSound.EPS_Flashed:
			break;
		case (byte)EPlayerSound.EPS_Exciting:
			int rnd2 =  UnityEngine.Random.Range(0,2);
			if(rnd2 == 0)
			{
				PlayerPlayerSound(m_pEnemyExcited1, m_pEnemySound, UnityEngine.Random.Range(0.8f, 1.2f));
			}
			else if(rnd2 == 1)
			{
				PlayerPlayerSound(m_pEnemyExcited2, m_pEnemySound, UnityEngine.Random.Range(0.8f, 1.2f));
			}
			break;
		case (byte)EPlayerSound.EPS_Tired:
			break;
		case (byte)EPlayerSound.EPS_Throw:
			PlayerPlayerSound(m_pPlayerThrow, m_pEnemySound, UnityEngine.Random.Range(0.8f, 1.2f));
			break;
		case (byte)EPlayerSound.EPS_EatChiken:
			break;
		case (byte)EPlayerSound.EPS_BackLife:
			break;
		case (byte)EPlayerSound.EPS_Die:
			PlayerPlayerSound(m_pPlayerDie, m_pEnemySound, UnityEngine.Random.Range(0.8f, 1.2f));
			break;
		case (byte)EPlayerSound.EPS_HeartBeatOn:
			break;
		case (byte)EPlayerSound.EPS_HeartBeatOff:
			break;
		case (byte)EPlayerSound.EPS_Gas:
			PlayerPlayerSound(m_pHitByGas, m_pEnemySound, UnityEngine.Random.Range(0.8f, 1.2f));
			break;
		case (byte)EPlayerSound.EPS_Magnet:
			PlayerPlayerSound(m_pHitByMagnet, m_pEnemySound, UnityEngine.Random.Range(0.8f, 1.2f));
			break;
		case (byte)EPlayerSound.EPS_Stun:
			PlayerPlayerSound(m_pHitByStun, m_pEnemySound, UnityEngine.Random.Range(0.8f, 1.2f));
			break;
		case (byte)EPlayerSound.EPS_Confuse:
			PlayerPlayerSound(m_pHitByConfuse, m_pEnemySound, UnityEngine.Random.Range(0.8f, 1.2f));
			break;
		case (byte)EPlayerSound.EPS_Fire:
			PlayerPlayerSound(m_pHitByFire, m_pEnemySound, UnityEngine.Random.Range(0.8f, 1.2f));
			break;
		case (byte)EPlayerSound.EPS_Ice:
			PlayerPlayerSound(m_pHitByIce, m_pEnemySound, UnityEngine.Random.Range(0.8f, 1.2f));
			break;
		case (byte)EPlayerSound.EPS_Super:
			PlayerPlayerSound(m_pPlayerSuper, m_pEnemySound, UnityEngine.Random.Range(0.8f, 1.2f));
			break;
		case (byte)EPlayerSound.EPS_Dash:
			break;
		case (byte)EPlayerSound.EPS_Panic:
			PlayerPlayerSound(m_pEnemyPanic, m_pEnemySound, UnityEngine.Random.Range(0.8f, 1.2f));
			break;
		case (byte)EPlayerSound.EPS_Evade:
			PlayerPlayerSound(m_pHitEvade, m_pEnemySound, UnityEngine.Random.Range(0.8f, 1.2f));
			break;
		case (byte)EPlayerSound.EPS_RejectBullet:
			break;
		case (byte)EPlayerSound.EPS_StartRun:
			break;
		case (byte)EPlayerSound.EPS_GoShop:
			break;
		case (byte)EPlayerSound.EPS_XmasFull:
			break;
		case (byte)EPlayerSound.EPS_XmasGift:
			break;
		case (byte)EPlayerSound.EPS_AirHit:
			break;
		}
	}
	
	/// <summary>
	/// Plays each blast on the next source of the ring at the given world position, so up to
	/// m_iExplodeSoundLimit blasts overlap. With a limit of 2, a third blast cuts off the first. A
	/// value with no case here replays whatever clip that source last held.
	/// </summary>
	public void BombExplode(EBombClip eBomb, Vector3 vPos)
	{
		if(eBomb == EBombClip.EBC_None)
			return;
		
		m_pBombExplodeSource[m_iBombExplodeIndex].Stop();
		switch(eBomb)
		{
		case EBombClip.EBC_Fire:
			m_pBombExplodeSource[m_iBombExplodeIndex].clip = m_pBombFire;
			break;
		case EBombClip.EBC_Flash:
			m_pBombExplodeSource[m_iBombExplodeIndex].clip = m_pBombFlash;
			break;
		case EBombClip.EBC_Confuse:
			m_pBombExplodeSource[m_iBombExplodeIndex].clip = m_pBombConfuse;
			break;
		case EBombClip.EBC_Stun:
			m_pBombExplodeSource[m_iBombExplodeIndex].clip = m_pBombStun;
			break;
		case EBombClip.EBC_Poison:
			m_pBombExplodeSource[m_iBombExplodeIndex].clip = m_pBombPoison;
			break;
		case EBombClip.EBC_Ice:
			m_pBombExplodeSource[m_iBombExplodeIndex].clip = m_pBombIce;
			break;
		case EBombClip.EBC_PlaneFire:
			m_pBombExplodeSource[m_iBombExplodeIndex].clip = m_pPlaneFire;
			break;
		case EBombClip.EBC_PlaneExplode:
			m_pBombExplodeSource[m_iBombExplodeIndex].clip = m_pPlaneExplode;
			break;
		case EBombClip.EBC_PlaneHit:
			m_pBombExplodeSource[m_iBombExplodeIndex].clip = m_pPlaneHit;
			break;
		case EBombClip.EBC_AirplaneFire:
			m_pBombExplodeSource[m_iBombExplodeIndex].clip = m_pAirshipFire;
			break;
		case EBombClip.EBC_AirplaneCannonExplode:
			m_pBombExplodeSource[m_iBombExplodeIndex].clip = m_pAirshipCannonExplode;
			break;
		case EBombClip.EBC_BombLaunch:
			m_pBombExplodeSource[m_iBombExplodeIndex].clip = m_pBombLaunch;
			break;
		case EBombClip.EBC_BombExplode:
			m_pBombExplodeSource[m_iBombExplodeIndex].clip = m_pBombExplode;
			break;
		}
		float fSlow = 1;
		if(StaticInfo.m_pGame.m_fFrozenCameraTime > 0)
		{
			fSlow = Mathf.Clamp01(Mathf.Abs((StaticInfo.m_pGame.m_fFrozenCameraTime - 1.5f) / 1.5f));
			fSlow = 0.2f + fSlow * 0.8f;
		}
		
		// Random pitch between 0.8 and 1.2, scaled by the frozen slowdown, so repeated blasts do
		// not sound identical.
		m_pBombExplodeSource[m_iBombExplodeIndex].pitch = fSlow*UnityEngine.Random.Range(0.8f, 1.2f);
		m_pBombExplodeSource[m_iBombExplodeIndex].transform.position = vPos;
		m_pBombExplodeSource[m_iBombExplodeIndex].Play();
		m_iBombExplodeIndex++;
		if(m_iBombExplodeIndex >= m_iExplodeSoundLimit)
		{
			m_iBombExplodeIndex = 0;
		}
	}
	
	/// <summary>
	/// Gates item sounds to the slot limit but does not start playback. The caller plays the source
	/// if it is still enabled afterwards. Sources with priority 5 or lower are always allowed and
	/// take no slot.
	/// </summary>
	public void WantToPlay(AudioSource pSource)
	{
		pSource.enabled = true;
		if(pSource.priority > 5)
		{
			for(int i=0; i<m_iItemSoundLimit; i++)
			{
				// A slot can be taken if it is empty, disabled, finished, or holds a less
				// important sound (a higher priority number). The first match wins, and the old
				// occupant is stopped and disabled.
				if(null == m_pItemSounds[i] || !m_pItemSounds[i].enabled || !m_pItemSounds[i].isPlaying || m_pItemSounds[i].priority > pSource.priority)
				{
					if(null != m_pItemSounds[i])
					{
						m_pItemSounds[i].Stop();
						m_pItemSounds[i].enabled = false;
					}
					m_pItemSounds[i] = pSource;
					return;
				}
			}
			// Every slot holds a playing sound at least as important, so this one is disabled
			// instead of played.
			pSource.enabled = false;
		}
	}
}
