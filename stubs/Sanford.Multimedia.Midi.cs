// Stand-in for one MIDI input device behind Sanford.Multimedia.Midi (which no registry serves):
// while it records, each line "CHANNEL VALUE" read from standard input arrives, on the device's own
// thread, as a channel message with that MidiChannel and Data2. The end of input ends it.
using System;
using System.IO;
using System.Threading;

namespace Sanford.Multimedia
{
    public class ErrorEventArgs : EventArgs
    {
        private Exception _error;

        public ErrorEventArgs(Exception error)
        {
            _error = error;
        }

        public Exception Error { get { return _error; } }
    }
}

namespace Sanford.Multimedia.Midi
{
    public class ChannelMessage
    {
        private int _midiChannel;
        private int _data2;

        public ChannelMessage(int midiChannel, int data2)
        {
            _midiChannel = midiChannel;
            _data2 = data2;
        }

        public int MidiChannel { get { return _midiChannel; } }
        public int Data2 { get { return _data2; } }
    }

    public class ChannelMessageEventArgs : EventArgs
    {
        private ChannelMessage _message;

        public ChannelMessageEventArgs(ChannelMessage message)
        {
            _message = message;
        }

        public ChannelMessage Message { get { return _message; } }
    }

    public class InputDevice
    {
        private volatile bool _recording = false;
        private Thread _thread = null;

        public event EventHandler<ChannelMessageEventArgs> ChannelMessageReceived;
        public event EventHandler<ErrorEventArgs> Error;

        /// <summary>
        /// Always reports one device; the Sanford class reports how many MIDI input devices the
        /// system has.
        /// </summary>
        public static int DeviceCount { get { return 1; } }

        /// <summary>
        /// The id is ignored and nothing is opened; the Sanford constructor opens that device and
        /// throws when it cannot.
        /// </summary>
        public InputDevice(int deviceId)
        {
        }

        public void StartRecording()
        {
            _recording = true;
            if (_thread == null)
            {
                _thread = new Thread(ReadInput);
                _thread.IsBackground = true;
                _thread.Start(Console.In);
            }
        }

        public void StopRecording()
        {
            _recording = false;
        }

        public void Reset()
        {
            _recording = false;
        }

        /// <summary>
        /// Only stops delivery: the reading thread goes on consuming and dropping lines until input
        /// ends, whereas Sanford's Close releases the device.
        /// </summary>
        public void Close()
        {
            _recording = false;
        }

        private void ReadInput(object input)
        {
            string line;
            while ((line = ((TextReader)input).ReadLine()) != null)
            {
                if (!_recording)
                    continue;
                string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                int channel, value;
                if (words.Length != 2 || !int.TryParse(words[0], out channel) || !int.TryParse(words[1], out value))
                {
                    if (Error != null)
                        Error(this, new ErrorEventArgs(new FormatException("Not a line \"CHANNEL VALUE\": " + line)));
                    continue;
                }
                if (ChannelMessageReceived != null)
                    ChannelMessageReceived(this, new ChannelMessageEventArgs(new ChannelMessage(channel, value)));
            }
        }
    }
}
