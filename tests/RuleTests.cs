using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class QuantareaTests
{
    static bool[,] Open(int width, int height)
    {
        var walkable = new bool[width, height];
        for (int x = 0; x < width; x++)
            for (int y = 0; y < height; y++) walkable[x, y] = true;
        return walkable;
    }

    [Fact]
    public void PathStepsFromNeighbourToNeighbourOverWalkableCells()
    {
        bool[,] walkable = Open(5, 7);
        walkable[2, 3] = walkable[2, 4] = walkable[1, 3] = false;
        var area = new Quantarea(new Tile(0, 3));
        area.GrowToFind(new Tile(4, 3), walkable);

        List<Tile> path = area.path;
        Assert.True(area.wayExists);
        Assert.True(path[0].Same(new Tile(0, 3)));
        Assert.True(path[path.Count - 1].Same(new Tile(4, 3)));
        for (int i = 1; i < path.Count; i++)
        {
            Assert.True(new Quantile(path[i - 1].x, path[i - 1].y, 0).IsNextTo(new Quantile(path[i].x, path[i].y, 0)));
            Assert.True(walkable[path[i].x, path[i].y]);
        }
    }

    [Fact]
    public void NoPathWhenTheTargetIsWalledOff()
    {
        bool[,] walkable = Open(5, 7);
        // (2,2) is even: its neighbours are (2,1) (2,3) (1,2) (3,2) (1,1) (3,1).
        foreach (var (x, y) in new[] { (2, 1), (2, 3), (1, 2), (3, 2), (1, 1), (3, 1) }) walkable[x, y] = false;
        var area = new Quantarea(new Tile(0, 6));
        area.GrowToFind(new Tile(2, 2), walkable);
        Assert.False(area.wayExists);
        Assert.Null(area.path);
    }

    [Fact]
    public void ADirectNeighbourGivesAPathOfTwo()
    {
        var area = new Quantarea(new Tile(1, 2));
        area.GrowToFind(new Tile(2, 3), Open(5, 7));
        Assert.Equal(2, area.path.Count);
    }

    [Fact]
    public void GrowWithFloodsEqualConnectedValuesOnly()
    {
        var board = new int[5, 5];
        board[0, 0] = board[0, 1] = board[1, 1] = 4;
        board[1, 2] = 8;
        board[4, 4] = 4;
        var area = new Quantarea(new Tile(0, 0));
        area.GrowWith(4, board);
        Assert.Equal(3, area.size);
        Assert.DoesNotContain(area.area, t => t.Same(new Tile(4, 4)));
    }

    [Fact]
    public void GrowAddsTheInBoundsNeighbours()
    {
        var middle = new Quantarea(new Tile(2, 2));
        middle.Grow(Open(5, 5));
        Assert.Equal(7, middle.size);
        var corner = new Quantarea(new Tile(0, 0));
        corner.Grow(Open(5, 5));
        Assert.Equal(3, corner.size);
    }
}

public class HexaboardTests
{
    [Fact]
    public void ACircleLevelCutsItsCorners()
    {
        var level = new Hexaboard(1);
        int[,] config = level.config;
        foreach (var (x, y) in new[] { (0, 0), (4, 0), (0, 6), (1, 6), (3, 6), (4, 6) }) Assert.Equal(-1, config[x, y]);
        Assert.Equal(0, config[2, 6]);
        Assert.Equal(0, config[0, 1]);
        Assert.Equal(29, config.Cast<int>().Count(v => v == 0));
    }

    [Fact]
    public void AQuestLevelPutsItsGoalsOnDistinctFreeCellsAndListsThem()
    {
        var level = new Hexaboard(14);
        List<Tile> goals = level.questTiles;
        Assert.Equal(new[] { 16, 32, 64, 128, 256 }, goals.Select(t => level.config[t.x, t.y]));
        Assert.Equal(5, goals.Select(t => (t.x, t.y)).Distinct().Count());
    }

    [Fact]
    public void LevelsFiveTenAndFifteenAreTimed()
    {
        Assert.Equal(new[] { 180f, 240f, 240f }, new[] { 5, 10, 15 }.Select(l => new Hexaboard(l)).Select(h => h.timed ? h.time : -1));
        Assert.False(new Hexaboard(20).timed);
        Assert.False(new Hexaboard(4).timed);
    }

