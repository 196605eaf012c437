using System;
using System.IO;

using Tao.OpenGl;

namespace Graphics.Utility
{
    public class GraphicsUtils
    {
        public static void CheckOpenGlError(string msg)
        {
            int errCode = Gl.glGetError();

            // Only the first GL error is ever printed; any later errors are read and cleared
            // silently.
            if (errCode != 0 && !_errorOccurred)
            {
                _errorOccurred = true;
                // The msg argument is not included in the output.
                Console.WriteLine("\nOpenGL error state: " + errCode + " (" + Glu.gluErrorString(errCode) + ")");
            }
        }

        public static void CheckOpenGlError() { CheckOpenGlError(""); }

        private static bool _errorOccurred = false;

        /// <summary>
        /// Returns a path ending in a separator, so callers append a bare file name.
        /// </summary>
        public static string GetShaderDirectory()
        {
            //get current directory
            string currentDirectory = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);

            //path to shaders
            string shaders = string.Format("{0}shaders{0}", Path.DirectorySeparatorChar);

            //return shader root path so that shaders may be loaded
            return currentDirectory + shaders;
        }

        /// <summary>
        /// Image file names passed to Texture are resolved against this folder.
        /// </summary>
        public static string GetImageDirectory()
        {
            //get current directory
            string currentDirectory = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);

            //path to images
            string images = string.Format("{0}Images{0}", Path.DirectorySeparatorChar);

            //return image root path so that images may be loaded
            return currentDirectory + images;
        }
    }
}
