/*
 * Checks the startup splash for each territory. The first splash screen gives way to the second
 * about two seconds in, and about a second later the territory's analytics event is queued and
 * that territory's own menu level loads with a MenuManager present.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Theory]
    [InlineData(Translator.Territory.UsLatinAmerican, "Territory:USLatinAmerican", "MainMenu")]
    [InlineData(Translator.Territory.UkCastillian, "Territory:UKCastillian", "UKMainMenu")]
    public void SplashShowsBothScreensThenLoadsTheTerritoryMenu(Translator.Territory territory, string analyticsEvent, string level)
    {
        Play.Start(territory);
        Play.Do("wait 1.9");
        Assert.True(GameObject.Find("SplashScreen1") != null);
        Assert.True(GameObject.Find("SplashScreen2") == null);
        Play.Do("wait 0.2");
        Assert.True(GameObject.Find("SplashScreen1") == null);
        Assert.True(GameObject.Find("SplashScreen2") != null);
        Assert.False(Play.Printed("[level] loading " + level));

        Play.Do("wait 1");
        Assert.Contains(GA_Queue.items, x => analyticsEvent.Equals(x.parameters["eventid"]));
        // The trailing newline makes the match end at the level name.
        Assert.True(Play.Printed("[level] loading " + level + "\n"));
        Assert.True(GameObject.Find("MenuManager") != null);
    }
}
