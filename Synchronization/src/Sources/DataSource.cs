using System;

namespace Synchronization.Sources
{
    /// <summary>
    /// Represents anything that can provide a single float value when asked.
    /// Does not represent a value within time.
    /// </summary>
    [Serializable]
    public abstract class DataSource : Identifiable
    {
        /// <summary>
        /// Returns the latest value this datasource has to provide.
        /// </summary>
        public abstract float GetValue();

        /// <summary>
        /// Every construction draws a new name from the shared counter.
        /// </summary>
        public DataSource() : base() { }
        public DataSource(string description) : base(description) { }
    }
}
