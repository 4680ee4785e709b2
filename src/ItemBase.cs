/*
 * Base behaviour for pooled game items. An item waits in EIS_Hide, where CanUse reports it free;
 * FixComponents puts it there and stores the owning manager. Launch switches it to EIS_Flying with
 * a fresh lifetime and launcher, OnTick advances lifetime and sound pitch each frame, and Gone
 * stops every sound and returns it to EIS_Hide. Subclasses override the hit, proximity and explode
 * hooks, whose base versions do nothing or return defaults. Sounds live in m_pSounds, indexed by
 * channel; each playback method first asks the shared sound manager and plays only if the source
 * is then enabled.
 */
using UnityEngine;

public class ItemBase : MonoBehaviour {
			public enum EItemState
			{
				EIS_None,
				EIS_Flying,		// Can be hitted or hit player
				EIS_BeforeGone,	// Can be hitted , cannot hit player
				EIS_Hide,		// Nothing
				EIS_Launched,
			};
			public enum EItemType
			{
				EIT_None,
				EIT_Rocket,
				EIT_Plane,
				EIT_PlaneGroup,
				EIT_AirShip,
				EIT_Typhoon,
				EIT_BlackHole,
				EIT_FirstAid,
				EIT_Bird,
				EIT_BlackHoleLauncher,
				EIT_HelperCaller,
				EIT_BulletAll,
				EIT_Bullet,
				EIT_Bomb,
				EIT_Cloud,
				EIT_MasterModeObj,
				EIT_ScoreCloud,
				EIT_FarPanelPlane,
				EIT_Coin20,
				EIT_Coin50,
				EIT_Coin80,
				EIT_Coin100,
				EIT_Star,
				EIT_Case,
				EIT_EatableFirstaid,
				EIT_Bomb_Fire,
				EIT_Bomb_Ice,
				EIT_Bomb_Stum,
				EIT_Bomb_Flash,
				EIT_Bomb_Poison,
				EIT_Bomb_Confuse,
				EIT_Bomb_Mag,
				EIT_Bomb_Banana,
				EIT_Ring,
				EIT_SmallRocket,
				EIT_XmasBox,
				EIT_GoShop,
				EIT_ConsoleProp,
				EIT_CapsureBlue,
				EIT_TickBomb,
				EIT_BigStorm,
				EIT_ItemSuperPower,
				EIT_MaX
			};
			public enum EItemSound
			{
				__kMaxChannel =			8
			};

			// 게임 아이템의 기본 구조체.

			protected const float m_fPlayerRadius = 1.0f;
			public EItemState m_eItemState;		// 아이템 상태.
			public EItemType m_eItemType;		// 아이템 종류.
			public int m_iIndexInArray = -1;	// 아이템 풀에 들어 있는 인덱스.
			public int m_iNetworkID;			// 네트워크의 인덱스 ( 이 값이 정확해야 서로 아이템 동기화가 가능합니다 )

			public float m_fRadius= m_fPlayerRadius;	// 아이템의 반경.		 충돌 판정등에 사용됩니다.
			public float m_fCheckHeightLow = 1.0f;	// 이 높이보다 약간 낮을 때부터 계산을 합니다.

			protected OGameManager m_pOwner;	
			protected Vector2 m_v2Limit = new Vector2( 12, 5 );
			public bool m_bAttackable;			// 다른 아이템에 의해 공격당할수 있는가.

			protected float m_fLifeTime;		// 이 아이템이 Launch 된 이후의 시간.
			protected float m_fBeforeGoneTime;	// 이 변수가 양수일 때 시간이 지나면 아이템이 Gone 됩니다.
			public bool m_bCheckPlayer;
			public bool m_bCheckPlayerNear;		// 플레이어가 근처에 있는지 검사 합니다.

			protected APlayer m_pLauncher;		// 이 아이템을 Launch 한 플레이어의 포인터.

			public AudioSource[] m_pSounds;
			protected bool m_bSoundFrozne = false;

