/*
 * Builds spawn trajectories for the game's flying items. Each static method fills a new
 * SBulletInfo with a start point, an end point, a flight time and an item type, or returns
 * SBulletInfo.invalid when shared game state in StaticInfo rules the spawn out. Many spawners
 * require the typhoon to be usable or flying; some also check silent timers, master mode, weather
 * or case flags. Rockets are aimed through GetBulletPath, which predicts where the player picked
 * by GetTargetPlayer will be and extends the flight line past that point. Positions come from
 * UnityEngine.Random around ConstantValues.m_v2PlayerLimit and the level height, so repeated calls
 * give different paths.
 */
using UnityEngine;

public class BulletPathPrepare {
	/// <summary>
	/// Holds no state: every method is static and reads or writes game state only through
	/// StaticInfo.
	/// </summary>
	public BulletPathPrepare()
	{
	}
	
	/// <summary>
	/// Returns a rocket that rises from 200 units below the level, 30 to 50 units left or right of
	/// centre, and is aimed at a target player.
	/// </summary>
	public static SBulletInfo GetRocketPath(){
		// Proceeds only while the typhoon can be used or is flying; if both are false, no spawn
		// happens. The same gate opens several methods below.
		if(!StaticInfo.m_pGame.m_pTyphoon.CanUse()&&StaticInfo.m_pGame.m_pTyphoon.m_eMode!=ItemTyphoon.ETyphoon_State.ETS_Flying){
			return SBulletInfo.invalid;
		}
		if(StaticInfo.m_pGame.m_fSilentTime>0){
			return SBulletInfo.invalid;
		}
		bool bFromLeft=false;
		// An airship that can be used leaves the side to a coin flip. Otherwise its cannon move
		// picks the side: left cannon means left, right cannon means right.
		if(StaticInfo.m_pGame.m_pAirShip.CanUse()){
			bFromLeft=(Random.Range(0f,1f)>0.5f);
		} else {
			if(StaticInfo.m_pGame.m_pAirShip.m_eMove==ItemAirShip.EAirShipMove.EASM_RightCannon){
				bFromLeft=false;
			} else if(StaticInfo.m_pGame.m_pAirShip.m_eMove==ItemAirShip.EAirShipMove.EASM_LeftCannon){
				bFromLeft=true;
			} else if(StaticInfo.m_pGame.m_pAirShip.m_eMove==ItemAirShip.EAirShipMove.EASM_Up||StaticInfo.m_pGame.m_pAirShip.m_eItemState==ItemBase.EItemState.EIS_BeforeGone){
				return SBulletInfo.invalid;
			}
		}	
		float fLevelY=StaticInfo.m_pGame.GetLevelY();
		if(bFromLeft){
			SBulletInfo pRocketSpawnInfo=new SBulletInfo(0);
			pRocketSpawnInfo.m_vStart=new Vector3(Random.Range(-50f,-30f),fLevelY-200f,Random.Range(-35f,35f));
			// Zero offset and angle aim straight at the predicted player position. Only the end
			// point and flight time are taken from the aimed path; start and type stay the
			// rocket's own.
			SBulletInfo pRocketInfo=GetBulletPath(pRocketSpawnInfo.m_vStart,GetTargetPlayer(),0,0,ConstantValues.m_fRocketSpeed);
			pRocketSpawnInfo.m_vEnd=pRocketInfo.m_vEnd;
			pRocketSpawnInfo.m_fFlyTime=pRocketInfo.m_fFlyTime;
			pRocketSpawnInfo.m_eType=ItemBase.EItemType.EIT_Rocket;
			return pRocketSpawnInfo;
		} else {
			SBulletInfo pRocketSpawnInfo=new SBulletInfo(0);
			pRocketSpawnInfo.m_vStart=new Vector3(Random.Range(30f,50f),fLevelY-200f,Random.Range(-35f,35f));
			SBulletInfo pRocketInfo=GetBulletPath(pRocketSpawnInfo.m_vStart,GetTargetPlayer(),0,0,ConstantValues.m_fRocketSpeed);
			pRocketSpawnInfo.m_vEnd=pRocketInfo.m_vEnd;
			pRocketSpawnInfo.m_fFlyTime=pRocketInfo.m_fFlyTime;
			pRocketSpawnInfo.m_eType=ItemBase.EItemType.EIT_Rocket;
			return pRocketSpawnInfo;
		}
	}
	
