/*
 * Drives the upgrade screen by tapping its buttons, then checks the text it shows and the hero
 * levels saved in SaveLocalGame.arrTowerLevel. The first fact covers browsing heroes, the animated
 * figure, unpaid buy taps and leaving the screen with escape. The second fact queues paid
 * purchases through AndroidInAppPurchaseManager and checks that a bought hero's level appears on
 * screen straight away.
 */
using Xunit;

public class UpgradeScreenTests : Play
{
    [Fact]
    public void TheScreenShowsHeroesTheirAnimationsReachesTheStoreAndEscapeGoesBack()
    {
        OpenMap();
        string first = Do("tap Upgrade");
        Assert.StartsWith("== Upgrade ==", first);
        Assert.Contains("HeroName=Primal Beast", first);
        Assert.Contains("HeroLevel=Level 1", first);
        Assert.Contains("Attack=25", first);
        Assert.Contains("Range=200", first);
        Assert.Equal(1, SettingGame.typeOpenShop);

        string second = Do("tap Next");
        Assert.Contains("HeroName=Yurnero", second);
        Assert.Contains("Attack=35", second);
        Assert.Contains("HeroName=Enchantress", Do("tap Prev", "tap Prev"));
        Assert.Contains("HeroLevel=Not owned", Do("show"));

        Do("tap Next", "tap Next");
        // The figure plays one of three animation names, so the pattern accepts any of them.
        Assert.Matches(@"\[HeroFigure\]~(dung im|attack1|attack 2)\n", Do("tap HeroFigure"));

        // No paid purchase is queued, so these taps leave slot 1 at 1 and slot 10 at 0.
        Do("tap BuyMax", "tap Prev", "tap Prev", "tap BuyHero");
        Assert.Equal(1, SaveLocalGame.arrTowerLevel[1]);
        Assert.Equal(0, SaveLocalGame.arrTowerLevel[10]);
        Assert.StartsWith("== SelectLevel ==", Do("key escape"));
    }

    [Fact]
    public void APaidHeroPurchaseRaisesItsLevelAndRefreshesTheScreen()
    {
        OpenMap();
        Do("tap Upgrade");
        // Seven Nexts from the first hero reach Lina, who is saved in slot 7.
        for (int i = 0; i < 7; i++)
        {
            Do("tap Next");
        }
        Assert.Contains("HeroName=Lina", Do("show"));
        Assert.Contains("HeroLevel=Not owned", Do("show"));
        // Queuing a paid purchase lets BuyHero grant level 1, and the returned screen already
        // shows it.
        AndroidInAppPurchaseManager.PayNextPurchase();
        string bought = Do("tap BuyHero");
        Assert.Equal(1, SaveLocalGame.arrTowerLevel[7]);
        Assert.Contains("HeroLevel=Level 1", bought);

        AndroidInAppPurchaseManager.PayNextPurchase();
        // A second paid BuyMax raises Lina from level 1 to 6 and sets isPur.
        Assert.Contains("HeroLevel=Level 6", Do("tap BuyMax"));
        Assert.True(SaveLocalGame.isPur);
    }
}
