/*
 * Drives a computer-controlled opponent once per tick. While it is not active, OnTick plays its
 * boost-away spiral. When it is active, OnTick scores a grid of floor positions for danger, moves
 * toward the best one, and decides whether to throw a bomb or use its supernature prop. Initial
 * builds the grid and the per-item-type danger weights, OnAIBorn raises the difficulty that gates
 * most choices, and HideAI parks the opponent above the level and sets the game's spawn timer. The
 * grid's Vector3 entries double as storage: x and z are cell centres, and y is the cell's current
 * score.
 */
using UnityEngine;

public class OAIController : OPlayerController
{	
	
	/// <summary>
	/// Grid size in cells: 15 across x and 10 across z, so 150 cells are scored per evaluation.
	/// </summary>
	public enum EAIConstant : byte
	{
		__kGridWidth  = 15,
		__kGridHeight = 10,
	}
	public Vector3[, ]	m_vDangerousGrid;
	public float[]			m_fDangerousRate;
	public ABloodLine	m_pBloodLine;
	protected int		m_iTickSep;
        private float		m_fLastRandomTime;
	public	EAIDiffcult	m_eDiff;
	public float			m_fLastFireBombTime;
	protected float		m_fSupperPowerColdDown;
        //==========================================================================================
        public OAIController()
        {
        }


        //=========================================================================================
        //初始化一個Player
        public override void Initial(APlayer pPlayer)
        {
            base.Initial(pPlayer);   

	    pPlayer.PlayerAnimation(APlayer.EAnimationState.EAS_Idle);

	    m_vDangerousGrid = new Vector3[(int)EAIConstant.__kGridWidth, (int)EAIConstant.__kGridHeight];
	    // Cell size is the full playable span divided by the cell count, and centres sit half a
	    // cell in from the edge. For example, if m_v2PlayerLimit.x were 15, fGap would be 2 and
	    // column 0 would be centred at x = -14, column 14 at x = 14.
	    float fGap = (ConstantValues.m_v2PlayerLimit.x*2)/(int)EAIConstant.__kGridWidth;
	    float fGapY = (ConstantValues.m_v2PlayerLimit.y*2)/(int)EAIConstant.__kGridHeight;
	    for(int i=0;i<(int)EAIConstant.__kGridWidth;i++)
	    {
	    	for(int j=0;j<(int)EAIConstant.__kGridHeight;j++)
	    	{
	    		m_vDangerousGrid[i, j] = new Vector3((i+0.5f)*fGap - ConstantValues.m_v2PlayerLimit.x, 0, (j+0.5f)*fGapY - ConstantValues.m_v2PlayerLimit.y);
	    	}
	    }
	            
	    // Danger weight per item type, indexed by the type's byte value; types not assigned here
	    // stay 0 and add no danger even when an item of that type is counted.
	    m_fDangerousRate = new float[42];
	    m_fDangerousRate[(byte)ItemBase.EItemType.EIT_Rocket] = 1000;
	    m_fDangerousRate[(byte)ItemBase.EItemType.EIT_Plane] = 300;
	    m_fDangerousRate[(byte)ItemBase.EItemType.EIT_PlaneGroup] = 300;
	    m_fDangerousRate[(byte)ItemBase.EItemType.EIT_Coin20] = 10;
	    m_fDangerousRate[(byte)ItemBase.EItemType.EIT_Bomb] = 300;
	    m_fDangerousRate[(byte)ItemBase.EItemType.EIT_Bomb_Fire] = 500;
	    m_fDangerousRate[(byte)ItemBase.EItemType.EIT_Bomb_Ice] = 500;
	    m_fDangerousRate[(byte)ItemBase.EItemType.EIT_Bomb_Flash] = 500;
	    m_fDangerousRate[(byte)ItemBase.EItemType.EIT_Bomb_Poison] = 500;
	    m_fDangerousRate[(byte)ItemBase.EItemType.EIT_Bomb_Stum] = 500;
	    m_fDangerousRate[(byte)ItemBase.EItemType.EIT_Bomb_Confuse] = 500;
	    m_fDangerousRate[(byte)ItemBase.EItemType.EIT_Bomb_Mag] = 500;
	    
	    pPlayer.transform.position = new Vector3(0, 500, 0);
	    
	    m_pBloodLine = pPlayer.m_pOwner.AttachBloodLine(pPlayer.gameObject, new Vector3(0, 1f, 2.5f), new Vector3(1, 1, 1));
	    m_pBloodLine.transform.localEulerAngles = new Vector3(15f, 180, 0);
            m_pBloodLine.Reset(pPlayer.GetHp());
        }
        
