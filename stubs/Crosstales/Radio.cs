// Stand-in for internet radio streams (Crosstales.Radio), which can't be reached from here. A
// station's stream is reachable when its Url names a file on this machine: playing reads that
// file at the station's bit rate, starting over at its end.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Crosstales.Radio
{
    public class RecordInfo
    {
        public string Title;
    }

    [System.Serializable]
    public class RadioStation
    {
        public string Name;
        public string Url;
        public int Bitrate = 128;
        public long TotalDataSize;
        public List<RecordInfo> PlayedRecords = new List<RecordInfo>();
    }

    public class RadioPlayer : MonoBehaviour
    {
        public RadioStation Station = new RadioStation();
        FileStream stream;
        float owed;

        public bool isAudioPlaying { get { return stream != null; } }

        public void Play()
        {
            Stop();
            string path = Station.Url.StartsWith("file://") ? Station.Url.Substring(7) : Station.Url;
            if (!File.Exists(path) || new FileInfo(path).Length == 0) return;
            stream = File.OpenRead(path);
            Station.PlayedRecords.Add(new RecordInfo { Title = Path.GetFileNameWithoutExtension(path) });
        }

        public void Stop()
        {
            stream?.Dispose();
            stream = null;
        }

        void Update()
        {
            if (stream == null || AudioListener.pause) return;
            owed += Station.Bitrate * 1000 / 8f * Time.unscaledDeltaTime;
            byte[] buffer = new byte[(int)owed];
            owed -= buffer.Length;
            for (int done = 0; done < buffer.Length;)
            {
                int n = stream.Read(buffer, done, buffer.Length - done);
                if (n == 0) stream.Position = 0;
                done += n;
                Station.TotalDataSize += n;
            }
        }

        void OnDisable() { Stop(); }
    }
}
