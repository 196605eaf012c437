/*
 * Builds an OpenGL framebuffer object whose color output is an RGBA texture, so drawing can go
 * into that texture instead of the window. Init stores the size and creates both objects, and
 * TextureName then exposes the texture for binding elsewhere. BeginRendering and EndRendering must
 * be called as a pair: the first binds the framebuffer and sets the viewport to the texture size,
 * and the second restores the saved viewport and rebinds framebuffer 0, the window. Dispose
 * deletes each object whose created flag is set.
 */
using System;
using Tao.OpenGl;

namespace Graphics
{
    [Serializable()]
    public class RenderTexture : IDisposable
    {
        private int frameBuffer = 0;
        private bool frameBufferCreated = false;

        private int _textureName = 0;
        private bool textureCreated = false;

        private int width = 0;
        private int height = 0;

        public RenderTexture()
        {
        }

        /// <summary>
        /// Init always returns true; an incomplete framebuffer is only reported on the console.
        /// </summary>
        public bool Init(int width, int height)
        {
            this.width = width;
            this.height = height;

            _textureName = CreateTexture();

            return true;
        }

        public int TextureName
        {
            get { return _textureName; }
        }

        private int CreateTexture()
        {
            //create a frame buffer ID
            int[] tmp = new int[1];
            // The same one-element array is reused for the texture ID, so the framebuffer ID must
            // be copied out first.
            Gl.glGenFramebuffersEXT(1, tmp);
            frameBuffer = tmp[0];

            //create a texture ID
            Gl.glGenTextures(1, tmp);
            int glTextureName = tmp[0];

            //bind texture and framebuffer to
            Gl.glBindFramebufferEXT(Gl.GL_FRAMEBUFFER_EXT, frameBuffer);
            Gl.glBindTexture(Gl.GL_TEXTURE_2D, glTextureName);

            //set up texture min and mag filters
            Gl.glTexParameterf(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MIN_FILTER, Gl.GL_LINEAR);
            // The min filter must be set because the default one expects mipmaps, which this
            // texture never gets.
            Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MAG_FILTER, Gl.GL_LINEAR);

            //create an empty texture image
            Gl.glTexImage2D(Gl.GL_TEXTURE_2D, 0, Gl.GL_RGBA, this.width, this.height, 0, Gl.GL_RGBA, Gl.GL_INT, IntPtr.Zero);

            //////////////////////
            //attach the texture to the framebuffer object
            textureCreated = true;

            // Level 0 of the texture becomes color attachment 0, so anything drawn while the
            // framebuffer is bound lands in the texture.
            Gl.glFramebufferTexture2DEXT(Gl.GL_FRAMEBUFFER_EXT, Gl.GL_COLOR_ATTACHMENT0_EXT, Gl.GL_TEXTURE_2D, glTextureName, 0);
            frameBufferCreated = true;

            // The status is read while the framebuffer is still bound, since the check applies to
            // the current binding.
            int status = Gl.glCheckFramebufferStatusEXT(Gl.GL_FRAMEBUFFER_EXT);

            switch (status)
            {
                case Gl.GL_FRAMEBUFFER_COMPLETE_EXT:
                     break;
                case Gl.GL_FRAMEBUFFER_UNSUPPORTED_EXT:
                    Console.WriteLine("Framebuffer creation failed with error code GL_FRAMEBUFFER_UNSUPPORTED_EXT");
                    break;
                default:
                    Console.WriteLine("GL_FRAMEBUFFER error code " + status);
                    break;
            }

            // Rebinding 0 sends later drawing back to the window until BeginRendering is called.
            Gl.glBindFramebufferEXT(Gl.GL_FRAMEBUFFER_EXT, 0);

            return glTextureName;
        }
        
        /// <summary>
        /// Prepare render texture for rendering.
        /// </summary>
        public void BeginRendering()
        {
            //bind texture to framebuffer - this appears to work for success
            Gl.glBindTexture(Gl.GL_TEXTURE_2D, 0);
            Gl.glBindFramebufferEXT(Gl.GL_FRAMEBUFFER_EXT, this.frameBuffer);
            // The window viewport is saved here so that glPopAttrib in EndRendering can restore
            // it.
            Gl.glPushAttrib(Gl.GL_VIEWPORT_BIT);
            Gl.glViewport(0, 0, this.width, this.height);
        }

        public void EndRendering()
        {
            // The viewport is restored before the window framebuffer is rebound, reversing the
            // order in BeginRendering.
            Gl.glPopAttrib();
            Gl.glBindFramebufferEXT(Gl.GL_FRAMEBUFFER_EXT, 0);
        }

        #region destructor
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private bool disposed = false;

        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    disposed = true;

                    //clean up managed resources
                    if (textureCreated)
                    {
                        // glDeleteTextures takes an array of names, so the single name is wrapped
                        // in one.
                        int[] tmpHandle = new int[1];
                        tmpHandle[0] = _textureName;
                        Gl.glDeleteTextures(1, tmpHandle);
                    }


                    if (frameBufferCreated)
                    {
                        int[] tmpHandle = new int[1];
                        tmpHandle[0] = this.frameBuffer;
                        Gl.glDeleteFramebuffersEXT(1, tmpHandle);
                    }
                }
            }
        }
        #endregion
    }
}
