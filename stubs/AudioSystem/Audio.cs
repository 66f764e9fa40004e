// Stand-in for the sound library behind AudioSystem.Audio, which no package serves: one sound at a time, played
// from a file through System.Media.SoundPlayer (WAV; under Mono through ALSA, silent where there is no sound device).
using System.Media;

namespace AudioSystem
{
    internal static class Audio
    {
        private static SoundPlayer _player;

        public static void init()
        {
            if (_player == null)
            {
                _player = new SoundPlayer();
            }
        }

        public static void Play(string file)
        {
            init();
            _player.Stop();
            _player.SoundLocation = file;
            _player.Play();
        }

        public static void Stop()
        {
            if (_player != null)
            {
                _player.Stop();
            }
        }
    }
}