			/// <summary>
			/// Runs at edit time. The array index of each gathered AudioSource becomes the channel
			/// number that AddSound, StartLoop, BustSound and StopLoop take, so channel numbers
			/// follow the order this call returns.
			/// </summary>
			public virtual void EditorFixComponents()
			{
				// 게임오브젝트 아래에 있는 오디오를 가져오고 비활성화시킵니다.
				m_pSounds = gameObject.GetComponentsInChildren<AudioSource>();
				foreach( AudioSource pAud in m_pSounds )
				{
					pAud.enabled = false;
				}
			}
			/// <summary>
			/// Starting in EIS_Hide makes a fresh instance count as free to CanUse.
			/// </summary>
			public virtual void FixComponents( OGameManager pOwner )
			{
				m_eItemState = EItemState.EIS_Hide;
				
				m_pOwner = pOwner;
			}
			public void SetOwner( OGameManager pOwner )
			{
				m_pOwner = pOwner;
			}
			public virtual void Launch( APlayer pPlayer )
			{
				// Resets the lifetime that OnTick accumulates; ItemBird calls this before its own
				// launch setup.
				m_fLifeTime = 0;
				m_eItemState = EItemState.EIS_Flying;
				m_pLauncher = pPlayer;
			}
			public virtual void NearPlayer( APlayer pPlayer )
			{

			}
			public virtual int HitByPlayer( ItemPropLaucnBase pBomb )
			{
				// 이 아이템이 부서진것인지 되돌리는 시간은 몇초인지 리턴합니다.
				return 0;
			}
			public virtual void HitPlayer( APlayer pPlayer )
			{

			}
			public virtual void OnTick( float fDeltaTime )
			{
				// Subclasses that override OnTick must still call this base version, or pitch
				// handling and lifetime stop advancing.
				TickSound( fDeltaTime );
				m_fLifeTime += fDeltaTime;
			}

			public virtual bool IsNear( APlayer pPlayer, float fSqrMangetude )
			{
				// Always reports not near while a network session is connected.
				if( StaticInfo.m_pNetwork.m_bConnected )
				{
					return false;
				}
				// With r = m_fRadius + player size, this is true only when the distance lies
				// between 1.1r and 1.5r and the item is above the player. For example, radius 1
				// and size 1 give r = 2, so the squared distance must fall between 4.84 and 9.
				if( fSqrMangetude < (m_fRadius+ m_fPlayerRadius*pPlayer.m_fCurrentSize) * (m_fRadius+ m_fPlayerRadius*pPlayer.m_fCurrentSize)*2.25f
					&& fSqrMangetude > (m_fRadius+ m_fPlayerRadius*pPlayer.m_fCurrentSize) * (m_fRadius+ m_fPlayerRadius*pPlayer.m_fCurrentSize)*1.21f )
				if( transform.position.y > pPlayer.GetPosition().y )
				return true;
				// Also reached when the band test passes but the item is not higher than the
				// player.
				return false;
			}
			public virtual bool CanUse()
			{
				return EItemState.EIS_Hide == m_eItemState;
			}
			public virtual void Gone()
			{
				SoundGone(  );
				m_eItemState = EItemState.EIS_Hide;
			}
			public virtual string GetNamePrefix()
			{
				return "Item";
			}

			
			public virtual void NetExplode()
			{
				// 네트워크에서 수신을 해 이 함수가 호출되었을 때 이 아이템의 Explode 를 호출합니다.
			}
			public virtual void NetworkSendExplode()
			{
				// Only items with network ID 100 or more, and only the listed types, send an
				// explode message; every other case sends nothing.
				if( m_iNetworkID >= 100 )
				{
					switch( m_eItemType )
					{
					case EItemType.EIT_Bomb:
					case EItemType.EIT_Plane:
					case EItemType.EIT_PlaneGroup:
					case EItemType.EIT_Rocket:
					case EItemType.EIT_Bullet:
					case EItemType.EIT_FirstAid:
					case EItemType.EIT_Coin20:
					case EItemType.EIT_Star:
					case EItemType.EIT_Case:
					StaticInfo.m_pNetwork.ExplodeItem( m_iNetworkID );
					break;
					}
				}
			}

