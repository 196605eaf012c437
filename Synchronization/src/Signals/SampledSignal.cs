using System;
using System.Collections.Generic;


namespace Synchronization.Signals
{
    /// <summary>
    /// Signal represented by a sequence of floating-point values in a list.
    /// Performs interpolation when signal is queried for any value in the
    /// domain. Allows "infinite" length, the signal is held at a constant value
    /// outside domains where it is defined explicitly.
    /// 
    /// Transformation is performed before sampling on the sampled data. Thus,
    /// storing transformation values in the signal is done (and then applied to) using
    /// the values from the underlying sampled data. That means also:
    /// - Buffer miss => Incorrect signal data.
    /// - Buffer overflow => Incorrect signal data.
    /// </summary>
    [Serializable]
    public class SampledSignal : Signal
    {
        public enum InterpolationMode { Step, Linear };

        // Default frequency in Hertz (that is, the amount of samples per second).
        public const float defaultSamplingFrequency = 30.0f;

        private float _samplingFrequency = defaultSamplingFrequency;
        private List<float> _sampleData = new List<float>();
        private InterpolationMode _interpolation = InterpolationMode.Linear;

        /// <summary>
        /// Create an empty signal with no data.
        /// </summary>
        public SampledSignal(string description) : base(description)
        {
        }

        /// <summary>
        /// Create a signal using a specific data.
        /// </summary>
        public SampledSignal(List<float> sampleData)
        {
            // With null the signal stays empty and keeps the default description.
            if (sampleData == null)
                return;

            SampleData = sampleData;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public SampledSignal(SampledSignal signal)
            : base(signal.Description)
        {
            // SampleData copies the list, but the Transform object is shared with the original
            // signal.
            SampleData = signal.SampleData;
            Transform = signal.Transform;
            Description = signal.Description;
            Interpolation = signal.Interpolation;
            Periodic = signal.Periodic;
            // Set last so that Length is recalculated with the copied frequency.
            SamplingFrequency = signal.SamplingFrequency;
        }

        /// <summary>
        /// Construct a signal by sampling another one at the specified sampling rate.
        /// </summary>
        /// <param name="signal">The source signal to sample.</param>
        /// <param name="samplingFrequency">The desired sampling frequency. Recommended not to use considerably
        /// smaller values than your application's framerate if your signal is impulse-like. Smooth
        /// sampling algorithms may do fine with low frequencies (see issue with this in <see cref="SampledSignal"/>
        /// class docs)</param>
        /// <param name="length">The signal length within which to sample the source signal. Use the the
        /// length of the original signal for general-purpose sampling. It is common to use a shorter than
        /// actual length for the signal as recording overhead, for example.</param>
        public SampledSignal(Signal signal, float samplingFrequency, float length)
        {
            // Truncates: length 1.5 s at 30 Hz gives 45 samples, at times 0, 1/30, ... 44/30.
            int numSamples = (int)Math.Floor(length * samplingFrequency);
            List<float> sampleData = new List<float>(numSamples);

            for (int i = 0; i < numSamples; i++)
            {
                float time = i / samplingFrequency;
                // Samples the transformed value, so the source's transform is baked into the data.
                float sample = signal.GetValue(time);
                sampleData.Add(sample);
            }

            SampleData = sampleData;
            SamplingFrequency = samplingFrequency;
        }

        /// <summary>
        /// Changing the sampling frequency will change the total length of the
        /// signal accordingly.
        /// </summary>
        public float SamplingFrequency
        {
            get { return this._samplingFrequency; }

            set
            {
                // The check comes first, so a rejected value never reaches RecalculateLength.
                if (value <= 0.0f) {
                    throw new ArgumentException("Invalid sampling frequency: frequency must be positive.");
                } else {
                    this._samplingFrequency = value;
                }

                // Update length using new sampling frequency
                RecalculateLength();
            }
        }

        public List<float> SampleData
        {
            get
            {
                // Returns a copy; adding to it does not change the signal.
                List<float> newContainer = new List<float>(this._sampleData);
                return newContainer;
            }
            set
            {
                // Copies rather than keeps the list, so later changes to the caller's list are not
                // seen.
                _sampleData.Clear();
                if (value != null)
                    _sampleData.AddRange(value); // This will copy

                RecalculateLength();
            }
        }

        /// <summary>
        /// Number of samples in the signal.
        /// </summary>
        public int Count { get { return _sampleData.Count; } }

        public InterpolationMode Interpolation
        {
            get { return _interpolation; }
            set { _interpolation = value; }
        }

        /// <summary>
        /// Adds a new sample (value) to the end of the sequence.
        /// </summary>
        public void AddSample(float sample)
        {
            // Locks so the recorder thread's appends do not overlap a read in
            // GetUntransformedValue.
            lock (this)
            {
                this._sampleData.Add(sample);
                RecalculateLength();
            }
        }

        /// <summary>
        /// Recalculates length of the signal using the sampling frequency and amount of samples.
        /// </summary>
        private void RecalculateLength()
        {
            if (_sampleData.Count == 0) {
                this._length = 0f;
            } else {
                // 90 samples at 30 Hz give a length of 3 s.
                this._length = _sampleData.Count / _samplingFrequency;
            }
        }

        /// <summary>
        /// The emptiness check runs outside the lock, though a concurrent append only ever grows
        /// the list.
        /// </summary>
        public override float GetUntransformedValue(float time)
        {
            // Return early and prevent exceptions from being thrown
            if (_sampleData.Count == 0)
                return 0f;

            lock (this) {
                float indexFloat = time * _samplingFrequency;
                float resSignal;

                // Index is one past the floor: at 30 Hz, time 0.1 gives indexFloat 3 and index 4.
                int index = (int)Math.Floor(indexFloat) + 1;

                // Index before start: return first sample
                if (index < 0) {
                    return _sampleData[0];

                    // Index after end: return last sample
                } else if (index > _sampleData.Count) {
                    // Holds the last sample past the end; index equal to Count still reaches the
                    // interpolation below.
                    return _sampleData[_sampleData.Count - 1];
                }

                switch (_interpolation) {

                    // Special-case of 1 with zero gradient
                    case InterpolationMode.Step:

                        // Index is at end, return the last sample, as past the end.
                        // Class invariant: _sampleData non-empty => can dereference
                        // safely without further checks (above at the top of method)
                        if (index >= _sampleData.Count) {
                            resSignal = _sampleData[_sampleData.Count - 1];
                        } else {
                            resSignal = _sampleData[index];
                        }
                        break;

                    // Projects a tangent line from previous sample to next sample
                    // to retrieve interpolated values of the signal.
                    case InterpolationMode.Linear:

                        var prevSampleValue = index > 0 ?
                            _sampleData[index - 1] : _sampleData[0];

                        // At index equal to Count the last sample is held and not interpolated
                        // toward the start.
                        var nextSampleValue = (index != _sampleData.Count) ?
                            _sampleData[index] : _sampleData[_sampleData.Count - 1];

                        // The fractional part of indexFloat: 3.25 with index 4 gives weight 0.25,
                        // blending samples 3 and 4.
                        float weight = indexFloat - index + 1.0f;

                        resSignal = (weight * nextSampleValue) + ((1.0f - weight) * prevSampleValue);

                        break;

                    default:
                        throw new Exception("Unknown interpolation mode");
                }

                return resSignal;
            }
        }
    }
}
