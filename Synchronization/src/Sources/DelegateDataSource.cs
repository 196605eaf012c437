/*
 * Adapts any parameterless function returning a float into a DataSource. The function is called
 * again on every GetValue, so the value is never cached.
 */
namespace Synchronization.Sources
{
    /// <summary>
    /// Data returned from a function passed in the constructor.
    /// </summary>
    public class DelegateDataSource : DataSource
    {
        private DataSourceDelegate _source;

        public delegate float DataSourceDelegate();
        public DelegateDataSource(DataSourceDelegate source, string description)
            : base(description)
        {
            _source = source;
        }

        public override float GetValue()
        {
            // The delegate must be non-null, because invoking a null delegate throws
            // NullReferenceException.
            return _source.Invoke();
        }

        private DataSourceDelegate DefaultDataSourceDelegate
        {
            get { return DefaultSource; }
        }
        private static float DefaultSource()
        {
            return 0.0f;
        }
    }
}
