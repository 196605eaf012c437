using System;
using Synchronization.Sources;
using Synchronization.Signals.Transforms;

namespace Synchronization.Signals
{
    /// <summary>
    /// A function of time that returns a float.
    /// </summary>
    [Serializable]
    public abstract class Signal : DataSource
    {
        protected float _length;

        private bool _periodic;

        protected SignalTransform _transform;

        public Signal() : base() { }
        public Signal(string description) : base(description) { }

        /// <summary>
        /// Signals are functions of time, so the time-free DataSource query throws; callers must
        /// use GetValue(float).
        /// </summary>
        public override float GetValue()
        {
            throw new NotSupportedException("A signal has to be queried with a point in time.");
        }

        public SignalTransform Transform
        {
            get { return _transform; }
            // Both branches store the value as given, so null clears the transform.
            set {
                if (value != null) {
                    _transform = value;
                } else {
                    _transform = null;
                }
            }
        }

        /// <summary>
        /// Evaluates the value of a signal at the specified point in time taking into account transformations.
        /// </summary>
        public float GetValue(float time)
        {
            // The transform receives the signal itself and calls GetUntransformedValue, so
            // transforms do not stack through this path.
            if (_transform != null) {
                return _transform.Transform(this, time);
            } else {
                return GetUntransformedValue(time);
            }
        }

        /// <summary>
        /// Evaluates the value of a signal at the specified point in time not taking into account transformations.
        /// </summary>
        public abstract float GetUntransformedValue(float time);

        /// <summary>
        /// Zero unless a subclass assigns _length; only SampledSignal does.
        /// </summary>
        public float Length
        {
            get { return _length; }
        }

        /// <summary>
        /// TRUE when a signal repeats indefinitely, FALSE when it only has a finite time domain.
        /// </summary>
        public bool Periodic
        {
            get { return _periodic; }
            set { _periodic = value; }
        }
    }

    /// <summary>
    /// A special signal that always returns a constant value.
    /// </summary>
    [Serializable]
    public class ConstantSignal : Signal
    {
        /// <summary>
        /// Time is ignored, so the value is the same at every point and Length stays 0.
        /// </summary>
        private float _signalValue = 0.0f;
        public float SignalValue { get { return _signalValue; } set { _signalValue = value; } }

        public ConstantSignal(string description, float signalValue) : base(description)
        {
            _signalValue = signalValue;
        }

        public override float GetUntransformedValue(float time)
        {
            return _signalValue;
        }
    }

    /// <summary>
    /// Returns the values of any DataSource as a Signal.
    /// </summary>
    [Serializable]
    public class DataSourceSignal : Signal
    {
        private DataSource _source;

        /// <summary>
        /// Copies the source's name and description, so the wrapper and the source share one name;
        /// the name drawn by base() is discarded.
        /// </summary>
        public DataSourceSignal(DataSource source) : base()
        {
            _source = source;
            SetName(source.Name);
            Description = source.Description;
        }

        public override float GetUntransformedValue(float time)
        {
            // Time is ignored; the value is whatever the source reports at the moment of the call.
            return _source.GetValue();
        }

        public DataSource Source { get { return _source; } }
    }
}
