/*
 * Builds mount instances from the pet prefab folder and answers queries about mount data and
 * unlock state. The static CreateMount works without an instance, while the instance methods rely
 * on Instance being set in Awake. Each data getter reloads the "MountList" table from
 * DataFileManager and indexes it by id - 1, so ids are 1-based and an id of 0 or past the table
 * end throws. Unlock state is kept in SaveDataManager.RideUnlock as a comma-separated string of
 * per-mount flags. UnlockEntry charges the price through GameFlow.Pay and then sets the flag via
 * ChangeLockState.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using GameCommon;
    public class MountAssetManager : MonoBehaviour {

        List<MountData> MountDataList = new List<MountData>();
        public static MountAssetManager Instance = null;
        private void Awake() { Instance = this; }
        public static GameObject CreateMount(string name, int layer)
        {
            GameObject obj = null;
            try
            {
                // Tries the "UI_" variant first. If loading or instantiating it throws (Unity's
                // Instantiate throws on a null original), the catch retries with the plain name,
                // and a failure there propagates to the caller.
                obj = GameObject.Instantiate(AssetLoader.Instance.LoadAsset("UI_" + name, "Prefabs/Pets/")) as GameObject;
            }
            catch (System.Exception)
            {
                obj = GameObject.Instantiate(AssetLoader.Instance.LoadAsset(name, "Prefabs/Pets/")) as GameObject;
            }

            // Resets the instance to the origin and turns it 180 degrees about Y.
            obj.transform.localPosition = new Vector3(0, 0, 0);
            obj.transform.eulerAngles = new Vector3(0, 180f, 0);

            UIManager.SetLayerRecursively(obj, layer);

            return obj;
        }

        #region 坐骑数据
        public int GetMountStar(int id)//获取等级
        {
            MountDataList = DataFileManager.Instance.GetData<MountData>("MountList");
            return MountDataList[id-1].StarCount;
        }
        public string GetMountName(int id)//获取名字
        {
            MountDataList = DataFileManager.Instance.GetData<MountData>("MountList");
            return MountDataList[id-1].Name;
        }
        public string GetMountDetails(int id)//获取详情
        {
            MountDataList = DataFileManager.Instance.GetData<MountData>("MountList");
            return MountDataList[id-1].Details;
        }
        public string GetMountModel(int id)//获取模型 
        {
            MountDataList = DataFileManager.Instance.GetData<MountData>("MountList");
            return MountDataList[id-1].Model;
        }

        public bool IsUnlocked(int id)//获取当前坐骑是否锁定false锁定true解锁
        {
            // Flag id - 1 of RideUnlock belongs to this mount, and only the exact text "1" counts
            // as unlocked. For "1,0,1", id 2 reads "0" and returns false.
            string[] strs = SaveDataManager.RideUnlock.Split(',');
            if (strs[id-1] == "1")
                return true;
            else
                return false;
        }
        public void ChangeLockState(int id)//将当前坐骑设为解锁
        {
            string changestr = "1";
            string ss = SaveDataManager.RideUnlock;
            string[] strlist = ss.Split(',');
            string s = string.Empty;
            // Marks this mount's slot; for example, "1,0,0" with id 2 becomes "1,1,0" after the
            // rejoin below.
            strlist[id-1] = changestr;

            for (int i = 0; i < strlist.Length; i++)
            {
                s = s + strlist[i] + ",";
            }
            // TrimEnd removes every trailing comma, so trailing empty slots are dropped too:
            // "1,0," splits into three parts, rejoins as "1,0,,", and is saved as "1,0".
            SaveDataManager.RideUnlock = s.TrimEnd(',');
            Debuger.Log(s);
        }
        /// <summary>
        /// Returns exactly two skills, in the order the table lists them.
        /// </summary>
        public List<MountData.eMountSkillType> GetMountSkill(int id)//获取技能
        {
            MountDataList = DataFileManager.Instance.GetData<MountData>("MountList");
            List<MountData.eMountSkillType> skills = new List<MountData.eMountSkillType>();
            skills.Add(MountDataList[id - 1].MountSkillOne);
            skills.Add(MountDataList[id - 1].MountSkillTwo);
            return skills;
        }
        public MountData.eMountUnlockType GetUnlockType(int id)//获取解锁方式
        {
            MountDataList = DataFileManager.Instance.GetData<MountData>("MountList");
            return MountDataList[id-1].MountUnlock;       
        }
        public string GetUnlockCondition(int id)//获取解锁条件
        {
            MountDataList = DataFileManager.Instance.GetData<MountData>("MountList");
            int num = MountDataList[id - 1].UnlockCount;

            if (GetUnlockType(id) == MountData.eMountUnlockType.Petchip)
            {
                // Formats progress as owned/required: 350 coins against an UnlockCount of 500
                // gives "350/500". Any other unlock type returns null.
                return SaveDataManager.CollectPetchip + "/" + num;
            }
            if (GetUnlockType(id) == MountData.eMountUnlockType.Coin)
            {
                return SaveDataManager.CoinCount + "/" + num;
            }
            if (GetUnlockType(id) == MountData.eMountUnlockType.Diamond)
            {
                return SaveDataManager.DiamondCount + "/" + num;
            }
            return null;
        }
        public int GetUnlockCount(int id)
        {
            MountDataList = DataFileManager.Instance.GetData<MountData>("MountList");
            return MountDataList[id - 1].UnlockCount;
        }
        public void UnlockEntry(int id)//解锁坐骑
        {
            MountDataList = DataFileManager.Instance.GetData<MountData>("MountList");
            bool isFinish = false;
            if (GetUnlockType(id) == MountData.eMountUnlockType.Coin)
            {
               
                // Each branch passes its own code (1, 2 or 3) as the first Pay argument and the
                // mount's UnlockCount as the amount.
                if (GameFlow.Pay(1, GetUnlockCount(id), 2))
                {
                    ChangeLockState(id);
                    isFinish = true;
                }

            }
            else if (GetUnlockType(id) == MountData.eMountUnlockType.Diamond)
            {
                if (GameFlow.Pay(2, GetUnlockCount(id), 2))
                {
                    ChangeLockState(id);
                    isFinish = true;
                }

            }
            else if (GetUnlockType(id) == MountData.eMountUnlockType.Petchip)
            {
                    if (GameFlow.Pay(3, GetUnlockCount(id), 2))
                    {
                        ChangeLockState(id);
                        isFinish = true;
                    }

            }
            // The flag changes and the tip shows only when Pay returns true. An unlock type
            // outside the three branches does nothing.
            if(isFinish)
                UI_TipFrame.ShowTip("温馨提示", "解锁成功", null);
        }
        #endregion
    }
