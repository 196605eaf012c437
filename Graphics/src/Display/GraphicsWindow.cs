/*
 * Opens a GLFW window from the given RenderingSettings and prepares OpenGL for flat, alpha-blended
 * 2D drawing. Init must run before ShowFrame, and calling it again closes the earlier window
 * first. The projection spans minus Aspect to plus Aspect across and -1 to 1 vertically, so
 * callers use Aspect to place content in those units. ShowFrame checks for OpenGL errors around
 * each buffer swap, and Dispose closes the window.
 */
using System;

using Tao.Glfw;
using Tao.OpenGl;

using Graphics.Display.Settings;
using Graphics.Utility;

namespace Graphics.Display
{
    /// <summary>
    /// A window for rendering graphics.  Currently based around GLFW/Tao.
    /// Creates a windows and initialized OpenGL graphics rendering.
    /// </summary>
    public class GraphicsWindow
    {
        #region public members

        public float Aspect
        {
            get
            {
                return _aspect;
            }
        }
        #endregion

        #region private members

        
        private float _aspect = 3.0f;

        private bool _initialized = false;

        #endregion

        public GraphicsWindow()
        {
        }

        ~GraphicsWindow()
        {
        }

        public bool Init(RenderingSettings settings)
        {
            // Only one GLFW window exists at a time, so a repeated Init closes the current one
            // before opening another.
            if(_initialized == true)
            {
                Glfw.glfwCloseWindow();
            }

            _initialized = true;

            //set window parameters from settings
            int windowStyle = settings.fullscreen ? Glfw.GLFW_FULLSCREEN : Glfw.GLFW_WINDOW;
            int width = settings.displayMode.Width;
            int height = settings.displayMode.Height;

            int red = settings.displayMode.RedBits;
            int green = settings.displayMode.GreenBits;
            int blue = settings.displayMode.BlueBits;

            //generate window
            int result = Glfw.glfwOpenWindow(width, height, red, green, blue, 8, 0, 0, windowStyle);
            Glfw.glfwSetWindowPos(0, 500);

            // glfwOpenWindow returns zero when no window was opened, and all the GL setup below is
            // then skipped.
            if (result == 0)
            {
                //window creation failed
                return false;
            }

            //set vsync on
            Glfw.glfwSwapInterval(1);

            //set initialization values
            Gl.glClearColor(0.0f, 1f, 0.0f, 0.0f);	// Green Background
            Gl.glShadeModel(Gl.GL_FLAT);			// Flat Shading
            // Standard alpha blending: each result pixel is source times source alpha plus
            // destination times one minus source alpha.
            Gl.glBlendFunc(Gl.GL_SRC_ALPHA, Gl.GL_ONE_MINUS_SRC_ALPHA);
            Gl.glEnable(Gl.GL_BLEND);

            // The cast comes before the division to avoid integer division, which would give 1 for
            // 1920 by 1080 instead of 1.78.
            _aspect = (float)width / height;
            Gl.glViewport(0, 0, width, height);
            Gl.glOrtho(-_aspect, _aspect, -1, 1, -1, 1);
            
            
            return true;
        }

        public bool ShowFrame()
        {
            // CheckOpenGlError prints only the first error seen by the program, so later errors
            // stay silent.
            GraphicsUtils.CheckOpenGlError("before glfwSwapBuffers");
            // A swap interval of 1 makes each buffer swap wait for one vertical retrace.
            Glfw.glfwSwapInterval(1);
            Glfw.glfwSwapBuffers();
            GraphicsUtils.CheckOpenGlError("after glfwSwapBuffers");

            return true;
        }

        private void Reshape(int width, int height)
        {
            //currently a noop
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
                disposed = true;

                if (disposing)
                {
                    //clean up managed resources
                }

                Glfw.glfwCloseWindow();
            }
        }
        #endregion destructor
    }
}
