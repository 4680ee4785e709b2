/*
 * Polls up to two joysticks every half second and builds a text summary of what they report. Start
 * allocates the shared arrays (two name slots, ten axes and twenty buttons per pad), so Update
 * relies on Start having run first, as Unity does for an enabled component. Each poll copies the
 * connected names and reads axes through input axes named j1N or j2N. It reads buttons through key
 * codes found by enum name, then formats a block per pad listing active axes and held buttons.
 */
using UnityEngine;
using System.Linq;

public class JoystickChecker : MonoBehaviour
{
	/// <summary>
	/// Countdown in seconds to the next poll; starting at 0.5 means the first poll happens half a
	/// second after updates begin.
	/// </summary>
	protected float m_fRefreshTime = 0.5f;

	protected string[] m_sJoyNames;
	protected float[,] m_fAxises;
	protected bool[,] m_bButtons;

	private void Start()
	{
		m_sJoyNames = new string[2];
		m_fAxises = new float[2, 10];
		m_bButtons = new bool[2, 20];
	}

	void Update()
	{
		// Counts down by frame time and skips the frame until the timer runs out, so reading and
		// formatting happen about twice a second.
		if( m_fRefreshTime > 0.0f )
		{
			m_fRefreshTime -= Time.deltaTime;
			return;
		}

		m_fRefreshTime = 0.5f;

		string[] arrJoyNames = Input.GetJoystickNames();

		if( arrJoyNames != null && arrJoyNames.Length > 0 )
		{
			m_sJoyNames[0] = arrJoyNames[0];

			for( int i = 0; i < 10; ++i )
			{
				string sAxisName = string.Format( "j1{0}", i );
				m_fAxises[ 0, i ] = Input.GetAxis( sAxisName );
			}

			for( int i = 0; i < 20; ++i )
			{
				string sButtonName = string.Format( "Joystick1Button{0}", i );
				// Enum.Parse throws if EKeyCodeMapping has no member with exactly this name, so
				// that enum must define Joystick1Button0 through Joystick1Button19; the parsed
				// value is then cast straight to a Unity KeyCode.
				EKeyCodeMapping eButton = (EKeyCodeMapping)System.Enum.Parse( typeof( EKeyCodeMapping ), sButtonName );

				m_bButtons[ 0, i ] = Input.GetKey( (KeyCode)eButton );
			}
		}
		else
		{
			m_sJoyNames[0] = string.Empty;
		}

		if( arrJoyNames != null && arrJoyNames.Length > 1 )
		{
			m_sJoyNames[1] = arrJoyNames[1];

			for( int i = 0; i < 10; ++i )
			{
				string sAxisName = string.Format( "j2{0}", i );
				m_fAxises[ 1, i ] = Input.GetAxis( sAxisName );
			}

			for( int i = 0; i < 20; ++i )
			{
				string sButtonName = string.Format( "Joystick2Button{0}", i );
				EKeyCodeMapping eButton = (EKeyCodeMapping)System.Enum.Parse( typeof( EKeyCodeMapping ), sButtonName );

				m_bButtons[ 1, i ] = Input.GetKey( (KeyCode)eButton );
			}
		}
		else
		{
			m_sJoyNames[1] = string.Empty;
		}

		string sOutput = string.Empty;

		if( string.IsNullOrEmpty( m_sJoyNames[0] ) && string.IsNullOrEmpty( m_sJoyNames[1] ) )
		{
			sOutput = "No Controller Connected!";
		}
		else
		{
			if( string.IsNullOrEmpty( m_sJoyNames[0] ) )
			{
				sOutput += "1P(Empty)\n";
			}
			else
			{
				sOutput += string.Format( "1P({0})\n", m_sJoyNames[0] );

				System.Collections.Generic.List< string > sJoyInfo = new System.Collections.Generic.List< string >();

				for( int i = 0; i < 10; ++i )
				{
					// Axes within 0.01 of zero count as idle and are left out, so a resting stick
					// reading 0.005 adds nothing while 0.5 adds a line.
					if( Mathf.Abs( m_fAxises[ 0, i ] ) > 0.01f )
					{
						sJoyInfo.Add( string.Format( "Axis {0}:Value {1}\n", i, m_fAxises[ 0, i ] ) );
					}
				}

				for( int i = 0; i < 20; ++i )
				{
					if( m_bButtons[ 0, i ] )
					{
						sJoyInfo.Add( string.Format( "Button {0} Down\n", i ) );
					}
				}

				if( sJoyInfo.Count == 0 )
				{
					sOutput += "No Actions...\n";
				}
				else
				{
					// Appends each collected entry to the header in list order, axes before
					// buttons.
					sOutput = sJoyInfo.Aggregate< string, string >( sOutput, ( current, sInfo ) => current + sInfo );
				}
			}

			if( string.IsNullOrEmpty( m_sJoyNames[1] ) )
			{
				sOutput += "2P(Empty)\n";
			}
			else
			{
				sOutput += string.Format( "2P({0})\n", m_sJoyNames[1] );

				System.Collections.Generic.List< string > sJoyInfo = new System.Collections.Generic.List< string >();

				for( int i = 0; i < 10; ++i )
				{
					if( Mathf.Abs( m_fAxises[ 1, i ] ) > 0.01f )
					{
						sJoyInfo.Add( string.Format( "Axis {0}:Value {1}\n", i, m_fAxises[ 1, i ] ) );
					}
				}

				for( int i = 0; i < 20; ++i )
				{
					if( m_bButtons[ 1, i ] )
					{
						sJoyInfo.Add( string.Format( "Button {0} Down\n", i ) );
					}
				}

				if( sJoyInfo.Count == 0 )
				{
					sOutput += "No Actions...\n";
				}
				else
				{
					sOutput = sJoyInfo.Aggregate< string, string >( sOutput, ( current, sInfo ) => current + sInfo );
				}
			}
		}
	}
}
