using System;
using System.Collections.Generic;
using Tao.OpenGl;
using Graphics.Shaders;
using Graphics.Utility;
using Synchronization.Targets;
using Synchronization.Signals;

namespace Graphics.Layers {

    /// <summary>
    /// A graphic layer that uses shader programs, utilises RenderTextures data.
    /// </summary>
    [Serializable()]
    public class ShaderLayer : Layer {
        private RenderTexture _renderTexture = null; // Texture that is being updated
        private GPUProgram _program = null; // The pixel shader program
        /// <summary>
        /// Dictionary where the glGetUniformLocation(..) location (key) is paired with the target of the GLSL uniform
        /// float variable (value).
        /// </summary>
        private Dictionary<int, SignalTarget> parameterTargets = new Dictionary<int, SignalTarget>();
        private int textureUnitCount = 0; //  The next texture unit that can be bound.
        /// <summary>
        /// The samplers tha are bound in the shader
        /// </summary>
        private Dictionary<int, TextureUnit> samplers = new Dictionary<int, TextureUnit>();
        // ***************************
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="description">The description of this layer.</param>
        public ShaderLayer(string description)
            : base(description) { 
        }
            
        /// <summary>
        /// Compiles the given shader program and initializes the parameters for changing during run-time.
        /// </summary>
        /// <param name="shaderFilename">The shader program file (without path) reside in the shared utils path</param>
        /// <param name="aspect">The aspect ratio of the displayed image. Does not change the aspect of 
        /// rendering to the texture.</param>
        /// <param name="width">The width of the texture to be rendered into.</param>
        /// <param name="height">The height of the texture to be rendered into.</param>
        /// <returns>True on success, false on failure.</returns>
        public bool Init(String shaderFilename, float aspect, int width, int height) {
            this.ScreenAspect = aspect;
            // Render texture
            _renderTexture = new RenderTexture();
            if (!_renderTexture.Init(width, height)) {
                return false;
            }
            
            string[] shaders = new string[1];
            // The shader path is built by joining the shader directory and the file name as
            // strings, with nothing inserted between them.
            shaders[0] = GraphicsUtils.GetShaderDirectory() + shaderFilename;
            _program = new GPUProgram(shaders);           
            CreateTargets();

            GraphicsUtils.CheckOpenGlError("end init shader");
            return true;
        }

        /// <summary>
        /// Set a glsl parameter given by the parameterName to the 2D texture.
        /// </summary>
        /// <param name="filename">The name of the file to to create the Texture object from.</param>
        /// <param name="textureType">The type of the loaded texture, e.g. "Gl.GL_TEXTURE_2D".</param>
        /// <param name="parameterName">The glsl variable name.</param>
        public void SetTextureParameter(string filename, int textureType, string parameterName) {
            ICollection<string> textureParams = _program.TextureParameters;
            if (!textureParams.Contains(parameterName)) {
                Console.WriteLine("Could not find texture parameter named " + parameterName);
                return;
            }

            Texture newTexture = new Texture(filename, textureType);
            int id = Gl.glGetUniformLocation(_program.ProgramName, parameterName);
            // Texture units are given out in the order calls are made, starting at 0.
            TextureUnit unit = new TextureUnit(newTexture, textureUnitCount++);
            // Adding the same sampler twice throws, because the uniform location is used as the
            // key.
            samplers.Add(id, unit);
        }

        /// <summary>
        /// Creates targets from the detected parameters of the shader program (must be initialized and parameters detected
        /// for this function to work).
        /// </summary>
        private void CreateTargets() {
            ICollection<string> parameters = _program.FloatParameters;
            foreach (string parameter in parameters) {
                // The target description is the layer description plus the uniform name, which is
                // the key used to relink saved signals.
                SignalTarget target = new SignalTarget(this.Description + ": " + parameter);
                SignalManager.Instance.AddTarget(target); // Add to manager singleton.
                int id = Gl.glGetUniformLocation(_program.ProgramName, parameter);
                parameterTargets.Add(id, target);
            }
        }

