using UnityEngine;

/// <summary>
/// Tuning and configuration values. The 3D camera sits 15 units above the level and looks straight
/// down with a 60 degree field of view at a 960:640 aspect, so at the level it sees about ±13 in x
/// and ±8.7 in z; the play area below is kept inside that, and spawns start just outside it.
/// Only the fall speed, the full HP and the score multiplier change at run time.
/// </summary>
public static class ConstantValues
{
	// ----版本和服务器----
	public const string VERSION = "1.3";
	public const int SUBVERSION = 0;			// 0 = free, 1 = ad-free
	public const int VERSIONCODE = 13;
	public const string GAME = "ExampleGame";
	public const string STORE_URL_CN = "http://store.example/app/cn";
	public const string m_sFeedBackPage = "http://feedback.example/feedback/";
	// The menu appends "?device=<id>" to both.
	public const string m_sRewardCheck = "http://reward.example/reward/check.php";
	public const string m_sRewardGet = "http://reward.example/reward/get.php";

	// ----场地----
	// Half-extent of the play area: x is clamped to ±9 and z to ±6 (a 1.5 ratio like the screen,
	// and square cells in the AI's 15x10 danger grid). Birds start 1.5 to 2 times outside it.
	public static readonly Vector2 m_v2PlayerLimit = new Vector2(9.0f, 6.0f);
	// The fall runs along -y, away from the camera above.
	public static readonly Vector3 m_v3RealDownDir = new Vector3(0.0f, -1.0f, 0.0f);
	// Far background planes: x within ±100 and z from -150 to +225, 200 below the level, where
	// the view is about ±186 by ±124.
	public static readonly Vector3 m_vFarPanelLimit = new Vector3(100.0f, 150.0f, 0.0f);
	// Lens-flare axis point in HUD coordinates (origin at the screen centre): the flare runs from
	// the top-right corner through the centre.
	public static readonly Vector3 m_vFlareNormal = new Vector3(0.0f, 0.0f, 0.0f);

	// ----下落----
	public static float m_fDownSpeed = 10.0f;			// current fall speed, rebuilt each frame
	public const float m_fDownSpeedFull = 10.0f;		// base fall speed, difficulty adds up to 11

	// ----玩家----
	public static int m_iPlayerFullHP = 4;				// 4 + 2 per HP upgrade grade
	public static int m_iPlayerMutiplayer = 1;			// score multiplier (mission grade)
	public const float m_fPlayerFullPower = 100.0f;		// the menu shows energy out of 100
	public const float m_fPlayerDashPower = 20.0f;
	public const float m_fPlayerSlowDownPower = 10.0f;	// below this the player is tired (30% speed)
	public const float m_fPlayerPowerRecover = 5.0f;	// per second: empty to full in 20 s
	public const float m_fPlayerPowerChickenBustH = 4.0f;
	public const float m_fPlayerPowerChickenBustL = 2.0f;
	public const float m_fPlayerBulletSep = 0.5f;		// a turret's two barrels (0.2 s apart) hurt once
	public const float m_fDashTime = 0.4f;				// at 30 units/s this dash moves about 4.4 units
	public const float m_fDashSep = 0.3f;
	public const float m_fFullSmallTime = 10.0f;

	// ----道具和掉落----
	public const float m_fBombTime = 1.2f;				// arc throw
	public const float m_fBombQuickTime = 0.5f;			// must stay at or below 0.5 to take the straight drop
	public const float m_fBombUp = 6.0f;				// top of the arc above the level
	public const float m_fBombDown = -3.0f;				// landing height under the level
	public const float m_fBombQuickDown = -15.0f;		// one camera height below, where the airship's turrets are
	public const float m_fIceBombEffectTime = 5.0f;
	public const float m_fIceBombEffectRate = 0.3f;		// same 30% as a frozen player
	public const float m_fFlashBombEffectTime = 5.0f;
	public const float m_fFirstaidTime = 30.0f;
	public const int m_iXmasGiftNum = 5;				// planes shot per gift box

	// ----敌人的子弹----
	public const float m_fRocketSpeed = 60.0f;
	public const float m_fBulletSpeed = 40.0f;
	public const float m_fCannonBulletSpeed = 30.0f;

	// ----飞艇----
	// Each move lasts 30 s. A cannon pass moves for 7 s, holds still from 7 s to 23 s (its shots
	// come 11 s to about 23 s before the end) and leaves in the last 7 s, so the hold point is
	// the middle (0.5) of the LeftCannonLine path.
	public const float m_fAirShipTurnTimeCannon = 30.0f;
	public const float m_fAirShipCannonStopTime = 7.0f;
	public const float m_fAirShipCannonFireTime = 23.0f;
	// The rise: the gate opens 20 s before the end, bombs drop from 17 s to 7 s before it, and
	// the gate closes at 5 s.
	public const float m_fAirShipOpenGateTime = 20.0f;
	public const float m_fAirShipCloseGateTime = 5.0f;
	public const float m_fAirShipPosHeight = 20.0f;		// the ship flies 20 below the level (as at launch)
	public const float m_fAirShipIceBombTime = 5.0f;
	public const float m_fAirShipFlashBombTime = 5.0f;

	// ----黑洞----
	// The hole circles 15 below the level. Shots under 5 above it are pulled toward 8 above it,
	// and blow up once they rise past 5 while still below 12.
	public const float m_fBlackHoleEnterTime = 3.0f;
	public const float m_fBlackHoleRunningTime = 15.0f;
	public const float m_fBlackHoleOutTime = 3.0f;
	public const float m_fBlackHoleRadius = 5.0f;
	public const float m_fBlackHoleHeight = -15.0f;
	public const float m_fBlackHoleHeightAttract = 12.0f;
	public const float m_fBlackHoleHeightExplode = 5.0f;
	public const float m_fBlackHoleHeightAttractTarget = 8.0f;

	// ----台风----
	// Outer storm coins fly 1.5 radii (9 units), about the edge of the play area.
	public const float m_fTyphoonAttractTime = 2.0f;
	public const float m_fTyphoonRunningTime = 15.0f;
	public const float m_fTyphoonGoneTime = 4.0f;
	public const float m_fTyphoonGoneBackToRealityTime = 1.0f;
	public const float m_fTyphoonRunningRadius = 6.0f;
	public const float m_fTyphoonRunningHeightStart = -6.0f;
	public const float m_fTyphoonRunningHeightEnd = -2.0f;
	public const float m_fTyphoonGoneHeight = 50.0f;
}
