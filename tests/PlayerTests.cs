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

        [Fact]
        public void SavedCompositionLoadsWithItsSignalLinkedToItsTarget()
        {
            Gui.Run(() =>
            {
                DemoComposition demo = Gui.NewDemo();
                SignalEditorForm editor = Gui.Editor(demo);
                ConstantSignal signal = new ConstantSignal("saved constant", 0.3f);
                SignalManager.Instance.AddSource(signal);
                Gui.Target("Intro texture: Center X").TargetSignalName = signal.Name;

                editor.SaveComposition(demo, DemoComposition.demoFilemame);
                demo.Dispose();
                Composition loaded = SignalEditorForm.LoadComposition(false);

                Assert.IsType<DemoComposition>(loaded);
                Signal relinked = SignalManager.Instance.GetSignal(Gui.Target("Intro texture: Center X").TargetSignalName);
                Assert.Equal("saved constant", relinked.Description);
                Assert.Equal(0.3f, Gui.Target("Intro texture: Center X").GetValue(0f));
                editor.Close();
                loaded.Dispose();
            });
        }

        [Fact]
        public void ReloadSavesTheTemporaryFileAndLoadsTheSavedComposition()
        {
            Gui.Run(() =>
            {
                DemoComposition demo = Gui.NewDemo();
                SignalEditorForm editor = Gui.Editor(demo);
                ConstantSignal signal = new ConstantSignal("reloaded constant", 0.4f);
                SignalManager.Instance.AddSource(signal);
                Gui.Target("Intro texture: Scale").TargetSignalName = signal.Name;
                editor.SaveComposition(demo, DemoComposition.demoFilemame);
                string temporary = Path.Combine(Application.StartupPath, "Compositions", DemoComposition.demoTemporaryFilemame);
                File.Delete(temporary);

                Gui.Click(editor, "buttonReload");

                Assert.True(File.Exists(temporary));
                Assert.Equal(0.4f, Gui.Target("Intro texture: Scale").GetValue(0f));
                Assert.Contains("Intro texture: Scale linked to reloaded constant",
                    Gui.Find<ListBox>(editor, "listBoxLinked").Items.Cast<string>());
                editor.Close();
            });
        }
    }
}
