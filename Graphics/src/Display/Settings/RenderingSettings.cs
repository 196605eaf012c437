using System.Windows.Forms;
using Tao.Glfw;

namespace Graphics.Display.Settings {
    /// <summary>
    /// A settings object for the display.
    /// </summary>
    public class RenderingSettings {
        /// <summary>
        /// The display mode to set.
        /// </summary>
        public Glfw.GLFWvidmode displayMode;
        /// <summary>
        /// The flag that tells if the display should run in fullscreen mode.
        /// </summary>
        public bool fullscreen = false;
        /// <summary>
        /// The flag that tells if mulisampling is to be used.
        /// </summary>
        public bool multisampling = false;

        /// <summary>
        /// Holds a plain copy of the chosen GLFW video mode together with the window flags.
        /// </summary>
        public RenderingSettings(Glfw.GLFWvidmode mode, bool fullscreen, bool multisampling) {
            this.displayMode = mode;
            this.fullscreen = fullscreen;
            this.multisampling = multisampling;
        }
    }
}
