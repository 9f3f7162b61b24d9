// Unity の代用品（スタンドイン）: 音は鳴らさず、再生を「♪ 名前」と書く
using System;
using System.IO;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Component
    {
        public float pitch = 1;
        public float volume = 1;
        public bool loop;
        public AudioClip clip;

        public void Play() => Console.WriteLine("♪ " + clip.name);
    }

    public static class Resources
    {
        // ビルドの横の Resources/<path>.wav を読み、長さは WAV ヘッダーから
        public static T Load<T>(string path) where T : Object
        {
            // A missing file throws here; Unity's Resources.Load returns null instead.
            var wav = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".wav"));
            return new AudioClip { name = path, length = BitConverter.ToInt32(wav, 40) / (float)BitConverter.ToInt32(wav, 28) } as T;
        }
    }
}
