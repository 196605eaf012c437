using System;
using Tao.OpenGl;
using Tao.Glfw;
using Graphics.TimeLine;
using Graphics.Display;
using Graphics.Display.Settings;
using Graphics.Utility;

namespace Graphics.Player
{
    /// <summary>
    /// The player which plays back a composition. Uses GLFW for OpenGL
    /// context.
    /// </summary>
    public class CompositionPlayer : IDisposable
    {
        /// <summary>
        /// Created lazily in Init and reused on later Init calls.
        /// </summary>
        private GraphicsWindow _window = null;  // The window rendered to. Provides context for OpenGL
        private bool _continuePlaying = false; // Flag to specify if playing should continue
        private MusicPlayer musicPlayer = new MusicPlayer();

        //-------------------constructors and destructors--------------------

        // ****************************************************************
        /// <summary>
        /// Constructor.
        /// </summary>
        public CompositionPlayer() {           
        }

        // ****************************************************************
        /// <summary>
        /// Sets the environment where rendering is performed and where music is
        /// played accordingly to the given options.
        /// </summary>
        /// <param name="settings">The display settings for the window.</param>
        /// <param name="audioTrack">The audio track to be played with the composition.</param>
        /// <returns>True on success, false if an error occurred.</returns>
        public bool Init(RenderingSettings settings, string audioTrack) {
            // Create window if not done yet.
            if (_window == null) {
                _window = new GraphicsWindow();
            }
            // A failed audio init is silent: playback then runs without sound, because MusicPlayer
            // ignores Play and Stop.
            musicPlayer.Init(audioTrack);
            return SetDisplaySettings(settings);
        }

        // ****************************************************************
        /// <summary>
        /// Set the rendering settings of the player.
        /// </summary>
        /// <param name="settings">
        /// The rendering settings on which to operate.
        /// </param>
        /// <returns>True on success, false if an error occurred. In the latter case, the
        /// player can no longer be used, and it should be disposed.</returns>
        public bool SetDisplaySettings(RenderingSettings settings) {
            // On failure the whole player, including the window, is disposed, so it must not be
            // used again.
            if (!_window.Init(settings)) {
                Dispose();
                return false;
            }
            return true;
        }

        // ****************************************************************
        /// <summary>
        /// Plays the given composition.
        /// </summary>
        /// <param name="composition">The composition to play.</param>
        /// <param name="startTime">The time on the composition's timeline to start playback from.</param>
        public void Play(Composition composition, float startTime) {
            // The composition's aspect is set from the window before the loop, so layers fit the
            // chosen display.
            composition.ScreenAspect = _window.Aspect;            
            PlayingLoop(composition, startTime);
        }
        // ****************************************************************
        /// <summary>
        /// This function contains the loop which is called to obtain images
        /// and play them sequentially. Calls the renderer, which again calls
        /// the composition to render its layers.
        /// </summary>
        /// <param name="composition">The composition to play.</param>
        /// <param name="startPosition">The time on the composition's timeline to start playback from.</param>
        private void PlayingLoop(Composition composition, float startPosition) {
            // The variable which holds the time from the beginning of the playback is used
            // when there's an offset to deal with, i.e. when testin the composition at some
            // point instead of from the begining. Here we also get the length of the composition.
            float length = composition.Length;
            _continuePlaying = true;
            // Music starts before the offset is taken, which keeps the graphics clock close to the
            // audio start position.
            musicPlayer.Play(startPosition);
            // Maps GLFW wall time to composition time. Example: glfwGetTime 10 s with
            // startPosition 30 s gives offset -20, so the first frame renders at 30 s.
            float offsetTime = (float)Glfw.glfwGetTime() - startPosition;

            // Loop while not time to exit.
            while (_continuePlaying) {
                // Calculate time
                float currentTime = (float)Glfw.glfwGetTime() - offsetTime;

                // Clear the screen
                Gl.glClearColor(0,0,0,1);
                Gl.glClear(Gl.GL_COLOR_BUFFER_BIT);
                // OpenGL errors are checked before and after rendering, so errors can be told
                // apart from those the composition causes.
                GraphicsUtils.CheckOpenGlError("before render");

                // Render the graphic layers
                composition.Render(currentTime);
                GraphicsUtils.CheckOpenGlError("after render");

                // Show
                _window.ShowFrame();

                // End playback if composition has been played from beginning to end.
                if (currentTime > length) {
                    // Ends on the first frame past the composition length; a startPosition beyond
                    // the length gives exactly one frame.
                    _continuePlaying = false;
                }
                // End if escape pressed
                else if (Glfw.glfwGetKey(Glfw.GLFW_KEY_ESC) == Glfw.GLFW_PRESS) {
                    _continuePlaying = false;
                }
            }
            musicPlayer.Stop();
        } // function playingLoop

        // ****************************************************************
        /// <summary>
        /// Stop the current playing.
        /// </summary>
        public void StopPlaying() {
            // Only clears the flag; the loop stops after finishing the frame it is drawing.
            _continuePlaying = false;
            musicPlayer.Stop();
        }

        //-------------------------------------- implementing Idisposable ------------
        private bool disposed = false; // Is this class already disposed or not

        // ******
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // ******
        protected virtual void Dispose(bool disposing) {
            if (!disposed) {
                disposed = true;
                if (disposing) {
                    // The window is created only in Init.
                    if (_window != null) {
                        _window.Dispose();
                    }
                }
            } // if (! _disposed)
        } // Dispose()
    }

}
