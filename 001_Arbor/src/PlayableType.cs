/// <summary>
/// City timelines that CityTimelineManager.PlayTimeline can play besides the disaster levels.
/// </summary>
public enum PlayableType
{
    Gun,
    Bread,
    Robo,
    TimeTravel,
    AKIRA,
    BossDog,
    SpaceEnd,
}
