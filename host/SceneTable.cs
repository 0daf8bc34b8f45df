using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// What Unity would load: every scene and Resources prefab that the code names, each holding only
/// the objects and references that the code looks up, with blank placeholders for art. The start
/// and the tests use this one table. Each part of the game adds its objects in its own file under
/// Scenes/ through the partial hooks below.
/// </summary>
public static partial class SceneTable
{
    /// <summary>Objects that several parts of a scene share, set by the part that makes them.</summary>
    public static GameObject CityCanvas, CharacterEditCanvas, Deer;

    /// <summary>Fills the engine's registry.</summary>
    public static void Register()
    {
        Resources.Register("Prefabs/ManagerContainer (DontDestroy)", () =>
        {
            var container = new GameObject("ManagerContainer (DontDestroy)");
            BootContainer(container); MenusContainer(container); HudContainer(container); DeerContainer(container);
            GearContainer(container); RideContainer(container); EnemiesContainer(container);
            BossesContainer(container); DlcContainer(container);
            return container;
        });
        SceneManager.Register(SceneName.LoadScene, () => { BootLoadScene(); });
        SceneManager.Register(SceneName.Title, () => { BootTitle(); MenusTitle(); });
        SceneManager.Register(SceneName.CharacterEdit, () => { BootCharacterEdit(); RideCharacterEdit(); });
        SceneManager.Register(SceneName.City, () =>
        {
            BootCity(); DeerCity(); MenusCity(); HudCity(); GearCity(); RideCity(); WorldCity(); EnemiesCity(); BossesCity(); DlcCity();
        });
        BootRegister(); MenusRegister(); GearRegister();
        WorldRegister(); EnemiesRegister(); BossesRegister(); OthelloRegister();
    }

    // Boot (loading, title, character edit, the manager container, the city's camera and canvas).
    static partial void BootContainer(GameObject container);
    static partial void BootLoadScene();
    static partial void BootTitle();
    static partial void BootCharacterEdit();
    static partial void BootCity();
    static partial void BootRegister();
    // Menus and settings.
    static partial void MenusContainer(GameObject container);
    static partial void MenusTitle();
    static partial void MenusCity();
    static partial void MenusRegister();
    // Sound, achievements, tutorial and HUD.
    static partial void HudContainer(GameObject container);
    static partial void HudCity();
    // The deer.
    static partial void DeerContainer(GameObject container);
    static partial void DeerCity();
    // Equipment, guns and projectiles.
    static partial void GearContainer(GameObject container);
    static partial void GearCity();
    static partial void GearRegister();
    // Grab, ride, skins, civilians and the custom character.
    static partial void RideCharacterEdit();
    static partial void RideContainer(GameObject container);
    static partial void RideCity();
    // Zones, thrill, clock, switches, time travel.
    static partial void WorldCity();
    static partial void WorldRegister();
    // Enemies and their state machines.
    static partial void EnemiesContainer(GameObject container);
    static partial void EnemiesCity();
    static partial void EnemiesRegister();
    // Bosses and set pieces (their own scenes too).
    static partial void BossesContainer(GameObject container);
    static partial void BossesCity();
    static partial void BossesRegister();
    // Othello (its own scene).
    static partial void OthelloRegister();
    // DLC, effects and the remaining helpers.
    static partial void DlcContainer(GameObject container);
    static partial void DlcCity();
}
