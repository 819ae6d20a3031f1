/*
 * Checks the game's tables and money logic against each other: shop prices and earnings per gun,
 * the short money label, the level a free drop picks, and that every idiom stage loads as a
 * consistent crossword. Each test sets fields of Global.gPlayerData directly and then calls the
 * static helpers of PowerUpMgr or the stage loader of MatrixCtrl.Inst.
 */
using System.Collections.Generic;
using System.Linq;
using Config;
using Game;
using Xunit;

public class DataTests
{
    [Fact]
    public void ShopPriceGrowsWithEachGunBoughtAndWithTheLevel()
    {
        // A running game scene comes first, as the loop below writes to Global.gPlayerData and
        // reads the gun table.
        World.Start("gameScene");
        // Starting at zero means gun 1 only needs a price above zero.
        MoneyData lastLevel = 0;
        for (int gunId = 1; gunId <= gunConfig.getInstace().RowNum; gunId++)
        {
            // buyGunsNum counts from zero, so gun id 1 is slot 0; the same gun is priced with none
            // bought, then with three bought.
            Global.gPlayerData.buyGunsNum[gunId - 1] = 0;
            MoneyData first = PowerUpMgr.getShopPirce(gunId);
            Global.gPlayerData.buyGunsNum[gunId - 1] = 3;
            Assert.True(PowerUpMgr.getShopPirce(gunId) > first, "gun " + gunId);
            // Each gun's first price must beat the first price of the gun before it.
            Assert.True(first > lastLevel, "gun " + gunId);
            Assert.True(PowerUpMgr.getGunEarings(gunId) > (MoneyData)0, "gun " + gunId);
            lastLevel = first;
        }
    }

    [Fact]
    public void MoneyLabelGroupsDigitsUnderAUnit()
    {
        World.Empty();
        // Worked example for the third label: 1234567 has seven digits; dropping the last three
        // leaves 1234, shown as "1,234K".
        Assert.Equal("999", ((MoneyData)"999").getShowLabel());
        Assert.Equal("123,456", ((MoneyData)"123456").getShowLabel());
        Assert.Equal("1,234K", ((MoneyData)"1234567").getShowLabel());
        Assert.Equal("12,345T", ((MoneyData)"12345678901234567").getShowLabel());
        Assert.Equal("1,000aa", ((MoneyData)("1" + new string('0', 18))).getShowLabel());
    }

    [Fact]
    public void FreeDropPicksALevelOfItsRow()
    {
        World.Start("gameScene");
        for (int maxGun = 1; maxGun <= 40; maxGun++)
        {
            // Each possible highest unlocked gun, 1 to 40, selects its own row of the free-gun
            // table.
            Global.gPlayerData.iMaxLockedGunId = maxGun;
            freeGunsCell row = freeGunsConfig.getInstace().getCell(maxGun);
            int[] levels = { row.random_level_01, row.random_level_02, row.random_level_03, row.random_level_04, row.random_level_05 };
            // The pick is random, so twenty draws per row test more than one outcome.
            for (int i = 0; i < 20; i++)
            {
                Assert.Contains(PowerUpMgr.GetFreeDropGunLevel(), levels);
            }
        }
    }

    [Fact]
    public void EveryStageLoadsWithDictionaryIdiomsThatCrossAndAtLeastOneBlank()
    {
        World.Start("gameScene");
        // Every idiom string of the dictionary table, for membership checks.
        HashSet<string> dict = new HashSet<string>(idiomDictConfig.getInstace().AllData.Values.Select(c => c.idiom));
        for (int stage = 1; stage <= idiomStageConfig.getInstace().RowNum; stage++)
        {
            StageData data = MatrixCtrl.Inst.loadStageJson(stage);
            // Letters by (x, y), so a run of four cells can be looked up and read.
            Dictionary<(int, int), string> grid = data.wordArr.ToDictionary(w => (w.x, w.y), w => w.word);
            HashSet<(int, int)> covered = new HashSet<(int, int)>();
            foreach (string idiom in data.completeIdiom)
            {
                Assert.Contains(idiom, dict);
                // Each idiom reads left to right or top to bottom (y falls) somewhere on the grid.
                var run = grid.Keys.SelectMany(p => new[] { Enumerable.Range(0, 4).Select(i => (p.Item1 + i, p.Item2)).ToList(),
                        Enumerable.Range(0, 4).Select(i => (p.Item1, p.Item2 - i)).ToList() })
                    .FirstOrDefault(cells => cells.All(grid.ContainsKey) && string.Concat(cells.Select(c => grid[c])) == idiom);
                // FirstOrDefault gives null when no four-cell line spells the idiom.
                Assert.True(run != null, "stage " + stage + " " + idiom);
                covered.UnionWith(run);
            }
            // The covered cells all come from the grid, so equal counts mean every letter belongs
            // to some idiom.
            Assert.Equal(grid.Count, covered.Count);
            // Each stage leaves at least one letter blank (state 0) for the player.
            Assert.Contains(data.wordArr, w => w.state == 0);
            // Both coordinates stay within a 9 by 9 board.
            Assert.All(data.wordArr, w => Assert.InRange(w.x, 0, 8));
            Assert.All(data.wordArr, w => Assert.InRange(w.y, 0, 8));
        }
        // The blanks of stage 1 are sorted before the compare, so their order on the board does
        // not matter.
        string blanks = string.Concat(MatrixCtrl.Inst.loadStageJson(1).wordArr.Where(w => w.state == 0).Select(w => w.word).OrderBy(c => c));
        Assert.Equal(string.Concat("海山水".OrderBy(c => c)), blanks);
    }
}
