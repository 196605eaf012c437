/*
 * Defines how a signal's raw value is reshaped when it is queried. Signal.GetValue hands itself
 * and the query time to its transform, which reads GetUntransformedValue and returns the adjusted
 * value.
 */
using System;

namespace Synchronization.Signals.Transforms
{
    /// <summary>
    /// A function (that produces and) returns another Signal.
    /// </summary>
    [Serializable]
    public abstract class SignalTransform
    {
        public abstract float Transform(Signal signal, float time);
    }

    [Serializable]
    public class LinearTransform : SignalTransform
    {
        private float _scale = 1.0f;
        private float _valueOffset;
        private float _timeOffset;

        public LinearTransform(float scale, float valueOffset, float timeOffset)
        {
            _scale = scale;
            _valueOffset = valueOffset;
            _timeOffset = timeOffset;
        }

        /// <summary>
        /// Folds another transform in by multiplying scales and adding both offsets. For example,
        /// (1, 0, -5) combined with (2, 3, 0) becomes (2, 3, -5).
        /// </summary>
        public void CombineTransforms(LinearTransform transform)
        {
            _scale *= transform.Scale;
            _valueOffset += transform.ValueOffset;
            _timeOffset += transform.TimeOffset;
        }

        public float Scale
        {
            get { return _scale; }
            set { _scale = value; }
        }

        public float ValueOffset
        {
            get { return _valueOffset; }
            set { _valueOffset = value; }
        }

        public float TimeOffset
        {
            get { return _timeOffset; }
            set { _timeOffset = value; }
        }

        public override float Transform(Signal signal, float time)
        {
            // The time is shifted before sampling, so TimeOffset -5 makes time 5 read the raw
            // value at time 0.
            float val = signal.GetUntransformedValue(time + _timeOffset);
            return _valueOffset + _scale * val;
        }
    }
}
