/*
 * Loading gives way to Menu after one second, the menu's animation keeps running, and a tap on
 * nothing opens the level map.
 */
using Xunit;

public class BootTests : Play
{
    [Fact]
    public void LoadingOpensTheMenuWhoseTouchOpensTheLevelMap()
    {
        Assert.StartsWith("== Loading ==", Do("show"));
        string menu = Do("wait 1");
        Assert.StartsWith("== Menu ==", menu);
        Assert.Contains("~run 1", menu);
        Assert.Contains("~run 2", Do("wait 1"));
        Assert.StartsWith("== SelectLevel ==", Do("tap"));
    }
}