	/// <summary>
	/// Returns one plane that rises from 200 units below the level, 50 to 100 units to one side,
	/// over 4.5 to 5 seconds. Gating and side choice match GetRocketPath.
	/// </summary>
	public static SBulletInfo GetSinglePlanePath(){
		if(!StaticInfo.m_pGame.m_pTyphoon.CanUse()&&StaticInfo.m_pGame.m_pTyphoon.m_eMode!=ItemTyphoon.ETyphoon_State.ETS_Flying){
			return SBulletInfo.invalid;
		}
		if(StaticInfo.m_pGame.m_fSilentTime>0){
			return SBulletInfo.invalid;
		}
		bool bFromLeft=false;
		if(StaticInfo.m_pGame.m_pAirShip.CanUse()){
			bFromLeft=(Random.Range(0f,1f)>0.5f);
		} else {
			if(StaticInfo.m_pGame.m_pAirShip.m_eMove==ItemAirShip.EAirShipMove.EASM_RightCannon){
				bFromLeft=false;
			} else if(StaticInfo.m_pGame.m_pAirShip.m_eMove==ItemAirShip.EAirShipMove.EASM_LeftCannon){
				bFromLeft=true;
			} else if(StaticInfo.m_pGame.m_pAirShip.m_eMove==ItemAirShip.EAirShipMove.EASM_Up||StaticInfo.m_pGame.m_pAirShip.m_eItemState==ItemBase.EItemState.EIS_BeforeGone){
				return SBulletInfo.invalid;
			}
		}	
		float fLevelY=StaticInfo.m_pGame.GetLevelY();
		Vector3 vTargetSqure=new Vector3(0,0,0);
		float fEndY=30f;
		if(bFromLeft){
			SBulletInfo pPlaneSpawnInfo=new SBulletInfo(0);
			pPlaneSpawnInfo.m_vStart=new Vector3(Random.Range(-100f,-50f),fLevelY-200f,Random.Range(-80f,80f));
			pPlaneSpawnInfo.m_fFlyTime=Random.Range(4.5f,5f);
			// GetTargetSqure gives half-extents of the area the plane may aim at; the end point is
			// drawn in plus or minus those x and z values, 30 units above the level.
			vTargetSqure=GetTargetSqure(pPlaneSpawnInfo.m_vStart,pPlaneSpawnInfo.m_fFlyTime,fEndY);
			pPlaneSpawnInfo.m_vEnd=new Vector3(Random.Range(-vTargetSqure.x,vTargetSqure.x),fLevelY+fEndY,Random.Range(-vTargetSqure.z,vTargetSqure.z));
			pPlaneSpawnInfo.m_eType=ItemBase.EItemType.EIT_Plane;
			return pPlaneSpawnInfo;
		} else {
			SBulletInfo pPlaneSpawnInfo=new SBulletInfo(0);
			pPlaneSpawnInfo.m_vStart=new Vector3(Random.Range(50f,100f),fLevelY-200f,Random.Range(-80f,80f));
			pPlaneSpawnInfo.m_fFlyTime=Random.Range(4.5f,5f);
			vTargetSqure=GetTargetSqure(pPlaneSpawnInfo.m_vStart,pPlaneSpawnInfo.m_fFlyTime,fEndY);
			pPlaneSpawnInfo.m_vEnd=new Vector3(Random.Range(-vTargetSqure.x,vTargetSqure.x),fLevelY+fEndY,Random.Range(-vTargetSqure.z,vTargetSqure.z));
			pPlaneSpawnInfo.m_eType=ItemBase.EItemType.EIT_Plane;
			return pPlaneSpawnInfo;
		}
	}
	
	/// <summary>
	/// Returns three planes flying in formation: a lead from GetSinglePlanePath and two wingmen
	/// placed on opposite sides of it.
	/// </summary>
	public static SBulletInfo[] GetPlaneGroupPath(){
		SBulletInfo[] pResult=new SBulletInfo[3];
		
		pResult[0]=GetSinglePlanePath();
		pResult[0].m_eType=ItemBase.EItemType.EIT_PlaneGroup;
		// About 30% of groups spread apart (a draw above 0.7); the rest fly tighter.
		bool bSeperate=Random.Range(0f,1f)>0.7f;
		
		// Crossing world up with the lead's start gives a horizontal direction at right angles to
		// it. Example: a start of (-60, y, 0) gives (0, 0, 60), normalized to (0, 0, 1), then
		// scaled to 25 for a tight group.
		Vector3 vOffsetDir=Vector3.Cross(Vector3.up,pResult[0].m_vStart).normalized*(bSeperate?15f:25f);
		// In 70% of tight groups, the sideways spacing shrinks to 15% to 30% and 15 to 18 units of
		// height are added, so wingmen stack above and below the lead instead of beside it.
		if(!bSeperate&&Random.Range(0f,1f)>0.3f){
			vOffsetDir=vOffsetDir*Random.Range(0.15f,0.3f)+new Vector3(0,Random.Range(15f,18f),0);
		}
		// Spread groups drop both wingmen 12 units below the lead.
		Vector3 vUpOffset=bSeperate?new Vector3(0,-12f,0):new Vector3(0,0,0);
		pResult[1]=new SBulletInfo(0);
		// Start and end each take their own 1 to 2 multiplier, so a wingman's path is not exactly
		// parallel to the lead's.
		pResult[1].m_vStart=pResult[0].m_vStart+vOffsetDir*Random.Range(1.0f,2.0f)+vUpOffset;
		pResult[1].m_vEnd=pResult[0].m_vEnd+vOffsetDir*Random.Range(1.0f,2.0f)+vUpOffset;
		pResult[1].m_fFlyTime=pResult[0].m_fFlyTime;
		pResult[1].m_eType=ItemBase.EItemType.EIT_PlaneGroup;
		
		// The third plane begins as a copy of the lead, then moves to the side opposite the second
		// by subtracting the offset.
		pResult[2]=pResult[0];
		pResult[2].m_vStart=pResult[0].m_vStart-vOffsetDir*Random.Range(1.0f,2.0f)+vUpOffset;
		pResult[2].m_vEnd=pResult[0].m_vEnd-vOffsetDir*Random.Range(1.0f,2.0f)+vUpOffset;
		pResult[2].m_fFlyTime=pResult[0].m_fFlyTime;
		pResult[2].m_eType=ItemBase.EItemType.EIT_PlaneGroup;
		
		return pResult;
	}
	
