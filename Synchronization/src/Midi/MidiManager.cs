using System;
using System.Threading;
using Sanford.Multimedia;
using Sanford.Multimedia.Midi;
using Synchronization.Signals;
using System.Collections.Generic;

namespace Synchronization.Midi
{
    /// <summary>
    /// Handles MIDI input.
    /// </summary>
    /// 
    /// <remarks>
    /// Singleton class.
    /// 
    /// Interests:
    /// Maintain a list of MIDI channels assosiated with descriptive names.
    /// Read MIDI input data and turn it into signals to transmit.
    /// 
    /// This class is really just a hack to support some simple MIDI inputs.
    /// Ultimately, the management of MIDI message data may well be not the task of
    /// SignalManager, but something else, which will communicate this data towards
    /// the system somehow.
    /// </remarks>
    public class MidiManager : IDisposable
    {
        // Constants
        private const int sysExBufferSize = 128;
        /// <summary>
        /// Reported for channels that have sent no message yet; real values lie in 0 to 127/128.
        /// </summary>
        public const float invalidChannelValue = -1.0f;

        // The singleton instance
        private static MidiManager _instance = null;
        public static MidiManager Instance
        {
            get
            { 
                // Lazy creation without a lock: two threads reaching this at once can each
                // construct a manager and open the device twice.
                if (_instance == null) {
                    // Construct the singleton  
                    _instance = new MidiManager();
                }
                return _instance;
            }
        }

        private InputDevice _inDevice = null;

        public delegate void ChannelUpdateDelegate(int channel);
        public event ChannelUpdateDelegate ChannelUpdateEvent;

        private int _lastMidiChannel = -1;

        // Midi channel value table
        private Dictionary<int, float>  channelValues = new Dictionary<int, float>();

        private bool _waitingChannelMessage = false;

        #region For Dispose pattern

        protected bool disposed = false;

        #endregion

        /// <summary>
        /// Private so that Instance is the only way to obtain the manager; construction opens the
        /// device immediately.
        /// </summary>
        private MidiManager()
        {
            Init();
        }

        ~MidiManager()
        {

        }

        #region Device Handling Functions

        /// <summary>
        /// Initialised MIDI input devices. Is also used (as HotPlugSearch) to scan for new input devices connected
        /// after initialisation.
        /// </summary>
        private bool Init()
        {
            // First check if we have any MIDI input devices
            if (InputDevice.DeviceCount == 0)
            {
                Console.WriteLine("No MIDI input devices available.");
                return false;
            }

            // A failure leaves _inDevice null, and then Start and StopListening do nothing.
            try
            {
                // Attempt opening the first MIDI input device
                // We could add checkboxes to a GUI for the user to select the input device to use
                this._inDevice = new InputDevice(0);

                // Associate our callback with its event.
                this._inDevice.ChannelMessageReceived += new EventHandler<ChannelMessageEventArgs>(this.ChannelMessageCallback);
                this._inDevice.Error += new EventHandler<ErrorEventArgs>(this.InDeviceErrorCallback);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Enables reading messages from midi input devices.
        /// </summary>
        public void StartListening()
        {
            if (_inDevice != null) {
                _inDevice.StartRecording();
            }
        }

        /// <summary>
        /// Disables reading messages from midi input devices.
        /// </summary>
        public void StopListening()
        {
            if (_inDevice != null) {
                _inDevice.StopRecording();
                _inDevice.Reset();
            }
        }

        /// <summary>
        /// Handles error events in input devices.
        /// </summary>
        /// <param name="sender">The object that has sent the event (here always _inDevice).</param>
        /// <param name="e">MidiError event arguments.</param>
        private void InDeviceErrorCallback(Object sender, ErrorEventArgs e)
        {
            // Write, in case of an error.
            Console.WriteLine("Midi input device error: " + e.Error.Message);
        }


        private void ChannelMessageCallback(Object sender, ChannelMessageEventArgs e)
        {
            int midiChannel = e.Message.MidiChannel;

            // Raised only when the channel differs from the previous message's channel, not for
            // every message.
            if (_lastMidiChannel != midiChannel && ChannelUpdateEvent != null)
                ChannelUpdateEvent(midiChannel);

             // Runs on the device callback thread while GetLastMidiChannel polls it from another
             // thread.
             _lastMidiChannel = midiChannel;

            // Update channel with new data
            // No idea what Data1 is? velocity?
            // No idea what "ChannelMessage.Data2" does in this Midi implementation
            // Locked, as the render thread reads the table in GetChannelValue.
            lock (channelValues)
            {
                channelValues[_lastMidiChannel] = MidiChannelParameterToFloat(e.Message.Data2);
            }
            
            // Turn off waiting flag (used in Experiment class when waiting for a new channel to appear in the MIDI message)
            if (_waitingChannelMessage)
                _waitingChannelMessage = false;
        }

        /// <summary>
        /// Maps 0..127 to 0..0.992; 64 gives 0.5, and 1.0 is never reached.
        /// </summary>
        private float MidiChannelParameterToFloat(int data)
        {
            return data / 128f;
        }

        /// <summary>
        /// Waits until a new message is received from a new midi channel. Returns
        /// the latest midi channel.
        /// </summary>
        /// <param name="waitMessage">TRUE when this method should wait until a new channel (and message from that channel) arrives.</param>
        public int GetLastMidiChannel(bool waitMessage)
        {
            // Polls in 50 ms steps for at most 5000 ms; on timeout the previous channel, or -1 if
            // none arrived, is returned.
            if (waitMessage)
            {
                int i = 0;
                _waitingChannelMessage = true;
                while ((i < 5000) && (_waitingChannelMessage)) {
                    Thread.Sleep(50);
                    i += 50;
                }
                return _lastMidiChannel;
            }
            else
                return _lastMidiChannel;
        }

        /// <summary>
        /// Returns the source's name, which its DataSourceSignal wrapper shares, so it can be
        /// passed to SignalManager.GetSignal.
        /// </summary>
        public int AddMidiSignal(int channel, string description)
        {           
            // Create new descriptive string for the signal
            string channelDescriptiveString = description + " (Midi channel " + channel + ")";

            // Create and register new DataSource to SignalManager
            MidiDataSource signal = new MidiDataSource(channel, channelDescriptiveString);
            SignalManager.Instance.AddSource(signal);

            return signal.Name;
        }

        /// <summary>
        /// Queries MIDI value of a specific MIDI channel.
        /// </summary>
        public float GetChannelValue(int channel)
        {
            // If key exists, return channel value
            lock (channelValues)
            {
                if (channelValues.ContainsKey(channel))
                    return channelValues[channel];
                else
                    return invalidChannelValue;
            }
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The device is closed once; after that Start and StopListening do nothing.
            if (!disposed) {
                disposed = true;
                if (_inDevice != null) {
                    _inDevice.Close();
                    _inDevice = null;
                }
            }
        }
        #endregion
    }
}
