using System;
using Synchronization;
using Synchronization.Signals;
using Synchronization.Targets;

namespace Graphics.Layers {
    /// <summary>
    /// A base class for the graphic layers. Provides the main interface.
    /// </summary>
    [Serializable()]
    public abstract class Layer : Describable, IDisposable {
        private bool _visible = true;     // Tells if the layer is visible or not
        protected float _screenAspect = 3f; // The aspect ratio of the screen
        private SignalTarget _layerTransparency = null; // The transparency used by the timesline. 

        // ********************************************************************
        /// <summary>
        /// Updates the layer using the given time.
        /// </summary>
        /// <param name="time">The current time.</param>
        /// <remarks>Override this in derived classes.</remarks>
        public abstract void Update(float time);

        // ********************************************************************
        /// <summary>
        /// Renders this layer.
        /// </summary>
        public abstract void Render();

        // ********************************************************************
        /// <summary>
        /// Gets or sets the visibility flag.
        /// </summary>
        public bool Visible { get { return _visible; } set { _visible = value; } }

        // ********************************************************************
        /// <summary>
        /// Sets and gets the aspect ratio of the layer.
        /// </summary>
        public float ScreenAspect {
            get { return _screenAspect; }
            set {_screenAspect = value;}
        }

        // ********************************************************************
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="description">The description of this layer.</param>
        public Layer(string description)
            : base(description) { 
                // Each layer registers a transparency target named after its description, which is
                // how saved links find it again.
                _layerTransparency = new SignalTarget(description + ": transparency");
                SignalManager.Instance.AddTarget(_layerTransparency);
        }

        /// <summary>
        /// Updates the transparency of this layer.
        /// </summary>
        /// <param name="time">Time since the start of the layer.</param>
        public void UpdateTransparency(float time) {
            // A signal value of 0 gives full opacity and 1 makes the layer invisible.
            float transparency =  1 - _layerTransparency.GetValue(time);
            Tao.OpenGl.Gl.glColor4f(1,1,1,transparency);            
        }


        //-------------------------------------- implementing Idisposable ------------
        protected bool disposed = false; // Is this class already disposed or not
        /// <summary>
        /// Dispose of this layer.
        /// </summary>
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Dispose of this layer.
        /// </summary>
        /// <param name="disposing">True when called from <see cref="Dispose()"/>.</param>
        protected virtual void Dispose(bool disposing) {
            if (!disposed) {
                if (disposing) {
                }
            }
            disposed = true;
        }

    } // class Layer
}
