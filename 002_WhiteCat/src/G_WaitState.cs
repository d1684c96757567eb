/*
 * Idle state that enables the AudioListener on the game flow object, adding one if missing, and
 * loops UI background music. Leaving the state disables that listener.
 */
using UnityEngine;

public class G_WaitState : FSMState< GameFlow >
{
	public G_WaitState( long id ) : base( id )
	{
	}

	public override void Enter( GameFlow owner )
	{
		base.Enter( owner );
		
		AudioListener listener = GameFlow.Instance.GetComponent<AudioListener>();
		
		if ( listener )
		{
			listener.enabled = true;	
		}else{
			GameFlow.Instance.gameObject.AddComponent< AudioListener >();
		}

		AudioController.Instance.Play( GameCommon.SoundID.Background_UI, true );
	}

	public override void Exit( GameFlow owner )
	{
		base.Exit( owner );
		
		AudioListener listener = GameFlow.Instance.GetComponent<AudioListener>();
		
		if ( listener )
		{
			listener.enabled = false;	
		}
	}
}
