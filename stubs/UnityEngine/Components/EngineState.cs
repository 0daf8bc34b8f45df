// Stand-in engine state of the component types: what Engine.Reset() puts back for a clean start.
namespace UnityEngine
{
    internal static class ComponentsState
    {
        internal static void Reset()
        {
            Physics.ResetState();
            Screen.ResetState();
            Cursor.ResetState();
            AudioListener.volume = 1f;
            RenderSettings.reflectionIntensity = 1f;
            Gizmos.color = Color.white;
            EventSystems.EventSystem.current = null;
        }
    }
}