        public void OnAIBorn()
        {
        	// Each call raises the difficulty by one step, from None to Ease to Mid to Hard, and
        	// any further call leaves it at VeryHard.
        	if(m_eDiff==EAIDiffcult.EAD_None)
        	{
		m_eDiff = EAIDiffcult.EAD_Ease;
        	}
        	else if(m_eDiff == EAIDiffcult.EAD_Ease)
        	{
		m_eDiff = EAIDiffcult.EAD_Mid;
        	}
        	else if(m_eDiff == EAIDiffcult.EAD_Mid)
        	{
		m_eDiff = EAIDiffcult.EAD_Hard;
        	}
        	else
        	{
		m_eDiff = EAIDiffcult.EAD_VeryHard;
        	}
        }
        
        public override void OnTick(float fDeltaTime)
        {
            if (null == m_pPlayer)
                return;
            
	    // During training bomb sub-steps 6 and 7, the tutorial selector is scaled down and kept
	    // just above and in front of the opponent.
	    if(StaticInfo.m_pGame.m_bTrainningMode && StaticInfo.m_pGame.m_eTrainningState == ETrainningState.ETS_Bomb && StaticInfo.m_pGame.m_iTrainSubProgress < 8 && StaticInfo.m_pGame.m_iTrainSubProgress >= 6 && m_pPlayer.m_bGoGoGo)
	    {
	        StaticInfo.m_pGame.m_pSelecter.transform.localScale = new Vector3(0.5f, 0.25f, 0.5f);
	        StaticInfo.m_pGame.m_pSelecter.transform.position = m_pPlayer.transform.position + m_pPlayer.transform.up*1.5f + m_pPlayer.transform.forward*0.5f;
	    }
	    
	    
            // Full evaluation runs on one tick in four while the opponent is active: a tick that
            // evaluates sets m_iTickSep to 3, and the next three ticks only decrement it, call
            // MoveTo with the [0, 0] cell and false, and return. The timers decremented in the
            // methods called below therefore advance by one tick's delta per four ticks.
            if(m_iTickSep>0)
            {
            	m_iTickSep--;
		if(m_pPlayer.m_bGoGoGo)
		{
		    m_pPlayer.MoveTo(m_vDangerousGrid[0,0], false, fDeltaTime);
            	    return;
		}
            }
            m_iTickSep = 3;
            
            // While inactive, the skip counter never returns early, so the boost-away motion below
            // runs every tick; the blood line is set to 0.
            if(!m_pPlayer.m_bGoGoGo)
	    {
		m_pBloodLine.SetNow(0);
				    
		if(m_pPlayer.m_fBoostTime>0)
		{
			m_pPlayer.m_fBoostTime -= fDeltaTime;
			//Initial the progress.
	        	float Percent = Mathf.Clamp01(1f - m_pPlayer.m_fBoostTime/5f); //100%
	        	Vector3 vOldPos = m_pPlayer.transform.position;
	        	
	        	// A widening spiral: the angle sqrt(Percent)*8π makes four full turns and the
	        	// radius grows to 30. At Percent 0.25 the angle is 4π and the radius 7.5, giving
	        	// (0, 0, 7.5).
	        	Vector3 vIn = new Vector3(Mathf.Sin( Mathf.Sqrt(Percent)*8*Mathf.PI), 0, Mathf.Cos( Mathf.Sqrt(Percent)*8*Mathf.PI))*Percent*30;
	        	Vector3 vPowerIn = Percent*5f*Vector3.Scale(new Vector3(-1, 0, -1), m_pPlayer.m_vBoostStartOffset);
	        	// The vertical arc -60p² + 15p rises to 0.9375 at p = 0.125, is back to 0 at p =
	        	// 0.25 and reaches -45 at p = 1, while x and z drift opposite to the start offset,
	        	// up to five times its size.
	        	vPowerIn.y = -60*Percent*Percent + 15 * Percent;
	        	
	                m_pPlayer.transform.position = m_pPlayer.m_vBoostStartOffset + vIn + vPowerIn + new Vector3(0, StaticInfo.m_pGame.GetLevelY(), 0);
		    	// Faces along the step just taken, since 2*pos - oldPos lies one step further in
		    	// the same direction, then rolls at 360 degrees per second.
		    	m_pPlayer.transform.LookAt(2*m_pPlayer.transform.position - vOldPos, m_pPlayer.transform.up);
		    	m_pPlayer.transform.eulerAngles += new Vector3(0, 0, fDeltaTime*360);
		    	
		    	// Fires one coin whenever the remaining time crosses a multiple of 1/8 s, about
		    	// eight per second; for example, going from 2.13 to 2.11 s fires one, since
		    	// floor(17.04) is 17 and floor(16.88) is 16.
		    	if(StaticInfo.m_pCollect.IsUnlocked(ECollectionType.ECT_German) && !StaticInfo.m_pGame.m_bNativeDeul && Mathf.FloorToInt((m_pPlayer.m_fBoostTime+fDeltaTime)*8) != Mathf.FloorToInt(m_pPlayer.m_fBoostTime*8))
					StaticInfo.m_pGame.FireBullet( BulletPathPrepare.GetSkyStormBoostAwayCoin(m_pPlayer.transform.position, vIn) );

		    	if(m_pPlayer.m_fBoostTime <= 0) 
		    	{
		    		if(StaticInfo.m_pCollect.IsUnlocked(ECollectionType.ECT_German) && !StaticInfo.m_pGame.m_bNativeDeul)
		    		{
		    			for(int i=0;i<10;i++)
						StaticInfo.m_pGame.FireBullet( BulletPathPrepare.GetCoinOutStormPath(m_pPlayer.transform.position) );
		    		}
		    		HideAI();
		    	}
		}
		return;
	    }
            
            CalculateGridWeight(fDeltaTime);
            
            float fLevelY = StaticInfo.m_pGame.GetLevelY();
            // Bombs are only considered while the opponent is within 3 units vertically of the
            // level height from GetLevelY.
            if(Mathf.Abs(m_pPlayer.transform.position.y - fLevelY) < 3)
            	CheckAttackOption(fDeltaTime);
            
            CheckSupernatureOption(fDeltaTime);
            
            m_pBloodLine.SetNow(m_pPlayer.GetHp());
        }
        
