// Stand-in for the Post Processing Stack v2 components: plain behaviours; nothing is drawn.
namespace UnityEngine.Rendering.PostProcessing
{
    public class PostProcessVolume : MonoBehaviour { }

    public class PostProcessLayer : MonoBehaviour { }
}
