using System.IO;
using Obvario.Root;

namespace Obvario
{
    /// <summary>
    /// 背景音乐播放（MCI 播放器 AudioClassOld）
    /// </summary>
    public static class Audio
    {
        static AudioClassOld bgm = new AudioClassOld();

        /// <summary>
        /// 播放内存中的音乐，name 为文件扩展名（如 ".mp3"），MCI 靠它识别格式
        /// </summary>
        public static void BGM_Play(byte[] data, int volume, string name)
        {
            // The player keeps the file open while it plays, so it is closed before the bytes are written over.
            BGM_Stop();
            string path = Path.Combine(Path.GetTempPath(), "Obvario_BGM" + name);
            File.WriteAllBytes(path, data);
            BGM_Play(path, volume);
        }

        public static void BGM_Play(string path, int volume)
        {
            bgm.FileName = path;
            bgm.Play(volume);
        }

        public static void BGM_Stop()
        {
            bgm.Stop();
        }

        public static bool BGM_IsPlayIng()
        {
            return bgm.GetState() == AudioClassOld.State.mPlaying;
        }
    }
}
