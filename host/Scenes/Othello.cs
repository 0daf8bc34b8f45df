using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Othello: its own scene, reached from the City through the Othello zone. The board is made from
/// the cell object at Init; the stones are prefabs.
/// </summary>
public static partial class SceneTable
{
    /// <summary>The Othello zone's scene.</summary>
    public const string OthelloScene = "Othello";

    static partial void OthelloRegister()
    {
        UnityEngine.SceneManagement.SceneManager.Register(OthelloScene, Othello);
    }

    static GameObject Stone(string name)
    {
        return Engine.CreateAsset(() => Build.Object(name, null, typeof(MeshRenderer)));
    }

    /// <summary>A panel of navigable buttons, each choosing its action; it starts closed.</summary>
    static SelectableButtonParent ButtonPanel(string name, Transform parent, params (string, UnityAction)[] buttons)
    {
        var panel = Build.Object(name, parent, typeof(CanvasGroup)).AddComponent<SelectableButtonParent>();
        foreach (var (label, action) in buttons) Choice(panel.transform, label, action);
        panel.GetComponent<CanvasGroup>().alpha = 0;
        panel.gameObject.SetActive(false);
        return panel;
    }

    static void Othello()
    {
        var canvas = SceneBase().transform;
        // The pad's navigation of the buttons.
        Build.Object("SelectableButtonManager", null, typeof(SelectableButtonManager));

        // The cell that Init copies over the board: its renderer and its first child's show the hints.
        var board = Build.Object("Othello");
        var cell = Build.Object("Cell", board.transform, typeof(MeshRenderer), typeof(OthelloCell));
        Build.Object("White Hint", cell.transform, typeof(MeshRenderer));
        var othello = Build.Add<Othello>(board,
            "CellFolder", Build.Object("Cells", board.transform).transform,
            "cellPrefab", cell,
            "blackPrefab", Stone("Black"),
            "whitePrefab", Stone("White"),
            "OthelloSelectScript", Build.Object("Select", board.transform, typeof(OthelloSelect)).GetComponent<OthelloSelect>());

        var rules = Build.Object("Rules", canvas);
        var pages = new List<GameObject> { Build.Object("Rules 1", rules.transform), Build.Object("Rules 2", rules.transform) };
        var managerGo = Build.Object("OthelloManager", canvas);
        var manager = managerGo.AddComponent<OthelloManager>();
        Build.Add<OthelloManager>(managerGo,
            "BGM", Build.Blank<AudioClip>("Othello BGM"),
            "DiscrptionObject", rules,
            "DiscriptionObjList", pages,
            "BattleChoiceObject", ButtonPanel("Battle Choice", canvas, ("Cow", () => manager.ChooseMode(true)), ("Two Players", () => manager.ChooseMode(false))),
            "ResultObject", ButtonPanel("Result", canvas, ("Retry", manager.RetryButton), ("Quit", manager.QuitButton)),
            "othello", othello,
            "CowCountText_Black", Build.Object("Black Count", canvas, typeof(Text)).GetComponent<Text>(),
            "CowCountText_White", Build.Object("White Count", canvas, typeof(Text)).GetComponent<Text>());
        Build.Fill(manager);

        var menu = Build.Object("Menu", canvas).AddComponent<MenuManagerWithoutUIManager>();
        menu.MenuParent = ButtonPanel("Menu Panel", canvas, ("Back", () => menu.DoMenu(false)), ("Quit", manager.QuitButton));
    }
}
