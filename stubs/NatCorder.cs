// Stand-in for the NatCorder screen recorder (NatCorderU.Core): nothing is rendered here, so
// StopRecording writes an empty .mp4 file in the temp folder and hands its path to the callback.
using System;
using System.IO;
using UnityEngine;

namespace NatCorderU.Core
{
    public delegate void VideoCallback(string path);

    public struct Configuration
    {
        public readonly int width, height, framerate;

        public Configuration(int width, int height, int framerate, int bitrate, int keyframeInterval)
        {
            this.width = width;
            this.height = height;
            this.framerate = framerate;
        }
    }

    public static class Replay
    {
        static VideoCallback callback;
        public static bool IsRecording { get; private set; }

        public static void StartRecording(Camera camera, Configuration configuration, VideoCallback videoCallback, AudioSource audioSource)
        {
            callback = videoCallback;
            IsRecording = true;
            Debug.Log(string.Format("Recording {0}x{1} at {2} fps", configuration.width, configuration.height, configuration.framerate));
        }

        public static void StopRecording()
        {
            IsRecording = false;
            string path = Path.Combine(Path.GetTempPath(), "recording_" + DateTime.Now.Ticks + ".mp4");
            File.WriteAllBytes(path, new byte[0]);
            callback(path);
        }
    }
}
