using System;
using Synchronization.Signals;

namespace Synchronization.Targets
{
    /// <summary>
    /// Represents a recipent for a dynamic signal in within the system.
    /// </summary>
    [Serializable]
    public class SignalTarget : Identifiable
    {
        /// <summary>
        /// Signal this SignalTarget holds a reference to.
        /// i.e. The source of information for this target.
        /// </summary>
        private int _targetSignalName = Identifiable.invalidName;
        /// <summary>
        /// The reference is not serialised; after deserialisation only the name survives and must
        /// be set again through TargetSignalName to relink.
        /// </summary>
        [NonSerialized]
        private Signal _targetSignal = null;

        public SignalTarget() : base() {}
        public SignalTarget(string description) : base(description) { }
        
        /// <summary>
        /// Attaches a new Signal to this SignalTarget object.
        /// </summary>
        public int TargetSignalName
        {
            set
            {
                // An unknown name is rejected and leaves the previous binding unchanged.
                Signal setSignal = SignalManager.Instance.GetSignal(value);
                if (setSignal == null) {
                    Console.WriteLine("Tried to set an unknown signal to target " + _description + ". This may be an indication of an unlinked signal target.");
                    return;
                }

                _targetSignalName = value;
                _targetSignal = setSignal;
            }
            get { return _targetSignalName; }
        }

        /// <summary>
        /// Resets a target so that it is not bound to any signal.
        /// </summary>
        public void Reset()
        {
            _targetSignalName = Identifiable.invalidName;
            _targetSignal = null;
        }

        /// <summary>
        /// Retrieves a value of a signal for a specific time point.
        /// </summary>
        /// <param name="time">Time value to retrieve target signals value for.</param>
        public float GetValue(float time)
        {
            // An unbound target reads 0 at every time.
            if (_targetSignal != null) {
                return _targetSignal.GetValue(time);
            } else {
                return 0.0f;
            }
        }
    }
}
