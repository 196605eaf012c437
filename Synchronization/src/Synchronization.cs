using System;

namespace Synchronization
{
    /// <summary>
    /// Gives a class a simple textual description string.
    /// </summary>
    [Serializable]
    public class Describable
    {
        /// <summary>
        /// Null is stored as given; only the empty string is replaced in the description
        /// constructor.
        /// </summary>
        protected string _description;

        public Describable()
        {
            // Each parameterless construction consumes one number from a counter shared by all
            // instances, so the first default is "Untitled 1".
            _description = CreateDefaultDescription();
        }
        public Describable(string description)
        {
            if (description == "")
                _description = "(empty)";
            else
                _description = description;
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Static and unsynchronised, so the counter is shared across all derived types and
        /// threads.
        /// </summary>
        private static int _descriptionCount = 1;
        private string CreateDefaultDescription()
        {
            string res = "Untitled " + _descriptionCount.ToString();
            _descriptionCount++;
            return res;
        }
    }


    /// <summary>
    /// Gives a class an unique integer name (enumeration) and a description string.
    /// </summary>
    [Serializable]
    public class Identifiable : Describable
    {
        /// <summary>
        /// Totally unique unchanging identifier. Sometimes also used to uniquely reference names in XAML.
        /// </summary>
        private static int _nameCount = 0;
        /// <summary>
        /// Stays invalidName (-1) only until a constructor assigns a real value; CreateName never
        /// returns -1 unless NameCount is set negative.
        /// </summary>
        private int _name = invalidName;
        public const int invalidName = -1;

        public Identifiable() : base()
        {
            _name = CreateName();
        }
        public Identifiable(string description)
            : base(description)
        {
            _name = CreateName();
        }

        /// <summary>
        /// Lets a wrapper take over another object's name, so two objects can share one name.
        /// </summary>
        protected void SetName(int name)
        {
            _name = name;
        }
        public int Name { get { return _name; } }

        /// <summary>
        /// Changes the name. Used for eg. renaming signals.
        /// </summary>
        public void Rename()
        {
            // The old name is never reused, so any dictionary keyed by the old name keeps the old
            // key until it is re-added.
            _name = CreateName();
        }

        /// <summary>
        /// Returns a copy of private int _nameCount, and then increments _nameCount by one.
        /// </summary>
        private int CreateName()
        {
            // Returns the value before incrementing: with NameCount at 5 this returns 5 and leaves
            // 6.
            int res = _nameCount;
            _nameCount++;
            return res;
        }

        /// <summary>
        /// Setting this below names already handed out makes later names collide with existing
        /// ones, and Dictionary.Add then throws on the duplicate key.
        /// </summary>
        public static int NameCount
        {
            set { _nameCount = value; }
            get { return _nameCount; }
        }

        public override string ToString()
        {
            return _description;
        }
    }
}
