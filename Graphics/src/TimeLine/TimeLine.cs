/*
 * Holds an ordered list of sequences and forwards each time update and screen aspect change to all
 * of them in the order they were added. Dispose disposes every sequence.
 */
using System;
using System.Collections.Generic;

namespace Graphics.TimeLine
{
    public enum TimeMode { Sequence, Timeline, Offset };

    [Serializable()]
    public class TimeLine : IDisposable
    {


        public void AddSequence(Sequence sequence)
        {
            _sequences.Add(sequence);
        }

        /// <summary>
        /// Every sequence gets the same global time and decides for itself whether it is active.
        /// </summary>
        public void Update(float time)
        {
            _localTime = time;

            foreach (Sequence s in _sequences)
            {
                s.Update(time);
            }
        }

        public float ScreenAspect
        {
            get
            {
                return _screenAspect;
            }
            set
            {
                // AddSequence does not apply the aspect, so sequences added after this setter runs
                // keep their own value.
                _screenAspect = value;

                foreach (Sequence sequence in _sequences)
                {
                    sequence.ScreenAspect = value;
                }
            }
        }

        private List<Sequence> _sequences = new List<Sequence>();

        private float _localTime = 0.0f;

        private float _screenAspect = 3.0f;

        #region IDisposable Members

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private bool disposed = false;

        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                disposed = true;

                if (disposing)
                {
                    foreach (Sequence sequence in _sequences)
                    {
                        sequence.Dispose();
                    }
                }
            }
        }

        #endregion
    }
}
