/*
 * Pet egg draw screen. A draw button's name suffix picks the egg type, a weighted random pick
 * chooses a pet ID, and that pet is unlocked at level 1 or raised one level up to its MaxLevel.
 * The egg and pet go into SaveDataManager before UI_PetDraw_Result is shown. OnShow and OnHide
 * send opposite UISelPetPart notifications and hide or restore the current pet preview. An event
 * handler registered in Init toggles PetDrawUI.
 */
using UnityEngine;
using GameCommon;
using System.Collections.Generic;

public class UI_PetDraw : UIBase
{
    public GameObject PetDrawUI;

    /// <summary>
    /// Each weights array is cumulative and aligned with its pets array, so a pet's share is its
    /// step from the previous value. Low: pets 1 to 5 get 60/350 each and the other five 10/350.
    /// Mid adds pets 7, 8 and 13 to 16 at 2/362 each. High: pets 6, 9, 10, 11 and 12 get 10/62
    /// each, and the rest 2/62.
    /// </summary>
    static int[] LowLevelPets = {1,2,3,4,5,6,9,10,11,12};
    static int[] LowLevelPetWeights = {60,120,180,240,300,310,320,330,340,350};
    static int[] MidLevelPets = { 1, 2, 3, 4, 5, 6, 9, 10, 11, 12, 7, 8, 13, 14, 15, 16 };
    static int[] MidLevelPetWeights = {60,120,180,240,300,310,320,330,340,350,352,354,356,358,360,362};
    static int[] HighLevelPets = { 6, 9, 10, 11, 12, 7, 8, 13, 14, 15, 16 };
    static int[] HighLevelPetWeights = { 10,20,30,40,50,52,54,56,58,60,62 };
    protected override void Init()
    {
        base.Init();
        UIManager.RegisterUIEventHander(UIEventType.UIPetDrawUI, OnEvent);
    }

    protected override void OnShow()
    {
        Debuger.Log("UI_PetBox:OnShow()");
        base.OnShow();

        UIManager.UIEventNotify(UIEventType.UISelPetPart, false);
        UI_Menu_PreShow.Instance.ShowCurrentPet(false);
    }

    protected override void OnHide()
    {
        base.OnHide();
        UIManager.UIEventNotify(UIEventType.UISelPetPart, true);
        UI_Menu_PreShow.Instance.ShowCurrentPet(true);
    }

    private void OnEvent(UIEventType eventType, object parma)
    {
        // parma goes through ToString and bool.Parse, so a bool or a "True"/"False" string works;
        // anything else throws.
        PetDrawUI.active = bool.Parse(parma.ToString());
    }
   
	public override void OnClickEventEntry(GameObject clickedObj)
    {
        Debuger.Log("OnClickEventEntry:" + clickedObj.name);

        if (clickedObj.name == "UI_PetDraw_Button_Return")
        {
            Hide();
        }
		else if(clickedObj.name.IndexOf("UI_PetDraw_DrawButton")!=-1)
        {
            // "UI_PetDraw_DrawButton2" gives egg type 2. Random.Range excludes its max, so the
            // draw falls from 0 to the last cumulative weight minus 1, and the first weight above
            // it picks the pet. A low-egg draw of 305 passes 300 and stops at 310, giving pet 6.
            int eggType = int.Parse(clickedObj.name.Remove(0, "UI_PetDraw_DrawButton".Length));
            int PetID=0;
            switch (eggType)
	        {
                case 1:
                    int LowLevelDrawNumber = UnityEngine.Random.Range(0,LowLevelPetWeights[LowLevelPetWeights.Length-1]);
                    for (int i = 0; i < LowLevelPetWeights.Length; i++)
			        {
                        if (LowLevelDrawNumber < LowLevelPetWeights[i])
                        {
                            PetID = LowLevelPets[i];
                            break; 
                        }
			        }
			        break;
                case 2:
                    int MidLevelDrawNumber =  UnityEngine.Random.Range(0, MidLevelPetWeights[MidLevelPetWeights.Length - 1]);
                    for (int i = 0; i < MidLevelPetWeights.Length; i++)
                    {
                        if (MidLevelDrawNumber < MidLevelPetWeights[i])
                        {
                            PetID = MidLevelPets[i];
                            break;
                        }
                    }
			        break;
                case 3:
                    int HighLevelDrawNumber = UnityEngine.Random.Range(0, HighLevelPetWeights[HighLevelPetWeights.Length - 1]);
                    for (int i = 0; i < HighLevelPetWeights.Length; i++)
                    {
                        if (HighLevelDrawNumber < HighLevelPetWeights[i])
                        {
                            PetID = HighLevelPets[i];
                            break;
                        }
                    }
			        break;
		        default:
                    break;
	        }
            // Pet data is indexed by ID − 1. A pet already at MaxLevel keeps its level but is
            // still stored and shown as the result.
            int currentPetLevel = SaveDataManager.getPetLevel(PetID);
            if (currentPetLevel <= 0)
            {
                SaveDataManager.setPetLevel(PetID, 1);
            }
            else if (currentPetLevel < DataFileManager.Instance.GetData<PetData>("Pet")[PetID - 1].MaxLevel)
            {
                SaveDataManager.setPetLevel(PetID, currentPetLevel+1);
            }
            
            SaveDataManager.PetDrawEggID = eggType;
            SaveDataManager.PetDrawPetID = PetID;
            UIManager.Instance.ShowUI("UI_PetDraw_Result", null);

        }
        
    }
}