	/// <summary>
	/// Returns a cloud drifting up from 100 units below the level across a wide area, 15 times the
	/// player limits, over 10 to 15 seconds.
	/// </summary>
	public static SBulletInfo GetCloudPath(){
		if(!StaticInfo.m_pGame.m_pTyphoon.CanUse()&&StaticInfo.m_pGame.m_pTyphoon.m_eMode!=ItemTyphoon.ETyphoon_State.ETS_Flying){
			return SBulletInfo.invalid;
		}
		// Snow and heavy snow suppress clouds.
		if(StaticInfo.m_pWeather.m_eCurrentWeather==EWeather.EW_Snow||StaticInfo.m_pWeather.m_eCurrentWeather==EWeather.EW_SnowHeavy){
			return SBulletInfo.invalid;
		}
		
		float fEndY=StaticInfo.m_pGame.GetLevelY();
		SBulletInfo pResult=new SBulletInfo(0);
		pResult.m_vStart=new Vector3(Random.Range(-ConstantValues.m_v2PlayerLimit.x,ConstantValues.m_v2PlayerLimit.x)*15,fEndY-100f,Random.Range(-ConstantValues.m_v2PlayerLimit.y,ConstantValues.m_v2PlayerLimit.y)*15);
		// The end depth falls between -4.5 and -9 times the player depth limit, so clouds finish
		// well on the negative-z side, 20 units above the level.
		pResult.m_vEnd=new Vector3(Random.Range(-ConstantValues.m_v2PlayerLimit.x,ConstantValues.m_v2PlayerLimit.x)*1.5f,fEndY+20f,Random.Range(-ConstantValues.m_v2PlayerLimit.y*3f,-ConstantValues.m_v2PlayerLimit.y*6f)*1.5f);
		pResult.m_fFlyTime=Random.Range(10f,15f);
		pResult.m_eType=ItemBase.EItemType.EIT_Cloud;
		return pResult;
	}
	
	/// <summary>
	/// Returns a score cloud that crosses the play area in 8 seconds. It starts 30 units below the
	/// level at positive z (1.5 to 2 times the depth limit) and ends 20 units above it at the
	/// mirrored negative z range. No gating applies.
	/// </summary>
	public static SBulletInfo GetScoreCloudPath(){
		float fEndY=StaticInfo.m_pGame.GetLevelY();
		SBulletInfo pResult=new SBulletInfo(0);
		pResult.m_vStart=new Vector3(Random.Range(-ConstantValues.m_v2PlayerLimit.x,ConstantValues.m_v2PlayerLimit.x),fEndY-30f,Random.Range(ConstantValues.m_v2PlayerLimit.y*1.5f,ConstantValues.m_v2PlayerLimit.y*2f));
		pResult.m_vEnd=new Vector3(Random.Range(-ConstantValues.m_v2PlayerLimit.x,ConstantValues.m_v2PlayerLimit.x),fEndY+20f,Random.Range(ConstantValues.m_v2PlayerLimit.y*1.5f,ConstantValues.m_v2PlayerLimit.y*2f)*-1);
		pResult.m_fFlyTime=8f;
		pResult.m_eType=ItemBase.EItemType.EIT_ScoreCloud;
		return pResult;
	}
	
	/// <summary>
	/// Aims a shot from vFrom at a player's predicted position. With linear travel from start to
	/// end over m_fFlyTime, it passes the prediction at fBackwardTime. A null player or either
	/// silent timer running gives invalid.
	/// </summary>
	public static SBulletInfo GetBulletPath(Vector3 vFrom,APlayer pPlayerTo,float fOffset,float fDegree,float fBulletSpeed){
		if(null==pPlayerTo) {
			return SBulletInfo.invalid;
		}
		if(StaticInfo.m_pGame.m_fSilentTime>0||StaticInfo.m_pGame.m_fSilentTime2>0){
			return SBulletInfo.invalid;
		}
		SBulletInfo pResult=new SBulletInfo(0);
		float fLevelY=StaticInfo.m_pGame.GetLevelY();
		
		pResult.m_vStart=vFrom;
		// The flight covers the climb to the level plus 80 extra units. Example: climbing 200 at
		// speed 40 gives (200+80)/40 = 7 seconds.
		pResult.m_fFlyTime=((fLevelY-vFrom.y)+80f)/fBulletSpeed;
		// Time for the shot to meet the level while the target drops at m_fDownSpeed. With
		// m_fDownSpeed 10 and speed 40: 200/(10+40) = 4 seconds.
		float fBackwardTime=(fLevelY-vFrom.y)/(ConstantValues.m_fDownSpeed+fBulletSpeed);
		// Predicted target: the player's current position lowered by the distance it descends in
		// that meeting time.
		Vector3 vOffsetTargetPos=pPlayerTo.transform.position-new Vector3(0,ConstantValues.m_fDownSpeed,0)*fBackwardTime;
		// fDegree is in radians measured from +z toward +x, so fDegree 0 shifts the aim point
		// fOffset units along +z.
		vOffsetTargetPos+=fOffset*new Vector3(Mathf.Sin(fDegree),0,Mathf.Cos(fDegree));
		// Extends the start-to-target line by fFlyTime/fBackwardTime; in the example, 7/4 = 1.75
		// times the distance to the predicted point.
		pResult.m_vEnd=pResult.m_fFlyTime/fBackwardTime*(vOffsetTargetPos-vFrom)+vFrom;
		pResult.m_eType=ItemBase.EItemType.EIT_Bullet;
		return pResult;
	}
	
	/// <summary>
	/// Same timing as GetBulletPath, but aims at the horizontal point vPos at the player's
	/// predicted height. No silent-time check is made here.
	/// </summary>
	public static SBulletInfo GetBulletPathPos(Vector3 vFrom,APlayer pPlayerTo,Vector3 vPos,float fBulletSpeed){
		if(null==pPlayerTo) {
			return SBulletInfo.invalid;
		}
		SBulletInfo pResult=new SBulletInfo(0);
		
		float fLevelY=StaticInfo.m_pGame.GetLevelY();
		
		pResult.m_vStart=vFrom;
		pResult.m_fFlyTime=((fLevelY-vFrom.y)+80f)/fBulletSpeed;
		float fBackwardTime=(fLevelY-vFrom.y)/(ConstantValues.m_fDownSpeed+fBulletSpeed);
		Vector3 vOffsetTargetPos=pPlayerTo.transform.position-new Vector3(0,ConstantValues.m_fDownSpeed,0)*fBackwardTime;
		vOffsetTargetPos.x=vPos.x;
		vOffsetTargetPos.z=vPos.z;
		pResult.m_vEnd=pResult.m_fFlyTime/fBackwardTime*(vOffsetTargetPos-vFrom)+vFrom;
		pResult.m_eType=ItemBase.EItemType.EIT_Bullet;
		return pResult;
	}
	
