/*
 * Plays the composition's audio track with the BASS library. Init opens the default output device
 * at 44100 Hz and a float-sample stream from the file. Play and Stop act only if both steps
 * succeed; otherwise the frames still render without sound.
 */
using Un4seen.Bass;

namespace Graphics.Player {
    public class MusicPlayer {
        private int _stream = 0;
        private bool _initialized = false;

        public MusicPlayer() {
        }

        public void Init(string fileName) {
            // initialize default output device
            bool status = Bass.BASS_Init(-1, 44100, BASSInit.BASS_DEVICE_DEFAULT, 0, null);
            if (!status) {
                return;
            }

            _stream = Bass.BASS_StreamCreateFile(fileName, 0, 0, BASSStream.BASS_STREAM_PRESCAN | BASSStream.BASS_SAMPLE_FLOAT);

            if (_stream == 0)
            {
                return;
            }
            _initialized = true;
        }

        public void Play(float startTime) {
            // start playback at startTime
            if (_initialized) {
                // Seeks to the playback start time in seconds, so the audio matches the timeline
                // offset.
                Bass.BASS_ChannelSetPosition(_stream, startTime);
                Bass.BASS_ChannelPlay(_stream, false);
            }
        }

        public void Stop() {
           if (_initialized) {
                Bass.BASS_ChannelStop(_stream);
            }
        }
    }
}
