// Pets (issue 15): from the menu's UI_Menu_Pets, selecting, unlocking, levelling up and using a pet, the
// pet box that equips an owned pet in a slot, and the pet draw with its result screen.
using UnityEngine;
using Xunit;

namespace WhiteCat.Tests
{
    public class PetTests
    {
        /// <summary>
        /// Shared start for the pet tests that need no state set first: it begins the game and
        /// opens the pet selection screen from the menu.
        /// </summary>
        static void OpenSelPet()
        {
            Game.BeginBehindGate();
            Game.Do("click UI_Menu_Pets");
            Assert.True(Game.Showing("UI_SelPet"));
        }

        /// <summary>
        /// Takes a snapshot of the level of each pet ID from 1 to 16. Index 0 stays unused so that
        /// each index equals a pet ID, which lets the draw test compare levels pet by pet before
        /// and after.
        /// </summary>
        static int[] PetLevels()
        {
            int[] levels = new int[17];
            for (int i = 1; i <= 16; i++)
                levels[i] = SaveDataManager.getPetLevel(i);
            return levels;
        }

        [Fact]
        public void UnlockPetOneWithEnoughCoinsDeducts2000AndSetsLevelOne()
        {
            OpenSelPet();
            // Pet 1 is the one shown when the screen opens. 2500 coins less the 2000 shown as its
            // price leaves 500, and the pet goes from level 0 to 1.
            SaveDataManager.CoinCount = 2500;
            Assert.Equal("2000", Game.Screen<UI_SelPet>().UnlockCoin.text);
            Game.Do("click UI_SelPet_Unlock");
            Assert.Equal(500, SaveDataManager.CoinCount);
            Assert.Equal(1, SaveDataManager.getPetLevel(1));
            Assert.Equal("LV 1", Game.Screen<UI_SelPet>().CurrentLevelLabel.text);
        }

        [Fact]
        public void LevelUpDeductsItsCostAndAddsOneLevel()
        {
            Game.BeginBehindGate();
            // The level and the coins are set before the menu button is clicked, so the screen is
            // built from them. The level-up from 1 to 2 is shown as 200, and 500 - 200 leaves 300.
            SaveDataManager.setPetLevel(1, 1);
            SaveDataManager.CoinCount = 500;
            Game.Do("click UI_Menu_Pets");
            Assert.Equal("200", Game.Screen<UI_SelPet>().PetLvUpBtnLabel.text);
            Game.Do("click UI_SelPet_Button_LvUp");
            Assert.Equal(300, SaveDataManager.CoinCount);
            Assert.Equal(2, SaveDataManager.getPetLevel(1));
            Assert.Equal("LV 2", Game.Screen<UI_SelPet>().CurrentLevelLabel.text);
        }

        [Fact]
        public void LevelUpShortOpensThePromptAndChangesNothing()
        {
            Game.BeginBehindGate();
            // At level 15 pet 2's level-up label reads 30 while only 20 diamonds are held, so the
            // prompt opens. The coins are set to 100000 to show that coins are not spent in place
            // of the missing diamonds.
            SaveDataManager.setPetLevel(2, 15);
            SaveDataManager.DiamondCount = 20;
            SaveDataManager.CoinCount = 100000;
            Game.Do("click UI_Menu_Pets");
            Game.Do("click UI_SelPet_Button_Pet2");
            Assert.Equal("30", Game.Screen<UI_SelPet>().PetLvUpBtnLabel.text);
            Game.Do("click UI_SelPet_Button_LvUp");
            Assert.True(Game.Showing("UI_BuyPrompt"));
            Assert.Equal(15, SaveDataManager.getPetLevel(2));
            Assert.Equal(20, SaveDataManager.DiamondCount);
            Assert.Equal(100000, SaveDataManager.CoinCount);
        }

        [Fact]
        public void UsePutsThePetInTheChosenSlot()
        {
            OpenSelPet();
            // Pet 2 is made owned after the screen is open. Clicking it and then Use puts it in
            // slot 2, records 2 as the chosen button, and closes the screen back to the menu.
            SaveDataManager.setPetLevel(2, 1);
            Game.Do("click UI_SelPet_Button_Pet2");
            Game.Do("click UI_SelPet_Use");
            Assert.Equal(2, SaveDataManager.getPetIDInPos(2));
            Assert.Equal(2, SaveDataManager.CurrentChoseButton);
            Assert.False(Game.Showing("UI_SelPet"));
            Assert.True(Game.Showing("UI_Menu"));
        }