	/// <summary>
	/// Returns a first-aid item that flies in 5 seconds from just outside the play area to a point
	/// inside its central half. Typhoon gating and master mode block it.
	/// </summary>
	public static SBulletInfo GetFirstaidPath(){
		if(!StaticInfo.m_pGame.m_pTyphoon.CanUse()&&StaticInfo.m_pGame.m_pTyphoon.m_eMode!=ItemTyphoon.ETyphoon_State.ETS_Flying){
			return SBulletInfo.invalid;
		}
		if(StaticInfo.m_pGame.m_bMasterMode) {
			return SBulletInfo.invalid;
		}
		
		SBulletInfo pResult=new SBulletInfo(0);
		// Half the time it enters from the left or right edge at 1.5 times the width limit with
		// random depth; otherwise from the front or back edge at 1.5 times the depth limit with
		// random x. Heights here are 0, not relative to the level.
		pResult.m_vStart=
			(Random.Range(0f,1f)>0.5f)?
			new Vector3(((Random.Range(0f,1f)>0.5f)?1.5f:-1.5f)*ConstantValues.m_v2PlayerLimit.x,0,Random.Range(-ConstantValues.m_v2PlayerLimit.y,ConstantValues.m_v2PlayerLimit.y)):
			new Vector3(Random.Range(-ConstantValues.m_v2PlayerLimit.x,ConstantValues.m_v2PlayerLimit.x),0,((Random.Range(0f,1f)>0.5f)?1.5f:-1.5f)*ConstantValues.m_v2PlayerLimit.y);
		pResult.m_vEnd=new Vector3(0.5f*Random.Range(-ConstantValues.m_v2PlayerLimit.x,ConstantValues.m_v2PlayerLimit.x),0,0.5f*Random.Range(-ConstantValues.m_v2PlayerLimit.y,ConstantValues.m_v2PlayerLimit.y));
		pResult.m_fFlyTime=5f;
		pResult.m_eType=ItemBase.EItemType.EIT_FirstAid;
		return pResult;
	}
	
	/// <summary>
	/// Returns a gift box that flies in 5 seconds from outside the play area, on the negative-x,
	/// positive-z corner, to the central half of the area.
	/// </summary>
	public static SBulletInfo GetGiftPath(){
		if(!StaticInfo.m_pGame.m_pTyphoon.CanUse()&&StaticInfo.m_pGame.m_pTyphoon.m_eMode!=ItemTyphoon.ETyphoon_State.ETS_Flying){
			return SBulletInfo.invalid;
		}
		if(StaticInfo.m_pGame.m_bMasterMode) {
			return SBulletInfo.invalid;
		}
		
		SBulletInfo pResult=new SBulletInfo(0);
		pResult.m_vStart=new Vector3(Random.Range(-1f,-1.5f)*ConstantValues.m_v2PlayerLimit.x,0,Random.Range(1f,1.5f)*ConstantValues.m_v2PlayerLimit.y);
		pResult.m_vEnd=new Vector3(0.5f*Random.Range(-ConstantValues.m_v2PlayerLimit.x,ConstantValues.m_v2PlayerLimit.x),0,0.5f*Random.Range(-ConstantValues.m_v2PlayerLimit.y,ConstantValues.m_v2PlayerLimit.y));
		pResult.m_fFlyTime=5f;
		pResult.m_eType=ItemBase.EItemType.EIT_XmasBox;
		return pResult;
	}
	
	/// <summary>
	/// Returns an eatable first-aid item thrown from vSpawerPos to a random point in the play area,
	/// 10 units higher, within 1 to 2 seconds. An already spawned case or an eaten luck box blocks
	/// it.
	/// </summary>
	public static SBulletInfo GetFirstaidPathFromPos(Vector3 vSpawerPos){
		if(StaticInfo.m_pGame.m_bCaseSpawned||StaticInfo.m_pGame.m_bLuckBoxEat){
			return SBulletInfo.invalid;
		}		
		SBulletInfo pFirstaidInfo=new SBulletInfo(0);
		pFirstaidInfo.m_vStart=vSpawerPos;
		pFirstaidInfo.m_vEnd=new Vector3(Random.Range(-ConstantValues.m_v2PlayerLimit.x,ConstantValues.m_v2PlayerLimit.x),vSpawerPos.y+10f,Random.Range(-ConstantValues.m_v2PlayerLimit.y,ConstantValues.m_v2PlayerLimit.y));
		pFirstaidInfo.m_fFlyTime=Random.Range(1f,2f);
		pFirstaidInfo.m_eType=ItemBase.EItemType.EIT_EatableFirstaid;
		StaticInfo.m_pGame.m_bCaseSpawned=false;
		return pFirstaidInfo;
	}
	
