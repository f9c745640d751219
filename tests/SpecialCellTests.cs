using UnityEngine;
using Xunit;

public class SpecialCellTests : SceneTest
{

    [Fact]
    public void AVoidShowsItsTutorialThenJumpsIntoAWalledInCellAndClearsAround()
    {
        // (2,2) is walled in by its six neighbours, a wall among them.
        ResumeMedium(0, Bottom, "0,8,4,8,0", "0,2,0,7,0", "0,0,1,0,0", Empty, "0,0,0,0,3", Top);
        Assert.Equal(1, Field<int>("walls"));
        TapCell(4, 5);
        Assert.True(Game.boutonTutoCell.activeSelf);
        Tap(Game.boutonTutoCell);
        Assert.True(Game.tutoVoidCell.gameObject.activeSelf);
        Host.RunSeconds(0.5f);
        Host.Press(5, 5);
        Assert.False(Game.tutoVoidCell.gameObject.activeSelf);
        Game.GoTo(new Tile(2, 2));
        Assert.Equal(3, Board[4, 5]);
        Host.Release();
        Host.RunSeconds(0.5f);

        TapCell(2, 2);
        Host.RunSeconds(2f);
        Assert.Equal(0, Count(f => f > 0));
        Assert.Equal(0, Field<int>("walls"));
    }

    [Fact]
    public void TheCellTutorialButtonAndTheSoundToggleMoveNoCellOnABoardEightCellsHigh()
    {
        var save = new Save { smallHs = 400 };
        save.levels[2] = new SaveBoard(2, 0, Rows("3,0,0,0,0", Empty, Empty, Empty, Empty, Empty, Empty, Empty));
        WriteSave(save);
        OpenGame();
        ChooseFreeBoard("Large");
        TapCell(0, 0);
        Tap(Game.boutonTutoCell);
        Assert.True(Game.tutoVoidCell.gameObject.activeSelf);
        Host.RunSeconds(0.5f);
        Tap(Game.tutoVoidCell.gameObject);
        Tap("sound-toggle");
        Assert.True(Game.soundControl.mute);
        Assert.Equal(3, Board[0, 0]);
        Assert.Equal(1, Count(f => f > 0));
    }

    [Fact]
    public void DarkMergesTheHighestNeighbourValueThatMakesAGroupOfFour()
    {
        ResumeMedium(0, Bottom, "0,4,4,0,0", "0,4,0,8,0", Empty, Empty, "0,0,0,0,5", Top);
        Move(4, 5, 2, 2);
        Assert.Equal(16, Board[2, 2]);
        Assert.Equal(8, Board[3, 2]);
        Assert.Equal(2, Count(f => f > 0));
        Assert.Equal(16, Game.score);
    }

    [Fact]
    public void DarkWithNoGroupBringsNewCells()
    {
        ResumeMedium(0, Bottom, "0,4,0,0,0", Empty, Empty, Empty, "0,0,0,0,5", Top);
        Move(4, 5, 2, 2);
        Assert.Equal(5, Board[2, 2]);
        Assert.InRange(Count(f => f > 0), 2 + 3, 2 + 4);
    }

    [Fact]
    public void BrightEmptiesItselfAndMultipliesPlainNeighboursBelow512()
    {
        ResumeMedium(0, Bottom, "0,0,4,0,0", "0,512,0,7,0", Empty, Empty, "0,0,0,0,6", Top);
        Move(4, 5, 2, 2);
        Assert.Equal((0, 16, 512, 7), (Board[2, 2], Board[2, 1], Board[1, 2], Board[3, 2]));
    }

    [Fact]
    public void StarTakesTheLowestNeighbourValueFoundTwiceAndPullsItInFromTheWholeBoard()
    {
        ResumeMedium(0, Bottom, "0,0,4,0,0", "0,2,0,0,0", Empty, "2,0,0,0,0", "0,0,0,0,9", Top);
        Move(4, 5, 2, 2);
        Assert.Equal(8, Board[2, 2]);
        Assert.Equal((4, 0, 0), (Board[2, 1], Board[1, 2], Board[0, 4]));
        Assert.Equal(4, Game.score);
    }

    [Fact]
    public void AWallTakesNoInputAndBlocksThePath()
    {
        ResumeMedium(0, Bottom, "0,7,7,7,0", "0,7,0,7,0", "0,0,7,0,0", Empty, "0,0,0,0,4", Top);
        TapCell(2, 1);
        Assert.False(Game.selectMode);
        Move(4, 5, 2, 2);
        Assert.Equal(4, Board[4, 5]);
        Assert.Equal(0, Board[2, 2]);
    }
}
