using System;
using System.Threading.Tasks;
using Xunit;

// MessageCenter, HttpHelper's caches and the engine stand-in are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Wait
{
    /// <summary>Polls for up to ten seconds, for work that the code under test does not hand back.</summary>
    public static async Task Until(Func<bool> done)
    {
        for (var i = 0; i < 1000 && !done(); i++) await Task.Delay(10);
        Assert.True(done());
    }
}