	/// <summary>
	/// Same entry pattern and timing as GetFirstaidPath, for a black-hole launcher, without the
	/// master-mode check.
	/// </summary>
	public static SBulletInfo GetBlackHoleLauncherPath(){
		if(!StaticInfo.m_pGame.m_pTyphoon.CanUse()&&StaticInfo.m_pGame.m_pTyphoon.m_eMode!=ItemTyphoon.ETyphoon_State.ETS_Flying){
			return SBulletInfo.invalid;
		}
		SBulletInfo pResult=new SBulletInfo(0);
		pResult.m_vStart=
			(Random.Range(0f,1f)>0.5f)?
				new Vector3(((Random.Range(0f,1f)>0.5f)?1.5f:-1.5f)*ConstantValues.m_v2PlayerLimit.x,0,Random.Range(-ConstantValues.m_v2PlayerLimit.y,ConstantValues.m_v2PlayerLimit.y)):
				new Vector3(Random.Range(-ConstantValues.m_v2PlayerLimit.x,ConstantValues.m_v2PlayerLimit.x),0,((Random.Range(0f,1f)>0.5f)?1.5f:-1.5f)*ConstantValues.m_v2PlayerLimit.y);
		pResult.m_vEnd=new Vector3(0.5f*Random.Range(-ConstantValues.m_v2PlayerLimit.x,ConstantValues.m_v2PlayerLimit.x),0,0.5f*Random.Range(-ConstantValues.m_v2PlayerLimit.y,ConstantValues.m_v2PlayerLimit.y));
		pResult.m_fFlyTime=5f;
		pResult.m_eType=ItemBase.EItemType.EIT_BlackHoleLauncher;
		return pResult;
	}
	
	/// <summary>
	/// Same entry pattern and timing as GetBlackHoleLauncherPath, for a helper caller.
	/// </summary>
	public static SBulletInfo GetCallHelperLauncherPath(){
		if(!StaticInfo.m_pGame.m_pTyphoon.CanUse()&&StaticInfo.m_pGame.m_pTyphoon.m_eMode!=ItemTyphoon.ETyphoon_State.ETS_Flying){
			return SBulletInfo.invalid;
		}
		SBulletInfo pResult=new SBulletInfo(0);
		pResult.m_vStart=
		(Random.Range(0f,1f)>0.5f)?
			new Vector3(((Random.Range(0f,1f)>0.5f)?1.5f:-1.5f)*ConstantValues.m_v2PlayerLimit.x,0,Random.Range(-ConstantValues.m_v2PlayerLimit.y,ConstantValues.m_v2PlayerLimit.y)):
			new Vector3(Random.Range(-ConstantValues.m_v2PlayerLimit.x,ConstantValues.m_v2PlayerLimit.x),0,((Random.Range(0f,1f)>0.5f)?1.5f:-1.5f)*ConstantValues.m_v2PlayerLimit.y);
		pResult.m_vEnd=new Vector3(0.5f*Random.Range(-ConstantValues.m_v2PlayerLimit.x,ConstantValues.m_v2PlayerLimit.x),0,0.5f*Random.Range(-ConstantValues.m_v2PlayerLimit.y,ConstantValues.m_v2PlayerLimit.y));
		pResult.m_fFlyTime=5f;
		pResult.m_eType=ItemBase.EItemType.EIT_HelperCaller;
		return pResult;
	}
	
	/// <summary>
	/// Returns a bird that glides in 15 seconds from outside the play area toward its central 30%.
	/// </summary>
	public static SBulletInfo GetBirdPath(){
		if(!StaticInfo.m_pGame.m_pTyphoon.CanUse()&&StaticInfo.m_pGame.m_pTyphoon.m_eMode!=ItemTyphoon.ETyphoon_State.ETS_Flying) {
			return SBulletInfo.invalid;
		}
		SBulletInfo pResult=new SBulletInfo(0);
		// Each axis independently picks a side and a factor of 1.5 to 2 times its limit, so birds
		// start beyond a corner region.
		pResult.m_vStart=new Vector3(((Random.Range(0f,1f)>0.5f)?Random.Range(1.5f,2f):Random.Range(-2f,-1.5f))*ConstantValues.m_v2PlayerLimit.x,0,((Random.Range(0f,1f)>0.5f)?Random.Range(1.5f,2f):Random.Range(-2f,-1.5f))*ConstantValues.m_v2PlayerLimit.y);
		pResult.m_vEnd=new Vector3(0.3f*Random.Range(-ConstantValues.m_v2PlayerLimit.x,ConstantValues.m_v2PlayerLimit.x),0,0.3f*Random.Range(-ConstantValues.m_v2PlayerLimit.y,ConstantValues.m_v2PlayerLimit.y));
		pResult.m_fFlyTime=15f;
		pResult.m_eType=ItemBase.EItemType.EIT_Bird;
		return pResult;
	}
	
	/// <summary>
	/// Drops a bomb from vStart to a random point in the play area, 2 * m_fDownSpeed below the
	/// level, in 2 seconds.
	/// </summary>
	public static SBulletInfo GetBombPath(Vector3 vStart){
		SBulletInfo pResult=new SBulletInfo(0);
		float fEndY=StaticInfo.m_pGame.GetLevelY();
		pResult.m_vStart=vStart;
		pResult.m_vEnd=new Vector3(Random.Range(-ConstantValues.m_v2PlayerLimit.x,ConstantValues.m_v2PlayerLimit.x),fEndY-ConstantValues.m_fDownSpeed*2f,Random.Range(-ConstantValues.m_v2PlayerLimit.y,ConstantValues.m_v2PlayerLimit.y));
		pResult.m_fFlyTime=2f;
		pResult.m_eType=ItemBase.EItemType.EIT_Bomb;
		return pResult;
	}
	
