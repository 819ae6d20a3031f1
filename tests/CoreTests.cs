/*
 * Unit tests for the shared utilities, each asserting exact outputs: MoneyData and BigInt do
 * arithmetic on decimal digit strings, CSUtils parses, formats and draws random values,
 * StorageTool writes a class to local storage and reads it back, BubbleData reads rows from a CSV
 * table, and the pools and ThreadSafeQueue hold objects and hand them back. Tests that touch saved
 * files, tables or UI call World.Empty() first. Tests that change process-wide settings (the
 * current culture, an environment variable) restore them in a finally block so later tests see the
 * defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Tools;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MoneyDataTests
{
    [Fact]
    public void AddsSubtractsAndCarriesTheSign()
    {
        // 99 + 1 carries into a new digit, so the result is one digit longer than either operand.
        Assert.Equal("100", ((MoneyData)"99" + (MoneyData)1).ToString());
        Assert.Equal("-5", ((MoneyData)"10" - (MoneyData)"15").ToString());
        // Two negatives add their magnitudes and keep the minus sign: -10 + -15 = -25.
        Assert.Equal("-25", ((MoneyData)(-10) + (MoneyData)(-15)).ToString());
        // Subtracting a negative turns into addition: 10 - (-15) = 25.
        Assert.Equal("25", ((MoneyData)"10" - (MoneyData)(-15)).ToString());
        // Equal values cancel to a plain "0", unlike the "-0" that invalid negative text gives
        // below.
        Assert.Equal("0", ((MoneyData)"7" - (MoneyData)"7").ToString());
    }

    [Fact]
    public void MultipliesAndDividesBigNumbers()
    {
        // The exact product of two 9-digit numbers, checked digit for digit.
        Assert.Equal("121932631112635269", ((MoneyData)"123456789" * (MoneyData)"987654321").ToString());
        // A float multiplier works on either side of the operator, and 250 * 1.5 prints as "375"
        // with no fractional part.
        Assert.Equal("375", ((MoneyData)250 * 1.5f).ToString());
        Assert.Equal("375", (1.5f * (MoneyData)250).ToString());
        Assert.Equal("-30", ((MoneyData)10 * -3).ToString());
        Assert.Equal("20", ((MoneyData)"100" / (MoneyData)"5").ToString());
        // Division truncates toward zero: 3 / 5 gives "0".
        Assert.Equal("0", ((MoneyData)"3" / (MoneyData)"5").ToString());
        // A phone whose language writes a decimal comma.
        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
        // de-DE writes 1.5 as "1,5", so the same products must still come out as "375" whatever
        // the current culture.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try
        {
            Assert.Equal("375", ((MoneyData)250 * 1.5f).ToString());
            Assert.Equal("375", (1.5f * (MoneyData)250).ToString());
        }
        finally
        {
            // Restored in finally so a failed assert cannot leave de-DE in place for other tests.
            System.Globalization.CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void ComparesBySignThenDigits()
    {
        // Length decides before the leading digit: "1000" is greater than "999".
        Assert.True((MoneyData)"1000" > (MoneyData)"999");
        // For negatives the order flips, so the larger magnitude is the smaller value.
        Assert.True((MoneyData)"-1000" < (MoneyData)"-999");
        Assert.True((MoneyData)"-1" < (MoneyData)"0");
        // Leading zeros are ignored: "0012" compares equal to "12".
        Assert.True((MoneyData)"0012" >= (MoneyData)"12");
        Assert.True((MoneyData)"12" <= (MoneyData)"12");
    }

    [Fact]
    public void InvalidTextBecomesZero()
    {
        Assert.Equal("0", ((MoneyData)"12a").ToString());
        // Invalid text after a minus sign keeps the sign, giving "-0" rather than "0".
        Assert.Equal("-0", ((MoneyData)"-x").ToString());
    }
}

public class BigIntTests
{
    [Fact]
    public void ArithmeticOnDigitStrings()
    {
        // The carry runs through all 21 nines and adds a 22nd digit.
        Assert.Equal("1000000000000000000000", BigInt.Add("999999999999999999999".ToCharArray(), "1".ToCharArray()));
        bool negative = false;
        // Sub returns the magnitude and reports the sign through the ref flag: 10 - 100 gives "90"
        // with negative set to true.
        Assert.Equal("90", BigInt.Sub("10".ToCharArray(), "100".ToCharArray(), ref negative));
        Assert.True(negative);
        Assert.Equal("0", BigInt.Sub("42".ToCharArray(), "42".ToCharArray(), ref negative));
        Assert.Equal("0", BigInt.Mut("0".ToCharArray(), "123".ToCharArray()));
        Assert.Equal("25", BigInt.Div("125".ToCharArray(), "5".ToCharArray()));
        // A zero divisor returns "0" instead of throwing.
        Assert.Equal("0", BigInt.Div("125".ToCharArray(), "0".ToCharArray()));
        // CompareTwoStringNum returns 0, 1 or -1; leading zeros do not count, and the longer
        // number wins whatever its first digit.
        Assert.Equal(0, BigInt.CompareTwoStringNum("007", "7"));
        Assert.Equal(1, BigInt.CompareTwoStringNum("70", "8"));
        Assert.Equal(-1, BigInt.CompareTwoStringNum("8", "70"));
    }
}

public class UtilityTests
{
    [Fact]
    public void ParsersAndTimeFormats()
    {
        // An empty field between separators becomes 0, and an empty string gives an empty array or
        // list.
        Assert.Equal(new[] { 1, 0, 2 }, CSUtils.Str2IntArray("1,,2"));
        Assert.Empty(CSUtils.Str2IntArray(""));
        Assert.Empty(CSUtils.Str2IntList(""));
        Assert.Equal(new List<int> { 3, 4 }, CSUtils.Str2IntList("3|4", '|'));
        // Str2Int throws FormatException on non-numeric text.
        Assert.Throws<FormatException>(() => CSUtils.Str2Int("x"));
        // 3725 s is 62 min 5 s; ChageSecondsToMinutes keeps all minutes in one field, while
        // ChageSecondsbyMinutes splits out hours as 01:02:05.
        Assert.Equal("62:05", CSUtils.ChageSecondsToMinutes(3725));
        Assert.Equal("01:02:05", CSUtils.ChageSecondsbyMinutes(3725));
        var dict = new Dictionary<int, string> { { 1, "a" }, { 2, "b" }, { 3, "b" } };
        // With two keys mapped to "b", the first one enumerated (2) is returned, and
        // getAllIdsWithValue returns both.
        Assert.Equal(2, CSUtils.getFirstIdWithValue(dict, "b"));
        Assert.Equal(new List<int> { 2, 3 }, CSUtils.getAllIdsWithValue(dict, "b"));
    }

    [Fact]
    public void RandomPicksStayInRangeAndDistinct()
    {
        for (int i = 0; i < 200; i++)
        {
            int n = CSUtils.randomInt(3, 5);
            // Both bounds are inclusive: every one of the 200 draws must land within 3 to 5.
            Assert.InRange(n, 3, 5);
        }
        List<int> picks = CSUtils.randomArrayItems(new List<int> { 1, 2, 3, 4 }, 3);
        // Three picks from four items are all different, so no item is chosen twice.
        Assert.Equal(3, picks.Distinct().Count());
    }

    [Fact]
    public void FormatCoinPicksTheUnit()
    {
        World.Empty();
        Text text = new GameObject("t").AddComponent<Text>();
        text.FormatCoin(999m);
        // Below a thousand the number is shown as it is, with no unit.
        Assert.Equal("999", text.text);
        text.FormatCoin(1500m);
        // The default gives two decimals: 1500 becomes "1.50k".
        Assert.Equal("1.50k", text.text);
        text.FormatCoin(2500000000m, 1, "$");
        // One decimal with "$" in front: 2,500,000,000 becomes "$2.5b".
        Assert.Equal("$2.5b", text.text);
        // With the fourth argument 1, the text goes after the number, and 10^15 is shown with the
        // "aa" unit and no decimals.
        text.FormatCoin(1000000000000000m, 0, " gold", 1);
        Assert.Equal("1aa gold", text.text);
    }
}

[Serializable]
public class SavedModel
{
    public int score = 3;
    public override string ToString() { return "SavedModel"; }
}

public class StorageTests
{
    [Fact]
    public void SavesAndLoadsAClassAndRefusesAForeignType()
    {
        World.Empty();
        SavedModel saved = new SavedModel { score = 42 };
        StorageTool.SaveClassToLocal(saved);
        SavedModel loaded = new SavedModel();
        StorageTool.LoadClassFromLocal(ref loaded);
        // The default score is 3, so reading back 42 shows the value came from storage.
        Assert.Equal(42, loaded.score);

        // A file written from another assembly's type is refused by the type check.
        StorageTool.SaveClassToLocal(new ForeignName { inner = new Uri("file:///x") });
        ForeignName foreign = new ForeignName();
        // Loading must throw instead of filling the object.
        Assert.Throws<SerializationException>(() => StorageTool.LoadClassFromLocal(ref foreign));
    }

    [Serializable]
    public class ForeignName
    {
        public Uri inner;
        public override string ToString() { return "Foreign"; }
    }
}

public class DataAndPoolTests
{
    [Fact]
    public void CsvReaderReadsRowsByIdAndColumn()
    {
        World.Empty();
        Assert.Equal("bubble_blue", BubbleData.Instance.GetSpriteName(2));
        Assert.Equal(10, BubbleData.Instance.GetSingleScore(1));
        // The default table has two data rows: id 1 with score 10, id 2 with sprite bubble_blue.
        Assert.Equal(2, BubbleData.Instance.GetDataRow());
        // An unknown id returns an empty string rather than throwing.
        Assert.Equal("", BubbleData.Instance.GetSpriteName(9));

        // The same table with a blank line between its two rows.
        string res = World.NewSaveFolder();
        System.IO.Directory.CreateDirectory(System.IO.Path.Combine(res, "Data"));
        // A header, two rows and a blank line between them; the blank line must not count as a
        // row, so the row count stays 2.
        System.IO.File.WriteAllText(System.IO.Path.Combine(res, "Data", "BubbleData.csv"), "id,SpriteName,SingleScore\r\n1,bubble_red,10\r\n\r\n2,bubble_blue,25");
        // Changes where the table is read from for the Refresh call that follows.
        Environment.SetEnvironmentVariable("UNITY_RESOURCES_PATH", res);
        try
        {
            World.Empty();
            BubbleData.Instance.Refresh();
            Assert.Equal("bubble_blue", BubbleData.Instance.GetSpriteName(2));
            Assert.Equal(2, BubbleData.Instance.GetDataRow());
        }
        finally
        {
            // Cleared and refreshed in finally so later tests read the default table again.
            Environment.SetEnvironmentVariable("UNITY_RESOURCES_PATH", null);
            World.Empty();
            BubbleData.Instance.Refresh();
        }
    }

    [Fact]
    public void PoolsReuseAndCap()
    {
        // Capacity 1: Alloc on an empty pool returns null, a Free beyond capacity returns false,
        // and Alloc hands back the same object.
        MemoryPool<object> pool = new MemoryPool<object>(1);
        Assert.Null(pool.Alloc());
        object a = new object();
        Assert.True(pool.Free(a));
        Assert.False(pool.Free(new object()));
        Assert.Same(a, pool.Alloc());

        // The safe pool drops an object beyond capacity without complaint: Count stays 1, and a
        // second Alloc returns null.
        MemoryPoolSafe<object> safe = new MemoryPoolSafe<object>(1);
        safe.Free(a);
        safe.Free(new object());
        Assert.Equal(1, safe.Count);
        Assert.Same(a, safe.Alloc());
        Assert.Null(safe.Alloc());

        // Spawn creates a list when the pool is empty; a recycled list comes back once, and then a
        // new one is made.
        Pool<List<int>> lists = new Pool<List<int>>();
        List<int> l = lists.Spawn();
        lists.Recycle(l);
        Assert.Same(l, lists.Spawn());
        Assert.NotSame(l, lists.Spawn());
    }

    [Fact]
    public void ThreadSafeQueueKeepsOrderAcrossThreads()
    {
        // InitFromArray keeps the array's order, and Peek does not remove the head.
        ThreadSafeQueue<int> q = ThreadSafeQueue<int>.InitFromArray(new[] { 1, 2 });
        Assert.Equal(1, q.Peek());
        // 100 parallel enqueues are all kept: 2 + 100 = 102 items.
        System.Threading.Tasks.Parallel.For(0, 100, i => q.Enqueue(10));
        Assert.Equal(102, q.Count);
        Assert.True(q.Dequeue(out int first));
        Assert.Equal(1, first);
        // After one dequeue the copy holds 101 items.
        Assert.Equal(101, q.CopyToArray().Length);
        q.Clear();
        Assert.False(q.Dequeue(out int _));
        // A null array gives an empty queue.
        Assert.Empty(ThreadSafeQueue<int>.InitFromArray(null).CopyToArray());
    }
}
