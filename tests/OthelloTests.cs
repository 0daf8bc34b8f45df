using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class OthelloTests : GameTest
{
    OthelloManager manager;
    Othello othello;

    /// <summary>
    /// Starts the Othello scene, goes through the rules pages and chooses the mode with the arrows
    /// and OK: against the cow (the first choice) or two players (the next one down).
    /// </summary>
    void Open(bool cow)
    {
        StartGame(SceneTable.OthelloScene);
        Engine.Frame();
        manager = OthelloManager.Instance;
        othello = manager.othello;
        var pages = Build.Get<System.Collections.Generic.List<GameObject>>(manager, "DiscriptionObjList");
        Assert.True(pages[0].activeSelf);
        Press("Jump");
        Assert.True(pages[1].activeSelf);
        Press("Jump");
        Assert.True(Build.Get<SelectableButtonParent>(manager, "BattleChoiceObject").gameObject.activeSelf);
        if (!cow) Press(KeyCode.DownArrow);
        Press("Jump");
        Assert.False(Build.Get<SelectableButtonParent>(manager, "BattleChoiceObject").gameObject.activeSelf);
    }

    Stone[,] Board()
    {
        var cells = Build.Get<OthelloCell[,]>(othello, "board");
        var stones = new Stone[6, 6];
        for (int x = 0; x < 6; x++) for (int y = 0; y < 6; y++) stones[x, y] = cells[x, y].stone;
        return stones;
    }

    int Count(Stone s)
    {
        int n = 0;
        foreach (var stone in Board()) if (stone == s) n++;
        return n;
    }

    /// <summary>Lays out the board, as a game could have left it.</summary>
    void Lay(params string[] rows)
    {
        var cells = Build.Get<OthelloCell[,]>(othello, "board");
        for (int y = 0; y < 6; y++)
            for (int x = 0; x < 6; x++)
                cells[x, y].Set(rows[y][x] == 'B' ? Stone.Black : rows[y][x] == 'W' ? Stone.White : Stone.Empty);
    }

    /// <summary>Black's last move leaves neither side a move: the game ends.</summary>
    void LastMove()
    {
        Lay("BBBBBB",
            "BBBBBB",
            "BBBBBB",
            "BBBBBB",
            "BBBBBW",
            "BBBBW.");
        othello.ClickCell(5, 5);
    }

    [Fact]
    public void J49_PlayerMovesThenTheCowAnswers()
    {
        Open(true);
        Assert.Equal(2, Count(Stone.Black));

        // The cursor starts on (4,2) of the board; OK there flips nothing and places nothing.
        Press("Jump");
        Assert.Equal(2, Count(Stone.Black));
        // Left, then down twice: board cell (4,3), which closes the line over (3,3).
        Press(KeyCode.LeftArrow);
        Press(KeyCode.DownArrow);
        Press(KeyCode.DownArrow);
        Press("Jump");
        Assert.Equal(Stone.Black, Board()[3, 3]);
        Assert.Equal(4, Count(Stone.Black));
        Assert.True(manager.TextObj_CowTurn.activeSelf);

        // The cow thinks for 1 to 3 seconds, then plays a legal move.
        Engine.Seconds(3.1f);
        Assert.Equal(6, Count(Stone.Black) + Count(Stone.White));
        Assert.True(Count(Stone.White) >= 2);
        Assert.True(manager.TextObj_YouTurn.activeSelf);
        Assert.Equal(Count(Stone.Black).ToString(), Build.Get<Text>(manager, "CowCountText_Black").text);

        // Menu pauses; its Back, chosen with OK, closes it.
        Press("Menu");
        Assert.True(MenuManagerWithoutUIManager.IsOpen);
        Assert.Equal(0f, Time.timeScale);
        Press("Jump");
        Assert.False(MenuManagerWithoutUIManager.IsOpen);
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AMoveFlipsEveryLineItClosesThenTheTurnPassesOrIsSkipped()
    {
        Open(false);
        Lay("B.B...",
            "WW....",
            ".W....",
            "......",
            "......",
            "......");
        // A cell that closes no line is refused.
        othello.ClickCell(5, 5);
        Assert.Equal(Stone.Empty, Board()[5, 5]);
        // (0,2) closes the column and the diagonal, not the row over (1,2).
        othello.ClickCell(0, 2);
        Assert.Equal(Stone.Black, Board()[0, 1]);
        Assert.Equal(Stone.Black, Board()[1, 1]);
        Assert.Equal(Stone.White, Board()[1, 2]);
        Assert.True(manager.TextObj_Player2Turn.activeSelf);

        // White has no move after this one: it is told so, and Black plays again.
        Lay("BW....",
            "......",
            "......",
            "......",
            "......",
            "....WB");
        Build.Set(othello, "player", Stone.Black);
        Build.Set(othello, "rival", Stone.White);
        othello.ClickCell(2, 0);
        Assert.True(manager.TextObj_CantPutWhite.activeSelf);
        Assert.True(manager.TextObj_Player1Turn.activeSelf);
        othello.ClickCell(3, 5);
        Assert.Equal(Stone.Black, Board()[4, 5]);
    }

    [Fact]
    public void TheGameEndsWhenNeitherSideCanMove()
    {
        Open(true);
        // Beating the cow unlocks an achievement.
        LastMove();
        Assert.True(manager.TextObj_YouWin.activeSelf);
        Assert.True(Build.Get<SelectableButtonParent>(manager, "ResultObject").gameObject.activeSelf);
        Assert.Equal("36", Build.Get<Text>(manager, "CowCountText_Black").text);
        Assert.True(SteamAchievements.Instance.AchievementFlag[(int)ACHVType.The_Divine_Move]);

        // Quit, the second choice, goes back to the city.
        Press(KeyCode.DownArrow);
        Press("Jump");
        RunUntil(SceneName.City);
    }

    [Fact]
    public void TheCursorWrapsAndRetryReloadsTheScene()
    {
        Open(false);
        var select = othello.OthelloSelectScript;
        select.Move(-1, 6);
        Assert.Equal(new Vector2Int(5, 0), Build.Get<Vector2Int>(select, "currentPosition"));

        // At the end, Retry (the first choice) plays again.
        LastMove();
        Press("Jump");
        var old = manager;
        for (int i = 0; i < 300 && (old != null || OthelloManager.Instance == null); i++) Engine.Frame();
        Assert.Equal(SceneTable.OthelloScene, SceneManager.GetActiveScene().name);
        Assert.NotSame(old, OthelloManager.Instance);
    }
}
