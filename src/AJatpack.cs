/*
 * Drives a jetpack effect that follows a player's bone. Initial binds the owner and bone, finds
 * five child particle emitters and adds an audio source; it must run before the other methods,
 * which use those fields. OnTick runs every frame: it follows the bone, tilts the pack when the
 * flight direction turns, and sets flame, smoke, volume and pitch from the flight direction and
 * the game's frozen-camera timer. The explode methods fire one-shot effects and sound, and Gone
 * stops the emitters.
 */
using UnityEngine;

public class AJatpack : MonoBehaviour
{
	public APlayer			m_pOwner;
	public GameObject		m_pBone;
	
	public ParticleEmitter	m_pFire;
	public ParticleEmitter	m_pSmoke;
	public ParticleEmitter	m_pExplode;
	public ParticleEmitter	m_pExplodeSmoke;
	public ParticleEmitter	m_pBigExplode;
	
	public float			m_fLastLR = 0;
	public Vector3			m_vLastSpeed = new Vector3( 0, 0, 0 );
	public Vector3			m_vRealBack = new Vector3( 0, 0, 0 );
	
	public float			m_fFireRate;
	
	protected AudioSource	m_pSound;
	
	public virtual void Initial( APlayer pPlayer, GameObject pBone )
	{
		useGUILayout = false;
		// With no bone the object destroys itself and returns, leaving every other field unset.
		if( null == pBone )
		{
			GameObject.Destroy(gameObject);
			return;
		}
		m_pBone = pBone;
		transform.position = m_pBone.transform.position;
		
		m_pOwner = pPlayer;
		m_pFire = GameObject.Find( name + "/Fire" ).particleEmitter;
		// The authored flame speed is kept as the full-thrust value that OnTick scales down.
		m_fFireRate = m_pFire.localVelocity.z;
		m_pSmoke = GameObject.Find( name + "/Smoke" ).particleEmitter;
		m_pExplode = GameObject.Find( name + "/Explode" ).particleEmitter;
		m_pExplodeSmoke = GameObject.Find( name + "/ExplodeSmoke" ).particleEmitter;
		m_pBigExplode = GameObject.Find( name + "/BigExplode" ).particleEmitter;
		
		m_pFire.emit = true;
		m_pSmoke.emit = true;
		m_pExplode.emit = false;
		m_pExplodeSmoke.emit = false;
		m_pBigExplode.emit = false;
		
		m_fLastLR = 0;
		m_vLastSpeed = new Vector3( 0, 0, 0 );
		// This gives a back direction perpendicular to both the x axis and the game's down
		// direction.
		m_vRealBack = Vector3.Cross( new Vector3( 1, 0, 0 ), ConstantValues.m_v3RealDownDir ).normalized;
		
		m_pSound = gameObject.AddComponent<AudioSource>();
		m_pSound.maxDistance = 200.0f;
		m_pSound.minDistance = 5.0f;
		m_pSound.rolloffMode = AudioRolloffMode.Linear;
		m_pSound.priority = 256;
	}
	
	public void Reset()
	{
		m_pFire.emit = true;
		m_pSmoke.emit = true;
		m_pExplode.emit = false;
		m_fLastLR = 0;
		m_vLastSpeed = new Vector3( 0, 0, 0 );
		
		m_pSound.clip = StaticInfo.m_pSound.m_pJatpackLoop;
		m_pSound.loop = true;
		m_pSound.Play();
	}
	
