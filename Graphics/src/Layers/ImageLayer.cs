using System;
using Tao.OpenGl;

using Synchronization.Targets;
using Synchronization.Signals;


namespace Graphics.Layers
{
    /// <summary>
    /// Draws a textured quad whose position, rotation and scale come from signal targets sampled at
    /// the last update time.
    /// </summary>
    [Serializable()]
    public class ImageLayer : Layer
    {
        public enum ImageLayout {FillScreen, FillEdge};

        private ImageLayout _displayMode = ImageLayout.FillEdge;

        private float _imageAspect = 3.0f;

        private Texture _texture = null;

        private SignalTarget _imageScale = null;
        private SignalTarget _imageRotation = null;
        private SignalTarget _imageXCenter = null;
        private SignalTarget _imageYCenter = null;

        private float lastUpdateTime = 0.0f;

        public ImageLayer(string description)
            : base(description)
        {
            // The target names are built from the description, so two layers with the same
            // description get targets with the same names.
            _imageScale = new SignalTarget(description + ": Scale");
            SignalManager.Instance.AddTarget(_imageScale);

            _imageRotation = new SignalTarget(description + ": Rotation");
            SignalManager.Instance.AddTarget(_imageRotation);

            _imageXCenter = new SignalTarget(description + ": Center X");
            SignalManager.Instance.AddTarget(_imageXCenter);

            _imageYCenter = new SignalTarget(description + ": Center Y");
            SignalManager.Instance.AddTarget(_imageYCenter);
        }

        /// <summary>
        /// Returns false when the image did not load; Render must not be called in that case.
        /// </summary>
        public bool Init(float aspect, string filename, ImageLayout displayMode)
        {
            _screenAspect = aspect;
            _displayMode = displayMode;

            _texture = new Texture(filename, Gl.GL_TEXTURE_2D);

            if (!_texture.ImageLoaded)
            {
                return false;
            }

            _imageAspect = _texture.ImageAspect;

            return true;
        }

        public override void Update(float time)
        {
            lastUpdateTime = time;
        }

        public override void Render()
        {
            float halfWidth = 1.0f;
            float halfHeight = 1.0f;

            // The quad's half-extents on x and y. For example, with a screen aspect of 1.78 and an
            // image aspect of 1.5, FillEdge gives 1.5 by 1.
            switch (_displayMode)
            {
                case ImageLayout.FillEdge:
                    //if the display is wider than the image, keep the image's height
                    //attached to the screen edges and scale its width to its aspect
                    if (this._screenAspect > this._imageAspect)
                    {
                        halfWidth = this._imageAspect;
                        halfHeight = 1.0f;
                    }
                    //if the image is wider than the display, keep the image's width
                    //attached to the screen edges and scale its height to its aspect
                    else
                    {
                        halfWidth = _screenAspect;
                        halfHeight = _screenAspect / _imageAspect;
                    }
                    break;
                case ImageLayout.FillScreen:
                    //if the display is wider than the image, keep the image's width
                    //attached to the screen edges and scale its height past them
                    if (this._screenAspect > this._imageAspect)
                    {
                        halfWidth = this._screenAspect;
                        halfHeight = _screenAspect / _imageAspect;
                    }
                    //if the image is wider than the display, keep the image's height
                    //attached to the screen edges and scale its width past them
                    else
                    {
                        halfWidth = this._imageAspect;
                        halfHeight = 1.0f;
                    }
                    break;
                default:
                    throw new NotImplementedException("An unknown ImageLayout format was used");
            }

            // Push and pop keep this layer's transform from affecting later layers.
            Gl.glPushMatrix();

            //Apply image transforms
            this.ApplyTransform(lastUpdateTime);
            //Apply transparency
            this.UpdateTransparency(lastUpdateTime);

            //draw
            Gl.glEnable(Gl.GL_TEXTURE_2D);
            Gl.glBindTexture(Gl.GL_TEXTURE_2D, _texture.Name);

            Gl.glBegin(Gl.GL_QUADS);
            Gl.glTexCoord2f(0, 0); Gl.glVertex2f(-halfWidth, -halfHeight);
            Gl.glTexCoord2f(1, 0); Gl.glVertex2f(halfWidth, -halfHeight);
            Gl.glTexCoord2f(1, 1); Gl.glVertex2f(halfWidth, halfHeight);
            Gl.glTexCoord2f(0, 1); Gl.glVertex2f(-halfWidth, halfHeight);
            Gl.glEnd();

            Gl.glPopMatrix();
        }

        private void ApplyTransform(float time)
        {
            float x = _imageXCenter.GetValue(time);
            float y = _imageYCenter.GetValue(time);
            float degrees = _imageRotation.GetValue(time);
            // A signal value of 0 means natural size, so the scale is 1.
            float scale = 1f + _imageScale.GetValue(time);

            Gl.glTranslatef(x, y, 0);
            // Rotating about -z makes a positive degree value turn the image clockwise.
            Gl.glRotatef(degrees, 0, 0, -1);
            Gl.glScalef(scale, scale, 1);
        }
    }
}
