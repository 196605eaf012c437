using System;
using System.Drawing;
using System.Windows.Forms;
using Tao.OpenGl;
using Tao.Glfw;

namespace Graphics.Display.Settings {
    /// <summary>
    /// This is the settings dialog, not completely finished!
    /// </summary>
    public partial class DisplaySettingsForm : Form {

        /// <summary>
        /// A video mode setting class required for ToString in a list.
        /// </summary>
        public class VideoModeSettings {
            private Glfw.GLFWvidmode videoMode;

            public VideoModeSettings(Glfw.GLFWvidmode mode) {
                this.VideoMode = mode;
            }

            public Glfw.GLFWvidmode VideoMode {
                get { return this.videoMode; }
                set { this.videoMode = value;}
            }

            /// <summary>
            /// This is required for the listbox in the view. Returns a merged string
            /// of the display resolution and the color depth.
            /// </summary>
            public override string ToString() {
                string res = videoMode.Width.ToString() + " x " + videoMode.Height.ToString();
                // Colour depth is the sum of the red, green and blue bits, so a mode with 8 bits
                // per channel shows as 24 bit.
                int bits = videoMode.RedBits + videoMode.GreenBits + videoMode.BlueBits;
                string modeStr = ", " + bits + " bit";
                return (res + modeStr);
            }
        }

        /// <summary>
        /// Shows the configuration dialog.
        /// </summary>
        /// <returns>A new display settings variable on success, null if no setting selected
        /// (cancel button pressed or window closed otherwise).</returns>
        public static RenderingSettings ShowConfigDialog() {
            DisplaySettingsForm dialog = new DisplaySettingsForm();
            dialog.ShowDialog();
            // Dispose does not clear the list selection, so the settings can still be read after
            // the form is disposed.
            if (dialog.Exit) {
                dialog.Dispose();
                return null;
            }
            dialog.Dispose();
            return dialog.GetDisplaySettings();
        }

        /// <summary>
        /// Returns default settings.
        /// </summary>
        public static RenderingSettings GetDefaultRenderingSettings() {
            // The dialog is never shown; only the default selection made in the constructor is
            // used.
            DisplaySettingsForm dialog = new DisplaySettingsForm();
            dialog.Dispose();
            return dialog.GetDisplaySettings();
        }

        private bool exit = true; //false only after start is pressed
        public bool Exit { get {return this.exit;} } // Tell if exit was requested

        /// <summary>
        /// Constructor
        /// </summary>
        public DisplaySettingsForm() {
            InitializeComponent();

            // Obtain all possible display modes and populate the listbox with them.
            Glfw.GLFWvidmode[] modes = new Glfw.GLFWvidmode[100];
            // At most 100 modes are read into a fixed buffer.
            Glfw.glfwGetVideoModes(modes, modes.Length);
            VideoModeSettings setting = null;
            int defaultIndex = 0;
            foreach (Glfw.GLFWvidmode mode in modes) {
                int bits = mode.RedBits + mode.GreenBits + mode.BlueBits;
                // Unfilled buffer entries are all zero, so a zero bit count marks the end of the
                // modes returned.
                if (bits == 0) break;
                setting = new VideoModeSettings(mode);
                int index = this.listBoxDisplayMode.Items.Add(setting);
                // Picks the default by matching its display text; if no mode matches, the first
                // mode listed is selected.
                if ("640 x 480, 24 bit".Equals(setting.ToString())) {
                    defaultIndex = index;
                }
            }
            listBoxDisplayMode.SelectedIndex = defaultIndex;
        }

        /// <summary>
        /// Run button pressed - obtain the user settings.
        /// </summary>
        /// <param name="sender">Sender (not needed)</param>
        /// <param name="e">Event (not needed)</param>
        private void buttonRun_Click(object sender, EventArgs e) {
            this.exit = false;
            this.Close();
        }

        private void listBoxDisplayMode_SelectedIndexChanged(object sender, EventArgs e) {

        }

        /// <summary>
        /// This returns the settings after the button RUN and Close have been pressed.
        /// </summary>
        /// <returns>The selected settings. null, if casting failed.</returns>
        public RenderingSettings GetDisplaySettings() {
            VideoModeSettings videoMode = null;
            try {
                // With an empty list SelectedItem is null: the cast succeeds, but the next
                // dereference throws NullReferenceException instead.
                videoMode = (VideoModeSettings)listBoxDisplayMode.SelectedItem;
            } catch (InvalidCastException e) {
                System.Console.WriteLine("An error has occurred: ");
                System.Console.WriteLine(e.Message);
                return null;
            }
            bool fullscreen = checkBoxFullscreen.Checked;
            bool multisampling = false;

            return new RenderingSettings(videoMode.VideoMode, fullscreen, multisampling);
        }

        private void DisplaySettingsForm_Load(object sender, EventArgs e) {

        }

        private void ButtonCancelClick(object sender, EventArgs e) {
            this.exit = true;
            this.Close();
        }
    }
}
