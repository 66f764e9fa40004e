/*
 * Plays generated silent WAV data through Obvario.Audio's background-music calls. It checks
 * BGM_IsPlayIng after starting, stopping, waiting past a sound's end, replacing one sound with
 * another, and naming a missing file. xUnit makes a new instance for each test and calls Dispose
 * after it, so music is stopped between tests.
 */
using System;
using System.IO;
using System.Threading;
using Obvario;
using Xunit;

namespace ObvarioTests
{
    // Obvario.Audio plays through AudioClassOld's MCI calls, answered by stubs/win32/winmm.c.
    public class AudioTests : IDisposable
    {
        // A silent 8 kHz, 8-bit mono WAV of the given length.
        static byte[] Wav(int milliseconds)
        {
            // 8000 one-byte samples per second give eight bytes per millisecond: 5000 ms makes
            // 40000 data bytes and a RIFF size of 40036.
            int n = milliseconds * 8;
            var m = new MemoryStream();
            var w = new BinaryWriter(m);
            w.Write("RIFF".ToCharArray()); w.Write(36 + n); w.Write("WAVEfmt ".ToCharArray());
            // Format chunk: PCM, one channel, 8000 Hz, 8000 bytes per second, block align 1, 8
            // bits per sample.
            w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(8000); w.Write((short)1); w.Write((short)8);
            w.Write("data".ToCharArray()); w.Write(n); w.Write(new byte[n]);
            return m.ToArray();
        }

        static string WavFile(int milliseconds)
        {
            // Named by length, so tests asking for the same length rewrite the same file.
            string path = Path.Combine(Path.GetTempPath(), "obvario_test_" + milliseconds + ".wav");
            File.WriteAllBytes(path, Wav(milliseconds));
            return path;
        }

        public void Dispose() => Audio.BGM_Stop();

        [Fact]
        public void BytesPlayUntilStopped()
        {
            Main.init();
            Audio.BGM_Play(Wav(5000), 80, ".wav");
            Assert.True(Audio.BGM_IsPlayIng());
            Audio.BGM_Stop();
            Assert.False(Audio.BGM_IsPlayIng());
        }

        [Fact]
        public void FilePlays()
        {
            Audio.BGM_Play(WavFile(5000), 80);
            Assert.True(Audio.BGM_IsPlayIng());
        }

        [Fact]
        public void SoundEndsAfterItsLength()
        {
            Audio.BGM_Play(WavFile(1000), 80);
            // 1300 ms leaves 300 ms past the one-second sound's end.
            Thread.Sleep(1300);
            Assert.False(Audio.BGM_IsPlayIng());
        }

        [Fact]
        public void NewSoundReplacesThePlayingOne()
        {
            Audio.BGM_Play(WavFile(5000), 80);
            Audio.BGM_Play(WavFile(1000), 80);
            // The one-second sound replaced the five-second one, so nothing plays once its own
            // second has passed.
            Thread.Sleep(1300);
            Assert.False(Audio.BGM_IsPlayIng());
        }

        [Fact]
        public void MissingFileDoesNotPlay()
        {
            Audio.BGM_Play(Path.Combine(Path.GetTempPath(), "obvario_missing.wav"), 80);
            Assert.False(Audio.BGM_IsPlayIng());
        }
    }
}
