/*
 * Loads an image file from the image directory into a new 1D or 2D OpenGL texture and records its
 * width-to-height ratio. The constructor does all the work. On failure ImageLoaded stays false,
 * Name and Type stay -1, and ImageAspect stays 3.0. The bitmap is flipped vertically so that its
 * top-down rows match OpenGL's bottom-up texture origin. It is then locked as BGRA or BGR and
 * uploaded with the matching format. Dispose deletes the texture only when an image was loaded.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

using Tao.OpenGl;
using Graphics.Utility;

namespace Graphics
{
    public class Texture
    {
        public int Name
        {
            get
            {
                return _textureName;
            }
        }

        public int Type
        {
            get
            {
                return _textureType;
            }
        }

        public bool ImageLoaded
        {
            get
            {
                return _imageLoaded;
            }
        }

        public float ImageAspect
        {
            get
            {
                return _imageAspect;
            }
        }

        private int _textureName = -1;
        private int _textureType = -1;

        private bool _imageLoaded = false;

        private float _imageAspect = 3.0f;

        public Texture(string filename, int textureType)
        {
            // LoadImage writes both out parameters on every path, giving -1 and 3.0 when loading
            // fails.
            if (LoadImage(filename, textureType, out _textureName, out _imageAspect))
            {
                _imageLoaded = true;
                // The type is recorded only on success, so Type is -1 for a texture that failed to
                // load.
                _textureType = textureType;
            }
        }

        

        /// <summary>
        /// Returns true once the texture is uploaded. The GL name and the aspect are returned
        /// through the out parameters.
        /// </summary>
        private static bool LoadImage(string filename, int textureType, out int textureName, out float aspect)
        {
            //try to load the image
            string path = GraphicsUtils.GetImageDirectory() + filename;
            // LoadBitmap returns null for an empty path, a missing file or an unreadable image.
            Bitmap bitmap = LoadBitmap(path);

            //see if it worked
            if (bitmap == null)
            {
                Console.WriteLine("Failed to load image " + filename);
                textureName = -1;
                aspect = 3.0f;
                return false;
            }

            //create and bind new texture
            int[] tmp = new int[1];
            // A GL name is generated only after the bitmap has loaded, so a failed load creates no
            // GL object.
            Gl.glGenTextures(1, tmp);
            textureName = tmp[0];

            //flip the image
            bitmap.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipX);

            //lock the bits of the texture
            Rectangle rect = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
            // The bits are locked as 32-bit BGRA or 24-bit BGR, the two layouts uploaded below.
            BitmapData bitmap_data = bitmap.LockBits(rect, ImageLockMode.ReadOnly, Image.IsAlphaPixelFormat(bitmap.PixelFormat) ?
                PixelFormat.Format32bppArgb : PixelFormat.Format24bppRgb);

            //prepare for texture loading
            Gl.glBindTexture(textureType, textureName);
            Gl.glTexParameteri(textureType, Gl.GL_TEXTURE_MIN_FILTER, Gl.GL_LINEAR);
            Gl.glTexParameteri(textureType, Gl.GL_TEXTURE_MAG_FILTER, Gl.GL_LINEAR);
            Gl.glTexParameteri(textureType, Gl.GL_TEXTURE_WRAP_S, Gl.GL_REPEAT);
            // Repeat wrapping tiles the image when texture coordinates go outside 0 to 1.
            Gl.glTexParameteri(textureType, Gl.GL_TEXTURE_WRAP_T, Gl.GL_REPEAT);

            //assume alpha depending on bit depth
            bool hasAlpha = (bitmap_data.PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            //select opengl parameters based on alpha value
            int internalFormat = hasAlpha ? Gl.GL_RGBA : Gl.GL_RGB;
            // GDI+ keeps 32bppArgb pixels in memory as B, G, R, A bytes and 24bppRgb as B, G, R,
            // hence the BGR ordered GL formats. GL's default row alignment of 4 matches the
            // padding GDI+ adds to each row.
            int buildFormat = hasAlpha ? Gl.GL_BGRA_EXT : Gl.GL_BGR_EXT;

            //initialize texture
            if (textureType == Gl.GL_TEXTURE_2D)
            {
                // Only mip level 0 is uploaded, and the linear min filter set above means no other
                // levels are needed.
                Gl.glTexImage2D(Gl.GL_TEXTURE_2D, 0,
                    internalFormat,
                    bitmap.Width,
                    bitmap.Height,
                    0,
                    buildFormat,
                    Gl.GL_UNSIGNED_BYTE,
                    bitmap_data.Scan0);
            }
            else if (textureType == Gl.GL_TEXTURE_1D)
            {
                // Reads Width pixels starting at Scan0, which after the flip is the image's bottom
                // row.
                Gl.glTexImage1D(Gl.GL_TEXTURE_1D, 0,
                    internalFormat,
                    bitmap.Width,
                    0,
                    buildFormat,
                    Gl.GL_UNSIGNED_BYTE,
                    bitmap_data.Scan0);
            }
            else
            {
                // Only the 1D and 2D targets are handled; any other type throws.
                throw new NotImplementedException();
            }

            //get the image aspect
            aspect = (float)bitmap.Width / bitmap.Height;

            //unlock and dispose
            bitmap.UnlockBits(bitmap_data);
            // The bits are unlocked before disposal, since Scan0 is valid only while they are
            // locked.
            bitmap.Dispose();

            return true;
        }

        /// <summary>
        /// Load a bitmap image using the given filename.
        /// </summary>
        /// <param name="filename">
        /// The full path of the image file
        /// </param>
        private static Bitmap LoadBitmap(string filename)
        {

            // An empty path returns null without printing anything; the caller prints its own
            // failure message.
            if (string.IsNullOrEmpty(filename))
            {
                return null;
            }
            else if (!File.Exists(filename))
            {
                Console.WriteLine("Error: the image " + filename + " does not exist.");
                return null;
            }

            Bitmap bitmap = null;
            try
            {
                // Only ArgumentException, which the Bitmap constructor raises for data it cannot
                // read as an image, is caught here; other exceptions reach the caller.
                bitmap = new Bitmap(filename);
            }
            catch (ArgumentException e)
            {
                Console.WriteLine("An error occured while loading the image " + filename);
                Console.WriteLine("Exception message: " + e.Message);
                return null;
            }

            return bitmap;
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
                    //clean up managed resources
                    if ( this._imageLoaded )
                    {
                        int[] texIds = new int[1];
                        texIds[0] = this._textureName;
                        // The deletion is guarded by the loaded flag because Name holds -1 when no
                        // texture was created.
                        Gl.glDeleteTextures(1, texIds);
                    }
                }
            }
        }

        #endregion
    }
}
