/*
 * Runs one play session of the game: it owns the player objects, a reusable pool of item objects,
 * a queue of pending launches and a state machine of game states. OnTick drives all of them each
 * frame. EditorFixComponent wires scene and resource references first; Initial then builds the
 * players, pools and states and calls RestartGame, which also starts every later run. Launch
 * requests go through FireBullet, which filters them by mode, network role and quality setting and
 * queues them; the next unpaused tick launches them through RealFireBullet. GameOverCalc or
 * GameOverCalcWithResult finish a run once: they compute score and coins, save totals through
 * ODataManager, and BeforeScore builds the five-row score view.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Globalization;


using UnityEngine;

/// <summary>
/// Outcome of a finished run. Solo runs use the single-player or master-mode values. Networked
/// duels use win, lose, deuce or disconnect. Local two-player duels use the three NativeDeul
/// values, chosen by hit points. The value is cast to int and stored in the committed record, so
/// the member order is part of that stored data.
/// </summary>
public enum EResultType
{
    ERT_SinglePlayer,
    ERT_MasterMode,
    ERT_Win,
    ERT_Lose,
    ERT_Deuce,
    ERT_Disconnet,
    ERT_NativeDeul1P,
    ERT_NativeDeul2P,
    ERT_NativeDeulDeuce,
};

/// <summary>
/// Holds per-run state, mostly in public fields that other scripts read and write directly. The
/// methods here reset those fields, tick them and tally them at the end of a run.
/// </summary>
public class OGameManager : MonoBehaviour
{
    public GameObject m_pPlayerPrefab;					// 玩家prefab的引用
    public GameObject m_pAIPlayerPrefab;					// AI玩家prefab的引用
    [HideInInspector]
    public APlayer[] m_pAllPlayers;						// 所有玩家，0是玩家，1是网络或AI，2是玄凤机部分，3是杨戬，4是雷震子，5是哪吒，6是路面的人，7是跳下来的人
    [HideInInspector]
    public APlayer m_pPlayer;							// 玩家的Player引用
    [HideInInspector]
    public APlayer m_pOpPlayer;							// 对手的Play引用
    [HideInInspector]
    public int m_iAIId = 0;								// AI的Id
    public APlayer m_pJumpPlayer;						// 跳下来的人
    public APlayer m_pStandPlayer;						// 路面的人
    [HideInInspector]
    public bool m_bMasterMode;
    [HideInInspector]
    public bool m_bTrainningMode;

    [HideInInspector]
    public APlayer m_pConsolePlayer1;
    [HideInInspector]
    public APlayer m_pConsolePlayer2;

    public Renderer m_pRocket;
    public ParticleEmitter m_pRocketIn;
    public ParticleEmitter m_pRocketExplode;
    public ParticleEmitter m_pRocketExplode2;
    public Vector3 m_vRocketPos = new Vector3(0f , 0f , 0f);
    public float m_fMasterModeCountDown = 4f;
    [HideInInspector]
    public float m_fIceBombTime = 0f;
    [HideInInspector]
    public float m_fFlashBombTime = 0f;

    /// <summary>
    /// Created in Initial. SetState, GetState and OnTick all dereference it, so none of them may
    /// run before Initial.
    /// </summary>
    protected TStateMachine<OGameManager> m_pStateMachine;		// 状态机
    /// <summary>
    /// One state object per EGameState value, indexed by the enum. SetState looks its target up
    /// here, so every state passed to SetState must have been filled in Initial.
    /// </summary>
    protected GameState[] m_pAllStates;							// 所有状态

    public float m_fSilentTime = 0f;
    public float m_fSilentTime2 = 0f;

    public int m_iXmasBoxCount = 0;
    public GameObject m_pSelecter;
    public Animation m_pSelecterAnim;
    /// <summary>
    /// Scales the delta given to players and items in OnTick, but not the delta given to the state
    /// machine. Lowering it slows gameplay objects while state timers keep real pace.
    /// </summary>
    public float m_fTickTimeScale = 1f;

    public GameObject m_pBloodLinePrefab;
    /// <summary>
    /// Suffix for blood-line object names. AttachBloodLine increments it after each use, and
    /// Initial resets it to zero.
    /// </summary>
    public int m_iBloodLineIndex;
    protected float m_fBeforeStartTime;
    public int m_iLastScore;
    public int m_iLastCoin;
    public int m_iLastRunTime;
    public bool m_bNativeDeul;
    protected float m_fMovieTime;
    protected float m_fLastPlayerSpeed;
    public GameObject[] m_pItemPrefabs;
    /// <summary>
    /// Every item created by CreateItem. An item's m_iIndexInArray equals its position in this
    /// list, and network messages refer to items by that index (NetExplodeBullet,
    /// LaunchSmallRocket, the launch index cache). Entries are reused when CanUse turns true, not
    /// removed.
    /// </summary>
    public List<ItemBase> m_pItemPool;
    /// <summary>
    /// Pending launches. FireBullet appends to it. TickAllItems launches every entry and clears the
    /// list on the next unpaused tick. The restart paths and GameOver discard whatever is still
    /// queued.
    /// </summary>
    public List<SBulletInfo> m_pBulletInfo;
    public ParticleEmitter m_pBulletExplode;
    public ParticleEmitter m_pCoinExplode;
    public ParticleEmitter m_pCaseExplode;
    public ParticleEmitter m_pStarExplode;
    public ParticleEmitter m_pFirstaidExplode;
    public ParticleEmitter m_pItemRocketExplode;
    public ParticleEmitter m_pAirbombExplode;
    public ParticleEmitter m_pPlaneExplode;
    public ParticleEmitter m_pPlaneBigExplode;
    public ParticleEmitter m_pCoinGlow;
    public ParticleEmitter m_pBlueCapsureEmit;
    public ItemAirShip m_pAirShip;
    public ItemTyphoon m_pTyphoon;
    public ItemBlackHole m_pBlackHole;
    public ItemRing m_pRing;
    public ItemGoShop m_pGoShop;
    public ItemTickBomb m_pTickBomb;
    public ItemMasterObject[] m_pMasterModeObjs;
    /// <summary>
    /// Mode recorded by FrozenCamera for the camera freeze it starts.
    /// </summary>
    public int m_iFrozenMode;
    public bool m_bJump;
    public float m_fBeforeJumpCount;
    public float m_fLevelY;
    public float m_fLevelYSpeed;
    public float m_fLevelTime;
    public GameObject m_pFarPlane;
    public float m_fFireRocketTime;
    public float m_fFireSinglePlaneTime;
    public float m_fFirePlaneGroupTime;
    public float m_fSpawnCloudTime;
    public float m_fSpawnFirstAidTime;
    public float m_fAirShipComeTime;
    /// <summary>
    /// While above zero, FrozenCamera ignores new requests. FrozenCamera sets it to 3 when a freeze
    /// starts.
    /// </summary>
    public float m_fFrozenCameraTime;
    public float m_fSpawnBirdTime;
    public float m_fFarPanelPlaneTime;
    public float m_fTyphoonTime;
    public float m_fStarTime;
    public bool m_bCaseSpawned;
    public float m_fBlackHoleLauncerTime;
    public float m_fSpawnAITime;
    public float m_fHelperComeTime;
    public float m_fSpawRingTime;
    public float m_fFirstCoinTime;
    public float m_fConsolePropTime;
    public float m_fTickBombTime;
    public float m_fCapsureBlueTime;
    public float m_fItemSuperNatureTime;
    /// <summary>
    /// One-shot flags: each report below is sent only while its flag is false, and sending it sets
    /// the flag. RestartGame and GameOver do not clear them.
    /// </summary>
    public bool m_bGameCenter100000ScoreSend;
    public bool m_bGameCenter200000ScoreSend;
    public bool m_bGameCenter500000ScoreSend;
    public bool m_bGameCenter200CoinSend;
    public bool m_bGameCenter1000CoinSend;
    public bool m_bGameCenter10000CoinSend;
    public bool m_bGameCentertristarSend;
    public bool m_bGameCenterMult10BombSend;
    public bool m_bOneHPTimeSend;
    public float m_fOneHPTime;
    public bool m_b5MinitesSend;
    public bool m_bGameCenterSecnodChanceSend;
    public bool m_bGameCenterUnTouchableSend;
    /// <summary>
    /// Score gathered since the last UseItem call. AddScore adds to it and UseItem sets it back to
    /// zero.
    /// </summary>
    public float m_fGameCenterUnTouchbableScore;
    public bool m_bGameCenter50PlaneSend;
    public bool m_bGameCenter3FrozenSend;
    /// <summary>
    /// Counted up by InFrozenTime. The third count reports the bullet-time achievement. Each
    /// earlier count arms m_fFrozenComboTime to 0.8.
    /// </summary>
    public int m_iFrozneCombo;
    public float m_fFrozenComboTime;
    public bool m_bGameCenterEat5BirdSend;
    public bool m_bGameCenterSunshineSend;
    public float m_fGameCenterSunshineTime;
    public bool m_bLuckBoxEat;
    public int m_iHitPlaneNumberOneRun;
    public int m_iFrozenTimeOneRun;
    public int m_iEatFirstaidOneRun;
    public int m_iEatBirdOneRun;
    public int m_iStarOneRun;
    public int m_iCaseOneRun;
    public int m_iDashOneRun;
    public int m_iNetworkBombUse;
    public float m_fNoDamageTime;
    /// <summary>
    /// Score gathered since the last coin. AddScore adds to it and EatCoin resets it to zero.
    /// </summary>
    public float m_fNoCoinScore;
    /// <summary>
    /// Per-EScoreReson tallies sized in Initial. m_iScoreTimes counts events and m_iScoreScores
    /// sums the multiplied points, both through AddScore. At game end the ESR_Down entries are
    /// overwritten: times with the meters fallen, scores with the part of the total not explained
    /// by the other reasons.
    /// </summary>
    public int[] m_iScoreTimes;
    public int[] m_iScoreScores;
    public int m_iCoinBeforeDown;
    public int m_iCoinBeforePiggy;
    public int m_iCoinAfterPiggy;
    public int m_iDownMeter;
    /// <summary>
    /// Pick among end-of-game texts; ReportScore and ReportResultNetwork compute both from the
    /// run's tallies (prefix) and final score (suffix).
    /// </summary>
    public int m_iGameEndPrefix;
    public int m_iGameEndSurfix;
    public SUserScore[] m_pUserScores;
    public float m_fGameOverWaitForRestart;
    public float m_fGameOverWaitForSecondChance;
    public bool m_bSecondChancePressed;
    public float m_fWaitForResume;
    /// <summary>
    /// Run record. The restart paths replace it with a fresh, reset record seeded with the current
    /// coin balance. The report methods fill it and commit it through m_pOnlineStatics.
    /// </summary>
    public SOneGame m_TheRecord;
    public float m_fCallHelperTime;
    public int m_iLastGameResult;
    /// <summary>
    /// Indexed by EPlayerDieWay and filled in EditorFixComponent. GetDieQuote reads the entry for
    /// m_eDieWay, and any way without a line here yields null.
    /// </summary>
    public string[] m_sDieQuote;
    [HideInInspector]
    public int m_iTraingCoinEat;
    [HideInInspector]
    public int m_iTraingDash;
    [HideInInspector]
    public int m_iTraingHitPlane;
    [HideInInspector]
    public float m_iTraingOver;
    [HideInInspector]
    public float m_fWarningPlane;
    [HideInInspector]
    public float m_fDoItNowNotify;
    [HideInInspector]
    public int m_iTrainSubProgress;
    [HideInInspector]
    public bool m_bShouldTrainOverEndGame;
    [HideInInspector]
    public int m_iOldIceBombNumber;
    [HideInInspector]
    public int m_iOldFireBombNumber;
    [HideInInspector]
    public ETrainningState m_eTrainningState = ETrainningState.ETS_Move;
    /// <summary>
    /// Holds the level score plus 123. SetLevelScore, GetLevelScore and AddLevelScore keep that
    /// offset, so reads and writes must go through them. Example: SetLevelScore(0) stores 123,
    /// AddLevelScore(50) makes 173, and GetLevelScore returns 50.
    /// </summary>
    private float m_fLevelScoreInner = 123f;
    /// <summary>
    /// Holds gained coins plus 123, with the same offset rule as the level score. Example:
    /// SetGainCoin(10) stores 133 and GetGainCoin returns 10.
    /// </summary>
    private int m_iGainCoinInner = 123;
    public EPlayerDieWay m_eDieWay = EPlayerDieWay.EPD_Bomb;
    [HideInInspector]
    public float m_fTrainJumpTime = -1f;
    /// <summary>
    /// RestartGameTrain sets it to 0.5, and GameOver sets it back to -1.
    /// </summary>
    [HideInInspector]
    public float m_fBeforeTrainTime = -1f;

    /// <summary>
    /// Fills the serialized references by scene path and by Resources path, so those exact
    /// hierarchy names and asset paths must exist. GameObject.Find returns null for a missing path,
    /// and the member access after it then throws. iMode 2 leaves the cloud, far-panel-plane and
    /// master-mode prefabs null, which CreateItem treats as "cannot create".
    /// </summary>
    public void EditorFixComponent( int iMode )
    {
        //初始化管理器
        GameObject.Find("Game").GetComponent<AInitializer>().m_pGame = this;

        //初始化显血的prefab
        m_pBloodLinePrefab = Resources.Load("Player/BloodLine", typeof(GameObject)) as GameObject;
        //设置跳下来的人和路面的人
        m_pJumpPlayer = GameObject.Find("Level/Armoury/Jumper").GetComponent<APlayer>();
        m_pStandPlayer = GameObject.Find("Level/Armoury/Stand").GetComponent<APlayer>();
        //设置核弹
        m_pRocket = GameObject.Find("Level/MasterMode/Rocket").renderer;
        // Keeps the rocket's local position as found in the scene.
        m_vRocketPos = m_pRocket.transform.localPosition;
        m_pRocketExplode = GameObject.Find("Level/MasterMode/AircraftBomb").particleEmitter;
        m_pRocketIn = GameObject.Find("Level/MasterMode/Explosion1").particleEmitter;
        m_pRocketExplode2 = GameObject.Find("Level/MasterMode/Explosion2").particleEmitter;
        //初始化AIPlayerPrefab
        m_pAIPlayerPrefab = Resources.Load("Player/AIPlayer", typeof(GameObject)) as GameObject;
        //初始换玩家prefab
        m_pPlayerPrefab = Resources.Load("Player/Player", typeof(GameObject)) as GameObject;
        //远景
        m_pFarPlane = GameObject.Find("Earth");
        //构建爆炸的引用
        m_pBulletExplode = GameObject.Find("Emitters/BulletExplode").particleEmitter;
        m_pCoinExplode = GameObject.Find("Emitters/CoinExplode").particleEmitter;
        m_pCaseExplode = GameObject.Find("Emitters/CaseExplode").particleEmitter;
        m_pStarExplode = GameObject.Find("Emitters/StarExplode").particleEmitter;
        m_pFirstaidExplode = GameObject.Find("Emitters/FirstaidExplode").particleEmitter;
        m_pItemRocketExplode = GameObject.Find("Emitters/RocketExplode").particleEmitter;
        m_pAirbombExplode = GameObject.Find("Emitters/AircraftBomb").particleEmitter;
        m_pPlaneExplode = GameObject.Find("Emitters/PlaneExplode").particleEmitter;
        m_pPlaneBigExplode = GameObject.Find("Emitters/PlaneBigExplode").particleEmitter;
        m_pCoinGlow = GameObject.Find("Emitters/CoinGlow").particleEmitter;
        m_pBlueCapsureEmit = GameObject.Find("Emitters/BlueCapsure").particleEmitter;

        //构建道具的prefab
        m_pItemPrefabs = new GameObject[(int)ItemBase.EItemType.EIT_MaX];
        m_pItemPrefabs[(int)ItemBase.EItemType.EIT_Rocket] = Resources.Load("Items/ItemRocket", typeof(GameObject)) as GameObject;
        m_pItemPrefabs[(int)ItemBase.EItemType.EIT_Plane] = Resources.Load("Items/ItemPlane", typeof(GameObject)) as GameObject;
        m_pItemPrefabs[(int)ItemBase.EItemType.EIT_Bullet] = Resources.Load("Items/ItemBullet", typeof(GameObject)) as GameObject;
        m_pItemPrefabs[(int)ItemBase.EItemType.EIT_PlaneGroup] = Resources.Load("Items/ItemPlaneGroup", typeof(GameObject)) as GameObject;
        // These are the same three types that LaunchItem, FireBullet and CreateItem drop when
        // ODataManager.m_iUseHD is 2. Here iMode 2 leaves their prefabs null instead.
        if( iMode != 2 )
        {
            m_pItemPrefabs[(int)ItemBase.EItemType.EIT_Cloud] = Resources.Load("Items/ItemCloud", typeof(GameObject)) as GameObject;
        }
        else
        {
            m_pItemPrefabs[(int)ItemBase.EItemType.EIT_Cloud] = null;
        }
        m_pItemPrefabs[(int)ItemBase.EItemType.EIT_ScoreCloud] = Resources.Load("Items/ItemScoreCloud", typeof(GameObject)) as GameObject;
        m_pItemPrefabs[(int)ItemBase.EItemType.EIT_FirstAid] = Resources.Load("Items/ItemFirstAid", typeof(GameObject)) as GameObject;
        m_pItemPrefabs[(int)ItemBase.EItemType.EIT_EatableFirstaid] = Resources.Load("Items/ItemEatableFirstAid", typeof(GameObject)) as GameObject;
        m_pItemPrefabs[(int)ItemBase.EItemType.EIT_AirShip] = Resources.Load("Items/ItemAirShip", typeof(GameObject)) as GameObject;
        m_pItemPrefabs[(int)ItemBase.EItemType.EIT_Bomb] = Resources.Load("Items/ItemBomb", typeof(GameObject)) as GameObject;
        m_pItemPrefabs[(int)ItemBase.EItemType.EIT_Bird] = Resources.Load("Items/ItemBird", typeof(GameObject)) as GameObject;
        if( iMode != 2 )
        {
            m_pItemPrefabs[(int)ItemBase.EItemType.EIT_FarPanelPlane] = Resources.Load("Items/ItemFarPanelPlane", typeof(GameObject)) as GameObject;
            m_pItemPrefabs[(int)ItemBase.EItemType.EIT_MasterModeObj] = Resources.Load("Items/ItemMaster", typeof(GameObject)) as GameObject;
        }
        else
        {
            m_pItemPrefabs[(int)ItemBase.EItemType.EIT_FarPanelPlane] = null;
            m_pItemPrefabs[(int)ItemBase.EItemType.EIT_MasterModeObj] = null;
        }

		m_pItemPrefabs[(int)ItemBase.EItemType.EIT_Bomb_Fire] = Resources.Load("Items/ItemBombFire", typeof(GameObject)) as GameObject;
		m_pItemPrefabs[(int)ItemBase.EItemType.EIT_Bomb_Ice] = Resources.Load("Items/ItemBombIce", typeof(GameObject)) as GameObject;
		m_pItemPrefabs[(int)ItemBase.EItemType.EIT_Bomb_Flash] = Resources.Load("Items/ItemBombFlash", typeof(GameObject)) as GameObject;
		m_pItemPrefabs[(int)ItemBase.EItemType.EIT_Bomb_Confuse] = Resources.Load("Items/ItemBombConfuse", typeof(GameObject)) as GameObject;
		m_pItemPrefabs[(int)ItemBase.EItemType.EIT_Bomb_Poison] = Resources.Load("Items/ItemBombPoison", typeof(GameObject)) as GameObject;
		m_pItemPrefabs[(int)ItemBase.EItemType.EIT_Bomb_Stum] = Resources.Load("Items/ItemBombStum", typeof(GameObject)) as GameObject;
		m_pItemPrefabs[(int)ItemBase.EItemType.EIT_Bomb_Mag] = Resources.Load("Items/ItemMagnet", typeof(GameObject)) as GameObject;
		m_pItemPrefabs[(int)ItemBase.EItemType.EIT_Bomb_Banana] = Resources.Load("Items/ItemBanana", typeof(GameObject)) as GameObject;
		
		m_pItemPrefabs[(int)ItemBase.EItemType.EIT_Coin20] = Resources.Load("Items/ItemCoin20", typeof(GameObject)) as GameObject;
		m_pItemPrefabs[(int)ItemBase.EItemType.EIT_Star] = Resources.Load("Items/ItemStar", typeof(GameObject)) as GameObject;
		m_pItemPrefabs[(int)ItemBase.EItemType.EIT_Case] = Resources.Load("Items/ItemCase", typeof(GameObject)) as GameObject;
		m_pItemPrefabs[(int)ItemBase.EItemType.EIT_Typhoon] = Resources.Load("Items/ItemTyphoon", typeof(GameObject)) as GameObject;
		m_pItemPrefabs[(int)ItemBase.EItemType.EIT_BlackHole] = Resources.Load("Items/ItemBlackHole", typeof(GameObject)) as GameObject;
		m_pItemPrefabs[(int)ItemBase.EItemType.EIT_BlackHoleLauncher] = Resources.Load("Items/ItemBlackHoleLauncher", typeof(GameObject)) as GameObject;
		m_pItemPrefabs[(int)ItemBase.EItemType.EIT_HelperCaller] = Resources.Load("Items/ItemHelperCaller", typeof(GameObject)) as GameObject;
		m_pItemPrefabs[(int)ItemBase.EItemType.EIT_Ring] = Resources.Load("Items/ItemRing", typeof(GameObject)) as GameObject;
		m_pItemPrefabs[(int)ItemBase.EItemType.EIT_SmallRocket] = Resources.Load("Items/ItemSmallRocket", typeof(GameObject)) as GameObject;

		m_pItemPrefabs[(int)ItemBase.EItemType.EIT_XmasBox] = Resources.Load("Items/ItemXmasBox", typeof(GameObject)) as GameObject;		
		m_pItemPrefabs[(int)ItemBase.EItemType.EIT_GoShop] = Resources.Load("Items/ItemGoShop", typeof(GameObject)) as GameObject;		
		m_pItemPrefabs[(int)ItemBase.EItemType.EIT_ConsoleProp] = Resources.Load("Items/ItemBombConsole", typeof(GameObject)) as GameObject;			
		m_pItemPrefabs[(int)ItemBase.EItemType.EIT_TickBomb] = Resources.Load("Items/ItemTickBomb", typeof(GameObject)) as GameObject;			

		m_pItemPrefabs[(int)ItemBase.EItemType.EIT_CapsureBlue] = Resources.Load("Items/ItemCapsureBlue", typeof(GameObject)) as GameObject;			
		m_pItemPrefabs[(int)ItemBase.EItemType.EIT_ItemSuperPower] = Resources.Load("Items/ItemSuperPower", typeof(GameObject)) as GameObject;	

        //构建一些字符串
        m_sDieQuote = new string[(int)EPlayerDieWay.EPD_Max];
        m_sDieQuote[(int)EPlayerDieWay.EPD_Bomb] = "Boom! Bang!";
        m_sDieQuote[(int)EPlayerDieWay.EPD_Wooden] = "Old soliders never die, they just fall down.";
        m_sDieQuote[(int)EPlayerDieWay.EPD_Rocket] = "Don't be greedy.";
        m_sDieQuote[(int)EPlayerDieWay.EPD_Typhoon] = "Can't find your way home?";
        m_sDieQuote[(int)EPlayerDieWay.EPD_BlackHole] = "Don't come any closer.";
        m_sDieQuote[(int)EPlayerDieWay.EPD_Flyaway] = "Take a deep breath!";
        m_sDieQuote[(int)EPlayerDieWay.EPD_FrontCrash] = "Need for speed, huh?";
        m_sDieQuote[(int)EPlayerDieWay.EPD_Frozen] = "What just happened?";
        m_sDieQuote[(int)EPlayerDieWay.EPD_AirShip] = "Don't smash your face on the glass.";

        // The selector is the object TrainingOnBombAI moves away. Initial sets the playback speed
        // of its animation.
        m_pSelecter = GameObject.Find("SelectorShell");
        m_pSelecterAnim = GameObject.Find("SelectorShell/selector").animation;
    }


    //初始化这个manager
    public void Initial( EGameMode eMode )
    {
        //初始化血线ID
        m_iBloodLineIndex = 0;
        //初始化玩家的Player组件
        m_pAllPlayers = new APlayer[(int)EPlayerRole.EPR_Max];
        //玩家的构建
        m_pJumpPlayer.InitialPlayer( this , EPlayerRole.EPR_Jumper );
        // Initial must run after EditorFixComponent, because it uses the jumper, stand, rocket and
        // prefab references gathered there. The two scene-placed players are set up before the
        // native player is spawned.
        m_pStandPlayer.InitialPlayer( this , EPlayerRole.EPR_Stand );
        m_pAllPlayers[(int)EPlayerRole.EPR_Jumper] = m_pJumpPlayer;
        m_pAllPlayers[(int)EPlayerRole.EPR_Stand] = m_pStandPlayer;

        // The master-mode rocket starts hidden and its emitters stop emitting, so a new session
        // shows no leftover effect.
        m_pRocket.enabled = false;
        //火箭样式的构造
        m_pRocketIn.emit = false;
        m_pRocketExplode.emit = false;

        //初始化AIID
        m_iAIId = 0;

        //产生一个玩家角色，其余角色根据情况产生
        GameObject pPlayerGO = Instantiate(m_pPlayerPrefab, new Vector3(0, -500, 0), Quaternion.identity) as GameObject;
        // The native player is spawned at height -500 and always sits in the EPR_Player slot.
        // Opponents are added later by the restart paths.
        pPlayerGO.name = "NativePlayer";
        m_pPlayer = pPlayerGO.GetComponent<APlayer>();
        m_pPlayer.InitialPlayer( this , EPlayerRole.EPR_Player );
        m_pAllPlayers[(int)EPlayerRole.EPR_Player] = m_pPlayer;

        // 构建道具池
        InitialItemPool();

        // 构建吃的玩意儿
        InitialEatObj();

        // 构建状态机和它的状态集
        m_pStateMachine = new TStateMachine<OGameManager>(this);
        // One state object per EGameState, indexed by the enum. Adding a new state means adding it
        // here, or SetState hands the machine a null.
        m_pAllStates = new GameState[(int)EGameState.EGS_Max];
        m_pAllStates[(int)EGameState.EGS_WaitForStart] = new GameState_WaitForStart();
        m_pAllStates[(int)EGameState.EGS_StartMovie] = new GameState_StartMovie();
        m_pAllStates[(int)EGameState.EGS_Gaming] = new GameState_Gaming();
        m_pAllStates[(int)EGameState.EGS_Pause] = new GameState_Pause();
        m_pAllStates[(int)EGameState.EGS_BeforeQuit] = new GameState_BeforeQuit();
        m_pAllStates[(int)EGameState.EGS_GameOver] = new GameState_GameOver();
        m_pAllStates[(int)EGameState.EGS_StartMovieMasterMode] = new GameState_StartMovieMasterMode();

        // The score tallies are sized by ESR_Max and created once per Initial. AddScore indexes
        // them by reason.
        m_fCallHelperTime = 0f;
        m_iScoreTimes = new int[(int)EScoreReson.ESR_Max];
        m_iScoreScores = new int[(int)EScoreReson.ESR_Max];

        //重新开始游戏
        m_pSelecterAnim[("Take 001")].normalizedSpeed = 3f;
        // Triplicates the selector animation speed, then starts the first run with bFirstTime
        // true, which leaves the game in EGS_WaitForStart.
        RestartGame( true , false );
    }

    //设置游戏状态
    public void SetState( EGameState eState )
    {
        // Looks up the preallocated state object for the enum value and hands it to the state
        // machine. Setting the same state twice goes through ChangeState both times.
        m_pStateMachine.ChangeState(m_pAllStates[(int)eState]);
    }

    //获得当前游戏状态
    public EGameState GetState()
    {
        // Reads the enum stored on the current state object. The cast assumes every state is a
        // GameState, which is true of all states built in Initial.
        return ((GameState)m_pStateMachine.CurrentState()).m_eState;
    }

    //逻辑Tick
    public void OnTick(float fDeltaTime)
    {
        // 驱动状态机
        m_pStateMachine.Update(fDeltaTime);

        // 驱动玩家们的Tick
        foreach(APlayer pPlayer in m_pAllPlayers)
        {
            // The state machine is updated before players and items, so a state change made this
            // tick, such as entering EGS_Pause, already affects the item check below. Null slots
            // in the role array are skipped.
            if( null != pPlayer )
            {
                // Players receive the scaled delta. Example: with m_fTickTimeScale 0.5 and a 0.02
                // s frame, players advance 0.01 s.
                pPlayer.OnTick(fDeltaTime * m_fTickTimeScale );
            }
        }
        
        // 驱动Item的Tick
        if( GetState() != EGameState.EGS_Pause )
        {
            // While paused, queued launches stay queued and no item moves, but players still tick.
            TickAllItems(fDeltaTime * m_fTickTimeScale );
        }
    }

    // 显示BloodLine
    public ABloodLine AttachBloodLine(GameObject pBone, Vector3 vOffset, Vector3 vSize)
    {
        // Each bar is spawned at height 2000, given a unique name from the running index, and
        // attached to the given bone with the given offset and size.
        GameObject pBloodLine = Instantiate(m_pBloodLinePrefab, new Vector3(0f, 2000f, 0f), Quaternion.identity) as GameObject;
        pBloodLine.name = "bloodline" + m_iBloodLineIndex.ToString();
        ++m_iBloodLineIndex;

        ABloodLine pLine = pBloodLine.GetComponent<ABloodLine>();
        pLine.AttachToObj(pBone, vOffset, vSize);

        return pLine;
    }

    //得到玩家自己
    public APlayer GetPlayer()
    {
        // Returns the native player spawned in Initial.
        return m_pPlayer;
    }

    //Restart Game
    public void RestartGame( bool bFirstTime , bool bWithArmory )
    {

        // The weather is notified only when present, then GameOver clears the previous run's
        // items, queue and AI opponent before anything new is set up.
        if (null != StaticInfo.m_pWeather)
        {
            StaticInfo.m_pWeather.OnGameEnd();
        }

        //先执行GameOver
        GameOver();
        m_iXmasBoxCount = 0;

        // Full HP is 4, plus 2 per UpgradeHP grade. Example: grade 3 gives 3 * 2 + 4 = 10. Grade 0
        // keeps 4.
        ConstantValues.m_iPlayerFullHP = 4;
        if( StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradeHP].GetGrade() > 0 )
        {
            ConstantValues.m_iPlayerFullHP = StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradeHP].GetGrade() * 2 + 4;
        }

        // Passing false respawns an AI opponent when offline. While connected it leaves the
        // existing network opponent in place, because GameOver also keeps duel opponents.
        CreateOPPlayer( false );
        //清空子弹
        m_bMasterMode = false;
        // A menu tutorial ends here: later runs must not restore its saved grenade counts.
        m_bShouldTrainOverEndGame = false;
        // GameOver has already cleared the queue and sent every item Gone; these steps repeat that
        // work for the restarted run.
        m_pBulletInfo.Clear();
        m_pJumpPlayer.m_bOnJumpReady = false;
        foreach(ItemBase pItem in m_pItemPool)
        {
            if( null != pItem )
            {
                pItem.Gone();
            }
        }
        // A first start or a return through the armory waits for the player to start. Otherwise
        // the start movie begins at once with the jumper set to jump.
        if( bFirstTime || bWithArmory )
        {
            SetState(EGameState.EGS_WaitForStart);
        }
        else if( m_bTrainningMode )
        {
            SetState(EGameState.EGS_StartMovie);
            m_bJump = true;
        }
        else
        {
            // For a normal restart the jumper is put in its jump-idle pose and, if its controller
            // is an OJumperController, marked to head for the door. The camera is moved to the
            // plane gate before the movie state is entered.
            SetState(EGameState.EGS_StartMovie);
            // 构建玩家角色
            m_pJumpPlayer.PlayerAnimation(APlayer.EAnimationState.EAS_JumpIdle);

            OJumperController pDoorNative = m_pJumpPlayer.m_pController as OJumperController;
            if(pDoorNative != null)
                pDoorNative.m_bToDoor = true;

            // 构建摄像机跳转特效
            StaticInfo.m_pCamera.PutCameraToPlaneGate();

            SetState(EGameState.EGS_StartMovie);
            m_bJump = true;
        }

        // Clears any resume wait and restores normal time flow, in case the previous run ended
        // paused or slowed.
        m_fWaitForResume = 0f;
        Time.timeScale = 1f;

        // A fresh record per run, reset and seeded with the current coin balance.
        m_TheRecord = new SOneGame();
        m_TheRecord.Reset();
        m_TheRecord.m_iCoinTotal = ODataManager.GetCoin();
    }

    //Restart Game
    public void RestartGameTrain()
    {
        // Same reset as RestartGame, but for the tutorial. m_bTrainningMode is set only after
        // GameOver, because GameOver clears it.
        if (null != StaticInfo.m_pWeather)
        {
            StaticInfo.m_pWeather.OnGameEnd();
        }

        //先执行GameOver
        GameOver();
        m_iXmasBoxCount = 0;

        ConstantValues.m_iPlayerFullHP = 4;
        if (StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradeHP].GetGrade() > 0)
        {
            ConstantValues.m_iPlayerFullHP = StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradeHP].GetGrade() * 2 + 4;
        }

        CreateOPPlayer(false);
        //清空子弹
        m_bMasterMode = false;
        // The tutorial flag and the 0.5 s pre-training delay must be set after the teardown above.
        m_bTrainningMode = true;
        m_fBeforeTrainTime = 0.5f;

        m_pBulletInfo.Clear();
        m_pJumpPlayer.m_bOnJumpReady = false;
        foreach (ItemBase pItem in m_pItemPool)
        {
            if (null != pItem)
            {
                pItem.Gone();
            }
        }

        // Enters EGS_WaitForStart and then immediately EGS_StartMovie, so the start-movie state is
        // the one left active, with the jumper set to jump.
        SetState(EGameState.EGS_WaitForStart);

        SetState(EGameState.EGS_StartMovie);
        m_bJump = true;

        m_fWaitForResume = 0f;
        Time.timeScale = 1f;

        m_TheRecord = new SOneGame();
        m_TheRecord.Reset();
        m_TheRecord.m_iCoinTotal = ODataManager.GetCoin();
    }

    //构建一个Native Player
    public void CreateNativeOpPlayer( bool bNetwork )
    {
        // Replaces the opponent in slot 1. With false it spawns an AI-controlled opponent from the
        // AI prefab. With true it spawns a second local duel player from the player prefab, places
        // it at (3, -498, 0) and gives it 10 full and current HP.
        if( !bNetwork )
        {
            //先把旧玩家释放
            if( null != m_pOpPlayer )
            {
                // Any existing opponent is destroyed first, so at most one opponent object exists
                // after this call.
                Destroy(((Component)m_pOpPlayer).gameObject);
                m_pOpPlayer = null;
            }

            //创建新玩家对象
            GameObject pPlayerGO = Instantiate(m_pAIPlayerPrefab, new Vector3(0, 500, 0), Quaternion.identity) as GameObject;
            // Opponents are named with the invariant-culture counter, so names do not depend on
            // the device locale.
            pPlayerGO.name = "AIPlayer" + m_iAIId.ToString(CultureInfo.InvariantCulture);
            ++m_iAIId;
            m_pOpPlayer = pPlayerGO.GetComponent<APlayer>();
            m_pOpPlayer.InitialPlayer( this , EPlayerRole.EPR_AI );
            m_pAllPlayers[1] = m_pOpPlayer;
        }
        else if( bNetwork )
        {
            //先把旧玩家释放
            if( null != m_pOpPlayer )
            {
                Destroy(((Component)m_pOpPlayer).gameObject);
                m_pOpPlayer = null;
            }

            //创建新玩家对象
            GameObject pPlayerGO = Instantiate(m_pPlayerPrefab, new Vector3(0, 500, 0), Quaternion.identity) as GameObject;
            // Local duel opponents use the player prefab with the EPR_DualNative role, which
            // GameOver does not destroy.
            pPlayerGO.name = "DeulPlayer" + m_iAIId.ToString(CultureInfo.InvariantCulture);
            ++m_iAIId;
            m_pOpPlayer = pPlayerGO.GetComponent<APlayer>();
            m_pOpPlayer.InitialPlayer( this , EPlayerRole.EPR_DualNative );
            m_pAllPlayers[1] = m_pOpPlayer;

            m_pOpPlayer.Born(new Vector3(3f, -498f, 0f));
            // The duel opponent gets a fixed 10 HP, independent of the HP upgrade applied to
            // ConstantValues.m_iPlayerFullHP.
            m_pOpPlayer.m_iAIHPFull = 10;
            m_pOpPlayer.SetHp(10);
        }        
    }

    //构建一个AI角色在飞机里面
    public void CreateOPPlayer( bool bNetwork )
    {
        // Offline (no network object, or not connected), it always replaces the opponent with a
        // fresh AI player. When connected, it acts only if bNetwork is true and spawns a
        // network-controlled player born at (0, -480, 10). When connected with bNetwork false, it
        // leaves the opponent untouched.
        if( null == StaticInfo.m_pNetwork || !StaticInfo.m_pNetwork.m_bConnected )
        {
            //先把旧玩家释放
            if( null != m_pOpPlayer )
            {
                // The old opponent is destroyed through its GameObject so the whole character
                // goes, not only the component.
                Destroy(((Component)m_pOpPlayer).gameObject);
                m_pOpPlayer = null;
            }
            
            //创建新玩家对象
            GameObject pPlayerGO = Instantiate(m_pAIPlayerPrefab, new Vector3(0, 500, 0), Quaternion.identity) as GameObject;
            pPlayerGO.name = "AIPlayer" + m_iAIId.ToString(CultureInfo.InvariantCulture);
            ++m_iAIId;
            m_pOpPlayer = pPlayerGO.GetComponent<APlayer>();
            m_pOpPlayer.InitialPlayer( this , EPlayerRole.EPR_AI );
            m_pAllPlayers[1] = m_pOpPlayer;
        }
        else if( bNetwork )
        {
            //先把旧玩家释放
            if( null != m_pOpPlayer )
            {
                Destroy(((Component)m_pOpPlayer).gameObject);
                m_pOpPlayer = null;
            }
            
            //创建新玩家对象
            GameObject pPlayerGO = Instantiate(m_pPlayerPrefab, new Vector3(0, 500, 0), Quaternion.identity) as GameObject;
            // Network opponents use the player prefab with the EPR_Dual role. GameOver keeps that
            // role alive across runs, and GameOverCalc uses it to detect a networked duel.
            pPlayerGO.name = "NetPlayer" + m_iAIId.ToString(CultureInfo.InvariantCulture);
            ++m_iAIId;
            m_pOpPlayer = pPlayerGO.GetComponent<APlayer>();
            m_pOpPlayer.InitialPlayer( this , EPlayerRole.EPR_Dual );
            m_pAllPlayers[1] = m_pOpPlayer;

            m_pOpPlayer.Born(new Vector3(0f, -480f, 10f));
        }
    }

    //开始新的Master模式
    public void RestartGameMasterMode()
    {
        // Starts a master-mode run. Unlike RestartGame, it does not call GameOver, notify the
        // weather or build a new m_TheRecord. It clears the launch queue and sends items Gone
        // directly.
        m_bNativeDeul = false;
        m_iXmasBoxCount = 0;

        ConstantValues.m_iPlayerFullHP = 4;
        if (StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradeHP].GetGrade() > 0)
        {
            ConstantValues.m_iPlayerFullHP = StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradeHP].GetGrade() * 2 + 4;
        }
         
        CreateOPPlayer( false );
        //清空子弹
        m_bMasterMode = true;
        m_bShouldTrainOverEndGame = false;
        m_pBulletInfo.Clear();
        m_pJumpPlayer.m_bOnJumpReady = false;
        foreach(ItemBase pItem in m_pItemPool)
        {
            if( null != pItem )
            {
                pItem.Gone();
            }
        }

        // Master mode has its own start movie. The jumper idles standing and the camera returns to
        // its normal placement instead of moving to the plane gate.
        SetState( EGameState.EGS_StartMovieMasterMode );
        // 构建玩家角色
        m_pJumpPlayer.PlayerAnimation(APlayer.EAnimationState.EAS_StandIdle);
        // 构建摄像机跳转特效
        StaticInfo.m_pCamera.PutCameraBack();

        m_fWaitForResume = 0f;
        Time.timeScale = 1f;
    }

    //得到当前Y轴
    public float GetLevelY()
    {
        // m_fLevelY is the current level height. The report methods derive the fall distance from
        // it as -(m_fLevelY + 500).
        return m_fLevelY;
    }

    //构建道具池
    protected void InitialItemPool()
    {
        // Both lists are recreated, which drops any previous pool. All items are created now, so
        // later launches rarely need to instantiate during play.
        m_pItemPool = new List<ItemBase>();
        m_pBulletInfo = new List<SBulletInfo>();

        //构建一些关卡中重要的发射物
        for( int i = 0; i < 3; ++i )
        {
            // Three passes of this block give 12 rockets, 9 planes, 18 plane groups and 6 score
            // clouds.
            CreateItem(ItemBase.EItemType.EIT_Rocket);
            CreateItem(ItemBase.EItemType.EIT_Rocket);
            CreateItem(ItemBase.EItemType.EIT_Rocket);
            CreateItem(ItemBase.EItemType.EIT_Rocket);
            CreateItem(ItemBase.EItemType.EIT_Plane);
            CreateItem(ItemBase.EItemType.EIT_Plane);
            CreateItem(ItemBase.EItemType.EIT_Plane);
            CreateItem(ItemBase.EItemType.EIT_PlaneGroup);
            CreateItem(ItemBase.EItemType.EIT_PlaneGroup);
            CreateItem(ItemBase.EItemType.EIT_PlaneGroup);
            CreateItem(ItemBase.EItemType.EIT_PlaneGroup);
            CreateItem(ItemBase.EItemType.EIT_PlaneGroup);
            CreateItem(ItemBase.EItemType.EIT_PlaneGroup);
            CreateItem(ItemBase.EItemType.EIT_ScoreCloud);
            CreateItem(ItemBase.EItemType.EIT_ScoreCloud);
        }
        // One-off pickups and launchers. CreateItem returns null without adding anything when a
        // type's prefab is null.
        CreateItem(ItemBase.EItemType.EIT_FirstAid);
        CreateItem(ItemBase.EItemType.EIT_EatableFirstaid);
        CreateItem(ItemBase.EItemType.EIT_Bird);
        CreateItem(ItemBase.EItemType.EIT_Star);
        CreateItem(ItemBase.EItemType.EIT_Star);
        CreateItem(ItemBase.EItemType.EIT_CapsureBlue);
        CreateItem(ItemBase.EItemType.EIT_CapsureBlue);
        CreateItem(ItemBase.EItemType.EIT_Case);
        CreateItem(ItemBase.EItemType.EIT_BlackHoleLauncher);

        // 100 bullets and 100 coins, the most numerous items in play.
        for (int i = 0; i < 100; ++i )
        {
            CreateItem(ItemBase.EItemType.EIT_Bullet);
            CreateItem(ItemBase.EItemType.EIT_Coin20);
        }
        // In iMode 2 the cloud prefab is null, so only the 10 bombs are actually added.
        for( int i = 0; i < 10; ++i )
        {
            CreateItem(ItemBase.EItemType.EIT_Bomb);
            CreateItem(ItemBase.EItemType.EIT_Cloud);
        }

        //构建其它的重要物品
        CreateItem(ItemBase.EItemType.EIT_FarPanelPlane);
        // Far-panel planes are skipped the same way when their prefab is null or the quality
        // setting excludes them.
        CreateItem(ItemBase.EItemType.EIT_FarPanelPlane);
        CreateItem(ItemBase.EItemType.EIT_FarPanelPlane);

		// Grenade pool: 5 fire, and 2 each of ice, flash, confuse, poison, stun, magnet and
		// banana, followed by the console props and super-power items.
		CreateItem(ItemBase.EItemType.EIT_Bomb_Fire);
		CreateItem(ItemBase.EItemType.EIT_Bomb_Fire);
		CreateItem(ItemBase.EItemType.EIT_Bomb_Fire);
		CreateItem(ItemBase.EItemType.EIT_Bomb_Fire);
		CreateItem(ItemBase.EItemType.EIT_Bomb_Fire);
		CreateItem(ItemBase.EItemType.EIT_Bomb_Ice);
		CreateItem(ItemBase.EItemType.EIT_Bomb_Ice);
		CreateItem(ItemBase.EItemType.EIT_Bomb_Flash);
		CreateItem(ItemBase.EItemType.EIT_Bomb_Flash);
		CreateItem(ItemBase.EItemType.EIT_Bomb_Confuse);
		CreateItem(ItemBase.EItemType.EIT_Bomb_Confuse);
		CreateItem(ItemBase.EItemType.EIT_Bomb_Poison);
		CreateItem(ItemBase.EItemType.EIT_Bomb_Poison);
		CreateItem(ItemBase.EItemType.EIT_Bomb_Stum);
		CreateItem(ItemBase.EItemType.EIT_Bomb_Stum);
		CreateItem(ItemBase.EItemType.EIT_Bomb_Mag);
		CreateItem(ItemBase.EItemType.EIT_Bomb_Mag);
		CreateItem(ItemBase.EItemType.EIT_Bomb_Banana);
		CreateItem(ItemBase.EItemType.EIT_Bomb_Banana);
		CreateItem(ItemBase.EItemType.EIT_XmasBox);
		CreateItem(ItemBase.EItemType.EIT_ConsoleProp);
		CreateItem(ItemBase.EItemType.EIT_ConsoleProp);
		CreateItem(ItemBase.EItemType.EIT_ConsoleProp);
		CreateItem(ItemBase.EItemType.EIT_ItemSuperPower);
		CreateItem(ItemBase.EItemType.EIT_ItemSuperPower);


        // 15 small rockets, which LaunchSmallRocket aims at in-flight bullets.
        for( int i = 0; i < 15; ++i )
        {
            CreateItem(ItemBase.EItemType.EIT_SmallRocket);
        }

        // Exactly 6 master-mode objects. An entry stays null when that type cannot be created,
        // which is why ThrowMasterModeObjs checks each slot.
        m_pMasterModeObjs = new ItemMasterObject[6];

        for (int i = 0; i < 6; ++i )
        {
            m_pMasterModeObjs[i] = CreateItem(ItemBase.EItemType.EIT_MasterModeObj) as ItemMasterObject;
        }
        // These unique items are kept in fields as well as the pool. FireBullet uses the airship's
        // bomb positions.
        m_pAirShip = CreateItem(ItemBase.EItemType.EIT_AirShip) as ItemAirShip;
        m_pTyphoon = CreateItem(ItemBase.EItemType.EIT_Typhoon) as ItemTyphoon;
        m_pBlackHole = CreateItem(ItemBase.EItemType.EIT_BlackHole) as ItemBlackHole;
        m_pRing = CreateItem(ItemBase.EItemType.EIT_Ring) as ItemRing;

        m_pGoShop = CreateItem(ItemBase.EItemType.EIT_GoShop) as ItemGoShop;
        m_pTickBomb = CreateItem(ItemBase.EItemType.EIT_TickBomb) as ItemTickBomb;
    }

    //扔出去几个Cheat物体
    public void ThrowMasterModeObjs()
    {
        // Launches each of the 6 master-mode objects without a player and skips slots left null
        // when the type could not be created.
        for( int i = 0; i < 6; ++i )
        {
            if( null != m_pMasterModeObjs[i] )
            {
                m_pMasterModeObjs[i].Launch(null);
            }
        }
    }

    //执行所有道具的Tick
    protected void TickAllItems(float fDeltaTime)
    {
        // Queued launches are done first, so an item fired during the previous frame exists and
        // moves in this same tick. Entries whose IsValid is false are dropped.
        foreach( SBulletInfo sInfo in m_pBulletInfo )
        {
            if( sInfo.IsValid() )
            {
                RealFireBullet(sInfo);
            }
        }
        // The queue is cleared after the pass, so each queued entry launches once.
        m_pBulletInfo.Clear();

        foreach(ItemBase pItem in m_pItemPool)
        {
            // Only items in use (CanUse false) are ticked; idle pooled items cost nothing per
            // frame.
            if( null != pItem && false == pItem.CanUse() )
            {
                pItem.OnTick(fDeltaTime);
            }
        }
    }

    //寻找一个可以用的道具
    public ItemBase GetCanUseItem( ItemBase.EItemType eItemType )
    {
        // Returns the first idle pool item of the type without launching it. If none is idle, it
        // creates a new one, which can be null when the type has no prefab or is excluded by the
        // quality setting.
        foreach( ItemBase pItem in m_pItemPool )
        {
            if( pItem.m_eItemType == eItemType && pItem.CanUse() )
            {
                return pItem;
            }
        }
        //如果找不到就自己造
        return CreateItem(eItemType);
    }
    /// <summary>
    /// Reuses the first idle item of the type, or creates one. It records which pool index now
    /// serves local network slot iNetworkNative, then launches the item with no owning player.
    /// StaticInfo.m_pNetwork and its index cache must exist even offline, because the cache is
    /// written in every case.
    /// </summary>
    public ItemBase LaunchItem( ItemBase.EItemType eItemType , int iNetworkNative , int iNetworkFar )
    {
        // Quality setting 2 turns off clouds, far-panel planes and master-mode objects, so callers
        // get null for them.
        if( ODataManager.m_iUseHD == 2 )
        {
            if( eItemType == ItemBase.EItemType.EIT_Cloud || eItemType == ItemBase.EItemType.EIT_FarPanelPlane ||
                eItemType == ItemBase.EItemType.EIT_MasterModeObj )
            {
                return null;
            }
        }

        foreach( ItemBase pItem in m_pItemPool )
        {
            if( pItem.m_eItemType == eItemType && pItem.CanUse() )
            {
                // The pooled item takes the remote side's ID, and the cache maps the local slot to
                // this item's pool index.
                pItem.m_iNetworkID = iNetworkFar;
                StaticInfo.m_pNetwork.m_iItemIndexCatch[iNetworkNative] = pItem.m_iIndexInArray;
                pItem.Launch(null);
                return pItem;
            }
        }
        //如果找不到就自己造
        ItemBase pItemG = CreateItem(eItemType);
        if( null == pItemG )
        {
            return null;
        }
        StaticInfo.m_pNetwork.m_iItemIndexCatch[iNetworkNative] = pItemG.m_iIndexInArray;
        pItemG.Launch(null);
        return pItemG;
    }
    /// <summary>
    /// Same reuse-or-create flow as LaunchItem, but passes the owning player to Launch.
    /// RealFireBullet uses this for launchers 1 (native player) and 2 (opponent).
    /// </summary>
    public ItemBase LaunchItemPlayer( ItemBase.EItemType eItemType , APlayer pPlayer , int iNetworkNative , int iNetworkFar )
    {
        if( ODataManager.m_iUseHD == 2 )
        {
            if( eItemType == ItemBase.EItemType.EIT_Cloud || eItemType == ItemBase.EItemType.EIT_FarPanelPlane ||
                eItemType == ItemBase.EItemType.EIT_MasterModeObj )
            {
                return null;
            }
        }

        foreach( ItemBase pItem in m_pItemPool )
        {
            if( pItem.m_eItemType == eItemType && pItem.CanUse() )
            {
                pItem.m_iNetworkID = iNetworkFar;
                StaticInfo.m_pNetwork.m_iItemIndexCatch[iNetworkNative] = pItem.m_iIndexInArray;
                pItem.Launch(pPlayer);
                return pItem;
            }
        }
        //如果找不到就自己造
        ItemBase pItemG = CreateItem(eItemType);
        StaticInfo.m_pNetwork.m_iItemIndexCatch[iNetworkNative] = pItemG.m_iIndexInArray;
        pItemG.Launch(pPlayer);
        return pItemG;
    }
    /// <summary>
    /// Uses the first idle small rocket and aims it at pool entry iTarget. The rocket launches only
    /// when that entry is an ItemBullet currently in use. Otherwise it returns null and the rocket
    /// stays idle, though the index cache has already been written. The caller must keep iTarget
    /// within the pool; RealFireBullet checks the range before calling.
    /// </summary>
    public ItemBase LaunchSmallRocket( int iTarget , int iNetworkNative , int iNetworkFar )
    {
        foreach( ItemBase pItem in m_pItemPool )
        {
            if( pItem.m_eItemType == ItemBase.EItemType.EIT_SmallRocket && pItem.CanUse() )
            {
                pItem.m_iNetworkID = iNetworkFar;
                StaticInfo.m_pNetwork.m_iItemIndexCatch[iNetworkNative] = pItem.m_iIndexInArray;

                ItemSmallRocket pLaunch = pItem as ItemSmallRocket;
                // The target is looked up by pool index, the same index the network uses to name
                // items.
                ItemBullet pTarget = m_pItemPool[iTarget] as ItemBullet;
                if( null != pLaunch && null != pTarget && !pTarget.CanUse() )
                {
                    pLaunch.m_pTarget = pTarget;
                    pItem.Launch(null);
                    return pItem;
                }
                return null;
            }
        }
        //如果找不到就自己造
        ItemBase pItemG = CreateItem(ItemBase.EItemType.EIT_SmallRocket);
        StaticInfo.m_pNetwork.m_iItemIndexCatch[iNetworkNative] = pItemG.m_iIndexInArray;
        ItemSmallRocket pLaunch2 = pItemG as ItemSmallRocket;
        ItemBullet pTarget2 = m_pItemPool[iTarget] as ItemBullet;
        if( null != pLaunch2 && null != pTarget2 && !pTarget2.CanUse() )
        {
            pLaunch2.m_pTarget = pTarget2;
            pItemG.Launch(null);
            return pItemG;
        }
        return null;
    }

    /// <summary>
    /// Explodes a pool item named by index from a network message. Out-of-range indices and items
    /// already idle are ignored, so late or duplicate messages do nothing.
    /// </summary>
    public void NetExplodeBullet( int iIDInArray )
    {
        if( iIDInArray >= 0 && iIDInArray < m_pItemPool.Count && !m_pItemPool[iIDInArray].CanUse() )
        {
            m_pItemPool[iIDInArray].NetExplode();
        }
    }


    //发射一个物品
    public void FireBullet(SBulletInfo sInfo)
    {
        // Filters a launch request and queues it for the next tick. Several rules run in order:
        // the quality setting and local-duel filters drop certain types, remote-originated entries
        // (m_iNetwork 1 or 2) are queued or routed directly, and local requests during a connected
        // game are either registered with the network and queued or dropped. Offline requests are
        // always queued.
        if( ODataManager.m_iUseHD == 2 )
        {
            if( sInfo.m_eType == ItemBase.EItemType.EIT_Cloud || sInfo.m_eType == ItemBase.EItemType.EIT_FarPanelPlane ||
                sInfo.m_eType == ItemBase.EItemType.EIT_MasterModeObj )
            {
                return;
            }
        }
        
        // Local duels have no stars, coins or cases.
        if( m_bNativeDeul )
        {
            if( sInfo.m_eType == ItemBase.EItemType.EIT_Star || 
                sInfo.m_eType == ItemBase.EItemType.EIT_Coin20 || 
                sInfo.m_eType == ItemBase.EItemType.EIT_Case )
            {
                return;
            }
        }
        // While connected, cases and score clouds are never launched, whichever side asked.
        if( StaticInfo.m_pNetwork.m_bConnected )
        {
            if( sInfo.m_eType == ItemBase.EItemType.EIT_Case || sInfo.m_eType == ItemBase.EItemType.EIT_ScoreCloud )
            {
                return;
            }
        }
        // m_iNetwork 1 marks entries that came from the other side. Plain bombs get a fresh path
        // from one of the local airship's bomb points but keep the sender's end point and ID.
        // Grenades go to the opponent's ONetworkController to be thrown from that player.
        // Everything else is queued unchanged.
        if( sInfo.m_iNetwork == 1 )
        {
            //如果网络发来的子弹自己就直接加入子弹队列
            if( sInfo.m_eType == ItemBase.EItemType.EIT_Bomb )
            {
                // Launcher 3 selects the airship's left bomb point and any other value the right
                // one. The sending side marks the first bomb of a tick with 3 and any later one
                // with 4.
                if( sInfo.m_iLauncher == 3 )
                {
                    SBulletInfo sFire = BulletPathPrepare.GetBombPath(m_pAirShip.m_pLeftBombPos.transform.position);
                    sFire.m_vEnd = sInfo.m_vEnd;
                    sFire.m_iNetworkID = sInfo.m_iNetworkID;
                    m_pBulletInfo.Add(sFire);
                }
                else
                {
                    SBulletInfo sFire = BulletPathPrepare.GetBombPath(m_pAirShip.m_pRightBombPos.transform.position);
                    sFire.m_vEnd = sInfo.m_vEnd;
                    sFire.m_iNetworkID = sInfo.m_iNetworkID;
                    m_pBulletInfo.Add(sFire);
                }
            }
            else if( sInfo.m_eType == ItemBase.EItemType.EIT_Bomb_Fire || sInfo.m_eType == ItemBase.EItemType.EIT_Bomb_Flash || sInfo.m_eType == ItemBase.EItemType.EIT_Bomb_Ice
				|| sInfo.m_eType == ItemBase.EItemType.EIT_Bomb_Confuse || sInfo.m_eType == ItemBase.EItemType.EIT_Bomb_Stum || sInfo.m_eType == ItemBase.EItemType.EIT_Bomb_Poison || sInfo.m_eType == ItemBase.EItemType.EIT_Bomb_Mag )
			{
                // This cast assumes the opponent is driven by an ONetworkController, as the
                // network opponent is.
                ONetworkController pNativeController = m_pOpPlayer.m_pController as ONetworkController;
                pNativeController.ThrowBomb(sInfo);
            }
			else
            {
                m_pBulletInfo.Add(sInfo);
            }
            return;
        }
        // m_iNetwork 2 entries are queued as they are, with no filtering or registration.
        if( sInfo.m_iNetwork == 2 )
        {
            //如果网络发来的子弹自己就直接加入子弹队列
            m_pBulletInfo.Add(sInfo);
            return;
        }

        // Local requests in a connected game. Pickups and planes are launched only on the server,
        // which registers them and stores the returned slot in m_iNetworkNative. A client drops
        // them and waits for the server's copy.
        if( StaticInfo.m_pNetwork.m_bConnected )
        {
            if( sInfo.m_eType == ItemBase.EItemType.EIT_Bird || sInfo.m_eType == ItemBase.EItemType.EIT_FirstAid || sInfo.m_eType == ItemBase.EItemType.EIT_Star 
				|| sInfo.m_eType == ItemBase.EItemType.EIT_EatableFirstaid || sInfo.m_eType == ItemBase.EItemType.EIT_Plane || sInfo.m_eType == ItemBase.EItemType.EIT_PlaneGroup )
			{
                if( StaticInfo.m_pNetwork.m_bIsServer )
                {
                    sInfo.m_iNetworkNative = StaticInfo.m_pNetwork.FireNetworkBullet(sInfo);
                    m_pBulletInfo.Add(sInfo);
                }
                //看情况，这些东西要进队让远程发射，或者直接发射
            }
			else if( sInfo.m_eType == ItemBase.EItemType.EIT_Bomb )
			{
                // Server-side bombs: if a bomb is already queued this tick, the new one is marked
                // launcher 4, otherwise 3. Example: two bombs fired in one frame become 3 and 4,
                // so the receiver drops them from opposite airship bomb points.
                if( StaticInfo.m_pNetwork.m_bIsServer )
                {
                    bool bHas = false;
                    foreach( SBulletInfo pSubInfo in m_pBulletInfo )
                    {
                        if( pSubInfo.m_eType == ItemBase.EItemType.EIT_Bomb )
                        {
                            bHas = true;
                            break;
                        }
                    }
                    int iNewNetwork = 0;
                    if( bHas )
                    {
                        sInfo.m_iLauncher = 4;
                        iNewNetwork = StaticInfo.m_pNetwork.FireNetworkBullet(sInfo);
                    }
                    else
                    {
                        sInfo.m_iLauncher = 3;
                        iNewNetwork = StaticInfo.m_pNetwork.FireNetworkBullet(sInfo);
                    }
                    sInfo.m_iNetworkNative = iNewNetwork;
                    m_pBulletInfo.Add(sInfo);
                }
                //看情况，这些东西要进队让远程发射，或者直接发射
            }
			else if( sInfo.m_eType == ItemBase.EItemType.EIT_Rocket || sInfo.m_eType == ItemBase.EItemType.EIT_Bullet )
            {
                // Rockets and bullets are shared only about 30% of the time. When the random roll
                // is 0.3 or higher the request is not queued at all, locally included.
                if( UnityEngine.Random.Range(0f , 1f) < 0.3f )
                {
                    sInfo.m_iNetworkNative = StaticInfo.m_pNetwork.FireNetworkBullet(sInfo);
                    m_pBulletInfo.Add(sInfo);
                }
            }
			else if( sInfo.m_eType == ItemBase.EItemType.EIT_Bomb_Fire || sInfo.m_eType == ItemBase.EItemType.EIT_Bomb_Flash || sInfo.m_eType == ItemBase.EItemType.EIT_Bomb_Ice
				|| sInfo.m_eType == ItemBase.EItemType.EIT_Bomb_Mag || sInfo.m_eType == ItemBase.EItemType.EIT_Bomb_Confuse
				|| sInfo.m_eType == ItemBase.EItemType.EIT_Bomb_Poison || sInfo.m_eType == ItemBase.EItemType.EIT_Bomb_Stum || sInfo.m_eType == ItemBase.EItemType.EIT_Case
				|| sInfo.m_eType == ItemBase.EItemType.EIT_Coin20 )
            {
                // Grenades, cases and coins are always registered with the network and queued
                // locally, on server and client alike.
                sInfo.m_iNetworkNative = StaticInfo.m_pNetwork.FireNetworkBullet(sInfo);
                m_pBulletInfo.Add(sInfo);
            }
			else
            {
                // Any other type in a connected game is launched locally only, without
                // registration.
                m_pBulletInfo.Add(sInfo);
            }
        }
        else
        {
            m_pBulletInfo.Add(sInfo);
        }
    }

    /// <summary>
    /// Chooses the launch path from the queued entry. A small rocket or coin with a target ID
    /// inside the pool range takes the targeted path, with the coin flagged as a ring coin.
    /// Launcher 1 or 2 gives the native player or the opponent as owner. Everything else, including
    /// launcher 3 and 4 bombs, launches with no owner. Only ItemBullet results get the start, end
    /// and flight time; for any other result the method returns null, even if an item was launched.
    /// </summary>
    public ItemBullet RealFireBullet(SBulletInfo sInfo)
    {
        ItemBase pItem = null;
        // A target ID below zero or past the pool end sends a small rocket down the plain
        // LaunchItem path instead.
        if( sInfo.m_eType == ItemBase.EItemType.EIT_SmallRocket && sInfo.m_iTargetID >= 0 && sInfo.m_iTargetID < m_pItemPool.Count )
        {
            pItem = LaunchSmallRocket(sInfo.m_iTargetID , sInfo.m_iNetworkNative , sInfo.m_iNetworkID);
        }
        else if( sInfo.m_eType == ItemBase.EItemType.EIT_Coin20 && sInfo.m_iTargetID >= 0 && sInfo.m_iTargetID < m_pItemPool.Count )
        {
            pItem = LaunchItem(sInfo.m_eType , sInfo.m_iNetworkNative , sInfo.m_iNetworkID);
            ItemCoin20 pCoin = pItem as ItemCoin20;
            if( null != pCoin )
            {
                pCoin.m_bRingCoin = true;
            }
        }
        else if( sInfo.m_iLauncher == 1 )
        {
            pItem = LaunchItemPlayer(sInfo.m_eType, m_pPlayer, sInfo.m_iNetworkNative, sInfo.m_iNetworkID);
        }
        else if(sInfo.m_iLauncher == 2)
        {
            pItem = LaunchItemPlayer(sInfo.m_eType, m_pOpPlayer, sInfo.m_iNetworkNative, sInfo.m_iNetworkID);
        }
        else
        {
            pItem = LaunchItem(sInfo.m_eType , sInfo.m_iNetworkNative , sInfo.m_iNetworkID);
        }
        
        ItemBullet pBullet = pItem as ItemBullet;
        if( null != pBullet )
        {
            pBullet.SetParams( sInfo.m_vStart , sInfo.m_vEnd , sInfo.m_fFlyTime );
        }
        else
        {
            return null;
        }

        // Score clouds also carry a player's score and name from the queued entry.
        if( pBullet.m_eItemType == ItemBase.EItemType.EIT_ScoreCloud )
        {
            ItemScoreCloud pCloud = pBullet as ItemScoreCloud;
            pCloud.SetPlayerScore( sInfo.m_iScoreCloudScore , sInfo.m_sScoreCloudName );
        }
        return pBullet;
    }
    
    //创建一个道具
    public ItemBase CreateItem( ItemBase.EItemType eItemType )
    {
        // Instantiates a new pool item of the type, or returns null when the quality setting
        // excludes it or its prefab was left null.
        if( ODataManager.m_iUseHD == 2 )
        {
            if( eItemType == ItemBase.EItemType.EIT_Cloud || eItemType == ItemBase.EItemType.EIT_FarPanelPlane ||
                eItemType == ItemBase.EItemType.EIT_MasterModeObj )
            {
                return null;
            }
        }

        if( null == m_pItemPrefabs[(int)eItemType] )
        {
            return null;
        }

        // New items appear at height 10000 and are then set up through FixComponents.
        GameObject pItemGO = Instantiate(m_pItemPrefabs[(int)eItemType], new Vector3(0f, 10000f, 0f), Quaternion.identity) as GameObject;
        ItemBase pItem = pItemGO.GetComponent<ItemBase>();
        // The index is taken from the pool count before the add, so the name suffix and
        // m_iIndexInArray equal the item's position. Example: with 250 items pooled, the new one
        // is index 250 and its name ends in 250.
        pItemGO.name = pItem.GetNamePrefix() + m_pItemPool.Count.ToString();
        pItem.FixComponents(this);
        pItem.m_iIndexInArray = m_pItemPool.Count;
        m_pItemPool.Add(pItem);

        return pItem;
    }


    //Find Target
    public ItemBase FindTarget()
    {
        // Picks the flying, attackable item that is closest vertically, between 5 and 60 units
        // below the player and inside a downward cone. An item qualifies when its horizontal
        // squared distance is under half its squared vertical gap, which is a horizontal reach of
        // about 0.71 times the drop. The 60 limit shrinks to each accepted gap, so later
        // candidates must be nearer. Returns null when nothing qualifies.
        float fMostGoodDistance = 60f;
        ItemBase pResult = null;
        foreach( ItemBase pItem in m_pItemPool )
        {
            if( null != pItem && pItem.m_eItemState == ItemBase.EItemState.EIS_Flying && pItem.m_bAttackable )
            {
                // Positive when the item is below the player, so items above or level are rejected
                // by the 5 minimum.
                float fVDistance = m_pPlayer.transform.position.y - pItem.transform.position.y;
                if( fVDistance < fMostGoodDistance && fVDistance > 5f )
                {
                    float fSqrDistance = Vector3.Scale(new Vector3(1f, 0f, 1f) , m_pPlayer.transform.position - pItem.transform.position).sqrMagnitude;
                    // Example: an item 20 below and 12 across gives 144 < 20 * 20 * 0.5 = 200, so
                    // it is taken and the limit drops to 20; an item 30 below is then ignored.
                    if( fSqrDistance < (fVDistance * fVDistance * 0.5f) )
                    {
                        fMostGoodDistance = fVDistance;
                        pResult = pItem;
                    }
                }
            }
        }
        return pResult;
    }

    //Add Score
    public void AddScore( int iScore , Vector3 vPos , EScoreReson eReason )
    {
        // The base score is multiplied before anything else uses it. Example: 50 points with
        // multiplier 3 adds 150 to the level score, to both since-reset scores, to the popup and
        // to the reason's tally.
        iScore *= ConstantValues.m_iPlayerMutiplayer;
        AddLevelScore(iScore);
        m_fNoCoinScore += iScore;
        m_fGameCenterUnTouchbableScore += iScore;
        ScaleFormMainMenu.GetMenu().ShowAddScore( iScore , vPos );

        // Counts the event and its multiplied points under the given reason; the report methods
        // read these at game end.
        m_iScoreTimes[(int)eReason]++;
        m_iScoreScores[(int)eReason] += iScore;
    }

    //Second Chance
    public void SecondChance()
    {
        // Marks the second chance as taken, gives the game-over state 6 seconds, and revives the
        // native player.
        m_bSecondChancePressed = true;
        m_fGameOverWaitForSecondChance = 6f;
        m_pPlayer.BackToLife();
    }

    /// <summary>
    /// Starts a 3 second camera freeze in the given mode unless one is already running, and counts
    /// it through InFrozenTime. Requests during a freeze are dropped, not queued.
    /// </summary>
    public void FrozenCamera( int iForzenMode )
    {
        if( m_fFrozenCameraTime > 0f )
        {
            return;
        }
        m_iFrozenMode = iForzenMode;
        m_fFrozenCameraTime = 3f;
        InFrozenTime();
    }

    //设置Level分数
    public void SetLevelScore(float fScore)
    {
        // The stored value carries the +123 offset. See the field comment for a worked example.
        m_fLevelScoreInner = fScore + 123f;
    }

    //得到Level分数
    public float GetLevelScore()
    {
        // Removes the +123 offset kept by SetLevelScore.
        return m_fLevelScoreInner - 123f;
    }

    //追加Level分数
    public void AddLevelScore(float fScore)
    {
        // Adds straight to the stored value; the offset cancels out, so no adjustment is needed
        // here.
        m_fLevelScoreInner += fScore;
    }

    //设置得到的金币数量
    public void SetGainCoin( int iCoin )
    {
        // Stores the coin count with the same +123 offset.
        m_iGainCoinInner = iCoin + 123;
    }

    //得到得到的金币数量
    public int GetGainCoin()
    {
        // Removes the +123 offset kept by SetGainCoin.
        return m_iGainCoinInner - 123;
    }

    //追加得到的金币数量
    public void AddGainCoin( int iCoin )
    {
        // Adds straight to the stored value; the offset cancels out.
        m_iGainCoinInner += iCoin;
    }

    //记录并且使用道具
    public void UseItem(EPropType eType)
    {
        // Any item use resets the score counted since the last item. Magnet, paradise bird, super
        // nature and the six grenade kinds also raise the global use counters and send a mission
        // event. All of these except the magnet are counted in the run record. Other prop types
        // only reset the score and then re-check the grenade total.
        m_fGameCenterUnTouchbableScore = 0f;
        if (eType == EPropType.EIPT_Magnet)
        {
            ODataManager.m_iItemUse += 1;
            ODataManager.m_iBigMagnetUse++;
            StaticInfo.m_pMission.SendMissionEvent(new SMissionEvent(EMissionType.EMT_UseItem, eType, StaticInfo.m_pNetwork.m_bConnected));
        }
        else if (eType == EPropType.EIPT_ParidiseBird)
        {
            ODataManager.m_iItemUse += 1;
            ODataManager.m_iSencondUse++;
            m_TheRecord.m_iParadise++;
            StaticInfo.m_pMission.SendMissionEvent(new SMissionEvent(EMissionType.EMT_UseItem, eType, StaticInfo.m_pNetwork.m_bConnected));
        }
        else if (eType == EPropType.EIPT_SupperNature)
        {
            ODataManager.m_iItemUse += 1;
            ODataManager.m_iSuperPowerUSe++;
            m_TheRecord.m_iSuperNature++;
            StaticInfo.m_pMission.SendMissionEvent(new SMissionEvent(EMissionType.EMT_UseItem, eType, StaticInfo.m_pNetwork.m_bConnected));
        }
		else if (eType == EPropType.EIPT_Grenede_Fire)
		{
			ODataManager.m_iItemUse += 1;
			ODataManager.m_iGrenadeUse++;
			m_TheRecord.m_iBombFire++;
			StaticInfo.m_pMission.SendMissionEvent(new SMissionEvent(EMissionType.EMT_UseItem, eType, StaticInfo.m_pNetwork.m_bConnected));
			// Grenades used during a connected game count toward the 10-grenade achievement.
			if (StaticInfo.m_pNetwork.m_bConnected)
			{
				m_iNetworkBombUse++;
			}
		}
		else if (eType == EPropType.EIPT_Grenede_Ice)
		{
			ODataManager.m_iItemUse += 1;
			ODataManager.m_iGrenadeUse++;
			m_TheRecord.m_iBombIce++;
			StaticInfo.m_pMission.SendMissionEvent(new SMissionEvent(EMissionType.EMT_UseItem, eType, StaticInfo.m_pNetwork.m_bConnected));
			if (StaticInfo.m_pNetwork.m_bConnected)
			{
                m_iNetworkBombUse++;
			}
		}
		else if (eType == EPropType.EIPT_Grenede_Flash)
		{
			ODataManager.m_iItemUse += 1;
			ODataManager.m_iGrenadeUse++;
			m_TheRecord.m_iBombFlash++;
			StaticInfo.m_pMission.SendMissionEvent(new SMissionEvent(EMissionType.EMT_UseItem, eType, StaticInfo.m_pNetwork.m_bConnected));
			if (StaticInfo.m_pNetwork.m_bConnected)
			{
                m_iNetworkBombUse++;
			}
		}
		else if (eType == EPropType.EIPT_Grenede_Confuse)
		{
			ODataManager.m_iItemUse += 1;
			ODataManager.m_iGrenadeUse++;
			m_TheRecord.m_iBombConfuse++;
			StaticInfo.m_pMission.SendMissionEvent(new SMissionEvent(EMissionType.EMT_UseItem, eType, StaticInfo.m_pNetwork.m_bConnected));
			if (StaticInfo.m_pNetwork.m_bConnected)
			{
                m_iNetworkBombUse++;
			}
		}
		else if (eType == EPropType.EIPT_Grenede_Stum)
		{
			ODataManager.m_iItemUse += 1;
			ODataManager.m_iGrenadeUse++;
			m_TheRecord.m_iBombStun++;
			StaticInfo.m_pMission.SendMissionEvent(new SMissionEvent(EMissionType.EMT_UseItem, eType, StaticInfo.m_pNetwork.m_bConnected));
			if (StaticInfo.m_pNetwork.m_bConnected)
			{
                m_iNetworkBombUse++;
			}
		}
		else if (eType == EPropType.EIPT_Grenede_Poison)
		{
			ODataManager.m_iItemUse += 1;
			ODataManager.m_iGrenadeUse++;
			m_TheRecord.m_iBombPoison++;
			StaticInfo.m_pMission.SendMissionEvent(new SMissionEvent(EMissionType.EMT_UseItem, eType, StaticInfo.m_pNetwork.m_bConnected));
			if (StaticInfo.m_pNetwork.m_bConnected)
			{
                m_iNetworkBombUse++;
			}
		}
        // Reported once, when the grenade count reaches 10 in connected games. Later uses do not
        // report again because the flag stays set.
        if( m_iNetworkBombUse >= 10 && !m_bGameCenterMult10BombSend )
        {
            m_bGameCenterMult10BombSend = true;
            StaticInfo.m_pGameCenter.ReportArchivement( EArchievmentsType.EAT_frag_master );
        }
    }

    //炸弹爆炸
    public void BombExplode(ItemBase.EItemType eType)
    {
		// Ice and flash bombs start their effect timers; other bomb types change nothing here.
		// Under snow or heavy snow, an ice bomb also frosts the screen. This branch requires
		// StaticInfo.m_pWeather to be set.
		if (eType == ItemBase.EItemType.EIT_Bomb_Ice)
		{
			m_fIceBombTime = ConstantValues.m_fIceBombEffectTime;
            if (StaticInfo.m_pWeather.m_eCurrentWeather == EWeather.EW_Snow)
            {
                ScaleFormMainMenu.GetMenu().FrozenScreen();
            }
            if (StaticInfo.m_pWeather.m_eCurrentWeather == EWeather.EW_SnowHeavy)
            {
                ScaleFormMainMenu.GetMenu().FrozenScreen();
            }
		}
		else if (eType == ItemBase.EItemType.EIT_Bomb_Flash)
        {
			m_fFlashBombTime = ConstantValues.m_fFlashBombEffectTime;
        }
    }

    //记录打落一个飞机
    public void HitPlane(Vector3 vPos)
    {
        // Counts the plane and sends the mission event in every mode. The 50-plane achievement is
        // reported once.
        m_iHitPlaneNumberOneRun++;
        StaticInfo.m_pMission.SendMissionEvent(new SMissionEvent(EMissionType.EMT_DestroyPlane, StaticInfo.m_pNetwork.m_bConnected));
        if( !m_bGameCenter50PlaneSend && m_iHitPlaneNumberOneRun >= 50 )
        {
            m_bGameCenter50PlaneSend = true;
            StaticInfo.m_pGameCenter.ReportArchivement( EArchievmentsType.EAT_flying_ace );
        }

        // Only in an offline single-player run (not training, not a local duel, not master mode)
        // does each plane feed the gift counter and fly an Xmas token from vPos to its HUD spot.
        if( !StaticInfo.m_pNetwork.m_bConnected && !m_bTrainningMode && !m_bNativeDeul && !m_bMasterMode )
        {
            m_iXmasBoxCount++;
            // When the counter reaches ConstantValues.m_iXmasGiftNum it resets to zero, the gift
            // hint shows, and a gift path is queued through FireBullet, so the gift launches on
            // the next tick.
            if( m_iXmasBoxCount >= ConstantValues.m_iXmasGiftNum )
            {
                m_iXmasBoxCount = 0;

                ScaleFormMainMenu.GetMenu().HintGift();

                SBulletInfo pCase = BulletPathPrepare.GetGiftPath();
                FireBullet(pCase);
            }
            StaticInfo.m_pGame.LaunchEatObj(EEatObj.EEO_Xmas, vPos);
        }
    }

    //记录吃了一个BIrd
    public void EatBird()
    {
        // The counter and mission event run even in training. Only the 5-bird achievement is
        // skipped there.
        m_iEatBirdOneRun++;

        StaticInfo.m_pMission.SendMissionEvent(new SMissionEvent(EMissionType.EMT_PickupItem, ItemBase.EItemType.EIT_Bird, StaticInfo.m_pNetwork.m_bConnected));

        if( m_bTrainningMode )
        {
            return;
        }
        if( !m_bGameCenterEat5BirdSend && m_iEatBirdOneRun >= 5 )
        {
            m_bGameCenterEat5BirdSend = true;
            StaticInfo.m_pGameCenter.ReportArchivement( EArchievmentsType.EAT_chicken_plucker );
        }
    }

    //吃XMas
    public void EatXMas()
    {
        // Forwards an Xmas-box pickup to the mission system; nothing is counted on this object.
        StaticInfo.m_pMission.SendMissionEvent(new SMissionEvent(EMissionType.EMT_PickupItem, ItemBase.EItemType.EIT_XmasBox, StaticInfo.m_pNetwork.m_bConnected));
    }

    //记录吃了急救包
    public void EatFirstaid()
    {
        // The per-run count is added to the saved first-aid total at game end.
        m_iEatFirstaidOneRun++;
        StaticInfo.m_pMission.SendMissionEvent(new SMissionEvent(EMissionType.EMT_PickupItem, ItemBase.EItemType.EIT_FirstAid, StaticInfo.m_pNetwork.m_bConnected));
    }

    //记录吃了明星，三个明星
    public void EatStar()
    {
        // The third star of a run reports the tri-star achievement once, and every star sends a
        // mission event.
        m_iStarOneRun++;
        if( m_iStarOneRun >= 3 && !m_bGameCentertristarSend )
        {
            m_bGameCentertristarSend = true;
            StaticInfo.m_pGameCenter.ReportArchivement( EArchievmentsType.EAT_tri_star );
        }

        StaticInfo.m_pMission.SendMissionEvent(new SMissionEvent(EMissionType.EMT_PickupItem, ItemBase.EItemType.EIT_Star, StaticInfo.m_pNetwork.m_bConnected));
    }

    //记录吃了箱子
    public void EatCase()
    {
        // Forwards a case pickup to the mission system.
        StaticInfo.m_pMission.SendMissionEvent(new SMissionEvent(EMissionType.EMT_PickupItem, ItemBase.EItemType.EIT_Case, StaticInfo.m_pNetwork.m_bConnected));
    }

    //记录一次时间慢动作
    public void InFrozenTime()
    {
        // Counts every freeze of the run. Until the bullet-time achievement is reported, each
        // freeze also adds to the combo: the third sends the report, and the first and second arm
        // m_fFrozenComboTime to 0.8. This method never lowers the combo.
        m_iFrozenTimeOneRun++;

        if( !m_bGameCenter3FrozenSend )
        {
            m_iFrozneCombo++;
            if( m_iFrozneCombo >= 3 )
            {
                m_bGameCenter3FrozenSend = true;
                StaticInfo.m_pGameCenter.ReportArchivement( EArchievmentsType.EAT_bullet_time );
            }
            else
            {
                m_fFrozenComboTime = 0.8f;
            }
        }
    }

    //受伤
    public void GetHurt()
    {
        // Taking damage restarts the no-damage timer from zero.
        m_fNoDamageTime = 0f;
    }

    //奖励了金币
    public void EatCoin()
    {
        // A coin resets the score counted since the last coin, and also feeds the tutorial coin
        // count (which does nothing outside training).
        m_fNoCoinScore = 0f;
        TrainningOnCoin();
    }

    //晒太阳
    public void SunShine( float fDeltaTime )
    {
        // Adds time to the sunshine total across calls. Once the total reaches 30 seconds the
        // achievement is reported, and later calls return at once.
        if( m_bGameCenterSunshineSend )
        {
            return;
        }

        m_fGameCenterSunshineTime += fDeltaTime;
        if( m_fGameCenterSunshineTime >= 30f )
        {
            m_bGameCenterSunshineSend = true;
            StaticInfo.m_pGameCenter.ReportArchivement( EArchievmentsType.EAT_enjoy_the_sunshine );
        }
    }
    
    //rung~rung~rung~~~~~
    public void CallHelper()
    {
        // Starts a 6 second helper timer.
        m_fCallHelperTime = 6f;
    }

    //执行battle exploder
    public void ExplodeAll()
    {
        // Makes every flying rocket, plane, plane group and bullet explode at once. Other flying
        // items are left alone. The cast assumes these four types are ItemBullet subclasses.
        foreach(ItemBase pItem in m_pItemPool)
        {
            if( pItem.m_eItemState == ItemBase.EItemState.EIS_Flying )
            {
                if( pItem.m_eItemType == ItemBase.EItemType.EIT_Rocket ||
                    pItem.m_eItemType == ItemBase.EItemType.EIT_Plane  ||
                    pItem.m_eItemType == ItemBase.EItemType.EIT_PlaneGroup ||
                    pItem.m_eItemType == ItemBase.EItemType.EIT_Bullet )
                {
                    ItemBullet pExplode = pItem as ItemBullet;
                    pExplode.GoneExplode();
                }
            }
        }
    }

    //提交死法
    public void ReportDieWat( EPlayerDieWay eDie )
    {
        // Remembers how the player died; GetDieQuote and the run record read it.
        m_eDieWay = eDie;
    }

    //得到死法引用
    public string GetDieQuote()
    {
        // Looks the quote up by the stored die way; ways without a quote return null.
        return m_sDieQuote[(int)m_eDieWay];
    }

    //游戏Over
    public void GameOver()
    {  
        // Leaves training and cancels the pre-training delay. Callers that start training must set
        // these after GameOver.
        m_bTrainningMode = false;
        m_fBeforeTrainTime = -1f;
        //释放玩家的对手
        if( null != m_pOpPlayer && m_pOpPlayer.m_eRole != EPlayerRole.EPR_Dual && m_pOpPlayer.m_eRole != EPlayerRole.EPR_DualNative )
        {
            // Only an AI opponent is destroyed. Network (EPR_Dual) and local duel (EPR_DualNative)
            // opponents survive into the next run.
            Destroy(((Component)m_pOpPlayer).gameObject);
            m_pOpPlayer = null;
        }
        // Pending launches are dropped and every pooled item is sent Gone, so the next run starts
        // with an idle pool.
        m_pBulletInfo.Clear();
        foreach(ItemBase pItem in m_pItemPool)
        {
            if( null != pItem )
            {
                pItem.Gone();
            }
        }
        // A social replay, if any, is stopped.
        if( null != StaticInfo.m_pSocial )
        {
            StaticInfo.m_pSocial.StopReplay();
        }

		// The player's buffers are cleared only when m_bGoGoGo is set on the player.
		if (null != m_pPlayer && m_pPlayer.m_bGoGoGo )
		{
            m_pPlayer.ClearBuffers();
		}
    }

    //副状态机相关------教学部分
    //进入教学副状态机
    public void EnterTrainningState( ETrainningState eState , int iSub )
    {
        // Stores the new tutorial step, sets any timers and counters that step needs, and always
        // tells the menu. The timed steps (move 0 and 2, bomb 0, 2, 4, 6 and 8) are the ones
        // TrainingOnJumpTime advances. Bomb steps 1, 3, 5 and 7 wait for a fire bomb, plane hits,
        // an ice bomb and an AI hit.
        m_eTrainningState = eState;
        m_iTrainSubProgress = iSub;

        //自动处理降落伞
        if( eState == ETrainningState.ETS_Move )
        {
            m_iTraingCoinEat = 0;
            // Entering any move step resets the coin count, so it starts again from zero. Steps 0
            // and 2 arm a 2.5 s jump timer, and step 2 also plays the step-finished sound.
            if( iSub == 0 || iSub == 2 )
            {
                m_fTrainJumpTime = 2.5f;
                if( iSub == 2 )
                {
				    StaticInfo.m_pSound.PlayPlayerSound( EPlayerSound.EPS_FinishTrainingMission );
                }
            }
        }
        else if (eState == ETrainningState.ETS_MoveJoystick)
        {
            // The joystick variant of the movement step follows the same rules.
            m_iTraingCoinEat = 0;
            if (iSub == 0 || iSub == 2)
            {
                m_fTrainJumpTime = 2.5f;
                if (iSub == 2)
                {
                    StaticInfo.m_pSound.PlayPlayerSound(EPlayerSound.EPS_FinishTrainingMission);
                }
            }
        }
        else if( eState == ETrainningState.ETS_Dash )
        {
            // The dash step resets the dash count; a single dash then moves to the bird step.
            StaticInfo.m_pSound.PlayPlayerSound( EPlayerSound.EPS_FinishTrainingMission );
            m_iTraingDash = 0;
        }
        else if( eState == ETrainningState.ETS_Bird )
        {
            // The bird step starts the dash count at 1, so 4 more dashes reach the 5 that
            // TrainningOnDash needs.
            m_iTraingDash = 1;
        }
        else if( eState == ETrainningState.ETS_Bomb )
        {
            // Bomb step 0 arms a 1 s timer and a 3 s plane warning and resets plane hits. Step 2
            // arms 2.5 s. Step 3 resets hits. Steps 4 and 8 play the finished sound with 2.5 s and
            // 2 s timers. Step 6 arms 5 s and schedules an AI spawn after 3 s.
            if( iSub == 0 )
            {
                m_fTrainJumpTime = 1f;
                m_iTraingHitPlane = 0;
                m_fWarningPlane = 3f;
            }
            else if( iSub == 2 )
            {
                m_fTrainJumpTime = 2.5f;
                m_iTraingHitPlane = 0;
            }
            else if( iSub == 3 )
            {
                m_iTraingHitPlane = 0;
            }
            else if( iSub == 4 )
            {
                StaticInfo.m_pSound.PlayPlayerSound( EPlayerSound.EPS_FinishTrainingMission );
                m_fTrainJumpTime = 2.5f;
            }
            else if( iSub == 6 )
            {
                m_fTrainJumpTime = 5f;
                m_fSpawnAITime = 3f;
            }
            else if( iSub == 8 )
            {
                StaticInfo.m_pSound.PlayPlayerSound( EPlayerSound.EPS_FinishTrainingMission );
                m_fTrainJumpTime = 2f;
            }
        }
        else if( eState == ETrainningState.ETS_SkyStormWarning )
        {
            StaticInfo.m_pSound.PlayPlayerSound( EPlayerSound.EPS_FinishTrainingMission );
            // The storm warning schedules an AI spawn after 3 s and sets the single-plane fire
            // timer to -1.
            m_fSpawnAITime = 3f;
            m_fFireSinglePlaneTime = -1f;
        }
        else if( eState == ETrainningState.ETS_SkyStorm )
        {
            StaticInfo.m_pSound.PlayPlayerSound( EPlayerSound.EPS_FinishTrainingMission );
            m_iTraingOver = 3f;
        }
        else if( eState == ETrainningState.ETS_Over )
        {
            StaticInfo.m_pSound.PlayPlayerSound( EPlayerSound.EPS_FinishTrainingMission );
            m_iTraingOver = 3f;
        }
        
        // The menu is told about every step, including ones with no local setup.
        ScaleFormMainMenu.GetMenu().EnterTrain( eState , iSub );

        // Bomb step 9 is the end of the bomb lessons and sets the over timer to 1 second, after
        // the menu has been updated.
        if (m_eTrainningState == ETrainningState.ETS_Bomb && m_iTrainSubProgress == 9)
        {
            m_iTraingOver = 1.0f;
        }
    }

    //吃到了金币
    public void TrainningOnCoin()
    {
        // Outside training, coins do nothing here.
        if( !m_bTrainningMode )
        {
            return;
        }

        m_iTraingCoinEat++;
        // The eighth coin in a move step advances it to sub-step 2. Earlier coins update the
        // remaining count. Example: after 5 coins the menu shows 8 - 5 = 3 left.
        if( m_iTraingCoinEat >= 8 )
        {
            if (m_eTrainningState == ETrainningState.ETS_Move || m_eTrainningState == ETrainningState.ETS_MoveJoystick)
            {
                EnterTrainningState(m_eTrainningState, 2);
            }
        }
        else if (m_eTrainningState == ETrainningState.ETS_Move || m_eTrainningState == ETrainningState.ETS_MoveJoystick)
        {
            ScaleFormMainMenu.GetMenu().ShowTrainProgress(m_eTrainningState, 2, 8 - m_iTraingCoinEat);
        }
    }

    //冲刺了
    public void TrainningOnDash()
    {
        // Each dash counts. In the bird step, the count reaching 5 starts bomb step 0. In the dash
        // step, the first dash starts the bird step. Dashes in other steps only raise the counter.
        m_iTraingDash++;
        if( m_iTraingDash >= 5 && m_eTrainningState == ETrainningState.ETS_Bird)
        {
            EnterTrainningState( ETrainningState.ETS_Bomb , 0 );
            return;
        }
        if( m_iTraingDash >= 1 && m_eTrainningState == ETrainningState.ETS_Dash )
        {
            EnterTrainningState( ETrainningState.ETS_Bird , 0 );
            return;
        }
    }

    //用炸弹打中了飞机2次
    public void TrainningOnBombPlane()
    {
        // Plane hits count only during bomb steps. The menu shows hits left out of 2. The second
        // hit jumps to bomb step 4, whichever bomb sub-step is current.
        if( m_eTrainningState != ETrainningState.ETS_Bomb )
        {
            return;
        }

        m_iTraingHitPlane++;

        ScaleFormMainMenu.GetMenu().ShowTrainProgress( m_eTrainningState , 3 , 2 - m_iTraingHitPlane );

        if( m_iTraingHitPlane >= 2 && m_eTrainningState == ETrainningState.ETS_Bomb )
        {
            EnterTrainningState( ETrainningState.ETS_Bomb , 4 );
            return;
        }
    }

    //用炸弹打中了AI
    public void TrainingOnBombAI()
    {
        // An AI hit during the sky storm ends the tutorial. During bomb step 6 or 7 it moves to
        // step 8. In every case the selector is moved up to height 10000.
        if( m_eTrainningState == ETrainningState.ETS_SkyStorm )
        {
            EnterTrainningState( ETrainningState.ETS_Over , 0 );
        }
        if( m_eTrainningState == ETrainningState.ETS_Bomb )
        {
            if( m_iTrainSubProgress == 7 || m_iTrainSubProgress == 6 )
            {
                EnterTrainningState( ETrainningState.ETS_Bomb , 8 );
            }
        }

        m_pSelecter.transform.position = new Vector3(0f , 10000f , 0f);
    }

    //用炸弹攻击了火焰或者冰冻
    public void TrainingOnFireBomb( bool bFireOrIce )
    {
        // A fire bomb (true) advances bomb step 1 to 2. An ice bomb (false) advances bomb step 5
        // to 6. Any other combination is ignored.
        if( bFireOrIce )
        {
            if( m_eTrainningState == ETrainningState.ETS_Bomb && m_iTrainSubProgress == 1 )
            {
                EnterTrainningState( ETrainningState.ETS_Bomb , 2 );
                return;
            }
        }
        else
        {
            if( m_eTrainningState == ETrainningState.ETS_Bomb && m_iTrainSubProgress == 5 )
            {
                EnterTrainningState( ETrainningState.ETS_Bomb , 6 );
                return;
            }
        }
    }

    //降落伞引起的跳转
    public void TrainingOnJumpTime()
    {
        // Advances the current timed step to the next one. Move and joystick steps go 0 to 1 and 2
        // to bomb 0, and bomb steps go 0 to 1, 2 to 3, 4 to 5, 6 to 7 and 8 to 9. Any other step
        // is left as it is.
        if( m_eTrainningState == ETrainningState.ETS_Move && m_iTrainSubProgress == 0 )
        {
            EnterTrainningState(ETrainningState.ETS_Move , 1);
        }
        else if (m_eTrainningState == ETrainningState.ETS_MoveJoystick && m_iTrainSubProgress == 0)
        {
            EnterTrainningState(ETrainningState.ETS_MoveJoystick, 1);
        }
        else if( m_eTrainningState == ETrainningState.ETS_Move && m_iTrainSubProgress == 2 )
        {
            EnterTrainningState(ETrainningState.ETS_Bomb , 0);
        }
        else if (m_eTrainningState == ETrainningState.ETS_MoveJoystick && m_iTrainSubProgress == 2)
        {
            EnterTrainningState(ETrainningState.ETS_Bomb, 0);
        }
        else if( m_eTrainningState == ETrainningState.ETS_Bomb && m_iTrainSubProgress == 0 )
        {
            EnterTrainningState(ETrainningState.ETS_Bomb , 1);
        }
        else if( m_eTrainningState == ETrainningState.ETS_Bomb && m_iTrainSubProgress == 2 )
        {
            EnterTrainningState(ETrainningState.ETS_Bomb , 3);
        }
        else if( m_eTrainningState == ETrainningState.ETS_Bomb && m_iTrainSubProgress == 4 )
        {
            EnterTrainningState(ETrainningState.ETS_Bomb , 5);
        }
        else if( m_eTrainningState == ETrainningState.ETS_Bomb && m_iTrainSubProgress == 6 )
        {
            EnterTrainningState(ETrainningState.ETS_Bomb , 7);
        }
        else if( m_eTrainningState == ETrainningState.ETS_Bomb && m_iTrainSubProgress == 8 )
        {
            EnterTrainningState(ETrainningState.ETS_Bomb , 9);
        }
    }

    //在这之前用的东西，表示死亡，结束游戏
    public void GameOverCalc()
    {
        // Computes the run result only once: later calls return until m_bResultCalced is cleared
        // again. GameOver is called first, so the opponent, queue and items are torn down before
        // scoring.
        if( m_bResultCalced )
        {
            return;
        }
        m_bResultCalced = true;

        GameOver();

        // Meters fallen below height -500, rounded down. Example: m_fLevelY -1700 gives 1200,
        // which is also stored as the ESR_Down event count.
        m_iDownMeter = Mathf.FloorToInt(-(m_fLevelY + 500));
        m_iScoreTimes[(int)EScoreReson.ESR_Down] = m_iDownMeter;
        // A network opponent means a duel. The outcome depends on the m_bGoGoGo flags of both
        // players: both set gives disconnect, only the local player gives a win, only the opponent
        // gives a loss, and neither gives a deuce.
        if( null != m_pOpPlayer && m_pOpPlayer.m_eRole == EPlayerRole.EPR_Dual )
        {
            if( StaticInfo.m_pGame.m_pPlayer.m_bGoGoGo && StaticInfo.m_pGame.m_pOpPlayer.m_bGoGoGo )
            {
                StaticInfo.m_pMission.OnOneGameEnd(EResultType.ERT_Disconnet);
                ReportResultNetwork(EResultType.ERT_Disconnet);
                m_eGameResult = EResultType.ERT_Disconnet;
                ScaleFormMainMenu.GetMenu().m_eGameOverResult = EResultType.ERT_Disconnet;
            }
            else if( StaticInfo.m_pGame.m_pPlayer.m_bGoGoGo && !StaticInfo.m_pGame.m_pOpPlayer.m_bGoGoGo )
            {
                StaticInfo.m_pMission.OnOneGameEnd(EResultType.ERT_Win);
                ReportResultNetwork(EResultType.ERT_Win);
                m_eGameResult = EResultType.ERT_Win;
                ScaleFormMainMenu.GetMenu().m_eGameOverResult = EResultType.ERT_Win;
            }
            else if( !StaticInfo.m_pGame.m_pPlayer.m_bGoGoGo && StaticInfo.m_pGame.m_pOpPlayer.m_bGoGoGo )
            {
                StaticInfo.m_pMission.OnOneGameEnd(EResultType.ERT_Lose);
                ReportResultNetwork(EResultType.ERT_Lose);
                m_eGameResult = EResultType.ERT_Lose;
                ScaleFormMainMenu.GetMenu().m_eGameOverResult = EResultType.ERT_Lose;
            }
            else if( !StaticInfo.m_pGame.m_pPlayer.m_bGoGoGo && !StaticInfo.m_pGame.m_pOpPlayer.m_bGoGoGo )
            {
                StaticInfo.m_pMission.OnOneGameEnd(EResultType.ERT_Deuce);
                ReportResultNetwork(EResultType.ERT_Deuce);
                m_eGameResult = EResultType.ERT_Deuce;
                ScaleFormMainMenu.GetMenu().m_eGameOverResult = EResultType.ERT_Deuce;
            }
        }
        else if( m_bNativeDeul )
        {
            // In a local duel, the player still above zero HP wins. Both alive or both down counts
            // as a deuce. The result goes to the menu, the missions and the run record, and the
            // duel-over screen is shown.
            if( null != m_pPlayer && m_pPlayer.GetHp() <= 0 && null != m_pOpPlayer && m_pOpPlayer.GetHp() > 0 )
            {
                m_eGameResult = EResultType.ERT_NativeDeul2P;
            }
            else if( null != m_pPlayer && m_pPlayer.GetHp() > 0 && null != m_pOpPlayer && m_pOpPlayer.GetHp() <= 0 )
            {
                m_eGameResult = EResultType.ERT_NativeDeul1P;
            }
            else
            {
                m_eGameResult = EResultType.ERT_NativeDeulDeuce;
            }
            ScaleFormMainMenu.GetMenu().m_eGameOverResult = m_eGameResult;
            StaticInfo.m_pMission.OnOneGameEnd(m_eGameResult);
            ReportScoreNativeDuel( m_eGameResult );
            ScaleFormMainMenu.GetMenu().NativeDuelOver();
        }
        else
        {
            // A solo run reports score and coins, sets single-player or master-mode as the menu
            // result, tells the missions, saves achievements and starts the countdown.
            ReportScore();

            ScaleFormMainMenu.GetMenu().m_eGameOverResult = m_bMasterMode ? EResultType.ERT_MasterMode : EResultType.ERT_SinglePlayer;
            StaticInfo.m_pMission.OnOneGameEnd((m_bMasterMode ? EResultType.ERT_MasterMode : EResultType.ERT_SinglePlayer));
            StaticInfo.m_pGameCenter.SaveArchievement();


            AInitializer.CountDown();
        }
    }

    /// <summary>
    /// Ends a run with a result supplied by the caller. It always uses the network reporting path.
    /// It has the same once-only guard as GameOverCalc and tells the missions before GameOver runs.
    /// </summary>
    public void GameOverCalcWithResult(EResultType eResult)
    {
        if (m_bResultCalced)
        {
            return;
        }
        m_bResultCalced = true;


        StaticInfo.m_pMission.OnOneGameEnd(eResult);
        GameOver();

        m_iDownMeter = Mathf.FloorToInt(-(m_fLevelY + 500));
        m_iScoreTimes[(int)EScoreReson.ESR_Down] = m_iDownMeter;
        ReportResultNetwork(eResult);
        m_eGameResult = eResult;
        ScaleFormMainMenu.GetMenu().m_eGameOverResult = eResult;
        StaticInfo.m_pGameCenter.SaveArchievement();
        AInitializer.CountDown();
    }

    // 报告最终结果
    public void ReportScore()
    {
        // Tallies a solo or master-mode run, saves it, commits the record and posts leaderboards.
        // It reads the level score, height and gained coins, so it must run before those are reset
        // for the next run.
        StaticInfo.m_pGameCenter.ReportArchivement( EArchievmentsType.EAT_jump_training );
        if( m_bMasterMode )
        {
            StaticInfo.m_pGameCenter.ReportArchivement( EArchievmentsType.EAT_I_am_a_survivor );
        }

        // 计算以下几个指标
        m_iLastScore = Mathf.FloorToInt(GetLevelScore());
        // Coins are one per 4 meters fallen, rounded down, plus coins gained during the run.
        // Example: m_fLevelY -1700 and 45 gained gives floor(1200 / 4) + 45 = 345.
        m_iLastCoin = Mathf.FloorToInt(-(m_fLevelY + 500) / 4) + GetGainCoin();
        m_iDownMeter = Mathf.FloorToInt(-(m_fLevelY + 500));
        m_iCoinBeforeDown = GetGainCoin();
        m_iCoinBeforePiggy = m_iLastCoin;

        // The piggy-bank upgrade multiplies coins by 1 + its value for the current grade / 100.
        // Example: a value of 20 makes 345 * 1.2 = 414. The before and after amounts are kept for
        // the score screen.
        if (StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradePiggyBank].GetGrade() > 0)
        {
            Upgrade_PiggyBank pPig = StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradePiggyBank] as Upgrade_PiggyBank;
            float fMulti = (pPig.m_iValues[pPig.GetGrade() - 1] * 0.01f) + 1f;
            m_iLastCoin = Mathf.FloorToInt(m_iLastCoin * fMulti);
        }
        m_iCoinAfterPiggy = m_iLastCoin;
        m_iLastRunTime = Mathf.FloorToInt(m_fLevelTime);

        // The falling score is whatever the final score holds beyond the star-cloud, Xmas, bird,
        // front-flip and back-flip points.
        m_iScoreScores[(int)EScoreReson.ESR_Down] = m_iLastScore - m_iScoreScores[(int)EScoreReson.ESR_StarCloud] 
                                                                      - m_iScoreScores[(int)EScoreReson.ESR_XMasBox]
                                                                      - m_iScoreScores[(int)EScoreReson.ESR_BirdFlu]
                                                                      - m_iScoreScores[(int)EScoreReson.ESR_FrontFlip]
                                                                      - m_iScoreScores[(int)EScoreReson.ESR_BackFlip];

        // Prefix is chosen by the first rule that holds, in this order: back-flip points of 180 or
        // more gives 4, more than 10 front flips gives 3, more than 2 bird scores gives 2, more
        // than 3 Xmas boxes gives 1, otherwise 0.
        if( m_iScoreScores[(int)EScoreReson.ESR_BackFlip] >= 180 )
        {
            m_iGameEndPrefix = 4;
        }
        else if( m_iScoreTimes[(int)EScoreReson.ESR_FrontFlip] > 10 )
        {
            m_iGameEndPrefix = 3;
        }
        else if( m_iScoreTimes[(int)EScoreReson.ESR_BirdFlu] > 2 )
        {
            m_iGameEndPrefix = 2;
        }
        else if( m_iScoreTimes[(int)EScoreReson.ESR_XMasBox] > 3 )
        {
            m_iGameEndPrefix = 1;
        }
        else
        {
            m_iGameEndPrefix = 0;
        }

        // Suffix bands by final score: 1000 or more gives 1, then 5000, 10000, 100000, 500000 and
        // 1000000 give 2 to 6. Example: 7500 gives 2.
        if( m_iLastScore >= 1000000 )
        {
            m_iGameEndSurfix = 6;
        }
        else if( m_iLastScore >= 500000 )
        {
            m_iGameEndSurfix = 5;
        }
        else if( m_iLastScore >= 100000 )
        {
            m_iGameEndSurfix = 4;
        }
        else if( m_iLastScore >= 10000 )
        {
            m_iGameEndSurfix = 3;
        }
        else if( m_iLastScore >= 5000 )
        {
            m_iGameEndSurfix = 2;
        }
        else if( m_iLastScore >= 1000 )
        {
            m_iGameEndSurfix = 1;
        }
        else
        {
            m_iGameEndSurfix = 0;
        }

        // 判断NewHigh
        ODataManager.m_bNewHighScore = false;
        // Master mode keeps its own best score. A new best sets the new-high flag only when an
        // earlier best above zero existed, so the first ever score is never flagged. Master runs
        // do not add to the total or last score.
        if( m_bMasterMode )
        {
            m_iLastGameResult = 1;
            if( m_iLastScore > ODataManager.m_iMasterBestScore )
            {
                if( ODataManager.m_iMasterBestScore > 0 )
                {
                    ODataManager.m_bNewHighScore = true;
                }
                ODataManager.m_iMasterBestScore = m_iLastScore;
            }

            StaticInfo.m_pSocial.SetMeta(1, m_iLastScore);
        }
        else
        {
            m_iLastGameResult = 0;
            if( m_iLastScore > ODataManager.m_iBestScore )
            {
                if( ODataManager.m_iBestScore > 0 )
                {
                    ODataManager.m_bNewHighScore = true;
                }
                ODataManager.m_iBestScore = m_iLastScore;
            }
            ODataManager.m_iTotalScore += m_iLastScore;
            ODataManager.m_iLastScore = m_iLastScore;

            StaticInfo.m_pSocial.SetMeta(0, m_iLastScore);
        }

        // Per-run records for the most coins in a run and the longest run time are raised when
        // beaten.
        if( m_iLastCoin > ODataManager.m_iCoinOneRun )
        {
            ODataManager.m_iCoinOneRun = m_iLastCoin;
        }
        if( m_iLastRunTime > ODataManager.m_iMasJumpSecond)
        {
            ODataManager.m_iMasJumpSecond = m_iLastRunTime;
        }

        // 构建实际驱动项
        ODataManager.m_iTotalCoin += m_iLastCoin;
        // The coins of the run are added to the spendable balance and lifetime totals, and
        // everything is saved before the record is committed.
        ODataManager.AddCoin(m_iLastCoin);
        ODataManager.m_iPlaySecond += m_iLastRunTime;
        ODataManager.m_iJumpTime += 1;

        ODataManager.m_iTotalBirdEat += m_iEatBirdOneRun;
        ODataManager.m_iTotalFirstAid += m_iEatFirstaidOneRun;

        ODataManager.Save();
        StaticInfo.m_pPropManager.Save();
        StaticInfo.m_pCollect.SaveCollectionData();

        // Master is 1 for master mode and 0 otherwise. Multiply holds the current mission grade.
        m_TheRecord.m_iCoin = m_iLastCoin;
        m_TheRecord.m_iScore = m_iLastScore;
        m_TheRecord.m_iMaster = m_bMasterMode ? 1 : 0;
        m_TheRecord.m_iTime = m_iLastRunTime;
        m_TheRecord.m_sDieWay = GetDieQuote();
        m_TheRecord.m_iDistance = m_iDownMeter;
        m_TheRecord.m_iMultiply = StaticInfo.m_pMission.m_iCurrentGrade;
        StaticInfo.m_pOnlineStatics.CommitGameData(m_TheRecord);

        // Coins always go to the most-coins board. Score goes to the survival board in master mode
        // and to the best-score board otherwise.
        StaticInfo.m_pGameCenter.ReportLeaderboard( ELeaderBoard.ELB_most_coins , m_iLastCoin );
        
        if( m_bMasterMode )
        {
            m_eGameResult = EResultType.ERT_MasterMode;
            StaticInfo.m_pGameCenter.ReportLeaderboard( ELeaderBoard.ELB_survival_mode , m_iLastScore );
        }
        else
        {
            m_eGameResult = EResultType.ERT_SinglePlayer;
            StaticInfo.m_pGameCenter.ReportLeaderboard( ELeaderBoard.ELB_bestscore , m_iLastScore );
        }
    }

    /// <summary>
    /// Tallies a networked duel run. It computes coins and score as ReportScore does, applies the
    /// result's reward, updates streaks and achievements, saves, and commits the record with master
    /// 2 and the result as multiply.
    /// </summary>
    public void ReportResultNetwork( EResultType eType )
    {
        StaticInfo.m_pGameCenter.ReportArchivement( EArchievmentsType.EAT_jump_training );
        if( m_bMasterMode )
        {
            StaticInfo.m_pGameCenter.ReportArchivement( EArchievmentsType.EAT_I_am_a_survivor );
        }

        // 计算以下几个指标
        m_iLastScore = Mathf.FloorToInt(GetLevelScore());
        // Coins are computed as in ReportScore. Example: m_fLevelY -1700 and 45 gained gives 345
        // before the piggy bank.
        m_iLastCoin = Mathf.FloorToInt(-(m_fLevelY + 500) / 4) + GetGainCoin();
        m_iDownMeter = Mathf.FloorToInt(-(m_fLevelY + 500));

        m_iCoinBeforeDown = GetGainCoin();
        m_iCoinBeforePiggy = m_iLastCoin;
        if (StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradePiggyBank].GetGrade() > 0)
        {
            Upgrade_PiggyBank pPig = StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradePiggyBank] as Upgrade_PiggyBank;
            float fMulti = (pPig.m_iValues[pPig.GetGrade() - 1] * 0.01f) + 1f;
            m_iLastCoin = Mathf.FloorToInt(m_iLastCoin * fMulti);
        }
        m_iCoinAfterPiggy = m_iLastCoin;
        // A win doubles the coins paid out, the stored gained coins and the before-bank breakdown.
        if( eType == EResultType.ERT_Win )
        {
            m_iLastCoin *= 2;
            SetGainCoin(GetGainCoin() * 2);
            m_iCoinBeforeDown *= 2;
            m_iCoinBeforePiggy *= 2;
        }

        m_iLastRunTime = Mathf.FloorToInt(m_fLevelTime);

        m_iScoreScores[(int)EScoreReson.ESR_BirdFlu] = Mathf.FloorToInt(m_iScoreScores[(int)EScoreReson.ESR_BirdFlu]);
        m_iScoreScores[(int)EScoreReson.ESR_FrontFlip] = Mathf.FloorToInt(m_iScoreScores[(int)EScoreReson.ESR_FrontFlip]);
        m_iScoreScores[(int)EScoreReson.ESR_XMasBox] = Mathf.FloorToInt(m_iScoreScores[(int)EScoreReson.ESR_XMasBox]);
        m_iScoreScores[(int)EScoreReson.ESR_StarCloud] = Mathf.FloorToInt(m_iScoreScores[(int)EScoreReson.ESR_StarCloud]);
        m_iScoreScores[(int)EScoreReson.ESR_BackFlip] = Mathf.FloorToInt(m_iScoreScores[(int)EScoreReson.ESR_BackFlip]);

        // The falling part of the score is the final score minus the bonus categories, as in
        // ReportScore.
        m_iScoreScores[(int)EScoreReson.ESR_Down] = m_iLastScore - m_iScoreScores[(int)EScoreReson.ESR_StarCloud] 
                                                                      - m_iScoreScores[(int)EScoreReson.ESR_XMasBox]
                                                                      - m_iScoreScores[(int)EScoreReson.ESR_BirdFlu]
                                                                      - m_iScoreScores[(int)EScoreReson.ESR_FrontFlip]
                                                                      - m_iScoreScores[(int)EScoreReson.ESR_BackFlip];

        // The score that counts for the network board: doubled on a win, halved and rounded on a
        // loss, unchanged for a deuce or disconnect. Example: 7500 becomes 15000 or 3750.
        int iScoreLast = m_iLastScore;
        if( eType == EResultType.ERT_Win )
        {
            iScoreLast *= 2;
        }
        else if( eType == EResultType.ERT_Lose )
        {
            iScoreLast = Mathf.RoundToInt(iScoreLast * 0.5f);
        }

        // Prefix and suffix use the same rules as ReportScore, on the undoubled score.
        if( m_iScoreScores[(int)EScoreReson.ESR_BackFlip] >= 180 )
        {
            m_iGameEndPrefix = 4;
        }
        else if( m_iScoreTimes[(int)EScoreReson.ESR_FrontFlip] > 10 )
        {
            m_iGameEndPrefix = 3;
        }
        else if( m_iScoreTimes[(int)EScoreReson.ESR_BirdFlu] > 2 )
        {
            m_iGameEndPrefix = 2;
        }
        else if( m_iScoreTimes[(int)EScoreReson.ESR_XMasBox] > 3 )
        {
            m_iGameEndPrefix = 1;
        }
        else
        {
            m_iGameEndPrefix = 0;
        }

        if( m_iLastScore >= 1000000 )
        {
            m_iGameEndSurfix = 6;
        }
        else if( m_iLastScore >= 500000 )
        {
            m_iGameEndSurfix = 5;
        }
        else if( m_iLastScore >= 100000 )
        {
            m_iGameEndSurfix = 4;
        }
        else if( m_iLastScore >= 10000 )
        {
            m_iGameEndSurfix = 3;
        }
        else if( m_iLastScore >= 5000 )
        {
            m_iGameEndSurfix = 2;
        }
        else if( m_iLastScore >= 1000 )
        {
            m_iGameEndSurfix = 1;
        }
        else
        {
            m_iGameEndSurfix = 0;
        }

        // The network meta gets the adjusted score, not m_iLastScore.
        StaticInfo.m_pSocial.SetMeta(2, iScoreLast);

        // Streak counters are read before this result is added. A row-win of 4 plus this win is
        // the fifth in a row, 9 plus this win is the tenth, and a win after 9 losses in a row
        // reports never-give-up. A fourth earlier disconnect plus this one is the fifth.
        if( ODataManager.m_iRowWin >= 4 && eType == EResultType.ERT_Win && !m_bGameCenter5Win )
        {
            m_bGameCenter5Win = true;
            StaticInfo.m_pGameCenter.ReportArchivement( EArchievmentsType.EAT_winning_streak_5 );
        }
        if( ODataManager.m_iRowWin >= 9 && eType == EResultType.ERT_Win && !m_bGameCenter10Win )
        {
            m_bGameCenter10Win = true;
            StaticInfo.m_pGameCenter.ReportArchivement( EArchievmentsType.EAT_winning_streak_10 );
        }
        if( ODataManager.m_iRowLose >= 9 && eType == EResultType.ERT_Win && !m_bGameCenter9Lose )
        {
            m_bGameCenter9Lose = true;
            StaticInfo.m_pGameCenter.ReportArchivement( EArchievmentsType.EAT_never_give_up );
        }
        if( ODataManager.m_iRowDisconnet >= 4 && eType == EResultType.ERT_Disconnet && !m_bGameCenter5Disconnet )
        {
            m_bGameCenter5Disconnet = true;
            StaticInfo.m_pGameCenter.ReportArchivement( EArchievmentsType.EAT_blackhole );
        }
        // A perfect win needs full HP at the end. A win in 15 seconds or less reports flurry. Each
        // is reported once, through the static flags.
        if( m_pPlayer.GetHp() == ConstantValues.m_iPlayerFullHP && !m_bGameCenterperfectWin && eType == EResultType.ERT_Win )
        {
            m_bGameCenterperfectWin = true;
            StaticInfo.m_pGameCenter.ReportArchivement( EArchievmentsType.EAT_perfect );
        }
        if( m_iLastRunTime <= 15 && !m_bGameCenter15secWin && eType == EResultType.ERT_Win )
        {
            m_bGameCenter15secWin = true;
            StaticInfo.m_pGameCenter.ReportArchivement( EArchievmentsType.EAT_flurry );
        }

        // Each result raises its own streak and total and zeroes the other streaks. The
        // last-result code is 2 for a win, 3 for a loss, 4 for a deuce and 0 for a disconnect.
        if( eType == EResultType.ERT_Win )
        {
            ODataManager.m_iRowWin += 1;
            ODataManager.m_iWinNumber += 1;
            ODataManager.m_iRowLose = 0;
            ODataManager.m_iRowDraw = 0;
            ODataManager.m_iRowDisconnet = 0;
            m_iLastGameResult = 2;
        }
        else if( eType == EResultType.ERT_Lose )
        {
            ODataManager.m_iRowLose += 1;
            ODataManager.m_iLoseNumber += 1;
            ODataManager.m_iRowWin = 0;
            ODataManager.m_iRowDraw = 0;
            ODataManager.m_iRowDisconnet = 0;
            m_iLastGameResult = 3;
        }
        else if( eType == EResultType.ERT_Deuce )
        {
            ODataManager.m_iRowDraw += 1;
            ODataManager.m_iDrawNumber += 1;
            ODataManager.m_iRowLose = 0;
            ODataManager.m_iRowWin = 0;
            ODataManager.m_iRowDisconnet = 0;
            m_iLastGameResult = 4;
        }
        else if( eType == EResultType.ERT_Disconnet )
        {
            ODataManager.m_iRowDisconnet += 1;
            ODataManager.m_iDisconnetNumber += 1;
            ODataManager.m_iRowLose = 0;
            ODataManager.m_iRowDraw = 0;
            ODataManager.m_iRowWin = 0;
            m_iLastGameResult = 0;
        }

        // The paid-out coins, play time and pickup counts are added to the saved totals.
        ODataManager.m_iTotalCoin += m_iLastCoin;
        ODataManager.AddCoin(m_iLastCoin);
        ODataManager.m_iPlaySecond += m_iLastRunTime;
        ODataManager.m_iJumpTime += 1;

        ODataManager.m_iTotalBirdEat += m_iEatBirdOneRun;
        ODataManager.m_iTotalFirstAid += m_iEatFirstaidOneRun;


        ODataManager.Save();
        StaticInfo.m_pPropManager.Save();
        StaticInfo.m_pCollect.SaveCollectionData();


        // The adjusted score feeds the network best. The new-high flag is set only when an earlier
        // best above zero existed.
        if( iScoreLast > ODataManager.m_iMaxScoreNetwork )
        {
            if( ODataManager.m_iMaxScoreNetwork > 0 )
            {
                ODataManager.m_bNewHighScore = true;
            }
            ODataManager.m_iMaxScoreNetwork = iScoreLast;
        }
        StaticInfo.m_pGameCenter.ReportLeaderboard( ELeaderBoard.ELB_bestscore_multi , iScoreLast );
        if( eType == EResultType.ERT_Win )
        {
            StaticInfo.m_pGameCenter.NetworkWin();
        }

        m_TheRecord.m_iCoin = m_iLastCoin;
        m_TheRecord.m_iScore = m_iLastScore;
        // Master 2 marks a network run, and multiply holds the result as an int.
        m_TheRecord.m_iMaster = 2;
        m_TheRecord.m_iTime = m_iLastRunTime;
        m_TheRecord.m_sDieWay = GetDieQuote();
        m_TheRecord.m_iDistance = m_iDownMeter;
        m_TheRecord.m_iMultiply = (int)eType;
        StaticInfo.m_pOnlineStatics.CommitGameData(m_TheRecord);
    }

    /// <summary>
    /// Commits a local-duel record. No coins or totals are saved, and the new-high flag is cleared.
    /// The die way is replaced by the result's enum name.
    /// </summary>
    public void ReportScoreNativeDuel(EResultType eType)
    {
        ODataManager.m_bNewHighScore = false;

        // m_iDownMeter comes from GameOverCalc. The score, coin and time fields are committed as
        // they currently stand.
        m_TheRecord.m_iCoin = m_iLastCoin;
        m_TheRecord.m_iScore = m_iLastScore;
        m_TheRecord.m_iMaster = 3;
        m_TheRecord.m_iTime = m_iLastRunTime;
        m_TheRecord.m_sDieWay = eType.ToString();
        m_TheRecord.m_iDistance = m_iDownMeter;
        m_TheRecord.m_iMultiply = (int)eType;
        StaticInfo.m_pOnlineStatics.CommitGameData(m_TheRecord);
    }

    /// <summary>
    /// Builds the five-row score view for the end screen. It picks the board list that matches the
    /// result, puts the local player in the last slot with the better of this run's score and their
    /// stored board score, and copies other named players into the earlier slots. With more than
    /// five entries, a ranked top five is chosen that keeps the local player; otherwise the entries
    /// are sorted directly.
    /// </summary>
    public void BeforeScore(EResultType eResult)
    {

        // Requires StaticInfo.m_pWeather to be set.
        StaticInfo.m_pWeather.OnGameEnd();
        m_pShowUserScore = new SShowScoreData[5];
        SUserScore[] pSscores = null;
        if (eResult == EResultType.ERT_SinglePlayer)
        {
            //遍历GameCenter玩家的所有成绩

            //1.把GameCenter上的所有玩家加入到
            if (null != StaticInfo.m_pGameCenter.m_sUserScores && StaticInfo.m_pGameCenter.m_sUserScores.Length > 0)
            {
                // The local player's entry is placed in the last slot first, so other players fill
                // indices 0 to Length - 2.
                pSscores = new SUserScore[StaticInfo.m_pGameCenter.m_sUserScores.Length];
                pSscores[pSscores.Length - 1].m_sUserName = StaticInfo.m_pGameCenter.m_sLocalUserName;
                pSscores[pSscores.Length - 1].m_sUserID = StaticInfo.m_pGameCenter.m_sMyID;
                pSscores[pSscores.Length - 1].m_iUserScore = StaticInfo.m_pGame.m_iLastScore;
                int iSubIndex = 0;
                for (int i = 0; i < StaticInfo.m_pGameCenter.m_sUserScores.Length; ++i)
                {
                    if (!string.IsNullOrEmpty(StaticInfo.m_pGameCenter.m_sUserScores[i].m_sUserName))
                    {
                        // The local player's own board row is matched by name and only raises
                        // their score, keeping the higher value.
                        if (StaticInfo.m_pGameCenter.m_sUserScores[i].m_sUserName.Equals(StaticInfo.m_pGameCenter.m_sLocalUserName))
                        {
                            // Example: this run scored 4000 and the board holds 6000 for the local
                            // name, so 6000 is shown.
                            if (StaticInfo.m_pGameCenter.m_sUserScores[i].m_iUserScore > pSscores[pSscores.Length - 1].m_iUserScore)
                            {
                                pSscores[pSscores.Length - 1].m_iUserScore = StaticInfo.m_pGameCenter.m_sUserScores[i].m_iUserScore;
                            }
                        }
                        else if (iSubIndex < pSscores.Length - 1)
                        {
                            // Other named players are copied in board order until the slots before
                            // the last one are full. Rows with empty names are skipped.
                            pSscores[iSubIndex].m_iUserScore = StaticInfo.m_pGameCenter.m_sUserScores[i].m_iUserScore;
                            pSscores[iSubIndex].m_sUserID = StaticInfo.m_pGameCenter.m_sUserScores[i].m_sUserID;
                            pSscores[iSubIndex].m_sUserName = StaticInfo.m_pGameCenter.m_sUserScores[i].m_sUserName;
                            pSscores[iSubIndex].m_bShowed = false;
                            ++iSubIndex;
                        }
                    }
                }
            }
            else
            {
                // With no board data, the view shows only the local player with this run's score.
                pSscores = new SUserScore[1];
                pSscores[0].m_sUserName = StaticInfo.m_pGameCenter.m_sLocalUserName;
                pSscores[0].m_sUserID = StaticInfo.m_pGameCenter.m_sMyID;
                pSscores[0].m_iUserScore = StaticInfo.m_pGame.m_iLastScore;

            }
        }
        else if (eResult == EResultType.ERT_MasterMode)
        {
            //遍历GameCenter玩家的所有成绩

            //1.把GameCenter上的所有玩家加入到
            if (null != StaticInfo.m_pGameCenter.m_sUserScoresMaster && StaticInfo.m_pGameCenter.m_sUserScoresMaster.Length > 0)
            {
                // Master mode follows the same steps using the master-mode board.
                pSscores = new SUserScore[StaticInfo.m_pGameCenter.m_sUserScoresMaster.Length];
                pSscores[pSscores.Length - 1].m_sUserName = StaticInfo.m_pGameCenter.m_sLocalUserName;
                pSscores[pSscores.Length - 1].m_sUserID = StaticInfo.m_pGameCenter.m_sMyID;
                pSscores[pSscores.Length - 1].m_iUserScore = StaticInfo.m_pGame.m_iLastScore;
                int iSubIndex = 0;
                for (int i = 0; i < StaticInfo.m_pGameCenter.m_sUserScoresMaster.Length; ++i)
                {
                    if (!string.IsNullOrEmpty(StaticInfo.m_pGameCenter.m_sUserScoresMaster[i].m_sUserName))
                    {
                        if (StaticInfo.m_pGameCenter.m_sUserScoresMaster[i].m_sUserName.Equals(StaticInfo.m_pGameCenter.m_sLocalUserName))
                        {
                            if (StaticInfo.m_pGameCenter.m_sUserScoresMaster[i].m_iUserScore > pSscores[pSscores.Length - 1].m_iUserScore)
                            {
                                pSscores[pSscores.Length - 1].m_iUserScore = StaticInfo.m_pGameCenter.m_sUserScoresMaster[i].m_iUserScore;
                            }
                        }
                        else if (iSubIndex < pSscores.Length - 1)
                        {
                            pSscores[iSubIndex].m_iUserScore = StaticInfo.m_pGameCenter.m_sUserScoresMaster[i].m_iUserScore;
                            pSscores[iSubIndex].m_sUserName = StaticInfo.m_pGameCenter.m_sUserScoresMaster[i].m_sUserName;
                            pSscores[iSubIndex].m_sUserID = StaticInfo.m_pGameCenter.m_sUserScoresMaster[i].m_sUserID;
                            pSscores[iSubIndex].m_bShowed = false;
                            ++iSubIndex;
                        }
                    }
                }
            }
            else
            {
                pSscores = new SUserScore[1];
                pSscores[0].m_sUserName = StaticInfo.m_pGameCenter.m_sLocalUserName;
                pSscores[0].m_iUserScore = StaticInfo.m_pGame.m_iLastScore;
                pSscores[0].m_sUserID = StaticInfo.m_pGameCenter.m_sMyID;
            }
        }
        else
        {
            // Network results compare the adjusted score: doubled for a win, halved and rounded
            // for a loss.
            int iScoreLast = m_iLastScore;
            if (eResult == EResultType.ERT_Win)
            {
                iScoreLast *= 2;
            }
            else if (eResult == EResultType.ERT_Lose)
            {
                iScoreLast = Mathf.RoundToInt(iScoreLast * 0.5f);
            }

            //遍历GameCenter玩家的所有成绩

            //1.把GameCenter上的所有玩家加入到
            if (null != StaticInfo.m_pGameCenter.m_sUserScoresMultiplayer && StaticInfo.m_pGameCenter.m_sUserScoresMultiplayer.Length > 0)
            {
                // The multiplayer board follows the same steps with the adjusted score.
                pSscores = new SUserScore[StaticInfo.m_pGameCenter.m_sUserScoresMultiplayer.Length];
                pSscores[pSscores.Length - 1].m_sUserName = StaticInfo.m_pGameCenter.m_sLocalUserName;
                pSscores[pSscores.Length - 1].m_sUserID = StaticInfo.m_pGameCenter.m_sMyID;
                pSscores[pSscores.Length - 1].m_iUserScore = iScoreLast;
                int iSubIndex = 0;
                for (int i = 0; i < StaticInfo.m_pGameCenter.m_sUserScoresMultiplayer.Length; ++i)
                {
                    if (!string.IsNullOrEmpty(StaticInfo.m_pGameCenter.m_sUserScoresMultiplayer[i].m_sUserName))
                    {
                        if (StaticInfo.m_pGameCenter.m_sUserScoresMultiplayer[i].m_sUserName.Equals(StaticInfo.m_pGameCenter.m_sLocalUserName))
                        {
                            if (StaticInfo.m_pGameCenter.m_sUserScoresMultiplayer[i].m_iUserScore > pSscores[pSscores.Length - 1].m_iUserScore)
                            {
                                pSscores[pSscores.Length - 1].m_iUserScore = StaticInfo.m_pGameCenter.m_sUserScoresMultiplayer[i].m_iUserScore;
                            }
                        }
                        else if (iSubIndex < pSscores.Length - 1)
                        {
                            pSscores[iSubIndex].m_iUserScore = StaticInfo.m_pGameCenter.m_sUserScoresMultiplayer[i].m_iUserScore;
                            pSscores[iSubIndex].m_sUserName = StaticInfo.m_pGameCenter.m_sUserScoresMultiplayer[i].m_sUserName;
                            pSscores[iSubIndex].m_sUserID = StaticInfo.m_pGameCenter.m_sUserScoresMultiplayer[i].m_sUserID;
                            pSscores[iSubIndex].m_bShowed = false;
                            ++iSubIndex;
                        }
                    }
                }
            }
            else
            {
                pSscores = new SUserScore[1];
                pSscores[0].m_sUserName = StaticInfo.m_pGameCenter.m_sLocalUserName;
                pSscores[0].m_iUserScore = iScoreLast;
                pSscores[0].m_sUserID = StaticInfo.m_pGameCenter.m_sMyID;
            }
        }

        // Rows start at score 0. A row with score 0 is treated as empty when the view is built.
        SUserScore[] pShowScore = new SUserScore[5];
        for (int i = 0; i < 5; ++i)
        {
            pShowScore[i].m_iUserScore = 0;
        }
        //按从大到小排序，取前五名
        if (pSscores.Length > 5)
        {
            // With more than five entries, the local player seeds row 0, then each other entry is
            // inserted at the first of rows 0 to 3 it strictly beats. Ties keep the earlier row
            // ahead.
            pShowScore[0].m_iUserScore = pSscores[pSscores.Length - 1].m_iUserScore;
            pShowScore[0].m_sUserName = pSscores[pSscores.Length - 1].m_sUserName;
            pShowScore[0].m_sUserID = pSscores[pSscores.Length - 1].m_sUserID;

            for (int i = 0; i < pSscores.Length - 1; ++i)
            {
                for (int j = 0; j < 4; ++j)
                {
                    if (pSscores[i].m_iUserScore > pShowScore[j].m_iUserScore)
                    {
                        // Rows below the insertion point shift down by one. Row 4 is skipped when
                        // it already holds the local player, so once pushed there, the local
                        // player stays in the five.
                        for (int k = 4; k > j; --k)
                        {
                            if (k == 4 && !String.IsNullOrEmpty(pShowScore[k].m_sUserName) &&
                                pShowScore[k].m_sUserName.Equals(StaticInfo.m_pGameCenter.m_sLocalUserName))
                            {
                                continue;
                            }
                            pShowScore[k].m_iUserScore = pShowScore[k - 1].m_iUserScore;
                            pShowScore[k].m_sUserName = pShowScore[k - 1].m_sUserName;
                            pShowScore[k].m_sUserID = pShowScore[k - 1].m_sUserID;
                        }
                        pShowScore[j].m_iUserScore = pSscores[i].m_iUserScore;
                        pShowScore[j].m_sUserName = pSscores[i].m_sUserName;
                        pShowScore[j].m_sUserID = pSscores[i].m_sUserID;
                        break;
                    }
                }
            }
        }
        else
        {
            // Five entries or fewer are copied into the five rows. The empty rows score 0 and sort
            // to the bottom.
            for (int i = 0; i < pSscores.Length; ++i)
            {
                pShowScore[i].m_sUserName = pSscores[i].m_sUserName;
                pShowScore[i].m_sUserID = pSscores[i].m_sUserID;
                pShowScore[i].m_iUserScore = pSscores[i].m_iUserScore;
            }

            // A simple swap sort puts the rows in descending score order. Equal scores keep their
            // order.
            for (int i = 0; i < 5; ++i)
            {
                for (int j = i + 1; j < 5; ++j)
                {
                    if (pShowScore[i].m_iUserScore < pShowScore[j].m_iUserScore)
                    {
                        long iOld = pShowScore[j].m_iUserScore;
                        string iOldName = pShowScore[j].m_sUserName;
                        string iOldID = pShowScore[j].m_sUserID;

                        pShowScore[j].m_iUserScore = pShowScore[i].m_iUserScore;
                        pShowScore[j].m_sUserID = pShowScore[i].m_sUserID;
                        pShowScore[j].m_sUserName = pShowScore[i].m_sUserName;

                        pShowScore[i].m_iUserScore = iOld;
                        pShowScore[i].m_sUserName = iOldName;
                        pShowScore[i].m_sUserID = iOldID;
                    }
                }
            }
        }

        //构建显示的数组
        for (int i = 0; i < 5; ++i)
        {
            // Rows with a positive score are shown and their photos requested. A row is flagged as
            // the player when its name equals the local user name.
            if (pShowScore[i].m_iUserScore > 0)
            {
                m_pShowUserScore[i].m_bHasScore = true;
                m_pShowUserScore[i].m_sID = pShowScore[i].m_sUserID;
                m_pShowUserScore[i].m_sName = pShowScore[i].m_sUserName;
                m_pShowUserScore[i].m_iScore = pShowScore[i].m_iUserScore;

                StaticInfo.m_pGameCenter.GetPlayerPhoto(pShowScore[i].m_sUserID);

                if (pShowScore[i].m_sUserName.Equals(StaticInfo.m_pGameCenter.m_sLocalUserName))
                {
                    m_pShowUserScore[i].m_bIsPlayer = true;
                }
            }
            else
            {
                m_pShowUserScore[i].m_bHasScore = false;
            }
        }
    }

    /// <summary>
    /// Static flags for one-shot duel achievements, set by ReportResultNetwork. Being static, they
    /// are shared by all instances and outlive restarts.
    /// </summary>
    public static bool m_bGameCenter10Win = false;
    public static bool m_bGameCenter9Lose = false;
    public static bool m_bGameCenter5Disconnet = false;
    public static bool m_bGameCenter5Win = false;
    public static bool m_bGameCenterperfectWin = false;
    public static bool m_bGameCenter15secWin = false;

    /// <summary>
    /// Eat-object pools: one prefab and one screen target per EEatObj type, plus every token
    /// created. InitialEatObj builds them.
    /// </summary>
    protected GameObject[] m_pEatObjPrefab;
    protected Vector3[] m_vEatObjTo;
    protected List<AEatObj> m_pEatObjPool;

    /// <summary>
    /// Last result computed by the game-over methods; starts as a loss.
    /// </summary>
    public EResultType m_eGameResult = EResultType.ERT_Lose;
    [HideInInspector]
    public bool m_bResultCalced = false;
    /// <summary>
    /// Five rows built by BeforeScore for the score screen.
    /// </summary>
    public SShowScoreData[] m_pShowUserScore;

    /// <summary>
    /// Sets up the flying coin and Xmas tokens. It loads their prefabs, computes default screen
    /// targets inside the letterboxed canvas area, and pre-creates 20 of each. When the menu
    /// exists, the menu's own target fractions replace the defaults.
    /// </summary>
    public void InitialEatObj()
    {
        m_pEatObjPrefab = new GameObject[(int)EEatObj.EEO_Max];
        m_vEatObjTo = new Vector3[(int)EEatObj.EEO_Max];
        m_pEatObjPool = new List<AEatObj>();

        m_pEatObjPrefab[(int)EEatObj.EEO_Coin] = Resources.Load("EatObj/EatObjcCoin", typeof(GameObject)) as GameObject;
        m_pEatObjPrefab[(int)EEatObj.EEO_Xmas] = Resources.Load("EatObj/EatObjXmasBox", typeof(GameObject)) as GameObject;

        //先计算目标金币和圣诞老人出现的地方
        Vector2 vOffset = new Vector2(0f, 0f);
        Vector2 vSize = new Vector2(0f, 0f);
        // The canvas aspect decides letterboxing. A wider screen gets side bars (x offset), a
        // taller one top and bottom bars (y offset). Example: aspect 1.5 on a 2048 x 1536 screen
        // gives a 2048 x 1365.3 area offset by 85.3 in y.
        float fAspectBase = OCanvasManger.m_fWidth / OCanvasManger.m_fHeight;
        if ((float)Screen.width / (float)Screen.height > fAspectBase)
        {
            vOffset.x = (Screen.width - ((Screen.height * fAspectBase))) * 0.5f;
            vSize.x = Screen.height * fAspectBase;
            vSize.y = Screen.height;
        }
        else
        {
            vOffset.y = (Screen.height - ((Screen.width / fAspectBase))) * 0.5f;
            vSize.x = Screen.width;
            vSize.y = Screen.width / fAspectBase;
        }

        // Targets are fractions of that area. With the example above, the coin goes to 0.7 and 0.9
        // of it, giving (1433.6, 1314.1).
        Vector2 vCoinPos = vOffset + Vector2.Scale(vSize, new Vector2(0.7f, 0.9f));
        Vector2 vXMasPos = vOffset + Vector2.Scale(vSize, new Vector2(0.05f, 0.83f));
        m_vEatObjTo[(int)EEatObj.EEO_Coin] = new Vector3(vCoinPos.x, vCoinPos.y, 0f);
        m_vEatObjTo[(int)EEatObj.EEO_Xmas] = new Vector3(vXMasPos.x, vXMasPos.y, 0f);

        // 20 of each token are created up front; GetEatObj creates more only when all of a type
        // are showing.
        for (int i = 0; i < 20; ++i)
        {
            CreateEatObj(EEatObj.EEO_Coin);
            CreateEatObj(EEatObj.EEO_Xmas);
        }

        // Without a menu, the default fractions set above are kept.
        if (null != ScaleFormMainMenu.GetMenu())
        {
            ResetEatObjPos(ScaleFormMainMenu.GetMenu().m_v2XMasPos, ScaleFormMainMenu.GetMenu().m_v2CoinPos);
        }
    }

    /// <summary>
    /// Recomputes both token targets from fractions of the letterboxed canvas area, using the same
    /// aspect logic as InitialEatObj. If the target array is missing or not two long, it is
    /// reallocated first.
    /// </summary>
    public void ResetEatObjPos(Vector2 v2XMas, Vector2 v2Coin)
    {
        //先计算目标金币和圣诞老人出现的地方
        if (null == m_vEatObjTo || m_vEatObjTo.Length != 2)
        {
            m_vEatObjTo = new Vector3[(int)EEatObj.EEO_Max];
        }

        Vector2 vOffset = new Vector2(0f, 0f);
        Vector2 vSize = new Vector2(0f, 0f);
        float fAspectBase = OCanvasManger.m_fWidth / OCanvasManger.m_fHeight;
        if ((float)Screen.width / (float)Screen.height > fAspectBase)
        {
            vOffset.x = (Screen.width - ((Screen.height * fAspectBase))) * 0.5f;
            vSize.x = Screen.height * fAspectBase;
            vSize.y = Screen.height;
        }
        else
        {
            vOffset.y = (Screen.height - ((Screen.width / fAspectBase))) * 0.5f;
            vSize.x = Screen.width;
            vSize.y = Screen.width / fAspectBase;
        }

        Vector2 vCoinPos = vOffset + Vector2.Scale(vSize, v2Coin);
        Vector2 vXMasPos = vOffset + Vector2.Scale(vSize, v2XMas);
        m_vEatObjTo[(int)EEatObj.EEO_Coin] = new Vector3(vCoinPos.x, vCoinPos.y, 0f);
        m_vEatObjTo[(int)EEatObj.EEO_Xmas] = new Vector3(vXMasPos.x, vXMasPos.y, 0f);
    }

    /// <summary>
    /// Instantiates one token at (1230, 1230, 1230). Xmas tokens are turned 270 degrees about X.
    /// The name uses the invariant-culture pool count, and the token is tagged with its type and
    /// pooled.
    /// </summary>
    public AEatObj CreateEatObj(EEatObj eType)
    {
        GameObject pGO = Instantiate(m_pEatObjPrefab[(int)eType], new Vector3(1230f, 1230f, 1230f), Quaternion.identity) as GameObject;
        if( eType == EEatObj.EEO_Xmas )
        {
            pGO.transform.eulerAngles = new Vector3(270f , 0f , 0f);
        }
        pGO.name = eType.ToString() + m_pEatObjPool.Count.ToString(CultureInfo.InvariantCulture);
        AEatObj pResult = pGO.GetComponent<AEatObj>();
        pResult.m_eType = eType;
        m_pEatObjPool.Add(pResult);
        return pResult;
    }

    /// <summary>
    /// Returns the first token of the type whose m_fShowTime is below zero, meaning it is idle. If
    /// all are showing, it creates a new one.
    /// </summary>
    public AEatObj GetEatObj(EEatObj eType)
    {
        for (int i = 0; i < m_pEatObjPool.Count; ++i)
        {
            if (m_pEatObjPool[i].m_fShowTime < 0f && eType == m_pEatObjPool[i].m_eType)
            {
                return m_pEatObjPool[i];
            }
        }

        return CreateEatObj(eType);
    }

    public void LaunchEatObj(EEatObj eType, Vector3 vFrom)
    {
        // Flies an idle token from the world position to its type's screen target.
        GetEatObj(eType).Launch(vFrom, m_vEatObjTo[(int)eType]);
    }

    public void ResetEatObj()
    {
        // Hides every token and marks it idle with show time -1, so GetEatObj can reuse all of
        // them.
        for (int i = 0; i < m_pEatObjPool.Count; ++i)
        {
            m_pEatObjPool[i].renderer.enabled = false;
            m_pEatObjPool[i].m_fShowTime = -1f;
        }
    }
}