	/// <summary>
	/// Returns a background plane that travels in 15 seconds from the negative far-panel depth to
	/// 1.5 times the positive one. It moves 80 to 120 units sideways and sinks a further 20 *
	/// m_fDownSpeed.
	/// </summary>
	public static SBulletInfo GetFarPanelPlanePath(){
		SBulletInfo pResult=new SBulletInfo(0);
		float fEndY=StaticInfo.m_pGame.GetLevelY();
		pResult.m_vStart=new Vector3(Random.Range(-ConstantValues.m_vFarPanelLimit.x,ConstantValues.m_vFarPanelLimit.x),fEndY-200,-ConstantValues.m_vFarPanelLimit.y);
		pResult.m_vEnd=new Vector3(pResult.m_vStart.x+(Random.Range(0f,1f)>0.5f?Random.Range(80f,120f):Random.Range(-120f,-80f)),fEndY-200-ConstantValues.m_fDownSpeed*20f,ConstantValues.m_vFarPanelLimit.y*1.5f);
		pResult.m_fFlyTime=15f;
		pResult.m_eType=ItemBase.EItemType.EIT_FarPanelPlane;
		return pResult;
	}
	
	/// <summary>
	/// Moves a star from vSpawerPos up 2 units and sideways in 0.5 seconds. The direction follows
	/// half the typhoon's current angle.
	/// </summary>
	public static SBulletInfo GetStarPosInsideStorm(Vector3 vSpawerPos){
		SBulletInfo pResult=new SBulletInfo(0);
		pResult.m_vStart=vSpawerPos;
		
		// Example: a typhoon angle of 0 gives a sideways shift of (0, 0, 0.3 *
		// m_fTyphoonRunningRadius).
		float fCurrentDegree=StaticInfo.m_pGame.m_pTyphoon.m_fCurrentDegree*0.5f;
		Vector3 vEndShift=new Vector3(Mathf.Sin(fCurrentDegree),0,Mathf.Cos(fCurrentDegree))*ConstantValues.m_fTyphoonRunningRadius*0.3f;
		
		pResult.m_vEnd=pResult.m_vStart+new Vector3(0,2,0)+vEndShift;
		pResult.m_fFlyTime=0.5f;
		pResult.m_eType=ItemBase.EItemType.EIT_Star;
		return pResult;
	}
	
	/// <summary>
	/// Returns a star that appears at a random point 30 units below the level and rises 1 unit over
	/// 1 to 2 seconds.
	/// </summary>
	public static SBulletInfo GetStarPosOutsideStorm(){
		SBulletInfo pResult=new SBulletInfo(0);
		
		float fEndY=StaticInfo.m_pGame.GetLevelY();
		pResult.m_vStart=new Vector3(Random.Range(-ConstantValues.m_v2PlayerLimit.x,ConstantValues.m_v2PlayerLimit.x),fEndY-30f,Random.Range(-ConstantValues.m_v2PlayerLimit.y,ConstantValues.m_v2PlayerLimit.y));
		pResult.m_vEnd=pResult.m_vStart+new Vector3(0,1,0);
		pResult.m_fFlyTime=Random.Range(1f,2f);
		pResult.m_eType=ItemBase.EItemType.EIT_Star;
		return pResult;
	}
	
	/// <summary>
	/// Sends a coin from vSpawerPos to a random point in the play area at the same height, in 1 to
	/// 2 seconds.
	/// </summary>
	public static SBulletInfo GetCoinOutStormPath(Vector3 vSpawerPos){
		SBulletInfo pCoinInfo=new SBulletInfo(0);
		pCoinInfo.m_vStart=vSpawerPos;
		pCoinInfo.m_vEnd=new Vector3(Random.Range(-ConstantValues.m_v2PlayerLimit.x,ConstantValues.m_v2PlayerLimit.x),vSpawerPos.y,Random.Range(-ConstantValues.m_v2PlayerLimit.y,ConstantValues.m_v2PlayerLimit.y));
		pCoinInfo.m_fFlyTime=Random.Range(1f,2f);
		pCoinInfo.m_eType=ItemBase.EItemType.EIT_Coin20;
		return pCoinInfo;
	}	
	/// <summary>
	/// Throws a case like GetFirstaidPathFromPos, but a native duel also blocks it.
	/// </summary>
	public static SBulletInfo GetCasePath(Vector3 vSpawerPos){
		if(StaticInfo.m_pGame.m_bCaseSpawned||StaticInfo.m_pGame.m_bLuckBoxEat||StaticInfo.m_pGame.m_bNativeDeul){
			return SBulletInfo.invalid;
		}
		SBulletInfo pCaseInfo=new SBulletInfo(0);
		pCaseInfo.m_vStart=vSpawerPos;
		pCaseInfo.m_vEnd=new Vector3(Random.Range(-ConstantValues.m_v2PlayerLimit.x,ConstantValues.m_v2PlayerLimit.x),vSpawerPos.y+10f,Random.Range(-ConstantValues.m_v2PlayerLimit.y,ConstantValues.m_v2PlayerLimit.y));
		pCaseInfo.m_fFlyTime=Random.Range(1f,2f);
		pCaseInfo.m_eType=ItemBase.EItemType.EIT_Case;
		StaticInfo.m_pGame.m_bCaseSpawned=false;
		return pCaseInfo;
	}	
	/// <summary>
	/// Moves a coin from vSpawerPos up 2 units and sideways in 0.5 seconds, using the same
	/// typhoon-angle shift as GetStarPosInsideStorm.
	/// </summary>
	public static SBulletInfo GetCoinInStormPath(Vector3 vSpawerPos,bool bOutRing){
		SBulletInfo pCoinInfo=new SBulletInfo(0);
		pCoinInfo.m_vStart=vSpawerPos;
		float fCurrentDegree=StaticInfo.m_pGame.m_pTyphoon.m_fCurrentDegree*0.5f;
		Vector3 vEndShift=new Vector3(Mathf.Sin(fCurrentDegree),0,Mathf.Cos(fCurrentDegree))*ConstantValues.m_fTyphoonRunningRadius*0.3f;
		// The outer-ring direction is the shift reversed and scaled by 5: -1.5 times the radius
		// instead of +0.3.
		Vector3 vOutDir=vEndShift*-5f;
		if(!bOutRing){
			pCoinInfo.m_vEnd=pCoinInfo.m_vStart+new Vector3(0,2,0)+vEndShift;
		} else {
			pCoinInfo.m_vEnd=pCoinInfo.m_vStart+new Vector3(0,2,0)+vOutDir;
		}
		
		pCoinInfo.m_fFlyTime=0.5f;
		pCoinInfo.m_eType=ItemBase.EItemType.EIT_Coin20;
		return pCoinInfo;
	}
	
