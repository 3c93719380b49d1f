using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PuzzleTests
{
    // Seed 4786 deals the solved board with the gap and tile 8 swapped (gap at X1 Y2): clicking the tile at X2 Y2 solves it.
    const int OneMoveSeed = 4786;

    static ImageView At(int x, int y) => EngineHost.FindAll<ImageView>().Find(t => t.X == x && t.Y == y);

    // The gap's cell: the one no visible tile holds.
    static (int x, int y) Gap()
    {
        for (int i = 0; i < 9; i++)
            if (At(i % 3, i / 3) == null) return (i % 3, i / 3);
        throw new System.InvalidOperationException("no gap");
    }

    static void Click(ImageView tile) => tile.GetComponent<Button>().onClick.Invoke();

    static void Deal(int seed)
    {
        Random.InitState(seed);
        SceneManager.LoadScene("Puzzle");
        EngineHost.Frame();
        EngineHost.Frame();
    }

    static float Timer => float.Parse(PtManager.Instance.txtCurrent.text);

    [Fact] // A tile beside the gap swaps with it; the timer runs; solving the board saves the best time.
    public void Job22_PuzzleMoveTimerAndBestTime()
    {
        Play.Start("Puzzle");
        Assert.Equal(8, EngineHost.FindAll<ImageView>().Count);
        var (gx, gy) = Gap();
        int nx = gx > 0 ? gx - 1 : gx + 1;
        ImageView tile = At(nx, gy);
        Vector3 gapPos = PtManager.Instance.points[gy * 3 + gx].position;
        Click(tile);
        Assert.Equal((gx, gy), (tile.X, tile.Y));
        Assert.Equal(gapPos, tile.transform.position);
        Assert.Equal((nx, gy), Gap());
        EngineHost.Run(1);
        Assert.InRange(Timer, 0.9f, 1.2f);
        Assert.Equal("no succeed", PtManager.Instance.txtBest.text);

        Deal(OneMoveSeed);
        EngineHost.Run(0.5f);
        Click(At(2, 2));
        float best = PlayerPrefs.GetFloat("bestTime");
        Assert.InRange(best, 0.4f, 0.7f);
        EngineHost.Run(0.5f);
        Assert.Equal(best.ToString(), PtManager.Instance.txtCurrent.text);
        Deal(OneMoveSeed);
        Assert.Equal(best.ToString(), PtManager.Instance.txtBest.text);

        // Every deal can be solved: tiles 1 to 8 in reading order hold an even number of inversions.
        for (int seed = 0; seed < 20; seed++)
        {
            Deal(seed);
            var order = new List<int>();
            for (int i = 0; i < 9; i++)
                if (At(i % 3, i / 3) != null) order.Add(At(i % 3, i / 3).Id);
            int inversions = 0;
            for (int a = 0; a < 8; a++)
                for (int b = a + 1; b < 8; b++)
                    if (order[a] > order[b]) inversions++;
            Assert.Equal(0, inversions % 2);
        }
        Play.NoErrors();
    }

    [Fact] // Only a tile in line with the gap and one cell away moves; a slower solve keeps the saved best time.
    public void Rules_Puzzle_OnlyNeighbourMovesOnlyFasterTimeSaved()
    {
        Play.Start("Puzzle");
        var (gx, gy) = Gap();
        ImageView diagonal = At(gx == 0 ? 1 : gx - 1, gy == 0 ? 1 : gy - 1);
        ImageView distant = gx != 1 ? At(2 - gx, gy) : At(gx, 2 - gy); // two cells away in line (none if the gap is central)
        foreach (ImageView tile in new[] { diagonal, distant })
        {
            if (tile == null) continue;
            var cell = (tile.X, tile.Y);
            Vector3 pos = tile.transform.position;
            Click(tile);
            Assert.Equal(cell, (tile.X, tile.Y));
            Assert.Equal(pos, tile.transform.position);
        }
        Assert.Equal((gx, gy), Gap());

        PlayerPrefs.SetFloat("bestTime", 0.25f);
        Deal(OneMoveSeed);
        EngineHost.Run(0.5f);
        Click(At(2, 2));
        Assert.True(PtManager.Instance.CheckSucceed());
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("bestTime"));
        Play.NoErrors();
    }
}
