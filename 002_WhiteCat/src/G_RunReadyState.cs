/*
 * Sets up a run when entered. It loads task data, closes the pre-game menus, and spawns the local
 * player with its chosen follow pet. It then creates the follow camera and audio source. Finally
 * it hands control to endless mode, with cleared turn data and a zero score display.
 */
using UnityEngine;

public class G_RunReadyState : FSMState< GameFlow >
{
	public G_RunReadyState( long id ) : base( id )
	{
	}

	public override void Enter( GameFlow owner )
	{
		base.Enter( owner );

		TaskAssetManager.Instance.GetTmpData();
		TaskAssetManager.Instance.GetGlobalData();

		UIManager.Instance.CloseUI( "UI_Ready", false );
        UIManager.Instance.CloseUI("UI_ArenaVS", false);

		UIManager.Instance.CloseUI( "UI_Menu", false );
		UIManager.Instance.CloseUI( "UI_Rank_Loading", false );
		
		string rolePrefab = RoleAssetmanager.Instance.GetRoleModel(SaveDataManager.CurrentRoleID);
		PlayerBehaviour pb = owner.CreateLocalPlayer( rolePrefab ).GetComponent<PlayerBehaviour>();
		pb.AnimStats.StopAnimation();
		
		SaveDataManager.RelayRoleID = 0;
		int  choseButton = SaveDataManager.CurrentChoseButton;
		int  followPetID = SaveDataManager.getPetIDInPos(choseButton);
		
		if( followPetID != 0 )
		{
			// Chosen button numbers start at 1, so button 1 fills pet slot 0.
			pb.FollowPets[choseButton-1] = owner.CreatePetByID( followPetID ).GetComponent<PetBehaviour>();
		}

		// Role 2 paired with pet 3 also gets a shield control on the player.
		if ( SaveDataManager.CurrentRoleID == 2  &&
		     followPetID == 3 ){
			owner.LocalPlayerObj.AddComponent<ShieldControl>().ControlType = GameCommon.InteractItemType.Shield;
		}

		RuntimeGlobalValue.FollowCameraObj = Object.Instantiate(AssetLoader.Instance.LoadAsset("Main3DCamera", "Prefabs/"))as GameObject;
		// Touch input is routed through the newly created follow camera.
		EasyTouch.SetCamera(RuntimeGlobalValue.FollowCameraObj.camera);

		AudioController.Instance.SetAudioSource( pb.gameObject );

		owner.SetState( (long)GameState.EndlessMode );
		owner.OneTurnData.Clear();
		UIManager.UIEventNotify( UIEventType.ShowPoints, 0 );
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