	public void OnTick( float fDeltaTime, Vector3 vFlyDir )
	{
		transform.position = m_pBone.transform.position;
		
		// Horizontal x and z are negated and y is dropped, then three times the back vector is
		// added, so the result always leans mostly backward.
		Vector3 v = (Vector3.Scale(vFlyDir, new Vector3(-1.0f,0.0f,-1.0f)) + m_vRealBack*3.0f).normalized;
		// The y of the cross product gives the sign and size of the turn since the last tick.
		float f = Vector3.Cross( v, m_vLastSpeed). y;
		
		// Small turns decay the lean by 0.9 per tick and snap it to 0 below 0.01. Larger turns add
		// twice the turn, and the lean is then clamped to [-1, 1].
		if( Mathf.Abs( f ) < 0.2f*fDeltaTime )
		{
			m_fLastLR *= 0.9f;
			if( Mathf.Abs( m_fLastLR ) < 0.01f )
			{
				m_fLastLR = 0;
			}
		}
		else
			m_fLastLR += f*2;
		
		m_vLastSpeed = v;
		m_fLastLR = Mathf.Clamp( m_fLastLR, -1, 1 );
		
		transform.LookAt( transform.position + m_vRealBack + new Vector3( m_fLastLR, 0, 0 ),
									ConstantValues.m_v3RealDownDir );
		
		// Flying straight back gives 0, straight forward gives 1, and sideways gives 0.5.
		float f_speed = 0.5f - Vector3.Dot( vFlyDir.normalized, Vector3.back ) * 0.5f;
		
		// Below 0.2 the pack is silent and off. From 0.2 to 0.4 flame speed ramps linearly, so 0.3
		// gives half the full rate. Above that it runs at full rate.
		if( f_speed < 0.2f )
		{
			m_pFire.emit = false;
			m_pSmoke.emit = false;
			m_pSound.volume = 0.0f;
		}
		else if( f_speed < 0.4f )
		{
			m_pFire.emit = true;
			m_pSmoke.emit = true;
			m_pFire.localVelocity = new Vector3( 0, 0, m_fFireRate *(f_speed-0.2f)/0.2f );
			m_pSound.volume = f_speed;
		}
		else
		{
			m_pFire.emit = true;
			m_pSmoke.emit = true;
			m_pFire.localVelocity = new Vector3( 0, 0, m_fFireRate );
			m_pSound.volume = f_speed;
		}
		
		
		if( StaticInfo.m_pGame.m_fFrozenCameraTime > 0 )
		{
			// Pitch goes from 0.2 at a timer of 1.5 up to 1 at 0 or 3. For example, 0.75 gives
			// 0.5, which becomes pitch 0.6.
			float f_music_time = Mathf.Clamp01(Mathf.Abs((StaticInfo.m_pGame.m_fFrozenCameraTime - 1.5f)/1.5f));
			f_music_time = 0.2f + f_music_time*0.8f;
			m_pSound.pitch = f_music_time;
		}
		else
		{
			m_pSound.pitch = 1.0f;
		}
	}
	
	public void Explode( Vector3 vExplodeDir )
	{
		// The blast is aimed along the given direction, flame returns to full rate, and the
		// looping sound is replaced by a one-shot.
		m_pExplode.transform.LookAt( m_pExplode.transform.position + vExplodeDir, transform.up );
		
		m_pExplode.Emit();
		m_pFire.emit = true;
		m_pSmoke.emit = true;
		m_pExplodeSmoke.emit = true;
		m_pFire.localVelocity = new Vector3( 0, 0, m_fFireRate );
		
		m_pSound.Stop();
		m_pSound.clip = StaticInfo.m_pSound.m_pJetpackExplode;
		m_pSound.loop = false;
		m_pSound.Play();
	}
	
	public void ExplodeRandom()
	{
		// A random sideways offset in [-2, 2] is added to the back direction to aim the blast.
		float f_lr = UnityEngine.Random.Range(-2.0f, 2.0f);
		m_pExplode.transform.LookAt( m_pExplode.transform.position + m_vRealBack + new Vector3( f_lr, 0, 0 ), transform.up );
		m_pExplode.Emit();
		m_pFire.emit = true;
		m_pSmoke.emit = true;
		m_pExplodeSmoke.emit = true;
		m_pFire.localVelocity = new Vector3( 0, 0, m_fFireRate );
		
		m_pSound.Stop();
		m_pSound.clip = StaticInfo.m_pSound.m_pJetpackExplode;
		m_pSound.loop = false;
		m_pSound.Play();
	}
	
	public void Gone()
	{
		// Sound and the big explosion are left untouched here.
		m_pFire.emit = false;
		m_pSmoke.emit = false;
		m_pExplode.emit = false;
		m_pExplodeSmoke.emit = false;
	}
	
	public void BigExplode()
	{
		// One burst fires without changing the other emitters.
		m_pBigExplode.Emit();
		m_pSound.Stop();
		m_pSound.clip = StaticInfo.m_pSound.m_pJetpackExplode;
		m_pSound.loop = false;
		m_pSound.Play();
	}
}
