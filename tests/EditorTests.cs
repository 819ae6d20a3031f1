/*
 * Drives the level editor scene through Host commands as a person would, then reads the 9 by 9
 * letter grid off the live objects and the saved stage files off disk. The tests cover template
 * preview and idiom generation, hiding a cell, the start-word checks, saving a stage and listing,
 * editing and deleting it after a restart, refusal of incomplete layouts, and whether a saved
 * stage matches the game's own stage. Stages go to EditorStages/<index>.json under the save folder
 * given to World.Start.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Game;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EditorTests
{
    static string Word(int x, int y)
    {
        // Cell clones share one name under matrix, so Host.PathOf numbers them; (x, y) becomes
        // index y*9+x, so (2,6) is [56].
        return Host.Find("matrix/CellUnit(Clone)(Clone)[" + (y * 9 + x) + "]/wordTxt").GetComponent<Text>().text;
    }

    static string Cell(int x, int y)
    {
        // Returns a command line for Host.Run rather than tapping; it targets the same cell as
        // Word.
        return "tap matrix/CellUnit(Clone)(Clone)[" + (y * 9 + x) + "]/bgImg1";
    }

    /// <summary>The idiom a slot shows on the grid, read cell by cell (+x, or -y).</summary>
    static string Read(LayoutIdiomItem slot)
    {
        int x = (int)slot.startPos.x, y = (int)slot.startPos.y;
        // orient 0 reads rightward, any other value reads downward with y falling: start (4,6)
        // reads (4,6), (4,5), (4,4), (4,3). A hidden cell shows "", so a partly filled slot reads
        // shorter than four.
        return string.Concat(Enumerable.Range(0, 4).Select(j => slot.orient == 0 ? Word(x + j, y) : Word(x, y - j)));
    }

    /// <summary>Opens template `tpl` and taps Generate until every slot shows an idiom (a person retries too).</summary>
    static List<LayoutIdiomItem> Generate(Host host, int tpl)
    {
        // Template list, then template tpl, then into the editor.
        host.Run("tap btn_tpl");
        host.Run("tap scrollview/item" + tpl);
        host.Run("tap btnEdit");
        // The slots come from the template's own config, so the test knows which cells to read.
        List<LayoutIdiomItem> slots = LayoutTplUtil.convertTplToStageIdiomLayout(LayoutTplUtil.getTplConfigInOrder(tpl));
        // At most ten Generate taps; the loop stops once every slot reads four letters.
        for (int i = 0; i < 10 && slots.Any(s => Read(s).Length < 4); i++)
        {
            host.Run("tap btn_generate");
        }
        return slots;
    }

    static StageData Saved(string save, int stage)
    {
        // Parses the file the editor saved for that stage as the game's StageData.
        return JsonMapper.ToObject<StageData>(File.ReadAllText(Path.Combine(save, "EditorStages", stage + ".json")));
    }

    [Fact]
    public void GenerateFillsATemplateWithDictionaryIdiomsThatAgreeAtTheCrossings()
    {
        Host host = World.Start("editorScene");
        string screen = host.Run("tap btn_tpl");
        // Nine templates, each previewed as one block per letter cell, drawn once however often it is shown.
        Assert.Contains("scrollview/item8 button", screen);
        Assert.Equal(10, screen.Split('\n').Count(l => l.Contains("item0/baseNode/img")));
        // The list is closed and opened again so the count below covers a second showing.
        host.Run("tap bgframe/btn_close");
        Assert.Equal(10, host.Run("tap btn_tpl").Split('\n').Count(l => l.Contains("item0/baseNode/img")));
        host.Run("tap bgframe/btn_close");

        // Template 7 holds five slots.
        List<LayoutIdiomItem> slots = Generate(host, 7);
        HashSet<string> dict = new HashSet<string>(Config.idiomDictConfig.getInstace().AllData.Values.Select(c => c.idiom));
        List<string> idioms = slots.Select(Read).ToList();
        // Five distinct strings means no idiom is used twice.
        Assert.Equal(5, idioms.Distinct().Count());
        Assert.All(idioms, idiom => Assert.Contains(idiom, dict));
        // The Generate button is still on screen after generating.
        Assert.Contains("btn_generate button", host.Run("look"));

        // A letter cell toggles hidden, and back.
        int x = (int)slots[0].startPos.x, y = (int)slots[0].startPos.y;
        string letter = Word(x, y);
        host.Run(Cell(x, y));
        // A hidden cell shows empty text.
        Assert.Equal("", Word(x, y));
        host.Run(Cell(x, y));
        Assert.Equal(letter, Word(x, y));

        // The start word: too long, unknown, then one that the first idiom starts with.
        host.Run("type input_start_word 一二三四五");
        // Five characters must bring the too-long message.
        Assert.Contains("\"起始字符不能超过4个！\"", host.Run("tap btn_generate"));
        host.Run("type input_start_word 鑫");
        Assert.Contains("\"未找到指定开头的成语！\"", host.Run("tap btn_generate"));
        host.Run("type input_start_word 一");
        // Generation is retried, as a start word can still leave slots unfilled.
        for (int i = 0; i < 10 && slots.Any(s => Read(s).Length < 4); i++)
        {
            host.Run("tap btn_generate");
        }
        Assert.Contains(slots, s => Read(s).StartsWith("一"));

        // Closing the editor returns to the template manager.
        Assert.Contains("EditorTplManager(Clone)/bgframe/title", host.Run("tap EditorUIMain(Clone)/btn_close"));
    }

    [Fact]
    public void ASavedStageIsListedAfterARestartEditedAgainAndDeleted()
    {
        // One folder for both launches, so the second launch reads what the first saved.
        string save = World.NewSaveFolder();
        Host host = World.Start("editorScene", save);
        List<LayoutIdiomItem> slots = Generate(host, 0);
        List<string> idioms = slots.Select(Read).ToList();
        // Cell (2,6) is hidden before saving, so the saved stage has a blank there; the reload
        // below checks it.
        host.Run(Cell(2, 6));
        Assert.Contains("\"保存关卡成功！\"", host.Run("tap btn_save"));
        // Compared in sorted order, as the file may list the idioms in any order.
        Assert.Equal(idioms.OrderBy(i => i), Saved(save, 1).completeIdiom.OrderBy(i => i));

        host = World.Start("editorScene", save);
        // Only stage 1 is listed: a row item0 and no item1.
        string screen = host.Run("tap btn_stage");
        Assert.Equal(10, screen.Split('\n').Count(l => l.Contains("item0/baseNode/img")));
        Assert.DoesNotContain("scrollview/item1", screen);
        host.Run("tap scrollview/item0");
        Assert.Contains("text_title \"关卡编辑\"", host.Run("tap btnEdit"));
        Assert.Equal("", Word(2, 6));

        // Show (2,6) again, hide (5,3); Save writes the same stage, Close goes back to the stage list.
        host.Run(Cell(2, 6));
        // With (2,6) shown again, every slot of template 0 reads as generated.
        Assert.Equal(idioms, slots.Select(Read));
        host.Run(Cell(5, 3));
        host.Run("tap btn_save");
        Assert.Contains("EditorStageManager(Clone)/bgframe/title", host.Run("tap EditorUIMain(Clone)/btn_close"));
        List<WordData> words = Saved(save, 1).wordArr;
        // Only (5,3) is blank now: showing (2,6) was saved too.
        Assert.Equal(new[] { "5,3" }, words.Where(w => w.state == 0).Select(w => w.x + "," + w.y));

        // Add starts a new stage from a template; once saved it is the second row.
        Assert.Contains("text_title \"关卡编辑\"", host.Run("tap btnAdd"));
        // Generate and Save repeat, at most ten rounds, until the second stage file appears.
        for (int i = 0; i < 10 && !File.Exists(Path.Combine(save, "EditorStages", "2.json")); i++)
        {
            host.Run("tap btn_generate");
            host.Run("tap btn_save");
        }
        host.Run("tap EditorUIMain(Clone)/btn_close");
        Assert.Equal(3, Saved(save, 2).idiomNum);

        // Deleting the first row removes stage 1's file and leaves only stage 2 in the list and on
        // disk.
        host.Run("tap scrollview/item0");
        screen = host.Run("tap btnDelete");
        Assert.False(File.Exists(Path.Combine(save, "EditorStages", "1.json")));
        Assert.DoesNotContain("scrollview/item1", screen);
        Assert.Equal(new List<int> { 2 }, EditorlUtil.getAllStageIndexs());
    }

    [Fact]
    public void AnIncompleteLayoutIsRefused()
    {
        string save = World.NewSaveFolder();
        Host host = World.Start("editorScene", save);
        host.Run("tap btn_tpl");
        host.Run("tap scrollview/item0");
        host.Run("tap btnEdit");
        // An untouched template cannot be saved.
        Assert.Contains("\"关卡布局不完整！\"", host.Run("tap btn_save"));
        host.Run("tap EditorUIMain(Clone)/btn_close");
        host.Run("tap bgframe/btn_close");

        // Stage editing with no stage selected: Generate refuses and stays usable.
        host.Run("tap btn_stage");
        // Entering stage editing without choosing a stage first.
        host.Run("tap btnEdit");
        string screen = host.Run("tap btn_generate");
        Assert.Contains("\"关卡布局不完整！\"", screen);
        Assert.Contains("btn_generate button", screen);
        host.Run("tap btn_save");
        // The refused save writes nothing, not even the EditorStages folder.
        Assert.False(Directory.Exists(Path.Combine(save, "EditorStages")));
    }

    [Fact]
    public void ASavedStageReadsLikeTheGameStageOfTheSameLayout()
    {
        // Game stage 6: 三言两语 across, 一言难尽 and 甜言蜜语 down; 甜, 蜜, 言 (4,5) and 两 start blank.
        string save = World.NewSaveFolder();
        Host host = World.Start("editorScene", save);
        // Across from (3,5) the letters sit at x 3 to 6; 一言难尽 runs down from (4,6) and meets it at
        // (4,5), 甜言蜜语 runs down from (6,8) and meets it at (6,5).
        List<LayoutIdiomItem> layout = new List<LayoutIdiomItem>
        {
            new LayoutIdiomItem { idiom = "三言两语", startPos = new Vector2(3, 5), orient = 0, wordsZone = new List<int>() },
            new LayoutIdiomItem { idiom = "一言难尽", startPos = new Vector2(4, 6), orient = 1, wordsZone = new List<int>() },
            new LayoutIdiomItem { idiom = "甜言蜜语", startPos = new Vector2(6, 8), orient = 1, wordsZone = new List<int>() },
        };
        // Opens the editor page on this layout as stage 6, without the menus.
        PageMgr.ShowPage<EditorUIMain>(new EditorData { mode = EditorMode.Stage, data = layout, stageIndex = 6 });
        // These taps hide 甜 (6,8), 蜜 (6,6), 言 (4,5) and 两 (5,5), the blanks of game stage 6.
        host.Run(Cell(6, 8));
        host.Run(Cell(6, 6));
        host.Run(Cell(4, 5));
        host.Run(Cell(5, 5));
        host.Run("tap btn_save");

        // The game's loader on a fresh MatrixCtrl reads stage 6 for comparison.
        StageData game = new GameObject("matrix").AddComponent<MatrixCtrl>().loadStageJson(6);
        // Compared as JSON text, so every field must match.
        Assert.Equal(JsonMapper.ToJson(game), JsonMapper.ToJson(Saved(save, 6)));
    }
}
