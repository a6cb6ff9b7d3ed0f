/*
 * Checks, through xUnit facts, the static helpers: MessageCenter's keyed notices, the ID
 * generators, and the string, array and JSON extension methods. Each MessageCenter test uses a
 * fresh Guid key because listeners are kept in static state that every test in the run shares. The
 * ID tests count distinct values to catch collisions, both across threads and across generators
 * built with different arguments.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CR;
using Newtonsoft.Json.Linq;
using Xunit;

public class MessageCenterTests
{
    [Fact]
    public void NoticeReachesEachListenerUntilRemoved()
    {
        // A fresh key keeps these listeners apart from those of other tests, since the registry is
        // static.
        var key = Guid.NewGuid().ToString();
        var got = new List<string>();
        // Kept in a variable because removal needs the same delegate instance that was added.
        MessageCenter.ListenerEvent first = (data, sender) => got.Add($"first {data} {sender}");
        MessageCenter.AddListenerEvent(key, first);
        MessageCenter.AddListenerEvent(key, (data, sender) => got.Add($"second {data} {sender}"));
        MessageCenter.SendNotice(key, 1, "me");
        MessageCenter.RemoveListenerEvent(key, first);
        // With no sender passed, the sender formats as empty, which gives the trailing space in
        // "second 2 ".
        MessageCenter.SendNotice(key, 2);
        Assert.Equal(new[] { "first 1 me", "second 1 me", "second 2 " }, got);
    }

    [Fact]
    public void ListenerThatRemovesItselfDoesNotBreakTheNotice()
    {
        var key = Guid.NewGuid().ToString();
        var got = new List<string>();
        MessageCenter.ListenerEvent once = null;
        once = (data, sender) =>
        {
            got.Add("once");
            MessageCenter.RemoveListenerEvent(key, once);
            MessageCenter.AddListenerEvent(key, (d, s) => got.Add("added"));
        };
        MessageCenter.AddListenerEvent(key, once);
        MessageCenter.AddListenerEvent(key, (data, sender) => got.Add("other"));
        // The first notice runs once and other, but not the listener that once adds; the second
        // runs other and then added. So changes made during a notice take effect only from the
        // next notice.
        MessageCenter.SendNotice(key);
        MessageCenter.SendNotice(key);
        Assert.Equal(new[] { "once", "other", "other", "added" }, got);
    }
}

public class IdTests
{
    [Fact]
    public void NextIdIsPositiveAndIncreasing()
    {
        // Each consecutive pair from Zip with Skip(1) must strictly increase.
        var ids = Enumerable.Range(0, 10000).Select(_ => IDGenerate.NextID()).ToArray();
        Assert.True(ids[0] > 0);
        Assert.All(ids.Zip(ids.Skip(1)), pair => Assert.True(pair.Second > pair.First));
    }

    [Fact]
    public void NextIdIsDistinctAcrossThreads()
    {
        var ids = new ConcurrentBag<long>();
        Parallel.For(0, 4, _ =>
        {
            // 4 workers times 3000 calls give the 12000 distinct values expected.
            for (var i = 0; i < 3000; i++) ids.Add(IDGenerate.NextID());
        });
        Assert.Equal(12000, ids.Distinct().Count());
    }

    [Fact]
    public void GeneratorsWithOtherWorkerOrDatacenterNeverCollide()
    {
        // The first two differ only in the first argument and the first and third only in the
        // second, so each collision check covers one setting.
        var generators = new[] { new Snowflake(1023, 1, 0), new Snowflake(1022, 1, 0), new Snowflake(1023, 2, 0) };
        var ids = Enumerable.Range(0, 3000).SelectMany(_ => generators.Select(g => g.NextId())).ToList();
        Assert.Equal(ids.Count, ids.Distinct().Count());
    }

    [Fact]
    public void TrackingObjectsGetDistinctHexIds()
    {
        // Two different tracking types must get different ids, written in lowercase hex.
        var a = new ClickEventData().id;
        var b = new AreaStayEventData().id;
        Assert.Matches("^[0-9a-f]+$", a);
        Assert.NotEqual(a, b);
    }
}

public class StringAndJsonHelperTests
{
    [Fact]
    public void CommandAndTextAroundTheFirstColon()
    {
        // Only the first colon splits: the command is the text before it, and the rest keeps any
        // later colons.
        Assert.Equal("file", "file:a:b".GetCommand());
        Assert.Equal("a:b", "file:a:b".SubAfterColon());
        // Without a colon, both accessors return the whole string.
        Assert.Equal("plain", "plain".GetCommand());
        Assert.Equal("plain", "plain".SubAfterColon());
        // A leading colon gives the whole string as the command, not an empty one.
        Assert.Equal(":x", ":x".GetCommand());
    }

    [Fact]
    public void SplitStringKeepsTheShortTail()
    {
        // 10 characters in chunks of 4 leave a last chunk of 2.
        Assert.Equal(new[] { "abcd", "efgh", "ij" }, "abcdefghij".SplitString(4));
    }

    [Fact]
    public void IsStringArrayNeedsAStringArrayOfTheLength()
    {
        Assert.True(new[] { "a", "b" }.IsStringArray(out var strings, 2));
        Assert.Equal(new[] { "a", "b" }, strings);
        // On a length mismatch the out value is an empty array, not null.
        Assert.False(new[] { "a", "b" }.IsStringArray(out strings, 3));
        Assert.Empty(strings);
        // An object[] holding only strings still fails, so the check is on the array's type, not
        // on its elements.
        Assert.False(new object[] { "a" }.IsStringArray(out _, 1));
    }

    [Fact]
    public void RequestAndResponseAccessors()
    {
        var message = JObject.Parse("{request:{params:{a:{b:5}}},response:{code:'x'},nothing:null,empty:'',full:'v'}");
        Assert.Equal(5, message.GetRequestParam<int>("a", "b"));
        Assert.Null(message.GetRequestParam<string>("a", "missing", "deeper"));
        // A non-numeric code gives 400, while a numeric one such as 201 comes back as is.
        Assert.Equal(400, message.GetResponseCode());
        Assert.Equal(201, JObject.Parse("{response:{code:201}}").GetResponseCode());
        // Null and empty-string values count as absent, just like a missing key.
        Assert.False(message.ContainsToken("nothing"));
        Assert.False(message.ContainsToken("empty"));
        Assert.False(message.ContainsToken("absent"));
        Assert.True(message.ContainsToken("full"));
    }
}
