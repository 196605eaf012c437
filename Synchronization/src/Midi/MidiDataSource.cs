/*
 * Exposes the latest controller value of one MIDI channel as a DataSource. Each GetValue call
 * reads it fresh from the shared MidiManager table.
 */
using System;
using Sanford.Multimedia.Midi;
using Synchronization.Sources;
using Synchronization.Targets;
using Synchronization.Signals;

namespace Synchronization.Midi
{
    /// <summary>
    /// Provides access to a continuous MIDI controllers (sliders & knobs) value.
    /// </summary>
    [Serializable]
    public class MidiDataSource : DataSource
    {
        private const int _initChannel = -1;
        private int     _channel = _initChannel;

        public MidiDataSource(int channel, string description) : base(description)
        {
            _channel = channel;
        }

        public override float GetValue()
        {
            // Returns MidiManager.invalidChannelValue (-1) until a message from this channel has
            // arrived. After that it returns Data2 / 128, so a data byte of 64 yields 0.5.
            return MidiManager.Instance.GetChannelValue(_channel);
        }
    }
}