    [Fact]
    public void LevelsThreeEightThirteenAndEighteenAreRaces()
    {
        Assert.Equal(new[] { 3, 8, 13, 18 }, Enumerable.Range(1, 20).Where(l => new Hexaboard(l).race));
    }

    [Fact]
    public void AnyOtherLevelIsTheOpenDefaultBoard()
    {
        var level = new Hexaboard(21);
        Assert.Equal((5, 8), (level.width, level.height));
        Assert.All(level.config.Cast<int>(), v => Assert.Equal(0, v));
        Assert.Equal(25000, level.objective);
        Assert.Empty(level.questTiles);
    }
}

public class MyToolsTests
{
    [Fact]
    public void StepNeverOvershoots()
    {
        Assert.Equal(10, MyTools.Step(7, 10, 5));
        Assert.Equal(3, MyTools.Step(7, 3, -20));
        Assert.Equal(8.5f, MyTools.Step(10f, 8.5f, 2f));
        Assert.True(MyTools.Step(Vector3.zero, Vector3.one, 5f) == Vector3.one);
    }

    [Fact]
    public void StepCurveEasesThenSnapsAtItsStopDistance()
    {
        Assert.Equal(5f, MyTools.StepCurve(10f, 0f, 0.5f, 0.1f));
        Assert.Equal(0f, MyTools.StepCurve(0.08f, 0f, 0.5f, 0.1f));
        Assert.True(MyTools.StepCurve(Vector3.zero, Vector3.one * 0.001f, 0.4f) == Vector3.one * 0.001f);
    }

    [Fact]
    public void EvenAndOddOnNegatives()
    {
        Assert.True(MyTools.EstPair(-4));
        Assert.False(MyTools.EstPair(-3));
        Assert.True(MyTools.EstImpair(-3));
        Assert.True(MyTools.EstImpair(3));
    }

    [Fact]
    public void PickIndexFromArrayFollowsTheWeights()
    {
        var seed = new System.Random(7);
        Assert.All(Enumerable.Range(0, 50), _ => Assert.Equal(1, MyTools.PickIndexFromArray(new[] { 0, 5, 0 }, seed)));
        Assert.Equal(2, MyTools.PickIndexFromArray(new[] { 0, 0, 0 }, seed));
        Assert.Equal(0, MyTools.PickIndexFromArray((int[])null, seed));
    }

    [Fact]
    public void AddToArrayReturnsALongerCopy()
    {
        int[] start = { 1, 2 };
        Assert.Equal(new[] { 1, 2, 3 }, MyTools.AddToArray(3, start));
        Assert.Equal(2, start.Length);
    }

    [Fact]
    public void DetectMouseReadsNestedAnchorsAsFractionsOfTheBoxSoFar()
    {
        var outer = new GameObject("outer").AddComponent<RectTransform>();
        var inner = new GameObject("inner").AddComponent<RectTransform>();
        (outer.anchorMin, outer.anchorMax) = (new Vector2(0.5f, 0f), new Vector2(1f, 1f));
        (inner.anchorMin, inner.anchorMax) = (new Vector2(0f, 0f), new Vector2(0.5f, 1f));
        Host.Press(0.6f * Screen.width, 640);
        Assert.True(MyTools.DetectMouse(new[] { outer, inner }));
        Host.Press(0.8f * Screen.width, 640);
        Assert.False(MyTools.DetectMouse(new[] { outer, inner }));
        Assert.True(MyTools.DetectMouse(outer));
        Host.Release();
    }

    [Fact]
    public void ShaderFadeAndOpaqueSetTheWholeMode()
    {
        var material = new Material();
        MyTools.ShaderFade(material);
        Assert.Equal((2f, 3000, 0), (material.GetFloat("_Mode"), material.renderQueue, material.GetInt("_ZWrite")));
        Assert.True(material.IsKeywordEnabled("_ALPHABLEND_ON"));
        MyTools.ShaderOpaque(material);
        Assert.Equal((0f, -1, 1), (material.GetFloat("_Mode"), material.renderQueue, material.GetInt("_ZWrite")));
        Assert.False(material.IsKeywordEnabled("_ALPHABLEND_ON"));
    }
}
