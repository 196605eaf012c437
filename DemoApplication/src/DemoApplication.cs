/*
 * Starts the demo either as an editor or as a player. Init sets up GLFW and the player, picks
 * rendering settings, derives the screen aspect, and in editor mode creates the editor form and
 * starts MIDI listening. Run loads a saved composition, or in editor mode builds a fresh
 * DemoComposition on cleared signals. It then hands the composition to the editor's message loop
 * or plays it, and finally disposes it and tears everything down. LoadComposition reads a
 * binary-serialized composition from a file and returns null on any failure.
 */
using System;
using System.IO;
using Graphics;
using Graphics.Display.Settings;
using Graphics.Player;
using Synchronization.Midi;
using Synchronization.Signals;
using Synchronization.SignalEditor;
using Tao.Glfw;

namespace DemoApplication
{
    public class DemoApplication
    {
        private const string musicFileName = "Pacelift - Let-'s Get Involved.mp3";

        /// <summary>
        /// Created first in Init so that TerminateApplication can always stop and dispose it, even
        /// when settings are cancelled.
        /// </summary>
        private CompositionPlayer _player;
        /// <summary>
        /// Stays null outside editor mode; TerminateApplication uses that to decide whether MIDI
        /// needs shutting down.
        /// </summary>
        private SignalEditorForm _editor;
        /// <summary>
        /// Init replaces this initial value with the display mode's width over height before any
        /// composition uses it.
        /// </summary>
        private float _aspect = 3.0f;

        public DemoApplication()
        {
            // Windows Forms requires these calls before the first window exists, which here is the
            // settings dialog or the editor.
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);            
        }



        public void Run(bool runEditor)
        {
            // When Init returns false it has already called TerminateApplication, so nothing
            // remains to clean up.
            if (!Init(runEditor)) return;

            Composition demoComposition = null;

            // Load composition.
            try
            {
                demoComposition = SignalEditorForm.LoadComposition(false);
                // A loaded composition takes the current display's aspect rather than whatever it
                // was saved with.
                demoComposition.ScreenAspect = _aspect;
            }
            catch (Exception e)
            {
                Console.WriteLine("An error occurred while trying to load the demo.");
                Console.WriteLine(e.Message);
            }

            if (demoComposition == null)
            {
                // Load from file failed (probably because none exist).
                // Create new signals and demo composition.
                SignalManager.Instance.ClearSignals();
                // Both are emptied so the new composition starts without leftovers from a failed
                // load.
                SignalManager.Instance.ClearTargets();

                if (runEditor)
                {
                    demoComposition = new DemoComposition(_aspect);
                }
                else
                {
                    // Nothing to do if composition doesn't exist and application is not in editor mode.
                    TerminateApplication();
                    return;
                }
            }

            if (runEditor)
            {
                // Run editor.
                _editor.SetComposition(_player, demoComposition);
                _editor.UpdateSignalsAndTargets();
                // Blocks until the editor form closes, and only then does the cleanup below run.
                System.Windows.Forms.Application.Run(_editor);
            }
            else
            {
                // Play the demo.
                _player.Play(demoComposition, 0f);
            }

            // Reached only with a composition present, because the null case without the editor
            // terminates and returns early.
            demoComposition.Dispose();
            TerminateApplication();
        }



        private void TerminateApplication()
        {
            _player.StopPlaying();
            _player.Dispose();

            // Only editor mode started MIDI listening in Init.
            if (_editor != null)
            {
                // Cleanup midi connections.
                MidiManager.Instance.StopListening();
                MidiManager.Instance.Dispose();
            }

            // GLFW is terminated last, after the player that renders through it has been released.
            Glfw.glfwTerminate();
        }



        private Composition LoadComposition(string fileName)
        {
            // Load composition from file.

            if (!File.Exists(fileName))
            {
                Console.WriteLine("The file " + fileName + " does not exist.");
                return null;
            }

            FileStream file = null;
            try
            {
                // Opening can still fail after the existence check, for example if the file is
                // locked, so errors are caught here.
                file = new FileStream(fileName, FileMode.Open);
            }
            catch (Exception e)
            {
                Console.WriteLine("Failed to open file" + fileName + ".");
                Console.WriteLine(e.Message);
                return null;
            }
            if (file == null) return null;

            var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            // Type lookups during deserialization go through CompositionBinder.
            formatter.Binder = new CompositionBinder();
            Composition composition = null;

            try
            {
                composition = (Composition)formatter.Deserialize(file);
            }
            catch (Exception e)
            {
                Console.WriteLine("Failed to read file contents.");
                Console.WriteLine(e.Message);
                return null;
            }
            finally
            {
                // Runs on success and also when the catch returns, so the stream is closed either
                // way.
                file.Close();
            }

            return composition;
        }


        private bool Init(bool runEditor)
        {
            Glfw.glfwInit();


            // Create composition player and editor.
            _player = new CompositionPlayer();
            RenderingSettings settings = null;
            if (runEditor)
            {
                // Editor mode skips the dialog and uses default settings.
                settings = DisplaySettingsForm.GetDefaultRenderingSettings();
            }
            else
            {
                settings = DisplaySettingsForm.ShowConfigDialog();
            }

            // A null result means the user cancelled the settings dialog.
            if (settings == null)
            {
                // Exit if user has cancelled dialog.
                TerminateApplication();
                return false;
            }
            // Casting before dividing avoids integer division: 1920 by 1080 gives 1.777 rather
            // than 1.
            _aspect = (float)settings.displayMode.Width / settings.displayMode.Height;

            // The music path is relative, built as a Music folder joined with the platform's
            // separator.
            _player.Init(settings, "Music" + System.IO.Path.DirectorySeparatorChar + musicFileName);

            // Only create an editor if we want to run the editor.
            if (runEditor)
            {
                _editor = new SignalEditorForm();

                // Initialise midi after Glfw has been initialised as GLFW resets
                // NumLock.
                MidiManager.Instance.StartListening();
            }

            return true;
        }
    }
}