        protected Vector3 GetGridRealPos(int iX, int iY)
        {
        	return new Vector3(0, 0, 0);
        }
        
        protected Vector3 GetGridPos(Vector3 vPos)
        {
        	return new Vector3(0, 0, 0);
        }
        
        //檢查每個點上的危險性
        protected void CalculateGridWeight(float fDeltaTime)
        {
        	// This random-move timer only runs down here, and the move step below re-arms it for 1
        	// to 2 s when it picks a random cell.
        	if(m_fLastRandomTime>0)
        		m_fLastRandomTime -= fDeltaTime;
        	
            for (int i = 0; i < (int)EAIConstant.__kGridWidth; i++)
            {
                for (int j = 0; j < (int)EAIConstant.__kGridHeight; j++)
                {
                    //危險值暫時全部設置為10000.
                    m_vDangerousGrid[i, j].y = 10000;
                }
            }
            
            // The height bands below are measured from the opponent's own height, not from
            // GetLevelY.
            float fLevelY = m_pPlayer.transform.position.y;
            bool bAffect = false;
            Vector3 vItemPos = new Vector3(0, 0, 0);
            ItemBase.EItemType eType = ItemBase.EItemType.EIT_None;
            float fDangerousCount =0;
            // Each flying item within the band can mark itself as affecting; planes add 1 to the
            // danger count and every other counted type adds 2. Difficulty gates which types
            // count: planes and Flash, Poison, Confuse and Mag from Mid up; Bomb, Fire, Ice and
            // Stum from Hard up; rockets at every level.
            foreach (ItemBase pItem in StaticInfo.m_pGame.m_pItemPool)
            {
                if (null == pItem)
                    continue;
		
		//僅計算活動中的物品.
		if(pItem.m_eItemState != ItemBase.EItemState.EIS_Flying)
		    continue;
		
                bAffect = false;

                vItemPos = pItem.transform.position;
		eType = pItem.m_eItemType;
		
		//目前只計算本地高度+-200的區間內
		if(vItemPos.y > fLevelY - 200 && vItemPos.y < fLevelY + 20)
		{
			//再計算飛機子彈炸彈乍現面的危險度
			if(pItem.m_eItemType == ItemBase.EItemType.EIT_Plane || pItem.m_eItemType == ItemBase.EItemType.EIT_PlaneGroup) //無止盡遊戲，飛機比較現實。
			{
				if(vItemPos.y > fLevelY - 80 && vItemPos.y < fLevelY + 5)
				{
					if(m_eDiff == EAIDiffcult.EAD_Mid || m_eDiff == EAIDiffcult.EAD_Hard || m_eDiff == EAIDiffcult.EAD_VeryHard)
					{
						fDangerousCount ++;
			                	bAffect = true;
					}
				}
			}
			//當三個炸彈一出現一定要算威脅.
	                if(!bAffect && (pItem.m_eItemType == ItemBase.EItemType.EIT_Bomb || pItem.m_eItemType == ItemBase.EItemType.EIT_Bomb_Fire || pItem.m_eItemType == ItemBase.EItemType.EIT_Bomb_Ice || pItem.m_eItemType == ItemBase.EItemType.EIT_Bomb_Stum))//自動爆炸的一律算
	                {
				if(m_eDiff == EAIDiffcult.EAD_Hard || m_eDiff == EAIDiffcult.EAD_VeryHard)
				{
					fDangerousCount += 2;
					bAffect = true;
				}
	                }
	                
	                if(!bAffect && (pItem.m_eItemType == ItemBase.EItemType.EIT_Bomb_Flash || pItem.m_eItemType == ItemBase.EItemType.EIT_Bomb_Poison || pItem.m_eItemType == ItemBase.EItemType.EIT_Bomb_Confuse || pItem.m_eItemType == ItemBase.EItemType.EIT_Bomb_Mag))//定時爆炸2.
	                {
				if(m_eDiff == EAIDiffcult.EAD_Mid || m_eDiff == EAIDiffcult.EAD_Hard || m_eDiff == EAIDiffcult.EAD_VeryHard)
				{
					fDangerousCount += 2;
					bAffect = true;
				}
	                }
		        
	                
	                if(!bAffect && pItem.m_eItemType == ItemBase.EItemType.EIT_Rocket && vItemPos.y < fLevelY + 3)
	                {
	                    // A rocket more than 50 units below is scored at its m_vOnPlanePos in x
	                    // and z, keeping its own height; an item that is not an ItemRocket keeps
	                    // its transform position.
	                    if(vItemPos.y <fLevelY -50 )
	                    {//敬請留意，火箭自己爆的時候是自己的position是在頂層，但是我方的位置仍然會算成在角色的位置計算危險度，一定要改正為實際爆炸才算。
		        	ItemRocket pRocket = pItem as ItemRocket;
		        	if(null != pRocket)
		        	{
		        		vItemPos = pRocket.m_vOnPlanePos;
		        		vItemPos.y = pItem.transform.position.y;
		        	}
	                    }
	                    fDangerousCount += 2;
	                    bAffect = true;
	                }
		}
		//給每個位置賦予火星
                if (bAffect)
                {
                    for (int i = 0; i < (int)EAIConstant.__kGridWidth; i++)
                    {
                        for (int j = 0; j < (int)EAIConstant.__kGridHeight; j++)
                        {
                            // Distance mixes the horizontal offset with a tenth of the height
                            // difference, then is clamped to 0.2..80. A rocket (weight 1000) 10
                            // units away at the same height lowers a cell by 1000/10*1000 =
                            // 100000; at 0.2 or closer the drop is 5000 times the weight, and
                            // beyond 80 it is 12.5 times.
                            Vector3 vDis = new Vector3(vItemPos.x - m_vDangerousGrid[i, j].x, (vItemPos.y-fLevelY)*0.1f, vItemPos.z - m_vDangerousGrid[i, j].z);

		        	m_vDangerousGrid[i, j].y -= 1000f/(Mathf.Clamp(vDis.magnitude, 0.2f, 80)) * m_fDangerousRate[(int)eType];
                        }
                    }     
                }
            }
            
            float fSortest = -1000000000;
            // Random.Range with integer bounds excludes the upper one, so the fallback cell is
            // column 0..13 and row 0..8, the same range the scan below covers.
            int iFit = Random.Range(0, (int)(EAIConstant.__kGridWidth-1));
            int iFit2 = Random.Range(0, (int)(EAIConstant.__kGridHeight-1));
            bool bRandom = false;
            // Escape scoring runs only when the count exceeds 1.8, so one plane alone (1) is
            // ignored, while two planes or any single bomb or rocket (2) trigger it; a confused or
            // flashed opponent skips it and uses the random cell.
            if(fDangerousCount>1.8f && m_pPlayer.m_fConfuseOn<=0 
            && m_pPlayer.m_fFlashOn <=0 )
            {
            	for (int i = 0; i < (int)EAIConstant.__kGridWidth-1; i++)
                {
                    for (int j = 0; j < (int)EAIConstant.__kGridHeight-1; j++)
                    {
                    	// The score is the cell's danger value minus 100 times the squared
                    	// horizontal distance, which favours near cells: a cell 3 units away loses
                    	// 900. The highest score wins, and bRandom is set once any cell beats the
                    	// -1e9 start.
                    	float tSortest = m_vDangerousGrid[i, j].y - Vector3.Scale(m_pPlayer.transform.position - m_vDangerousGrid[i, j], new Vector3(10, 0, 10)).sqrMagnitude;
                        if (tSortest > fSortest)
                        {
                            fSortest = tSortest;
                            iFit = i;
                            iFit2 = j;
                            bRandom = true;
                        }
                    }
                }
            }
            
		// When a cell was scored or the random timer has expired, MoveTo gets true; otherwise it
		// gets false and this call's random cell, which is drawn anew on every evaluation.
		if(bRandom || m_fLastRandomTime<=0)
		{
			if(!bRandom)
				m_fLastRandomTime = Random.Range(1f, 2f);
			m_pPlayer.MoveTo(m_vDangerousGrid[iFit, iFit2], true, fDeltaTime);
		}
		else
	            m_pPlayer.MoveTo(m_vDangerousGrid[iFit, iFit2], false, fDeltaTime);
        }
        