        /// <summary>
        /// Updates the shader program parameters.
        /// </summary>
        /// <param name="time">Time since the start of the layer.</param>
        private void UpdateParameters(float time) {
            foreach (int id in parameterTargets.Keys) {
                SignalTarget target = parameterTargets[id];
                float value = target.GetValue(time);
                Gl.glUniform1f(id, value);
            }
            foreach (int id in samplers.Keys) {
                TextureUnit sampler = samplers[id];
                // Texture unit indices are offsets from GL_TEXTURE0.
                int textureUnitId = Gl.GL_TEXTURE0 + sampler._textureUnitIndex;
                Gl.glActiveTexture(textureUnitId);
                Gl.glBindTexture(sampler._texture.Type, sampler._texture.Name);
                Gl.glUniform1i(id, sampler._textureUnitIndex);
            }
            // Render draws with unit 0 and its texture coordinates.
            Gl.glActiveTexture(Gl.GL_TEXTURE0);
        }

        // ***********
        /// <summary>
        /// Updates this list to the given time.
        /// </summary>
        /// <param name="time">Time since the start of the layer.</param>
        public override void Update(float time) {
            _renderTexture.BeginRendering();
            Gl.glClearColor(0, 0, 0, 0);
            Gl.glClear(Gl.GL_COLOR_BUFFER_BIT);
            // Sets the current colour, which carries the transparency into the draw that follows.
            UpdateTransparency(time);

            // Uniforms can be set only while the program is in use, so UpdateParameters must run
            // after this call.
            Gl.glUseProgram(_program.ProgramName);
            UpdateParameters(time);

            Gl.glBegin(Gl.GL_QUADS);
                // The quad spans minus aspect to plus aspect horizontally and minus one to one
                // vertically.
                Gl.glVertex2f(-_screenAspect, -1);
                Gl.glVertex2f( _screenAspect, -1);
                Gl.glVertex2f( _screenAspect,  1);
                Gl.glVertex2f(-_screenAspect,  1);
            Gl.glEnd();

            Gl.glUseProgram(0);
            
            _renderTexture.EndRendering();
        } // Update()
        // ***********
        /// <summary>
        /// Renders this layer.
        /// </summary>
        public override void Render() {
            Gl.glEnable(Gl.GL_TEXTURE_2D);
            Gl.glBindTexture(Gl.GL_TEXTURE_2D, _renderTexture.TextureName);
            Gl.glBegin(Gl.GL_QUADS);
                // Draws the texture rendered in Update, so Update must run before Render in every
                // frame.
                Gl.glTexCoord2f(0, 0);   Gl.glVertex2f(-_screenAspect, -1);
                Gl.glTexCoord2f(1, 0);   Gl.glVertex2f( _screenAspect, -1);
                Gl.glTexCoord2f(1, 1);   Gl.glVertex2f( _screenAspect,  1);
                Gl.glTexCoord2f(0, 1);   Gl.glVertex2f(-_screenAspect,  1);
            Gl.glEnd();
        }
        // ********************************************************************
        /// <summary>
        /// Cleans up.
        /// </summary>
        /// <param name="disposing">If false, the render texture, the program and the sampler textures will not be disposed.</param>
        protected override void Dispose(bool disposing) {
            if (!disposed) {
                try {
                    if (disposing) {
                        // Both stay null until Init creates them.
                        if (_renderTexture != null) {
                            _renderTexture.Dispose();
                        }
                        if (_program != null) {
                            _program.Dispose();
                        }
                        foreach (TextureUnit unit in samplers.Values) {
                            unit._texture.Dispose();
                        }
                    }
                } finally {
                    // In a finally block, so the base class is still marked disposed even if
                    // releasing a resource throws.
                    base.Dispose(disposing);
                }
            }
        } // Dispose()
        //------------------------ nested class or structs ------------------------
        private struct TextureUnit {
            public Texture _texture;
            public int _textureUnitIndex;
            public TextureUnit(Texture texture, int textureUnit) {
                _textureUnitIndex = textureUnit;
                _texture = texture;
            }
        }
    }
}