        [Fact]
        public void PetBoxEquipsAnOwnedPetInTheSlotAndUnequipsIt()
        {
            Game.BeginBehindGate();
            // Pets 1 and 5 are owned, and slot 1 is the slot being changed. Show1 carries pet 1's
            // skill text. The box holds no third entry, since only two pets are owned, and the
            // selection screen's pet button is not found while the box is open.
            SaveDataManager.setPetLevel(1, 30);
            SaveDataManager.setPetLevel(5, 3);
            Game.Do("click UI_Menu_Pets");
            Game.Do("click UI_SelPet_Button_ChangePet1");
            Assert.True(Game.Showing("UI_PetBox"));
            Game.Do("click UI_PetBox_Show1");
            Assert.Equal("每隔20秒一次", Game.Screen<UI_PetBox>().SkillDataLabel.text);
            Assert.Null(GameObject.Find("UI_SelPet_Button_Pet1"));
            Assert.Null(GameObject.Find("UI_PetBox_Show3"));
            Game.Do("click UI_PetBox_Show2");
            Assert.Equal("UI_PetName_5", Game.Screen<UI_PetBox>().PetName.spriteName);
            // Sel toggles the slot. The first click equips pet 5 in slot 1, the second empties the
            // slot to 0, and the third equips pet 5 again. After Return, the selection screen
            // shows pet 5 both on the first slot button and in its name sprite.
            Game.Do("click UI_PetBox_Button_Sel");
            Assert.Equal(5, SaveDataManager.getPetIDInPos(1));
            Game.Do("click UI_PetBox_Button_Sel");
            Assert.Equal(0, SaveDataManager.getPetIDInPos(1));
            Game.Do("click UI_PetBox_Button_Sel");
            Game.Do("click UI_PetBox_Button_Return");
            Assert.False(Game.Showing("UI_PetBox"));
            Assert.Equal("UI_PetName_5", Game.Screen<UI_SelPet>().PetSelectBtns[0].transform.Find("UI_SelPet_Button_PetName").GetComponent<UISprite>().spriteName);
            Assert.Equal("UI_PetName_5", Game.Screen<UI_SelPet>().PetName.spriteName);
        }

        // Back on the pet screen, the slot chosen last shows its own pet's state: pet 5 is owned, so no unlock.
        [Fact]
        public void TheChosenSlotShowsItsOwnPetOnReturn()
        {
            Game.BeginBehindGate();
            // Pet 5 is owned and slot 2 is chosen and filled from the box. After the menu is left
            // and the screen reopened, the unlock button stays hidden because slot 2 now holds an
            // owned pet.
            SaveDataManager.setPetLevel(5, 3);
            Game.Do("click UI_Menu_Pets");
            Game.Do("click UI_SelPet_Button_Pet2");
            Game.Do("click UI_SelPet_Button_ChangePet2");
            Game.Do("click UI_PetBox_Show1");
            Game.Do("click UI_PetBox_Button_Sel");
            Game.Do("click UI_PetBox_Button_Return");
            Game.Do("click UI_SelPet_Button_Return");
            Game.Do("click UI_Menu_Pets");
            Assert.Equal(5, SaveDataManager.getPetIDInPos(2));
            Assert.False(Game.Screen<UI_SelPet>().BtnUnlock.gameObject.activeSelf);
        }

        [Fact]
        public void ASlotLeftEmptyInThePetBoxCanStillBeSelected()
        {
            Game.BeginBehindGate();
            // Slot 1 is opened in the box and left without a choice. Clicking slot 2 and then slot
            // 1 must still register as a click, and the slot then shows level 0 and an empty name
            // sprite.
            SaveDataManager.setPetLevel(1, 1);
            Game.Do("click UI_Menu_Pets");
            Game.Do("click UI_SelPet_Button_ChangePet1");
            Game.Do("click UI_PetBox_Button_Return");
            Game.Do("click UI_SelPet_Button_Pet2");
            Assert.True(UICamera.Click(GameObject.Find("UI_SelPet_Button_Pet1")));
            Assert.Equal("LV 0", Game.Screen<UI_SelPet>().CurrentLevelLabel.text);
            Assert.Equal("", Game.Screen<UI_SelPet>().PetName.spriteName);
        }

        [Fact]
        public void DrawRaisesOnePetByOneAndTheResultNamesIt()
        {
            OpenSelPet();
            // A fixed seed makes the draws repeatable. For each of the two eggs, only the pet
            // named by PetDrawPetID may gain one level, and each of the other 15 must keep its
            // level.
            UnityEngine.Random.InitState(7);
            Game.Do("click UI_SelPet_Button_PetDraw");
            Assert.True(Game.Showing("UI_PetDraw"));
            for (int egg = 1; egg <= 2; egg++)
            {
                int[] before = PetLevels();
                Game.Do("click UI_PetDraw_DrawButton" + egg);
                int[] after = PetLevels();
                int pet = SaveDataManager.PetDrawPetID;
                for (int i = 1; i <= 16; i++)
                    Assert.Equal(before[i] + (i == pet ? 1 : 0), after[i]);
                // While a draw plays, the draw buttons are gone. After 3 s the result screen shows
                // the drawn pet's name sprite and its new level, and its button brings the draw
                // buttons back.
                Assert.Null(GameObject.Find("UI_PetDraw_DrawButton1"));
                Game.Do("wait 3");
                Assert.Equal("UI_PetName_" + pet, Game.Screen<UI_PetDraw_Result>().PetName.spriteName);
                Assert.Equal("LV " + after[pet], Game.Screen<UI_PetDraw_Result>().PetLevelLabel.text);
                Game.Do("click UI_PetDraw_Button");
                Assert.NotNull(GameObject.Find("UI_PetDraw_DrawButton1"));
            }
            // a pet drawn at its top level stays there
            var pets = GameCommon.DataFileManager.Instance.GetData<GameCommon.PetData>("Pet");
            // Every pet in the Pet table is set to its MaxLevel, so the next draw must leave every
            // level where it is.
            pets.ForEach(p => SaveDataManager.setPetLevel(p.ID, p.MaxLevel));
            Game.Do("click UI_PetDraw_DrawButton1");
            pets.ForEach(p => Assert.Equal(p.MaxLevel, SaveDataManager.getPetLevel(p.ID)));
            Game.Do("wait 3");
            Game.Do("click UI_PetDraw_Button");
            Game.Do("click UI_PetDraw_Button_Return");
            Assert.False(Game.Showing("UI_PetDraw"));
            Assert.NotNull(GameObject.Find("UI_SelPet_Button_Pet1"));
        }
    }
}
