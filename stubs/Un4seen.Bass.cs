// Stand-in for the sound device behind Un4seen.Bass (Bass.Net, which no registry serves): init
// succeeds, a stream opens when its file exists, and each stream keeps its position and whether it
// plays. No sound is made.
using System;
using System.Collections.Generic;
using System.IO;

namespace Un4seen.Bass
{
    [Flags]
    public enum BASSInit
    {
        BASS_DEVICE_DEFAULT = 0
    }

    [Flags]
    public enum BASSStream
    {
        BASS_SAMPLE_FLOAT = 0x100,
        BASS_STREAM_PRESCAN = 0x20000
    }

    public static class Bass
    {
        private static Dictionary<int, double> _positions = new Dictionary<int, double>();
        private static HashSet<int> _playing = new HashSet<int>();
        private static int _nextHandle = 1;

        public static bool BASS_Init(int device, int frequency, BASSInit flags, int window, object clsid)
        {
            return true;
        }

        /// <summary>
        /// Returns the new stream's handle, or 0 when the file does not exist.
        /// </summary>
        public static int BASS_StreamCreateFile(string fileName, long offset, long length, BASSStream flags)
        {
            if (!File.Exists(fileName))
                return 0;
            int handle = _nextHandle++;
            _positions[handle] = 0.0;
            return handle;
        }

        public static bool BASS_ChannelSetPosition(int handle, double seconds)
        {
            if (!_positions.ContainsKey(handle))
                return false;
            _positions[handle] = seconds;
            return true;
        }

        public static bool BASS_ChannelPlay(int handle, bool restart)
        {
            if (!_positions.ContainsKey(handle))
                return false;
            if (restart)
                _positions[handle] = 0.0;
            _playing.Add(handle);
            return true;
        }

        public static bool BASS_ChannelStop(int handle)
        {
            return _playing.Remove(handle);
        }
    }
}
