using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The CSV data layer: the tables under src/Assets/Resources load with the rows and values written in them,
// and the reader's rules (empty cells, numbers, quoted text, a missing column).
public class CsvTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so the static engine state is cleared before
    /// every test.
    /// </summary>
    public CsvTests() { Engine.Reset(); }

#pragma warning disable 649
    /// <summary>
    /// Only reflection writes these fields, which is why warning 649 is silenced. The two NotInFile
    /// columns are absent from the test table, so their initial values must survive loading.
    /// </summary>
    class Row
    {
        [CSVColumnAttributer("Name")] public string name;
        [CSVColumnAttributer("Count")] public int count;
        [CSVColumnAttributer("Rate")] public float rate;
        [CSVColumnAttributer("NotInFile")] public string notInFile = "default";
        [CSVColumnAttributer("NotInFileToo")] public int notInFileToo = 7;
    }
#pragma warning restore 649

    // The file's cells split plainly (the game's tables hold no quoted cells), keyed by column name.
    static List<Dictionary<string, string>> plainRows(string path)
    {
        // The final newline is trimmed so that no empty last row is produced. Each row must have
        // at least as many cells as the header, or indexing the cells throws.
        string[] lines = File.ReadAllText(Path.Combine(Resources.root, path + ".csv")).TrimEnd('\n').Split('\n');
        string[] head = lines[0].Split(',');
        List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
        for (int r = 1; r < lines.Length; r++)
        {
            string[] cells = lines[r].Split(',');
            Dictionary<string, string> row = new Dictionary<string, string>();
            for (int c = 0; c < head.Length; c++) row[head[c]] = cells[c];
            rows.Add(row);
        }
        return rows;
    }

    // Every attributed field of every loaded row holds the value its cell has in the file.
    static void sameAsFile<T>(List<T> loaded, string path)
    {
        List<Dictionary<string, string>> rows = plainRows(path);
        Assert.Equal(rows.Count, loaded.Count);
        for (int r = 0; r < rows.Count; r++)
            foreach (FieldInfo f in typeof(T).GetFields())
            {
                CSVColumnAttributer col = (CSVColumnAttributer)Attribute.GetCustomAttribute(f, typeof(CSVColumnAttributer));
                string cell;
                // Fields without the attribute, or whose column the file lacks, are skipped, so
                // their values are not checked here.
                if (col == null || !rows[r].TryGetValue(col.columnName, out cell)) continue;
                // Text is compared as written. An empty cell is expected to give the type's
                // default, such as 0 for int. Numbers parse with the invariant culture, so "0.25"
                // reads the same on any machine.
                object want = f.FieldType == typeof(string) ? cell : cell == "" ? Activator.CreateInstance(f.FieldType)
                    : Convert.ChangeType(cell, f.FieldType, System.Globalization.CultureInfo.InvariantCulture);
                Assert.True(want.Equals(f.GetValue(loaded[r])), path + " row " + r + " " + col.columnName + ": " + cell);
            }
    }

    [Fact]
    public void LevelsScoresAndTextsLoadAsWritten()
    {
        CSVDataInfo data = CSVDataInfo.GetInstance;
        data.inIt();
        sameAsFile(data.RemoveScores, "Map/scoreRule");
        sameAsFile(data.LvlInfo, "Map/LvlInfo");
        sameAsFile(data.MapMode, "Map/map_mode");
        Assert.Equal(45, data.LvlInfo.Count);   // CalControl.maxLevel
        Assert.Equal(104, data.TextInfosLanguage.Count);
        Assert.Equal("开", data.TextInfosLanguage[67]);

        // the rush level (11): its path starts at (0,4), as the guide of that level expects
        data.setTempMap(11);
        int start = data.MapMode.FindIndex(m => m.posx == 0 && m.posy == 4);
        Assert.Equal("a1", data.TempMapModeEle[start]);

        // readBossData swaps LvlInfo and MapMode to the boss tables. The singleton keeps them, so
        // the normal tables are read back at the end for later tests.
        data.readBossData();
        sameAsFile(data.LvlInfo, "Map/LvlInfo_boss");
        sameAsFile(data.MapMode, "Map/map_mode_boss");
        Assert.Equal(3, data.LvlInfo.Count);
        data.readNoramlData();
    }

    // The goals of every level, boss levels too, read by the game's own parser (CalScore.setTasks).
    [Fact]
    public void EveryLevelsGoalsParse()
    {
        CSVDataInfo data = CSVDataInfo.GetInstance;
        CalScore score = CalScore.GetInstance;
        data.inIt();
        for (int boss = 0; boss < 2; boss++)
        {
            if (boss == 1) data.readBossData(); else data.readNoramlData();
            for (int level = 0; level < data.LvlInfo.Count; level++)
            {
                score.curLevel = level;
                score.setTasks();
                LvlInfo info = data.LvlInfo[level];
                // A level is timed exactly when its limitCondition is "0". Otherwise it must have
                // a positive move limit.
                Assert.Equal(info.limitCondition == "0", score.isTime);
                Assert.True(score.isTime ? score.totalTime > 0 : score.totalMoveCount > 0);
                // The three star thresholds must be positive and strictly increasing.
                Assert.True(0 < score.integral_123[0] && score.integral_123[0] < score.integral_123[1] && score.integral_123[1] < score.integral_123[2]);
                Assert.Equal(info.task == "", score.isIntegralTask);
                Assert.Equal(boss == 1, score.isBoss && score.bossParmsList.Count > 0);
                // isBoss is cleared by hand after each level, so a set flag is not carried into
                // the next level's check.
                score.isBoss = false;
            }
        }
        // The normal tables and level 0 are restored, because the singletons outlive this test.
        data.readNoramlData();
        score.curLevel = 0;
    }

    [Fact]
    public void ReaderRules()
    {
        string dir = Path.Combine(Resources.root, "TestTables");
        Directory.CreateDirectory(dir);
        // The rows use \r\n endings. The last two rows have only three cells, so Extra is missing
        // there. " 1.5 " has spaces around it, and the last name holds a bare \n inside quotes.
        File.WriteAllText(Path.Combine(dir, "rules.csv"),
            "Name,Count,Rate,Extra\r\n" +
            "plain,3,0.25,x\r\n" +
            ",,,\r\n" +
            "\"with, comma \"\"quoted\"\"\",-2, 1.5 \r\n" +
            "\"two\nlines\",0,0\r\n");
        List<Row> rows = CSVReader.LoadCSV<Row>("TestTables/rules");

        Assert.Equal(4, rows.Count);
        Assert.Equal("plain", rows[0].name);
        Assert.Equal(3, rows[0].count);
        Assert.Equal(0.25f, rows[0].rate);
        // empty cells: "" for text, 0 for numbers
        Assert.Equal(string.Empty, rows[1].name);
        Assert.Equal(0, rows[1].count);
        Assert.Equal(0f, rows[1].rate);
        // quoted text keeps its commas, doubled quotes and line breaks
        Assert.Equal("with, comma \"quoted\"", rows[2].name);
        Assert.Equal(-2, rows[2].count);
        Assert.Equal(1.5f, rows[2].rate);
        Assert.Equal("two\nlines", rows[3].name);
        // a column the file lacks leaves the field as it was
        Assert.Equal("default", rows[0].notInFile);
        Assert.Equal(7, rows[3].notInFileToo);
        // a table that is not there gives no rows
        Assert.Empty(CSVReader.LoadCSV<Row>("TestTables/none"));
    }

    [Fact]
    public void ShopAndRewardTablesLoadAsWritten()
    {
        GlobeData_UI data = GlobeData_UI.GetInstance;
        data.initializeGameData();
        string dir = "InformationsOfShopAndReward/";
        sameAsFile(data.RewardOfEveryDay, dir + "InformationOfRewardInEveryDay");
        sameAsFile(data.DataOfBox, dir + "InformationOfBox");
        sameAsFile(data.DataOfShop, dir + "InformationOfShop");
        // The cash table depends on the pay type: no suffix for PAY_NOPAY, otherwise _DIANXIN or
        // _MM. Both variant files are checked below whatever the pay type is.
        sameAsFile(data.DataOfCash, dir + "InformationOfCash" + (data.PayType == PAYTYPE.PAY_NOPAY ? "" : data.PayType == PAYTYPE.PAY_DIANXIN ? "_DIANXIN" : "_MM"));
        sameAsFile(data.StepAndTimesInformation, dir + "InformationOfStepAndTime");
        sameAsFile(data.PurchseEnegryInformation, dir + "InformationOfEnegry");
        sameAsFile(data.StarsReward, dir + "informationOfStarsReward");
        sameAsFile(data.DataOfWeekTask, dir + "InformationOfWeekTask");
        sameAsFile(CSVReader.LoadCSV<DataOfCash>(dir + "InformationOfCash_MM"), dir + "InformationOfCash_MM");
        sameAsFile(CSVReader.LoadCSV<DataOfCash>(dir + "InformationOfCash_DIANXIN"), dir + "InformationOfCash_DIANXIN");
        Assert.Equal(30, data.RewardOfEveryDay.Count);
        Assert.Equal(7, data.DataOfWeekTask.Count);

        // the shop row the game looks up for each tool sells that tool
        string[] goods = { "shuaxin", "chuizi", "jiaohuan", "hengshu", "wuxiao" };
        for (int k = 0; k < goods.Length; k++)
            Assert.Equal(goods[k], data.DataOfShop[data.getIndexOfToolsInCSV((KeyType)k)].goodsName);
    }

    [Fact]
    public void StoredValuesAreEncryptedAndReadBackAfterARestart()
    {
        // Each run gets its own prefs file, so values stored by earlier runs cannot leak in. The
        // finally block removes the file and the variable.
        string prefs = Path.Combine(Path.GetTempPath(), "csvtests-prefs-" + Guid.NewGuid().ToString("N") + ".txt");
        Environment.SetEnvironmentVariable("GAME_PREFS", prefs);
        try
        {
            Engine.Reset();
            GlobeData_UI data = GlobeData_UI.GetInstance;
            data.setInt("MaxLevel", 12);
            data.setString("hadSignToday", "2026-12-10");
            string file = File.ReadAllText(prefs);
            // Neither the key nor the value may appear in plain text in the file.
            Assert.DoesNotContain("MaxLevel", file);
            Assert.DoesNotContain("2026-12-10", file);

            Engine.Reset();   // the program starts again: PlayerPrefs are read from the file
            Assert.True(data.hasKey("MaxLevel"));
            Assert.Equal(12, data.getInt("MaxLevel", 1));
            Assert.Equal("2026-12-10", data.getString("hadSignToday"));
            // A key that was never stored gives the passed default, and an unknown string key
            // gives the empty string.
            Assert.Equal(1, data.getInt("StarsRewardTimeClick", 1));
            Assert.Equal(string.Empty, data.getString("nothingStored"));

            // a stored value that does not decrypt comes back as it is, and a number falls back to its default
            PlayerPrefs.SetString(DataEncryption.EncryptDES("TimesOfTheMonth", "CHANGEME"), "not DES");
            Assert.Equal("not DES", data.getString("TimesOfTheMonth"));
            Assert.Equal(0, data.getInt("TimesOfTheMonth", 0));
        }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_PREFS", null);
            File.Delete(prefs);
            Engine.Reset();
        }
    }
}
