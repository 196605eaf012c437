using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using Tao.OpenGl;

namespace Graphics.Shaders
{
    /// <summary>
    /// Links every given fragment shader with one shared vertex shader and lists the float and
    /// sampler uniforms the linked program exposes.
    /// </summary>
    [Serializable()]
    public class GPUProgram : IDisposable
    {
        public int ProgramName 
        {
            get
            {
                return _program;
            }
        }

        /// <summary>
        /// Program and shader ids are only valid in the GL context that created them, so they are
        /// not serialized.
        /// </summary>
        [NonSerialized()]
        private int _program = 0;

        private List<string> _floatParameterNames = null;
        private List<string> _textureParameterNames = null;

        [NonSerialized()]
        private int[] _shaders = null;

        //the filename of the default vertex shader
        private const string vertexShaderFilename = "VSPositionTransform.glsl";

        public GPUProgram(string[] sourcePaths)
        {
            // One slot more than the sources, because the last slot always holds the default
            // vertex shader.
            _shaders = new int[sourcePaths.Length+1];

            for (int i = 0; i < sourcePaths.Length; ++i)
            {
                // A file that cannot be read leaves -1 in its slot, which CreateProgram and
                // Dispose pass over.
                _shaders[i] = CreateShader(sourcePaths[i], Gl.GL_FRAGMENT_SHADER);   
            }

            //add default vertex shader to the end of the shader array
            string path = Graphics.Utility.GraphicsUtils.GetShaderDirectory() + vertexShaderFilename;
            _shaders[sourcePaths.Length] = CreateShader(path, Gl.GL_VERTEX_SHADER);

            // Linking needs a current GL context, so this constructor can only run after the
            // window has been opened.
            _program = CreateProgram(_shaders);

            //create shader parameter lists
            CreateParameterLists();
        }

        private void CreateParameterLists()
        {
            int[] tmp = new int[1];

            //get number of active uniforms in shader program
            Gl.glGetProgramiv(_program, Gl.GL_ACTIVE_UNIFORMS, tmp);
            // With no active uniforms the loop below does not run and both lists stay empty but
            // non-null.
            int paramCount = tmp[0];

            //get hold of parameter name string length for parameter read loop
            Gl.glGetProgramiv(_program, Gl.GL_ACTIVE_UNIFORM_MAX_LENGTH, tmp);
            int maxNameLength = tmp[0];

            //parameter variables for loop
            int[] tmpLength = new int[1];
            int[] tmpSize = new int[1];
            int[] tmpType = new int[1];
            // Sized from the longest active uniform name, so every name returned by the loop fits
            // in this builder.
            StringBuilder tmpName = new StringBuilder(maxNameLength);

            //instantiate parameter lists
            _floatParameterNames = new List<string>();
            _textureParameterNames = new List<string>();

            //fill parameter lists
            for (int i = 0; i < paramCount; ++i)
            {
                Gl.glGetActiveUniform(_program, i, maxNameLength, tmpLength, tmpSize, tmpType, tmpName);

                // Only scalar float uniforms and 1D or 2D samplers are recorded; vectors, matrices
                // and other sampler types are left out.
                if (tmpType[0] == Gl.GL_FLOAT)
                {
                    _floatParameterNames.Add(tmpName.ToString());
                }
                else if (tmpType[0] == Gl.GL_SAMPLER_1D || tmpType[0] == Gl.GL_SAMPLER_2D)
                {
                    _textureParameterNames.Add(tmpName.ToString());
                }
            }
            Console.WriteLine();
        }

            /// <summary>
            /// Return a collection of float parameters to be used
            /// with this program.
            /// </summary>
        public ICollection<string> FloatParameters
        {
            get
            {
                return _floatParameterNames;
            }
        }

        /// <summary>
        /// Return a collection of texture parameters to be used
        /// with this program.
        /// </summary>
        public ICollection<string> TextureParameters
        {
            get
            {
                return _textureParameterNames;
            }
        }

        #region GPU shader functions

        private int CreateShader(string sourcePath, int shaderType)
        {
            //read file contents
            string[] source = new string[1];
            int[] sourceLength = new int[1];

            try
            {
                using (StreamReader sr = new StreamReader(sourcePath))
                {
                    source[0] = sr.ReadToEnd();
                    sourceLength[0] = source[0].Length;

                    Console.WriteLine("Loaded shader: " + sourcePath);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("The file could not be read:");
                Console.WriteLine(e.Message);

                // Returns -1 without creating a GL shader object, so the caller gets no valid id
                // on a read failure.
                return -1;
            }

            //generate shader id from file source
            int shader = Gl.glCreateShader(shaderType);
            Gl.glShaderSource(shader, 1, source, sourceLength);

            //compile the program
            Gl.glCompileShader(shader);

            //check for compile success
            int[] infoLength = new int[1];
            int[] charsWritten = new int[1];

            Gl.glGetShaderiv(shader, Gl.GL_INFO_LOG_LENGTH, infoLength);

            StringBuilder info = new StringBuilder(infoLength[0]);
            Gl.glGetShaderInfoLog(shader, infoLength[0], charsWritten, info);

            // The log is printed but the shader id is returned either way, so a failed compile
            // does not stop construction.
            if (info.ToString() != "")
            {
                Console.WriteLine("Errors or warnings detected: " + sourcePath);
                Console.WriteLine(info.ToString());
            }

            return shader;
        }

        private int CreateProgram(ICollection<int> shaders)
        {

            //create gpu program
            int program = Gl.glCreateProgram();

            //attach program sources
            foreach (int shader in shaders)
            {
                if (shader != -1)
                {
                    Gl.glAttachShader(program, shader);
                }
            }

            //link shader
            Gl.glLinkProgram(program);

            //check for link success
            int[] infoLength = new int[1];
            int[] charsWritten = new int[1];

            Gl.glGetProgramiv(program, Gl.GL_INFO_LOG_LENGTH, infoLength);

            StringBuilder info = new StringBuilder(infoLength[0]);
            Gl.glGetProgramInfoLog(program, infoLength[0], charsWritten, info);

            if (info.ToString() != "")
            {
                Console.WriteLine("Errors or warnings detected while linking:");
                Console.WriteLine(info.ToString());
            }

            return program;
        }

        #endregion


        #region IDisposable Members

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
                    // Every shader that was read is detached and deleted before the program is
                    // deleted, including the shared vertex shader.
                    foreach (int shader in _shaders)
                    {
                        if (shader == -1)
                        {
                            continue;
                        }
                        Gl.glDetachShader(_program, shader);
                        Gl.glDeleteShader(shader);
                    }
                    Gl.glDeleteProgram(_program);
                }
            }
        }

        #endregion
    }
}