	/// <summary>
	/// Places a ring coin that stays still, with start equal to end, 8 units below the spawner per
	/// index: index 0 at the spawner, index 2 16 units down. It is tagged with iTargetID.
	/// </summary>
	public static SBulletInfo GetCoinForRingPath(Vector3 vSpawerPos,int iIndex,int iTargetID){
		SBulletInfo pCoinInfo=new SBulletInfo(0);
		pCoinInfo.m_vStart=vSpawerPos-new Vector3(0,8*iIndex,0);
		pCoinInfo.m_vEnd=vSpawerPos-new Vector3(0,8*iIndex,0);
		
		pCoinInfo.m_fFlyTime=0.05f;
		pCoinInfo.m_eType=ItemBase.EItemType.EIT_Coin20;
		pCoinInfo.m_iTargetID=iTargetID;
		return pCoinInfo;
	}
	
	/// <summary>
	/// Sends a coin in 3 seconds from the AI position to the AI's height, 7 units from the world's
	/// vertical axis in vDir's horizontal direction.
	/// </summary>
	public static SBulletInfo GetSkyStormBoostAwayCoin(Vector3 vAIPos,Vector3 vDir){
		SBulletInfo pCoinInfo=new SBulletInfo(0);
		pCoinInfo.m_vStart=vAIPos;
		// The result is measured from x = z = 0, not from vAIPos. A vDir with no horizontal part
		// normalizes to zero and ends on the axis itself.
		pCoinInfo.m_vEnd=Vector3.Scale(vDir,new Vector3(1f,0f,1f)).normalized*(7f)+new Vector3(0f,vAIPos.y,0f);
		pCoinInfo.m_fFlyTime=3f;
		pCoinInfo.m_eType=ItemBase.EItemType.EIT_Coin20;
		return pCoinInfo;
	}
	
	/// <summary>
	/// Picks the player aimed shots should track. Only players with m_bGoGoGo set count. Returns
	/// null when no player qualifies.
	/// </summary>
	public static APlayer GetTargetPlayer(){
		// In a native duel, if both players are active, each is picked with even odds; otherwise
		// the one active player is picked.
		if(StaticInfo.m_pGame.m_bNativeDeul){
			if(null!=StaticInfo.m_pGame.m_pPlayer&&StaticInfo.m_pGame.m_pPlayer.m_bGoGoGo&&null!=StaticInfo.m_pGame.m_pOpPlayer&&StaticInfo.m_pGame.m_pOpPlayer.m_bGoGoGo){
				return Random.Range(0f,1f)>0.5f?StaticInfo.m_pGame.m_pPlayer:StaticInfo.m_pGame.m_pOpPlayer;
			} else if(null!=StaticInfo.m_pGame.m_pPlayer&&StaticInfo.m_pGame.m_pPlayer.m_bGoGoGo){
				return StaticInfo.m_pGame.m_pPlayer;
			} else if(null!=StaticInfo.m_pGame.m_pOpPlayer&&StaticInfo.m_pGame.m_pOpPlayer.m_bGoGoGo){
				return StaticInfo.m_pGame.m_pOpPlayer;
			}
		}
		// Outside a duel, only the local player can be targeted.
		if(null!=StaticInfo.m_pGame.m_pPlayer&&StaticInfo.m_pGame.m_pPlayer.m_bGoGoGo){
			return StaticInfo.m_pGame.m_pPlayer;
		}
		return null;
	}
	
	/// <summary>
	/// Projects from vFrom to the play-area corner (width limit, depth limit) the same way
	/// GetBulletPath projects to a player. The caller uses the x and z of the result as
	/// half-extents. The divisions assume fToY differs from vFrom.y and fFlyingTime is nonzero.
	/// </summary>
	public static Vector3 GetTargetSqure(Vector3 vFrom,float fFlyingTime,float fToY){
		float fUY=fToY - vFrom.y;
		float fUpSpeed=fUY/fFlyingTime;
		// Meeting time between a climb at fUpSpeed and the corner descending at m_fDownSpeed.
		float fBackTime=fUY/(fUpSpeed+ConstantValues.m_fDownSpeed);
		Vector3 vOffsetTargetPos=new Vector3(ConstantValues.m_v2PlayerLimit.x,StaticInfo.m_pGame.GetLevelY(),ConstantValues.m_v2PlayerLimit.y)-new Vector3(0,ConstantValues.m_fDownSpeed,0)*fBackTime;
		// (fUpSpeed+m_fDownSpeed)/fUpSpeed equals fFlyingTime/fBackTime, so the line is extended
		// by the same ratio GetBulletPath uses.
		Vector3 vResult=(fUpSpeed+ConstantValues.m_fDownSpeed)/fUpSpeed*(vOffsetTargetPos-vFrom)+vFrom;
		return vResult;
	}
	