			//
			// Sound
			public void AddSound( int iLoop, int iChannel, int iPri )
			{
				// Sets a linear fade from full at 5 units to silent at 200, full volume, and Unity
				// priority iPri, where 0 is highest and 256 lowest.
				m_pSounds[iChannel].maxDistance = 200;
				m_pSounds[iChannel].minDistance = 5;
				m_pSounds[iChannel].rolloffMode = AudioRolloffMode.Linear ;
				m_pSounds[iChannel].volume = 1.0f;
				m_pSounds[iChannel].priority = iPri;
			}
			public void StartLoop( int iChaneel, AudioClip pClip )
			{
				StaticInfo.m_pSound.WantToPlay( m_pSounds[iChaneel] );
				// A source that EditorFixComponents or SoundGone left disabled stays silent unless
				// WantToPlay enables it.
				if( m_pSounds[iChaneel].enabled )
				{
					// Stopping first lets a new clip replace one that is already playing.
					m_pSounds[iChaneel].Stop();
					m_pSounds[iChaneel].clip = pClip;
					m_pSounds[iChaneel].loop = true;
					m_pSounds[iChaneel].Play();
				}
			}
			public void StopLoop( int iChaneel )
			{
				m_pSounds[iChaneel].Stop();
			}
			public void BustSound( int iIndex, AudioClip pClip )
			{
				StaticInfo.m_pSound.WantToPlay( m_pSounds[iIndex] );
				if( m_pSounds[iIndex].enabled )
				{
					float fPitch = 1.0f;
					if( StaticInfo.m_pGame.m_fFrozenCameraTime > 0.0f )
					{
						// The frozen-camera factor is 0.2 + 0.8·clamp01(|t−1.5|/1.5). It dips to
						// 0.2 at t = 1.5 and returns to 1.0 at t = 0 and t ≥ 3; t = 0.75 gives
						// 0.6.
						fPitch = Mathf.Clamp01( Mathf.Abs( (StaticInfo.m_pGame.m_fFrozenCameraTime-1.5f)/1.5f ) );
						fPitch = 0.2f + fPitch*0.8f;
					}
	
					m_pSounds[iIndex].Stop();
					m_pSounds[iIndex].loop = false;
					m_pSounds[iIndex].clip = pClip;
					// Adds a random 0.8–1.2 variation; under the 0.6 freeze factor the pitch lands
					// between 0.48 and 0.72.
					m_pSounds[iIndex].pitch = Random.Range( 0.8f, 1.2f ) * fPitch;
					m_pSounds[iIndex].Play();
				}
			}
			public void BustSound( int iIndex, AudioClip pClip, float fPitch )
			{
				StaticInfo.m_pSound.WantToPlay( m_pSounds[iIndex] );
				if( m_pSounds[iIndex].enabled )
				{
					float fNPitch = 1.0f;
					if( StaticInfo.m_pGame.m_fFrozenCameraTime > 0.0f )
					{
						fNPitch = Mathf.Clamp01( Mathf.Abs( (StaticInfo.m_pGame.m_fFrozenCameraTime-1.5f)/1.5f ) );
						fNPitch = 0.2f + fNPitch*0.8f;
					}
	
					m_pSounds[iIndex].Stop();
					m_pSounds[iIndex].loop = false;
					m_pSounds[iIndex].clip = pClip;
					// Same as the other overload, but with the caller's pitch in place of the
					// random variation.
					m_pSounds[iIndex].pitch = fPitch * fNPitch;
					m_pSounds[iIndex].Play();
				}
			}
			public void SoundGone()
			{
				// 이 아이템에서 연주중인 모든 소리를 멈춥니다.
				foreach( AudioSource pAud in m_pSounds )
				{
					pAud.Stop();
					// Leaves every channel disabled, so the next playback depends on WantToPlay
					// enabling it again.
					pAud.enabled = false;
				}
			}
			public void TickSound( float fDeltaTime )
			{
				if( StaticInfo.m_pGame.m_fFrozenCameraTime > 0.0f )
				{
					// The flag records that pitches were bent, so the reset below runs only once,
					// on the first tick after the freeze ends.
					m_bSoundFrozne = true;
					foreach( AudioSource pAud in m_pSounds )
					{
						if( pAud.isPlaying )
						{
							// Recomputed every tick, so playing sounds follow the freeze timer and
							// override any pitch that BustSound chose.
							float fValue = Mathf.Clamp01( Mathf.Abs( (StaticInfo.m_pGame.m_fFrozenCameraTime-1.5f)/1.5f ) );
							fValue = 0.2f + fValue*0.8f;
	
							pAud.pitch= fValue;
						}
					}
				}
				else if( m_bSoundFrozne )
				{
					m_bSoundFrozne = false;
					foreach( AudioSource pAud in m_pSounds )
					{
						if( pAud.isPlaying )
						{
							// Restores 1.0, not the random or explicit pitch a BustSound call
							// originally set.
							pAud.pitch = 1.0f;
						}
					}
				}
			}
}