        public void HideAI()
        {
                if(null != m_pPlayer.m_pJatpack)
                {
                    m_pPlayer.m_pJatpack.BigExplode();
                    m_pPlayer.m_pJatpack.Gone();
                }
        	m_pPlayer.transform.position = new Vector3(0, 500, 0);
	    StaticInfo.m_pGame.m_fSpawnAITime = 20f;
        }
        
        public void CheckAttackOption(float fDeltaTime)
        {
        	// Attacks wait while the shop object exists and reports it cannot be used; a null
        	// m_pGoShop does not block.
        	if(null!=StaticInfo.m_pGame.m_pGoShop && !StaticInfo.m_pGame.m_pGoShop.CanUse())
			return;

        	// The cooldown runs down only here, so the tick on which it reaches zero or below
        	// still returns; the next evaluation proceeds.
        	if(m_fLastFireBombTime>0)
        	{
        		m_fLastFireBombTime -= fDeltaTime;
        		return;
        	}

		  if(!StaticInfo.m_pGame.m_pPlayer.m_bGoGoGo)
    			return;
        	// With difficulty still None, no branch matches, so nothing is thrown and no cooldown
        	// is set.
        	if(m_eDiff==EAIDiffcult.EAD_Ease)
        	{
        		m_fLastFireBombTime = UnityEngine.Random.Range(7f, 12f);
        		// Draws 0..3: on 0 nothing is thrown but the 7 to 12 s cooldown still applies, so
        		// a throw happens on three draws in four.
        		int j = UnityEngine.Random.Range(0, 4);
    				if(j==0)//Smoke
    				{
    				}else if(j==1)//Ice.
    				{
						SBulletInfo pInfo = ItemPropBase.GenerateBulletInfoAgainstPlayer(false);
						pInfo.m_eType = ItemBase.EItemType.EIT_Bomb_Ice;
						StaticInfo.m_pGame.FireBullet( pInfo );
						m_pPlayer.PlayerAnimation(APlayer.EAnimationState.EAS_Throw);
						StaticInfo.m_pSound.PlayEnemySound( EPlayerSound.EPS_Throw );
    				}else if(j==2)//Flash
    				{
						SBulletInfo pInfo = ItemPropBase.GenerateBulletInfoAgainstPlayer(false);
						pInfo.m_eType = ItemBase.EItemType.EIT_Bomb_Flash;
						StaticInfo.m_pGame.FireBullet( pInfo );
						m_pPlayer.PlayerAnimation(APlayer.EAnimationState.EAS_Throw);
						StaticInfo.m_pSound.PlayEnemySound( EPlayerSound.EPS_Throw );
    				}else if(j==3)//Stark
    				{
						SBulletInfo pInfo = ItemPropBase.GenerateBulletInfoAgainstPlayer(true);
						pInfo.m_eType = ItemBase.EItemType.EIT_Bomb_Stum;
						StaticInfo.m_pGame.FireBullet( pInfo );
						m_pPlayer.PlayerAnimation(APlayer.EAnimationState.EAS_Throw);
						StaticInfo.m_pSound.PlayEnemySound( EPlayerSound.EPS_Throw );
	    			}
        	}else
        	if(m_eDiff==EAIDiffcult.EAD_Mid)
        	{
        	  // When the target is in superman mode, Mid returns before setting a cooldown, so it
        	  // tries again on the next evaluation.
        	  if(StaticInfo.m_pGame.m_pPlayer.m_fSupermanOn>0)
        		return;
        		m_fLastFireBombTime = UnityEngine.Random.Range(5f, 10f);
        		int j = UnityEngine.Random.Range(0, 5);
    				if(j==0)
    				{
						SBulletInfo pInfo = ItemPropBase.GenerateBulletInfoAgainstPlayer(true);
						pInfo.m_eType = ItemBase.EItemType.EIT_Bomb_Confuse;
						StaticInfo.m_pGame.FireBullet( pInfo );
						m_pPlayer.PlayerAnimation(APlayer.EAnimationState.EAS_Throw);
						StaticInfo.m_pSound.PlayEnemySound( EPlayerSound.EPS_Throw );
    				}else if(j==1)
    				{
						SBulletInfo pInfo = ItemPropBase.GenerateBulletInfoAgainstPlayer(false);
						pInfo.m_eType = ItemBase.EItemType.EIT_Bomb_Ice;
						StaticInfo.m_pGame.FireBullet( pInfo );
						m_pPlayer.PlayerAnimation(APlayer.EAnimationState.EAS_Throw);
						StaticInfo.m_pSound.PlayEnemySound( EPlayerSound.EPS_Throw );
    				}else if(j==2)
    				{
						SBulletInfo pInfo = ItemPropBase.GenerateBulletInfoAgainstPlayer(false);
						pInfo.m_eType = ItemBase.EItemType.EIT_Bomb_Flash;
						StaticInfo.m_pGame.FireBullet( pInfo );
						m_pPlayer.PlayerAnimation(APlayer.EAnimationState.EAS_Throw);
						StaticInfo.m_pSound.PlayEnemySound( EPlayerSound.EPS_Throw );
    				}else if(j==3)
    				{
						SBulletInfo pInfo = ItemPropBase.GenerateBulletInfoAgainstPlayer(true);
						pInfo.m_eType = ItemBase.EItemType.EIT_Bomb_Stum;
						StaticInfo.m_pGame.FireBullet( pInfo );
						m_pPlayer.PlayerAnimation(APlayer.EAnimationState.EAS_Throw);
						StaticInfo.m_pSound.PlayEnemySound( EPlayerSound.EPS_Throw );
    				}else if(j==4)
    				{
						SBulletInfo pInfo = ItemPropBase.GenerateBulletInfoAgainstPlayer(true);
						pInfo.m_eType = ItemBase.EItemType.EIT_Bomb_Mag;
						StaticInfo.m_pGame.FireBullet( pInfo );
						m_pPlayer.PlayerAnimation(APlayer.EAnimationState.EAS_Throw);
						StaticInfo.m_pSound.PlayEnemySound( EPlayerSound.EPS_Throw );
    				}
        	}else
        	if(m_eDiff==EAIDiffcult.EAD_Hard || m_eDiff==EAIDiffcult.EAD_VeryHard)
        	{
        		if(StaticInfo.m_pGame.m_pPlayer.m_fSupermanOn>0)
        			return;
        		
			if(m_pPlayer.m_fConfuseOn>0 || m_pPlayer.m_fStumOn>0)
        			return;  
        			
        		// The cooldown is set before the distance test, so it applies even when neither
        		// branch below throws.
        		if(m_eDiff==EAIDiffcult.EAD_VeryHard)
        			m_fLastFireBombTime = UnityEngine.Random.Range(0.5f, 1.5f);
        		else
        			m_fLastFireBombTime = UnityEngine.Random.Range(2.5f, 5f);
    			// Within 6 units horizontally (squared distance 36), it throws Fire, Ice or Flash,
    			// but only if none of the target's mag, ice, confuse, stun or poison timers is
    			// above 0.5.
    			if(Vector3.Scale(StaticInfo.m_pGame.m_pPlayer.transform.position - m_pPlayer.transform.position, new Vector3(1, 0, 1)).sqrMagnitude<36)
    			{
    				if(StaticInfo.m_pGame.m_pPlayer.m_fMagOn <= 0.5f && StaticInfo.m_pGame.m_pPlayer.m_fIceOn <= 0.5f
    				    && StaticInfo.m_pGame.m_pPlayer.m_fConfuseOn <= 0.5f && StaticInfo.m_pGame.m_pPlayer.m_fStumOn <= 0.5f && StaticInfo.m_pGame.m_pPlayer.m_fPoisonOn <= 0.5f)
    				{
			        	int j = UnityEngine.Random.Range(0, 3);
		    				if(j==0)
		    				{
								SBulletInfo pInfo = ItemPropBase.GenerateBulletInfoAgainstPlayer(false);
								pInfo.m_eType = ItemBase.EItemType.EIT_Bomb_Fire;
								StaticInfo.m_pGame.FireBullet( pInfo );
    								m_pPlayer.PlayerAnimation(APlayer.EAnimationState.EAS_Throw);
								StaticInfo.m_pSound.PlayEnemySound( EPlayerSound.EPS_Throw );
		    				}else if(j==1)
		    				{
								SBulletInfo pInfo = ItemPropBase.GenerateBulletInfoAgainstPlayer(false);
								pInfo.m_eType = ItemBase.EItemType.EIT_Bomb_Ice;
								StaticInfo.m_pGame.FireBullet( pInfo );
    								m_pPlayer.PlayerAnimation(APlayer.EAnimationState.EAS_Throw);
								StaticInfo.m_pSound.PlayEnemySound( EPlayerSound.EPS_Throw );
		    				}else if(j==2)
		    				{
								SBulletInfo pInfo = ItemPropBase.GenerateBulletInfoAgainstPlayer(false);
								pInfo.m_eType = ItemBase.EItemType.EIT_Bomb_Flash;
								StaticInfo.m_pGame.FireBullet( pInfo );
    								m_pPlayer.PlayerAnimation(APlayer.EAnimationState.EAS_Throw);
								StaticInfo.m_pSound.PlayEnemySound( EPlayerSound.EPS_Throw );
		    				}
    				}
    			}else
    			if(StaticInfo.m_pGame.m_pPlayer.m_fIceOn>0 || StaticInfo.m_pGame.m_pPlayer.m_fConfuseOn>0
    			|| StaticInfo.m_pGame.m_pPlayer.m_fStumOn>0 || StaticInfo.m_pGame.m_pPlayer.m_fFlashOn>0)
    			{
    				if(StaticInfo.m_pGame.m_pPlayer.m_fStumOn<1 && StaticInfo.m_pGame.m_pPlayer.m_fMagOn<1
    				    && StaticInfo.m_pGame.m_pPlayer.m_fPoisonOn<1 && StaticInfo.m_pGame.m_pPlayer.m_fConfuseOn<1)
    				{
			        	int j = UnityEngine.Random.Range(0, 4);
		    				if(j==0)
		    				{
								SBulletInfo pInfo = ItemPropBase.GenerateBulletInfoAgainstPlayer(true);
								pInfo.m_eType = ItemBase.EItemType.EIT_Bomb_Mag;
								StaticInfo.m_pGame.FireBullet( pInfo );
    								m_pPlayer.PlayerAnimation(APlayer.EAnimationState.EAS_Throw);
								StaticInfo.m_pSound.PlayEnemySound( EPlayerSound.EPS_Throw );
		    				}else if(j==1)
		    				{
								SBulletInfo pInfo = ItemPropBase.GenerateBulletInfoAgainstPlayer(true);
								pInfo.m_eType = ItemBase.EItemType.EIT_Bomb_Confuse;
								StaticInfo.m_pGame.FireBullet( pInfo );
    								m_pPlayer.PlayerAnimation(APlayer.EAnimationState.EAS_Throw);
								StaticInfo.m_pSound.PlayEnemySound( EPlayerSound.EPS_Throw );
		    				}else if(j==2)
		    				{
								SBulletInfo pInfo = ItemPropBase.GenerateBulletInfoAgainstPlayer(true);
								pInfo.m_eType = ItemBase.EItemType.EIT_Bomb_Poison;
								StaticInfo.m_pGame.FireBullet( pInfo );
    								m_pPlayer.PlayerAnimation(APlayer.EAnimationState.EAS_Throw);
								StaticInfo.m_pSound.PlayEnemySound( EPlayerSound.EPS_Throw );
		    				}else if(j==3)
		    				{
								SBulletInfo pInfo = ItemPropBase.GenerateBulletInfoAgainstPlayer(true);
								pInfo.m_eType = ItemBase.EItemType.EIT_Bomb_Stum;
								StaticInfo.m_pGame.FireBullet( pInfo );
    								m_pPlayer.PlayerAnimation(APlayer.EAnimationState.EAS_Throw);
								StaticInfo.m_pSound.PlayEnemySound( EPlayerSound.EPS_Throw );
		    				}
    				}
    			}
			     
        	}
		
        }
        
