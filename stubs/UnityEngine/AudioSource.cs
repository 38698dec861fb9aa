// Stand-in for Unity's UnityEngine.AudioSource: no sound; playing state and volume are kept.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
    }
}
