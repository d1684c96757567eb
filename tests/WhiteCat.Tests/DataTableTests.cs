/*
 * Loads the game's JSON config tables through DataFileManager, with LoadFileFunc pointed at the
 * repository's ConfigFiles folder. The tests check row counts, ID order and cross-table reward
 * IDs. IDataCell.DeserializeList is also fed inline JSON to check how empty, malformed and
 * culture-dependent cells are read. Each test that reads a table sets LoadFileFunc first, so it
 * does not rely on another test having set it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using GameCommon;
using Xunit;

namespace WhiteCat.Tests
{
    public class DataTableTests
    {
        // Walks up from this source file, so the files are found wherever the build puts its output.
        static string SourceDir([CallerFilePath] string path = "")
        {
            // [CallerFilePath] fills in the path of the source file that calls SourceDir, so the
            // result is this test folder at build time.
            return Path.GetDirectoryName(path);
        }

        static string ConfigFile(string name)
        {
            string dir = SourceDir();
            // The loop climbs one parent folder at a time until WhiteCat.sln is found. If no
            // folder has it, GetDirectoryName reaches null and Path.Combine throws.
            while (!File.Exists(Path.Combine(dir, "WhiteCat.sln")))
                dir = Path.GetDirectoryName(dir);
            // The name is given without its extension. For example, "Role" reads
            // 002_WhiteCat/Resources/ConfigFiles/Role.json.
            return File.ReadAllText(Path.Combine(dir, "002_WhiteCat", "Resources", "ConfigFiles", name + ".json"));
        }

        [Fact]
        public void RoleTableGivesOneRowPerRole()
        {
            DataFileManager.Instance.LoadFileFunc = ConfigFile;
            List<RoleData> roles = DataFileManager.Instance.GetData<RoleData>("Role");
            // The list keeps file order, including the gap from 4 to 101.
            Assert.Equal(new[] { 1, 2, 3, 4, 101 }, roles.ConvertAll(r => r.ID));
            Assert.Equal(SelSex.Girl, roles[1].Sex);
            Assert.False(string.IsNullOrEmpty(roles[4].Model));
            // An empty Sex cell reads as SelSex.Boy. An ID written as the quoted string "1" still
            // reads as the number 1.
            Assert.Equal(SelSex.Boy, IDataCell.DeserializeList<RoleData>("[{\"ID\":\"1\",\"Sex\":\"\"}]")[0].Sex);
        }

        [Fact]
        public void EveryTableLoadsRows()
        {
            DataFileManager.Instance.LoadFileFunc = ConfigFile;
            Assert.NotEmpty(DataFileManager.Instance.GetData<SceneData>("SceneList"));
            Assert.NotEmpty(DataFileManager.Instance.GetData<InteractConfig>("InteractConfig"));
            Assert.NotEmpty(DataFileManager.Instance.GetData<SoundData>("SoundList"));
            Assert.NotEmpty(DataFileManager.Instance.GetData<MountData>("MountList"));
            Assert.NotEmpty(DataFileManager.Instance.GetData<ItemsData>("ItemsData"));
            Assert.NotEmpty(DataFileManager.Instance.GetData<ArenaPlayer>("ArenaPlayerList"));
            // The Rank table must hold more than 103 rows, not merely some rows.
            Assert.True(DataFileManager.Instance.GetData<Rank>("Rank").Count > 103);
        }

        [Fact]
        public void PetRowSitsAtPetIDMinusOne()
        {
            DataFileManager.Instance.LoadFileFunc = ConfigFile;
            List<PetData> pets = DataFileManager.Instance.GetData<PetData>("Pet");
            // Row petID-1 holds pet petID, so callers can index by ID. For example, PetID 5 sits
            // at pets[4].
            Assert.Equal(16, pets.Count);
            for (int petID = 1; petID <= 16; petID++)
            {
                Assert.Equal(petID, pets[petID - 1].ID);
                Assert.True(pets[petID - 1].MaxLevel > 0);
            }
            // On a device whose locale writes decimals with a comma, text and number cells read alike.
            CultureInfo culture = CultureInfo.CurrentCulture;
            // The invariant culture is read-only, so a writable clone is changed instead.
            CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            comma.NumberFormat.NumberDecimalSeparator = ",";
            // With "." as the group separator, a reader that followed the current culture would
            // not get 0.5 out of "0.5". The asserts pass only if cells are parsed without regard
            // to culture.
            comma.NumberFormat.NumberGroupSeparator = ".";
            CultureInfo.CurrentCulture = comma;
            try
            {
                // The first cell is a quoted string and the second is a JSON number, so both paths
                // are tested.
                pets = IDataCell.DeserializeList<PetData>("[{\"PetID\":1,\"SkillBaseData\":\"0.5\"},{\"PetID\":2,\"SkillBaseData\":0.05}]");
                Assert.Equal(0.5f, pets[0].SkillBaseData);
                Assert.Equal(0.05f, pets[1].SkillBaseData);
            }
            finally
            {
                // CurrentCulture belongs to the thread, so it is restored even on failure.
                // Otherwise later tests on the same thread would run under the comma culture.
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void EveryRewardIDUsedIsARewardRow()
        {
            DataFileManager.Instance.LoadFileFunc = ConfigFile;
            List<RewardData> rewards = DataFileManager.Instance.GetData<RewardData>("RewardList");
            Assert.NotEmpty(rewards);
            for (int i = 0; i < rewards.Count; i++)
                Assert.Equal(i + 1, rewards[i].ID);
            List<TaskData> tasks = DataFileManager.Instance.GetData<TaskData>("TaskList");
            List<AchieveData> achieves = DataFileManager.Instance.GetData<AchieveData>("AchieveList");
            tasks.ForEach(t => Assert.InRange(t.RewardID, 1, rewards.Count));
            achieves.ForEach(a => Assert.InRange(a.RewardID, 1, rewards.Count));
        }

        [Fact]
        public void TasksAndAchievementsHaveTheirShape()
        {
            DataFileManager.Instance.LoadFileFunc = ConfigFile;
            List<TaskData> tasks = DataFileManager.Instance.GetData<TaskData>("TaskList");
            List<TaskData> main = tasks.FindAll(t => t.TaskType == TaskData.eTaskType.Main);
            List<TaskData> daily = tasks.FindAll(t => t.TaskType == TaskData.eTaskType.Daily);
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7 }, main.ConvertAll(t => t.ID));
            // There are at least 12 daily tasks, in whole groups of three, with IDs 1..Count in
            // order.
            Assert.True(daily.Count >= 12 && daily.Count % 3 == 0);
            for (int i = 0; i < daily.Count; i++)
                Assert.Equal(i + 1, daily[i].ID);
            tasks.ForEach(t => Assert.NotEmpty(t.Condition));
            List<AchieveData> achieves = DataFileManager.Instance.GetData<AchieveData>("AchieveList");
            // Achievements also come in whole groups of three, and each one has a condition.
            Assert.True(achieves.Count > 0 && achieves.Count % 3 == 0);
            achieves.ForEach(a => Assert.NotEmpty(a.Condition));
        }

        [Fact]
        public void MalformedCellThrows()
        {
            // A non-numeric ID must throw FormatException instead of reading as 0.
            Assert.Throws<FormatException>(() => IDataCell.DeserializeList<RoleData>("[{\"ID\":\"one\"}]"));
        }
    }
}
