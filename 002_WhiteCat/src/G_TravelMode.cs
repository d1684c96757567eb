/*
 * Runs the travel segment. Enter freezes the player behind a splash screen and loads travel
 * scenes; when loading finishes, OnBegin places the player, pets and camera and starts counting
 * distance moved. Each ready scene adds its length to totalDistance. Run streams another scene
 * when the player nears the loaded end, and switches to endless mode after travelDistance.
 * OnExitTransition gives a short invincible, low-gravity run-in.
 */
using GameCommon;
using UnityEngine;

public class G_TravelMode : G_BaseMode
{
	/// <summary>
	/// posOk marks that the first scene was moved to the start height; checking arms the streaming
	/// check in Run.
	/// </summary>
	private bool 
		posOk, 
		checking;

	const float THRESHOLD = 30f;
	public float travelDistance = 200f;

	public G_TravelMode(long id)
		: base(id)
	{

	}

	public override void Reset()
	{
		base.Reset();

		// Same height the first loaded scene is moved to below, so the player starts on it.
		startPos = Vector3.up * 1000f;
		posOk = false;
		checking = false;

		totalDistance = 0f;
	}

	public override void Enter(GameFlow owner)
	{
		base.Enter(owner);

		Reset();

		UIManager.Instance.ShowUI("UI_SplashScreen", true);
		UIManager.Instance.CloseUI("UI_Main");
        pb = owner.LocalPlayerObj.GetComponent<PlayerBehaviour>();
        pb.PawnContorl.Freeze();
		pb.AnimStats.StopAnimation();

		SceneAssetManager.Instance.OnSceneReady = (SceneRoot root) =>
		{
			totalDistance += root.Length;

			// For example, two scenes of length 20 give 40 > 30 and arm Run. After 11 units moved,
			// |11 − 40| = 29 < 30 loads the next scene, whose arrival re-arms the check.
			if ( totalDistance > THRESHOLD )
			{
				checking = true;
			}
			
			if( !posOk )
			{
				posOk = true;

				root.transform.position = Vector3.up * 1000f;
			}
		};

		SceneAssetManager.Instance.LoadSceneGroup( SceneData.SceneType.Travel, ()=>
		{
			OnBegin( owner );

			UIManager.Instance.CloseUI( "UI_SplashScreen" );
		});
	}

	private void OnBegin( GameFlow owner )
	{
        pb.gameObject.transform.localScale = Vector3.one;
		pb.transform.position = startPos;

		if( pb.FollowPets != null )
		{
			for( int i = 0; i < pb.FollowPets.Length; i ++ )
			{
				PetBehaviour pet = pb.FollowPets[ i ];
				if( pet != null )
				{
					Vector3 offset;

					// Slots 0 and 1 sit above and behind on either side; slots 2 and 3 sit lower
					// and further back.
					switch(i)
					{
						case 0: offset = new Vector3( 0.5f, 0.7f, -0.5f ); break;
						case 1: offset = new Vector3( -0.5f, 0.7f, -0.5f ); break;
						case 2: offset = new Vector3( 0.5f, 0.3f, -0.8f ); break;
						case 3: offset = new Vector3( -0.5f, 0.3f, -0.8f ); break;
						default: offset = new Vector3(  0.5f, 0.7f, -0.5f ); break;
					}

					pet.SetFollow( pb, offset, 0 );
				}
			}
		}


		FollowCameraBase.SetCamera_Travel( pb.transform );

		pb.PawnContorl.OnMoveDelta = (Vector3 v)=>
		{
			overrunDistance += v.magnitude;
		};

		AudioController.Instance.Play( SoundID.Background_Travel, true );
		pb.SetState( PlayerState.eTimetravel );
	}

	public override void Run(GameFlow owner)
	{
		base.Run( owner );

		if( checking && Mathf.Abs( overrunDistance - totalDistance ) < THRESHOLD )
		{
			checking = false;

			// Drops cache index 0 once more than two travel scenes are cached.
			if( SceneAssetManager.Instance.GetCacheCount( SceneData.SceneType.Travel ) > 2 )
			{
				SceneAssetManager.Instance.RemoveCache( SceneData.SceneType.Travel, 0 );
			}

			SceneAssetManager.Instance.LoadSceneAuto(-1);
		}

		if( overrunDistance > travelDistance )
		{
			owner.SetState( (long)GameState.EndlessMode );
		}
	}

	public override void Exit(GameFlow owner)
	{
		base.Exit( owner );

		SceneAssetManager.Instance.OnSceneReady = null;
		SceneAssetManager.Instance.Clear( SceneData.SceneType.Travel );
	}

	public override System.Collections.IEnumerator OnExitTransition(GameFlow owner)
	{
		UIManager.Instance.ShowUI("UI_SplashScreen", false);

		// Running starts only after the player has reached the travel state.
		while( pb.CurrentState != (long)PlayerState.eTimetravel )
		{
			yield return null;
		}

		invincible = true;
		pb.SetState( PlayerState.eRun );
		pb.PawnContorl.gravity = 0.5f;

		yield return new WaitForSeconds(1f);

		pb.PawnContorl.gravity = 9.8f;
		invincible = false;
		UIManager.Instance.CloseUI( "UI_SplashScreen" );
	}
}
