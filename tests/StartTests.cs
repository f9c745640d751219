using UnityEngine;
using Xunit;

public class StartTests : SceneTest
{
    [Fact]
    public void NoOpensTheMenuAndMediumMakesABoardWithCells()
    {
        Host.LoadScene(0);
        Host.RunFrames(2);
        Tap("No");
        Host.RunSeconds(0.5f);
        Assert.NotNull(GameObject.Find("Adventure"));
        Assert.True(Game.howToObj.gameObject.activeSelf);
        CloseHowTo();

        ChooseFreeBoard("Medium");

        int[,] board = Board;
        Assert.Equal(5, board.GetLength(0));
        Assert.Equal(7, board.GetLength(1));
        int cells = 0;
        foreach (int figure in board) if (figure > 0) cells++;
        Assert.InRange(cells, 1, 8);
        Assert.Equal(-1, board[0, 0]);
    }
}
