using System.Collections.Generic;
using UnityEngine;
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

    static SelectableButtonParent ButtonPanel(string name, Transform parent)
    {
        var panel = Build.Object(name, parent, typeof(CanvasGroup)).AddComponent<SelectableButtonParent>();
        panel.gameObject.SetActive(false);
        return panel;
    }

    static void Othello()
    {
        var canvas = SceneBase().transform;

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
        var manager = Build.Add<OthelloManager>(Build.Object("OthelloManager", canvas),
            "BGM", Build.Blank<AudioClip>("Othello BGM"),
            "DiscrptionObject", rules,
            "DiscriptionObjList", pages,
            "BattleChoiceObject", ButtonPanel("Battle Choice", canvas),
            "ResultObject", ButtonPanel("Result", canvas),
            "othello", othello,
            "CowCountText_Black", Build.Object("Black Count", canvas, typeof(Text)).GetComponent<Text>(),
            "CowCountText_White", Build.Object("White Count", canvas, typeof(Text)).GetComponent<Text>());
        Build.Fill(manager);

        Build.Add<MenuManagerWithoutUIManager>(Build.Object("Menu", canvas), "MenuParent", ButtonPanel("Menu Panel", canvas));
    }
}
