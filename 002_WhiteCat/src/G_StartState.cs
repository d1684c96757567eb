/*
 * A game-flow state whose enter, run and exit steps only call the base state.
 */
using UnityEngine;

public class G_StartState : FSMState< GameFlow >
{
	public G_StartState( long id ) : base( id )
	{
	}

	public override void Enter( GameFlow owner )
	{
		base.Enter( owner );
	}

	public override void Run( GameFlow owner )
	{
		base.Run( owner );
	}

	public override void Exit( GameFlow owner )
	{
		base.Exit( owner );
	}
}