	/// <summary>
	/// Throws a banana bomb from the local player's bomb launch position to a random point in the
	/// play area at the same height, over 1.5 times the bomb time. m_pPlayer must be set.
	/// </summary>
	public static SBulletInfo GetBananaPath(){
		SBulletInfo pResult=new SBulletInfo(0);
		pResult.m_iLauncher=1;
		pResult.m_vStart=StaticInfo.m_pGame.m_pPlayer.GetBombLaunchPos();
		pResult.m_fFlyTime=ConstantValues.m_fBombTime*1.5f;
		pResult.m_vEnd=new Vector3(Random.Range(-ConstantValues.m_v2PlayerLimit.x,ConstantValues.m_v2PlayerLimit.x),pResult.m_vStart.y,Random.Range(-ConstantValues.m_v2PlayerLimit.y,ConstantValues.m_v2PlayerLimit.y));
		pResult.m_eType=ItemBase.EItemType.EIT_Bomb_Banana;
		return pResult;
	}
	
	/// <summary>
	/// Pulls a coin in 1 second toward the vertical axis, keeping its height. Example: (20, y, -40)
	/// ends at (3, y, -6).
	/// </summary>
	public static SBulletInfo GetCoinTrainPath(Vector3 vSpawerPos){
		SBulletInfo pResult=new SBulletInfo(0);
		pResult.m_vStart=vSpawerPos;
		pResult.m_vEnd=Vector3.Scale(vSpawerPos,new Vector3(1f,0f,1f))*(0.15f)+new Vector3(0f,vSpawerPos.y,0f);
		pResult.m_fFlyTime=1f;
		pResult.m_eType=ItemBase.EItemType.EIT_Coin20;
		return pResult;
	}	
	
	/// <summary>
	/// Places coins of a spiral. fCurrentDegree holds m_fLevelY here and is used only as a height.
	/// Coin iIndex sits at angle fRandomPhase + 0.6 * iIndex and 20 + 15 * iIndex units below it.
	/// </summary>
	public static SBulletInfo GetCoinInStormPath(int iIndex,float fRandomPhase){
		SBulletInfo pCoinInfo=new SBulletInfo(0);
		float fCurrentDegree=StaticInfo.m_pGame.m_fLevelY;
		// The start lies on a circle of radius 30 + 15 * iIndex. Example: iIndex 2 gives radius
		// 60, height 50 below, and a 2.5 second flight.
		pCoinInfo.m_vStart=new Vector3(Mathf.Sin(fRandomPhase+iIndex*0.6f),0,Mathf.Cos(fRandomPhase+iIndex*0.6f))*(30.0f+15.0f*iIndex)+new Vector3(0,fCurrentDegree-20-iIndex*15,0);
		// Every end lies on the same ellipse, 11 units across x and 8 across z, so later coins
		// travel farther but take longer.
		pCoinInfo.m_vEnd=new Vector3(Mathf.Sin(fRandomPhase+iIndex*0.6f)*11f,0,Mathf.Cos(fRandomPhase+iIndex*0.6f)*8f)+new Vector3(0,fCurrentDegree-20-iIndex*15,0);
		pCoinInfo.m_fFlyTime=0.5f+1.0f*iIndex;
		pCoinInfo.m_eType=ItemBase.EItemType.EIT_Coin20;
		return pCoinInfo;
	}
	
	/// <summary>
	/// Same gating, entry pattern and timing as GetFirstaidPath, for a console prop.
	/// </summary>
	public static SBulletInfo GetConsolePropPath(){
		if(!StaticInfo.m_pGame.m_pTyphoon.CanUse()&&StaticInfo.m_pGame.m_pTyphoon.m_eMode!=ItemTyphoon.ETyphoon_State.ETS_Flying) {
			return SBulletInfo.invalid;
		}
		if(StaticInfo.m_pGame.m_bMasterMode) {
			return SBulletInfo.invalid;
		}		
		SBulletInfo pResult=new SBulletInfo(0);
		pResult.m_vStart=
			(Random.Range(0f,1f)>0.5f)?
				new Vector3(((Random.Range(0f,1f)>0.5f)?1.5f:-1.5f)*ConstantValues.m_v2PlayerLimit.x,0,Random.Range(-ConstantValues.m_v2PlayerLimit.y,ConstantValues.m_v2PlayerLimit.y)):
				new Vector3(Random.Range(-ConstantValues.m_v2PlayerLimit.x,ConstantValues.m_v2PlayerLimit.x),0,((Random.Range(0f,1f)>0.5f)?1.5f:-1.5f)*ConstantValues.m_v2PlayerLimit.y);
		pResult.m_vEnd=new Vector3(0.5f*Random.Range(-ConstantValues.m_v2PlayerLimit.x,ConstantValues.m_v2PlayerLimit.x),0,0.5f*Random.Range(-ConstantValues.m_v2PlayerLimit.y,ConstantValues.m_v2PlayerLimit.y));
		pResult.m_fFlyTime=5f;
		pResult.m_eType=ItemBase.EItemType.EIT_ConsoleProp;
		return pResult;
	}
	
	/// <summary>
	/// Spawns an item of any given type 45 units below the level at a random point in the play
	/// area, rising 1 unit over 1 to 2 seconds.
	/// </summary>
	public static SBulletInfo GetSimpleEatable(ItemBase.EItemType eType){
		SBulletInfo pResult=new SBulletInfo(0);
		float fEndY=StaticInfo.m_pGame.GetLevelY();
		pResult.m_vStart=new Vector3(Random.Range(-ConstantValues.m_v2PlayerLimit.x,ConstantValues.m_v2PlayerLimit.x),fEndY-45f,Random.Range(-ConstantValues.m_v2PlayerLimit.y,ConstantValues.m_v2PlayerLimit.y));
		pResult.m_vEnd=pResult.m_vStart+new Vector3(0,1,0);
		pResult.m_fFlyTime=Random.Range(1f,2f);
		pResult.m_eType=eType;
		return pResult;
	}
}
