using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    static bool Sounding(string clip)
    {
        return GameObject.Find("sound-" + clip + "(Clone)") != null;
    }

    [Fact]
    public void TheMenuShowsTheModesAndResetOnlyOnceThereIsProgress()
    {
        OpenGame();
        Assert.Null(GameObject.Find("reset"));
        Assert.Equal("", GameObject.Find("Adventure").GetComponent<BoutonB>().highScore.text);
        Assert.Equal("Unlocks : 0 / 5", GameObject.Find("Free").GetComponent<BoutonB>().highScore.text);
        Assert.All(new[] { "Title", "how-to", "credits", "sound-toggle" }, name => Assert.NotNull(GameObject.Find(name)));

        WriteSave(new Save { advHl = 3, finishedAdv = 2, smallHs = 400 });
        OpenGame();
        Host.RunFrames(1);
        Assert.NotNull(GameObject.Find("reset"));
        Assert.False(Game.howToObj.gameObject.activeSelf);
        Assert.Equal("Level 3", GameObject.Find("Adventure").GetComponent<BoutonB>().highScore.text);
        Assert.Equal(2, GameObject.Find("Adventure").GetComponent<UiStars>().stars.Count(s => s.enabled));
        Assert.Equal("Unlocks : 1 / 5", GameObject.Find("Free").GetComponent<BoutonB>().highScore.text);
    }

    [Fact]
    public void APopupTakesTheTapsMeantForWhatLiesBeneathIt()
    {
        WriteSave(new Save { mediumHs = 100 });
        OpenGame();
        Host.RunSeconds(0.5f);
        Tap("how-to");
        Tap("Adventure");
        Assert.True(Game.howToObj.gameObject.activeSelf);
        Assert.False(Game.levelShower.gameObject.activeSelf);
        CloseHowTo();

        Tap("credits");
        Host.RunSeconds(0.5f);
        Tap("Free");
        Assert.False(Game.creditsObj.gameObject.activeSelf);
        Assert.Null(GameObject.Find("Small"));

        Tap("reset");
        Tap("Free");
        Assert.True(Game.askResetObj.activeSelf);
        Assert.Null(GameObject.Find("Small"));
        Tap("no-reset");

        Tap("Adventure");
        Tap("back");
        Assert.True(Game.levelShower.gameObject.activeSelf);
        Tap("back");
        Assert.False(Game.levelShower.gameObject.activeSelf);
        Host.RunSeconds(1f);
        Assert.Null(GameObject.Find("Adventure"));
        Assert.True(Count(f => f > 0) > 0);
    }

    [Fact]
    public void TheHowToTurnsItsPagesAndClosesPastTheLast()
    {
        OpenGame();
        UiHowTo howTo = Game.howToObj;
        Assert.False(howTo.backB.gameObject.activeSelf);
        Tap("how-to-next");
        Assert.True(howTo.pages[1].activeSelf);
        Assert.True(howTo.backB.gameObject.activeSelf);
        Tap("how-to-back");
        Assert.True(howTo.pages[0].activeSelf);
        Assert.False(howTo.pages[1].activeSelf);
        Assert.False(howTo.backB.gameObject.activeSelf);
        Tap("how-to-next");
        Tap("how-to-next");
        Assert.True(howTo.pages[2].activeSelf);
        Tap("how-to-next");
        Assert.False(howTo.gameObject.activeSelf);

        Host.RunSeconds(0.5f);
        Tap("how-to");
        Assert.True(howTo.gameObject.activeSelf);
        Assert.True(howTo.pages[0].activeSelf);
    }

    [Fact]
    public void CreditsCloseOnATapAfterThreeQuartersOfASecond()
    {
        WriteSave(new Save());
        OpenGame();
        Tap("credits");
        Assert.True(Game.creditsObj.gameObject.activeSelf);
        Host.Press(5, 5);
        Host.Release();
        Assert.True(Game.creditsObj.gameObject.activeSelf);
        Host.RunSeconds(0.3f);
        Host.Press(5, 5);
        Assert.False(Game.creditsObj.gameObject.activeSelf);
        Host.Release();
    }

    [Fact]
    public void TheSoundButtonMutesShownByItsIconAndUnmutesWithANote()
    {
        OpenGame();
        ToggleSound toggle = GameObject.Find("sound-toggle").GetComponent<ToggleSound>();
        Tap("how-to-next");
        Assert.True(Sounding("xylo-1") || Sounding("xylo-2") || Sounding("xylo-3"));
        Tap("how-to-next");
        Tap("how-to-next");
        Host.RunSeconds(1f);

        Tap(toggle.gameObject);
        Assert.True(Game.soundControl.mute);
        Assert.True(toggle.addImg.enabled);
        Tap("how-to");
        Game.soundControl.PlayMerge();
        Game.soundControl.PlayWin();
        Assert.DoesNotContain(new[] { "xylo-1", "xylo-2", "xylo-3", "merge-1", "merge-2", "win" }, Sounding);

        CloseHowTo();
        Tap(toggle.gameObject);
        Assert.False(Game.soundControl.mute);
        Assert.False(toggle.addImg.enabled);
        Assert.True(Sounding("clari-1") || Sounding("clari-2"));
    }

    [Fact]
    public void AFrenchSystemShowsTheFrenchSpritesAndTexts()
    {
        Environment.SetEnvironmentVariable("LANG", "fr_FR.UTF-8");
        WriteSave(new Save { advHl = 2 });
        OpenGame();
        Assert.Equal("fr-title", Game.titleObj.GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.Equal("fr-how-to-1", Game.langChangers[1].renderers[0].sprite.name);
        Assert.Equal("Niveau 2", GameObject.Find("Adventure").GetComponent<BoutonB>().highScore.text);
        Assert.Equal("Débloqués : 0 / 5", GameObject.Find("Free").GetComponent<BoutonB>().highScore.text);

        Tap("Free");
        Host.RunSeconds(0.5f);
        Assert.Equal("fr-next-unlock", GameObject.Find("UnlockTitle").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("fr-unlock-small", GameObject.Find("UnlockMessage").GetComponent<SpriteRenderer>().sprite.name);
        Tap("back-to-modes");
        Host.RunSeconds(0.5f);

        Tap("Adventure");
        Host.RunSeconds(1f);
        Assert.Equal("fr-level-2", Game.levelShower.img.sprite.name);
        Assert.Equal("Niveau 2", Game.levelInfo.textT.text);
        Assert.Equal("fr-goal", Game.uiHigh.textI.sprite.name);
        Tap("card");
        Tap("back");
        Host.RunSeconds(0.5f);
        Tap("Adventure");
        Host.RunSeconds(1f);
        Assert.Equal("Niveau 2", Game.levelInfo.textT.text);
        Game.rankingInfo.ShowRank(3);
        Assert.Equal("Classement # 3", Game.rankingInfo.rankT.text);
    }
}
