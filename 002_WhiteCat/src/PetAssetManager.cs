/*
 * Serves pet data and per-pet level state, and builds pet model instances for display. Instance is
 * set in Awake. GetPetData and GetPetModel reload the "Pet" table on each call and index it by
 * PetID - 1, so ids are 1-based. Levels are read and written through SaveDataManager, while the
 * level-up lookups scan the PetLevelPro list held on the instance.
 */
using UnityEngine;
using System.Collections.Generic;
using GameCommon;
using System;

    public class PetAssetManager : MonoBehaviour
    {
        List<PetData> PetDataList = new List<PetData>();
        List<PetLevelProData> PetLevelPro = new List<PetLevelProData>();
        public static PetAssetManager Instance = null;
        
        private void Awake()
        {
            Instance = this;
        }

        private void Start()
        {
        }

        public PetData GetPetData(int PetID)
        {
            
            PetDataList = DataFileManager.Instance.GetData<PetData>("Pet");
            Debuger.Log("PetDataList.Count = " + PetDataList.Count);
            // Logs the table size before indexing; a PetID of 0 or beyond the count throws.
            return PetDataList[PetID - 1];
        }
        public string GetPetModel(int PetID)
        {
            PetDataList = DataFileManager.Instance.GetData<PetData>("Pet");
            return PetDataList[PetID-1].Model;
        }
        public int GetPetLevel(int PetID)//获取宠物当前等级
        {
            return SaveDataManager.getPetLevel(PetID);
        }
        public void LevelUp(int PetID)//升级
        {
            int beforeLevel = SaveDataManager.getPetLevel(PetID);
            // Adds one to the saved level; no upper bound is checked here.
            SaveDataManager.setPetLevel(PetID, beforeLevel+ 1);
        }
        public LevelUpType GetLevelUpType(int PetLevel)//用升级效果的类型
        {
            LevelUpType levelUpType = LevelUpType.Coin;
            Debuger.Log("宠物等级表的数量" + PetLevelPro.Count);
            // There is no break here, so when several rows share the level, the last match wins.
            // With no match the result stays Coin.
            for (int i = 0; i < PetLevelPro.Count; i++)
            {
                if (PetLevel == PetLevelPro[i].Level)
                {
                    levelUpType = PetLevelPro[i].LevelUpType;
                }               
            }
            return levelUpType;
        }
        public int GetLevelUpNum(int PetLevel)//用于升级所需的数量
        {
            int levelUpNum = 0;
            Debuger.Log("宠物等级表的数量" + PetLevelPro.Count);
            // Stops at the first row with this level; with no match the result is 0.
            for (int i = 0; i < PetLevelPro.Count; i++)
            {
                if (PetLevel == PetLevelPro[i].Level)
                {
                    levelUpNum = PetLevelPro[i].LevelUpNum;
                    break;
                }
            }
            return levelUpNum;
        }

        public float GetPetSkillData(int PetID, int PetLevel)//获取宠物当前等级时的技能的数据
        {
            float skillData = 0;

            Debuger.Log("宠物等级表的数量" + PetLevelPro.Count);
            for (int i = 0; i < PetLevelPro.Count; i++)
            {
                // Both the id and the level must match, otherwise the result stays 0.
                if (PetLevelPro[i].ID == PetID && PetLevelPro[i].Level == PetLevel)
                {
                    skillData = PetLevelPro[i].SkillData;

                    break;
                }
            }
            return skillData;
        }
        public static GameObject CreatPet(string name, int layer)
        {
            GameObject obj = null;
            try
            {
                // Uses the same fallback as the other create helpers: the "UI_" variant first,
                // then the plain name if that throws. The instance is then reset to the origin,
                // turned 180 degrees about Y and given the layer.
                obj = GameObject.Instantiate(AssetLoader.Instance.LoadAsset("UI_" + name, "Prefabs/Pets/")) as GameObject; 
            }
            catch (Exception) 
            {
                obj = GameObject.Instantiate(AssetLoader.Instance.LoadAsset(name, "Prefabs/Pets/")) as GameObject;
            }

            obj.transform.localPosition = new Vector3(0, 0, 0);
            obj.transform.eulerAngles = new Vector3(0, 180f, 0);

            UIManager.SetLayerRecursively(obj, layer);

            return obj;
        }
    }
