using System;
using System.Collections.Generic;
using System.IO;
using GameCommon;
using Xunit;

namespace WhiteCat.Tests
{
    public class DataTableTests
    {
        static string ConfigFile(string name)
        {
            string dir = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "WhiteCat.sln")))
                dir = Path.GetDirectoryName(dir);
            return File.ReadAllText(Path.Combine(dir, "002_WhiteCat", "Resources", "ConfigFiles", name + ".json"));
        }

        [Fact]
        public void RoleTableGivesOneRowPerRole()
        {
            DataFileManager.Instance.LoadFileFunc = ConfigFile;
            List<RoleData> roles = DataFileManager.Instance.GetData<RoleData>("Role");
            Assert.Equal(new[] { 1, 2, 3, 4, 101 }, roles.ConvertAll(r => r.ID));
            Assert.Equal(SelSex.Girl, roles[1].Sex);
            Assert.False(string.IsNullOrEmpty(roles[4].Model));
        }

        [Fact]
        public void MalformedCellThrows()
        {
            Assert.Throws<FormatException>(() => IDataCell.DeserializeList<RoleData>("[{\"ID\":\"one\"}]"));
        }
    }
}
