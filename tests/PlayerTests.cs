using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Graphics;
using Graphics.Display.Settings;
using Synchronization.Signals;
using Synchronization.SignalEditor;
using Xunit;

namespace Tests
{
    public class PlayerTests
    {
        [Fact]
        public void DisplaySettingsListTheMonitorsModeAndCancelAsksToExit()
        {
            Gui.Run(() =>
            {
                DisplaySettingsForm dialog = new DisplaySettingsForm();
                RenderingSettings settings = dialog.GetDisplaySettings();
                Assert.Equal(Screen.PrimaryScreen.Bounds.Width, settings.displayMode.Width);
                Assert.Equal(Screen.PrimaryScreen.Bounds.Height, settings.displayMode.Height);
                Assert.False(settings.fullscreen);

                dialog.Show();
                Gui.Click(dialog, "buttonCancel");
                Assert.True(dialog.Exit);
            });
        }

        [Fact]
        public void PlayerPlaysTheDemoWithAllItsFilesInPlace()
        {
            StringWriter console = new StringWriter();
            TextWriter standardOutput = Console.Out;
            Console.SetOut(console);
            try
            {
                Gui.Run(() =>
                {
                    DemoComposition demo = Gui.NewDemo();
                    Gui.Player.Play(demo, demo.Length + 1f);
                    demo.Dispose();
                });
            }
            finally
            {
                Console.SetOut(standardOutput);
            }

            string output = console.ToString();
            Assert.Contains("Loaded shader", output);
            foreach (string fault in new[] { "could not be read", "Failed to load image", "Could not find texture parameter", "OpenGL error state" })
                Assert.DoesNotContain(fault, output);
            Assert.Contains(SignalManager.Instance.GetTargets(), target => target.Description == "Intro dancer: zoom");
            Assert.Contains(SignalManager.Instance.GetTargets(), target => target.Description == "Halonen background: shift");
        }

        /// <summary>
        /// Links a new constant to the target and saves the composition as File > Save does.
        /// </summary>
        private static void SaveLinkedConstant(SignalEditorForm editor, Composition demo, string description, float value, string target)
        {
            ConstantSignal signal = new ConstantSignal(description, value);
            SignalManager.Instance.AddSource(signal);
            Gui.Target(target).TargetSignalName = signal.Name;
            editor.SaveComposition(demo, DemoComposition.demoFilemame);
        }

        [Fact]
        public void SavedCompositionLoadsWithItsSignalLinkedToItsTarget()
        {
            Gui.WithEditor((editor, demo) =>
            {
                SaveLinkedConstant(editor, demo, "saved constant", 0.3f, "Intro texture: Center X");
                demo.Dispose();

                Composition loaded = SignalEditorForm.LoadComposition(false);

                Assert.IsType<DemoComposition>(loaded);
                Signal relinked = SignalManager.Instance.GetSignal(Gui.Target("Intro texture: Center X").TargetSignalName);
                Assert.Equal("saved constant", relinked.Description);
                Assert.Equal(0.3f, Gui.Target("Intro texture: Center X").GetValue(0f));
                loaded.Dispose();
            });
        }

        [Fact]
        public void ReloadSavesTheTemporaryFileAndLoadsTheSavedComposition()
        {
            Gui.WithEditor((editor, demo) =>
            {
                SaveLinkedConstant(editor, demo, "reloaded constant", 0.4f, "Intro texture: Scale");
                string temporary = Path.Combine(Application.StartupPath, "Compositions", DemoComposition.demoTemporaryFilemame);
                File.Delete(temporary);

                Gui.Click(editor, "buttonReload");

                Assert.True(File.Exists(temporary));
                Assert.Equal(0.4f, Gui.Target("Intro texture: Scale").GetValue(0f));
                Assert.Contains("Intro texture: Scale linked to reloaded constant",
                    Gui.Find<ListBox>(editor, "listBoxLinked").Items.Cast<string>());
            });
        }
    }
}
