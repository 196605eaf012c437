using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Graphics.TimeLine;
using Synchronization.Targets;
using Synchronization.Signals;
using Synchronization;

namespace Graphics
{
    /// <summary>
    /// Contains the timeline of a fragment, i.e. what should be rendered at a 
    /// given time.
    /// </summary>
    [Serializable()]
    public class Composition : IDisposable
    {
        /// <summary>
        /// Filled only while serializing from the signal manager's current signals, then read back
        /// after loading to re-register them.
        /// </summary>
        private List<Signal> _signals = null; // The signals in the composition
        /// <summary>
        /// Parallel to _targetDescriptions: entry i is the description of the signal that was
        /// paired with target i when saved.
        /// </summary>
        private List<string> _signalDescriptions = null; // The names of the signals in the composition
        private List<string> _targetDescriptions = null; //the names of the targets in the composition
        [NonSerialized]
        protected TimeLine.TimeLine _timeline = null; //The view of the composition
        protected float _length = 500f; // The length of the composition in time
        protected float _screenAspect = 3;
        private bool disposed = false; // Is this class already disposed or not


        //-------------------constructors and destructors--------------------

        // ****************************************************************
        /// <summary>
        /// Constructor.
        /// </summary>
        public Composition() {
            // Resets the shared name counter so identifiers generated for this composition start
            // from the beginning again.
            Identifiable.NameCount = 0;
        }

        /// <summary>
        /// Initializes the timeline of this composition.
        /// </summary>
        /// <remarks>Override this to fill the composition with layers.</remarks>
        protected virtual void InitTimeline() {
        }

        // ****************************************************************
        /// <summary>
        /// Sets and gets the aspect ratio of the composition.
        /// </summary>
        public virtual float ScreenAspect {
            get { return _screenAspect; }
            set { _screenAspect = value;
                // Forwards to the timeline, so this setter throws if no timeline has been created
                // yet.
                _timeline.ScreenAspect = value; }
        }

        //-------------------------serialization and deserialization------------
        /// <summary>
        /// Saves all the signals and targets in the signal manager to local cache. Also saves
        /// the mapping between targets and signals. This is used when deserializing, to 
        /// get the signals available again.
        /// </summary>
        /// <param name="context">The streaming context (not needed).</param>
        [OnSerializing()]
        void SaveSignalsAndTargets(StreamingContext context) {
            // A copy of the manager's signal list is taken, so later changes to the manager do not
            // alter what gets saved.
            _signals = new List<Signal>(SignalManager.Instance.GetSignals());
            _signalDescriptions = new List<string>();
            _targetDescriptions = new List<string>();
            Console.WriteLine("Saving target-signal pairs");
            foreach (SignalTarget target in SignalManager.Instance.GetTargets()) {
                // Targets whose signal name no longer resolves are skipped, so they stay unlinked
                // after reload.
                Signal signal = SignalManager.Instance.GetSignal(target.TargetSignalName);
                if (signal == null) {
                    continue;
                }
                Console.WriteLine("Pair " + target.Description + " - " + signal.Description + " was saved.");
                // Target and signal descriptions are saved in pairs, which keeps the two lists the
                // same length.
                _targetDescriptions.Add(target.Description);
                _signalDescriptions.Add(signal.Description);
            }
        }

        // ****************************************************************
        /// <summary>
        /// After deserialization, re-adds the signals and targets to the manager
        /// and reconnects the signals to the targets.
        /// </summary>
        /// <param name="context">The streaming context (not needed).</param>
        [OnDeserialized()]
        void LoadSignalsAndTargets(StreamingContext context) {
            // By now the OnDeserializing handler has cleared the manager and rebuilt the layers,
            // so the targets here are newly created ones.
            SignalManager mgr = SignalManager.Instance;
            Signal signal;
            try {
                foreach (Signal s in _signals) {
                    // A failure on one signal stops the remaining signals from being registered;
                    // the exception is only logged.
                    s.Rename(); // Generates new names to the signals that were added with base.Identifiable.NameCount = 0; in the constructor.
                    mgr.AddSource(s);
                }
            } catch (Exception e) {
                Console.WriteLine("An error occurred while registering loaded signals");
                Console.WriteLine(e.Message);
            }
            //Restore signal-target mappings
            foreach (SignalTarget target in mgr.GetTargets()) {
                // <target>.Description is unique, so no need to fear for null pointers if found.
                if (!_targetDescriptions.Contains(target.Description)) {
                    // Targets are matched by description, not by name, because names are
                    // regenerated on load.
                    continue; // Find no signal if no target saved. Target created in layers.
                }
                // IndexOf returns the first match, so if two saved targets share a description,
                // only the first pairing is used.
                int index = _targetDescriptions.IndexOf(target.Description);
                string description = _signalDescriptions[index];
                // Signals are also looked up by description and relinked through their new name.
                signal = mgr.GetSignalByDescription(description);
                if (signal == null) {
                    Console.WriteLine("Failed to find a signal named \"" + description + "\" that was paired with the target \"" + target.Description + "\".");
                } else {
                    target.TargetSignalName = signal.Name;
                }
            }
        }


        //--------------------------------- functions --------------------

        // ****************************************************************
        /// <summary>
        /// Gets the total length of the composition.
        /// </summary>
        public float Length {
            get { return _length; }
        }

        // ****************************************************************
        /// <summary>
        /// Gets the timeline view of the composition.
        /// </summary>
        public TimeLine.TimeLine TimeLine {
            get { return _timeline; }
            set { _timeline = value; }
        }
     
        // ****************************************************************
        /// <summary>
        /// Renders the intro timeline at the given time.
        /// </summary>
        /// <param name="time">The time (s) at which the timeline is depicted.</param>
        public void Render(float time) {
            // Render only advances the timeline to the given time; the caller must clear the
            // screen and swap buffers.
            _timeline.Update(time);
        }

        // ****************************************************************
        /// <summary>
        /// Dispose of temporary media.
        /// </summary>
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // ****************************************************************
        /// <summary>
        /// Dispose of temporary media.
        /// </summary>
        /// <param name="disposing">If true, the timeline will be disposed.</param>
        protected virtual void Dispose(bool disposing) {
            // The flag makes repeated Dispose calls harmless: the timeline is disposed only once.
            if (!disposed) {
                disposed = true;
                if (disposing) {
                    // Dispose layers
                    _timeline.Dispose();
                }
            }
        }
    }
}
