using System;
using System.Collections.Generic;

using Graphics.Layers;
using Tao.OpenGl;

namespace Graphics.TimeLine
{
    /// <summary>
    /// A sequence models a visual segment on a time-line.  Sequences are composed
    /// of images and/or other data driven graphical elements that possess there own
    /// time line.
    /// </summary>
    [Serializable()]
    public class Sequence
    {
        #region private members

        /// <summary>
        /// A Sequence groups layers that are visible only between StartTime and EndTime, both ends
        /// included.
        /// </summary>
        private List<Layer> _layers;

        private float _startTime;
        private float _endTime;
        private bool _isActive;

        private float _localTime;
        private float _globalTime;

        private float _screenAspect = 3.0f;


        #endregion

        #region public members

        public float CurrentTime
        {
            get
            {
                return _globalTime;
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
                _screenAspect = value;

                //update layers
                foreach (Layer layer in _layers)
                {
                    // Layers added after this setter runs keep their own aspect until it is set
                    // again.
                    layer.ScreenAspect = value;
                }
            }
        }

        public bool IsActive
        {
            get
            {
                return _isActive;
            }
        }

        public float StartTime
        {
            get
            {
                return _startTime;
            }
            set
            {
                _startTime = value;
            }
        }

        public float EndTime
        {
            get
            {
                return _endTime;
            }
            set
            {
                _endTime = value;
            }
        }

        public List<Layer> Layers
        {
            get
            {
                return _layers;
            }
            set
            {
                // Replacing the list does not hand the current screen aspect to the new layers.
                _layers = value;
            }
        }
        #endregion



        public Sequence()
        {
            _layers = new List<Layer>();
            _startTime = 0.0f;
            _endTime = 0.0f;

            _isActive = false;

            _localTime = 0.0f;
            _globalTime = 0.0f;
        }

        /// <summary>
        /// Render a frame of this sequence based on the given time
        /// </summary>
        /// <param name="time">global time reference</param>
        public void Update(float time)
        {
            //determine if this sequence is to be drawn
            bool shouldDraw = (time >= _startTime) && (time <= _endTime);

            _globalTime = time;
            // Local time is kept but not passed to the layers, which receive the global time.
            _localTime = _globalTime - _startTime;

            //toggle visibility of layers that are coming into scope
            if (shouldDraw && !_isActive)
            {
                foreach (Layer layer in _layers)
                {
                    layer.Visible = true;
                }
            }
            //toggle visibility of layers that are going out of scope
            else if (!shouldDraw && _isActive)
            {
                 
                foreach (Layer layer in _layers)
                {
                    layer.Visible = false;
                }
            }

            // If EndTime is still 0 at its default, only a time of exactly 0 activates the
            // sequence.
            _isActive = shouldDraw;

            //only an active sequence updates and draws its layers
            if (_isActive)
            {
                foreach (Layer layer in _layers)
                {
                    // Each layer is updated and then drawn right away, in list order, so later
                    // layers draw over earlier ones.
                    layer.Update(time);
                    layer.Render();
                }
            }
            
        }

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
                    foreach (Layer layer in _layers)
                    {
                        layer.Dispose();
                    }
                }
            }
        }

        #endregion
    }
}
