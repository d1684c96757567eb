/*
 * Shows the outcome of a pet draw. On show it reads the drawn egg and pet IDs from
 * SaveDataManager, shows only the matching egg and plays its tween. Egg 2 fades and starts the
 * reveal at once; every other egg slides, and the reveal then waits for OnEggMoveFinished.
 * ShowDrawResult plays the effect, waits 1.3 seconds, then fills in and shows the name, icon,
 * quality stars, level and confirm button. Hiding re-enables the draw screen and destroys this UI.
 */
using System.Collections.Generic;
using GameCommon;
using System.Collections;
using UnityEngine;

public class UI_PetDraw_Result : UIBase
{
    /// <summary>
    /// Indexed by egg ID minus one, so egg 1 is element 0.
    /// </summary>
    public UISprite[] PetEggs;
    public UISprite[] PetEggs_White;

    public UISprite ResultDesc;

    public UISprite PetName;
    public GameObject[] QualityStars;
    public UILabel PetLevelLabel;
    public UISlider PetLevelSlider;
    public UISprite PetIcon;

    public UIButton ConfirmButton;

    public GameObject Effect;

    /// <summary>
    /// Star local positions captured in Init and passed to UI_PetBox.ShowQualityStars; this stays
    /// null when QualityStars is null or empty.
    /// </summary>
    List<Vector3> QualityStarPostions;

    int DrawEggID;
    int DrawPetID;

    protected override void Init()
    {
        base.Init();

        if (QualityStars != null && QualityStars.Length > 0)
        {
            QualityStarPostions = new List<Vector3>();
            for (int i = 0; i < QualityStars.Length; i++)
            {
                QualityStarPostions.Add(QualityStars[i].transform.localPosition);
            }
        }
    }

    protected override void OnShow()
    {
        base.OnShow();
        UIManager.UIEventNotify(UIEventType.UIPetDrawUI, false);

        DrawEggID = SaveDataManager.PetDrawEggID;
        DrawPetID = SaveDataManager.PetDrawPetID;

		// Egg IDs are 1-based, so DrawEggID 3 activates only PetEggs[2] and deactivates the rest.
		for(int i = 1;i <= PetEggs.Length;++i)
        {
            PetEggs[i - 1].active = (i == DrawEggID);
        }

        // Egg 2 skips the move and fades in place, so the reveal coroutine is started here. Other
        // eggs get their reveal from OnEggMoveFinished.
        if (DrawEggID != 2)
        {
            PetEggs[DrawEggID - 1].GetComponent<TweenPosition>().PlayForward();
        }
        else
        {
            for (int i = 1; i <= PetEggs_White.Length; ++i)
            {
                PetEggs_White[i - 1].active = (i == DrawEggID);
            }
			PetEggs[DrawEggID - 1].GetComponent<TweenAlpha>().PlayForward();
            StartCoroutine("ShowDrawResult");
        }
    }

    protected override void OnHide()
    {
        base.OnHide();
        // Reverses the false notification sent in OnShow.
        UIManager.UIEventNotify(UIEventType.UIPetDrawUI, true);
        UIManager.Instance.DestoryUI("UI_PetDraw_Result");
    }

    public override void OnClickEventEntry(GameObject clickedObj)
    {
		Debug.Log("OnClickEventEntry:" + clickedObj.name);

		if ("UI_PetDraw_Button" == clickedObj.name)
        {
            Hide();
        }
    }

    public void OnEggMoveFinished(GameObject clickedObj)
    {
        if (clickedObj.name.IndexOf("UI_PetDraw_Egg") != -1)
        {
            // Strips the 14-character prefix "UI_PetDraw_Egg" and parses the rest, so
            // "UI_PetDraw_Egg3" gives 3. This throws if the suffix is not a number.
            int selectEgg = int.Parse(clickedObj.name.Remove(0, 14));
            for (int i = 1; i <= PetEggs_White.Length; ++i)
            {
                PetEggs_White[i - 1].active = (i == selectEgg);
            }
        }
        // Runs whether or not the name matched, so the reveal follows any call.
        StartCoroutine("ShowDrawResult");
    }

    private IEnumerator ShowDrawResult()
    {
        Effect.active = true;

        yield return new WaitForSeconds(1.3f);

		List<PetData> allPetDataList = DataFileManager.Instance.GetData<PetData>("Pet");
     	
        Debuger.Log("allPetDataList = " + allPetDataList.Count);

		// Indexes the Pet table by position, so row N-1 must hold pet N.
		PetData petData = allPetDataList[DrawPetID - 1];
        PetEggs_White[DrawEggID - 1].active = false;

        int drawPetLevel = SaveDataManager.getPetLevel(DrawPetID);
        ResultDesc.active = true;
        // A level of 1 is treated as a freshly obtained pet; any higher level shows the level-up
        // caption.
        ResultDesc.spriteName = drawPetLevel == 1 ? "UI_PetDraw_NewPet" : "UI_PetDraw_LvUp";


        PetName.active = true;
        PetName.spriteName = "UI_PetName_" + DrawPetID;

        UI_PetBox.ShowQualityStars(petData.Quality, QualityStars, QualityStarPostions);

        PetIcon.active = true;
        PetIcon.spriteName = "UI_PetIcon_" + DrawPetID;

        PetLevelLabel.active = true;
        PetLevelLabel.text = "LV " + drawPetLevel;


        PetLevelSlider.active = true;

        // Multiplying by 1.0f forces float division. Level 3 of max 10 gives 0.3 instead of the
        // integer result 0.
        float percent = drawPetLevel * 1.0f / petData.MaxLevel;
        PetLevelSlider.value = percent;
        PetLevelSlider.GetComponent<UISlider>().value = percent;

        ConfirmButton.active = true;
    }

    /// <summary>
    /// Hides every result widget and leaves only the drawn egg visible. It also replaces
    /// QualityStarPostions with a new empty list.
    /// </summary>
    private void initUI()
    {
        QualityStarPostions = new List<Vector3>();

        foreach (var qualityStar in QualityStars)
        {
            qualityStar.active = false;
        }

        for (int i = 1; i <= PetEggs.Length; ++i)
        {
            PetEggs[i - 1].active = (i == DrawEggID);
        }

        foreach (var petEggWhite in PetEggs_White)
        {
            petEggWhite.active = false;
        }


        ResultDesc.active = false;

        PetName.active = false;

        PetLevelLabel.active = false;
        PetLevelSlider.active = false;

        PetIcon.active = false;

        ConfirmButton.active = false;
    }
}
