using NAudio.Wave;

namespace MelvoBex.Music_Cut
{
    static class AudioFileReaderEx
    {
        /// <summary>
        /// The reader's position (in its own bytes, as Length counts them) at the given second.
        /// </summary>
        public static long CutPosition(this AudioFileReader reader, double seconds)
        {
            return (long)(seconds * reader.WaveFormat.AverageBytesPerSecond);
        }
    }
}
