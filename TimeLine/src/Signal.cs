namespace TimeLine
{
    /// <summary>
    /// Pairs one signal's local time with its global time, both stored as long.
    /// </summary>
    public class Signal
    {
        /// <summary>
        /// Local time of this signal.
        /// </summary>
        long _localTime;

        /// <summary>
        /// Global time of this signal.
        /// </summary>
        long _globalTime;
    }
}
