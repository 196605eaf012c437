/*
 * Keeps one process-wide registry of signals and signal targets, each keyed by its integer Name.
 * AddSource wraps any non-signal DataSource in a DataSourceSignal, which copies the source's Name,
 * so the stored signal is found under the source's own name. Lookups return null on a miss. Adding
 * a name that is already present makes Dictionary.Add throw. SignalTarget's TargetSignalName
 * setter resolves through GetSignal, so a signal must be registered before a target is bound to
 * it.
 */
using System;
using System.Collections.Generic;
using Synchronization.Signals;
using Synchronization.Targets;
using Synchronization.Sources;

namespace Synchronization.Signals
{
    /// <summary>
    /// A singleton.
    /// 
    /// Handles implementation specific communication as well as lists of
    /// signals and signal targets.
    /// </summary>
    public class SignalManager
    {
        /// <summary>
        /// Singleton instance.
        /// </summary>
        private static SignalManager _instance = null;
        public static SignalManager Instance
        {
            get
            {
                // Created on first access and never replaced afterwards; ClearSignals and
                // ClearTargets only empty its dictionaries.
                if (_instance == null) {
                    _instance = new SignalManager();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Storage for all Signals and signal targets in the current scene.
        /// </summary>
        private Dictionary<int, Signal>                 _signals = new Dictionary<int, Signal>();
        private Dictionary<int, SignalTarget>           _targets = new Dictionary<int, SignalTarget>();

        private SignalManager()
        {
        }

        public void ClearSignals()
        {
            _signals.Clear();
        }

        public void ClearTargets()
        {
            _targets.Clear();
        }

        /// <summary>
        /// Adds a new data source. Wraps it in a DataSourceSignal before adding.
        /// </summary>
        public void AddSource(DataSource source)
        {
            if (source == null)
                return;

            if (source is Signal)
            {
                
                // Signals are stored as they are, keeping their own Name and Transform; a Name
                // already in the table throws ArgumentException.
                _signals.Add(source.Name, (Signal)source ); 
            }
            else
            {
                // The wrapper copies the source's Name and Description, so a MidiDataSource named
                // 7 is stored under key 7 and GetSignal(7) still finds it.
                DataSourceSignal newSource = new DataSourceSignal(source);
                _signals.Add(newSource.Name, newSource);
            }
        }

        public void AddSignals(ICollection<Signal> newSignals)
        {
            foreach (Signal signal in newSignals)
            {
                // Dictionary.Add throws on a name already present, and signals added before that
                // point stay registered.
                _signals.Add(signal.Name, signal);
            }
        }

        public Boolean ContainsSignal(int name)
        {
            return _signals.ContainsKey(name);
        }

        public void AddTarget(SignalTarget target)
        {
            if (target == null)
                return;

            _targets.Add(target.Name, target);
        }

        /// <summary>
        /// Returns a signal that has a matching name.
        /// </summary>
        public Signal GetSignal(int name)
        {
            if (_signals.ContainsKey(name)) {
                return _signals[name];
            }
            else
                return null;
        }

        public SignalTarget GetTarget(int name)
        {
            if (_targets.ContainsKey(name))
            {
                return _targets[name];
            }
            else
                return null;
        }

        public void DeleteSignal(int name)
        {
            if (_signals.ContainsKey(name))
                _signals.Remove(name);
        }

        /// <summary>
        /// These return the live value collections, so they reflect later adds and removals, and
        /// changing a dictionary while enumerating it throws.
        /// </summary>
        public ICollection<Signal> GetSignals() { return _signals.Values; }
        public ICollection<SignalTarget> GetTargets() { return _targets.Values; }

        /// <summary>
        /// Linear search that returns the first match in dictionary enumeration order, or null when
        /// nothing matches.
        /// </summary>
        public Signal GetSignalByDescription(string description)
        {
            foreach (Signal sig in _signals.Values)
            {
                if (sig.Description == description)
                    return sig;
            }
            return null;
        }

        public void PrintTargets()
        {
            foreach (var target in _targets.Values)
            {
                Console.WriteLine("Target: name " + target.Name + ", description " + target.Description);
            }
        }

        public void PrintSignals()
        {
            Console.WriteLine("SignalManager signals:");
            foreach (var signal in _signals.Values)
            {
                Console.WriteLine("Signal: name " + signal.Name + ", description " + signal.Description);
            }
        }
    }
}