        public void CheckSupernatureOption(float fDeltaTime)
        {
		if(m_fSupperPowerColdDown>0)
		{
		  m_fSupperPowerColdDown -= fDeltaTime;
		  return;
		}
		if(m_pPlayer.m_fConfuseOn>0 || m_pPlayer.m_fStumOn>0)
			return;
        	// Only Hard and VeryHard use the prop, and only when the opponent itself has a status
        	// timer running; after use the 12 s cooldown counts down on evaluating ticks only.
        	if(m_eDiff==EAIDiffcult.EAD_Hard || m_eDiff==EAIDiffcult.EAD_VeryHard) 
        	{
        	  if(m_pPlayer.m_fIceOn > 0 || m_pPlayer.m_fFlashOn > 0 || m_pPlayer.m_fMagOn > 0
      		      || m_pPlayer.m_fPoisonOn > 0 || m_pPlayer.m_fConfuseOn > 0 || m_pPlayer.m_fStumOn > 0)
      		  {
		    m_pPlayer.EatProp(EPropType.EIPT_SupperNature);
		    m_fSupperPowerColdDown = 12f;
    				m_pPlayer.PlayerAnimation(APlayer.EAnimationState.EAS_Throw);
		    StaticInfo.m_pSound.PlayEnemySound( EPlayerSound.EPS_Super );
    		  }
        	}
        }
}
