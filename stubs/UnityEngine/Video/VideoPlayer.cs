// Stand-in for UnityEngine.Video's VideoPlayer: keeps whether it plays; nothing is shown.
namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
}
