/*
 * Exercises the graphics player and signal editor end to end through the Gui helper. The tests
 * cover the display settings dialog, texture read-back over OpenGL, the shader layer's texture
 * unit state, a full demo run with its console output captured, and saving, loading and reloading
 * compositions. Several tests write files into the image, shader or Compositions directories and
 * delete them afterwards, in finally blocks where a failure could otherwise leave them behind. The
 * editor tests share SignalManager.Instance, so the signals and links they add stay registered
 * while later assertions run.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Graphics;
using Graphics.Display.Settings;
using Graphics.Layers;
using Graphics.Utility;
using Synchronization.Signals;
using Synchronization.SignalEditor;
using Tao.OpenGl;
using Xunit;

namespace Tests
{
    public class PlayerTests
    {
        [Fact]
        public void DisplaySettingsListTheMonitorsModeAndCancelAsksToExit()
        {
            // The dialog's defaults must match the primary screen's size in windowed mode, and
            // Cancel must set Exit.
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

                // A second, fresh form shows that closing it without pressing Cancel also reports
                // Exit.
                DisplaySettingsForm closed = new DisplaySettingsForm();
                closed.Show();
                closed.Close();
                Assert.True(closed.Exit);
            });
        }

        /// <summary>
        /// These are imported straight from libGL so the test can read back texture pixels and the
        /// active texture unit, which the Gl wrapper is not used for here.
        /// </summary>
        [DllImport("libGL.so.1")] private static extern void glGetTexImage(int target, int level, int format, int type, byte[] pixels);
        [DllImport("libGL.so.1")] private static extern void glGetIntegerv(int name, int[] values);
        private const int GL_ACTIVE_TEXTURE = 0x84E0;

        [Fact]
        public void ImagesOfOtherPixelFormatsLoadWithTheirColours()
        {
            Gui.Run(() =>
            {
                foreach (ImageFormat format in new[] { ImageFormat.Bmp, ImageFormat.Gif })
                {
                    // A 32-bit BMP loads as 32 bpp RGB, a GIF as 8 bpp indexed.
                    string filename = "red." + format;
                    // Texture is given only the file name, so the image is written into the
                    // directory from GetImageDirectory.
                    string path = GraphicsUtils.GetImageDirectory() + filename;
                    using (Bitmap red = new Bitmap(3, 2, PixelFormat.Format32bppRgb))
                    {
                        using (System.Drawing.Graphics canvas = System.Drawing.Graphics.FromImage(red))
                            canvas.Clear(Color.Red);
                        red.Save(path, format);
                    }
                    Texture texture = new Texture(filename, Gl.GL_TEXTURE_2D);
                    // The file is deleted as soon as the texture exists, so the read-back checks
                    // the uploaded copy and not the file.
                    File.Delete(path);
                    Assert.True(texture.ImageLoaded);
                    // A 3 × 2 image read as RGBA unsigned bytes needs 3 * 2 * 4 = 24 bytes.
                    byte[] pixels = new byte[3 * 2 * 4];
                    Gl.glBindTexture(Gl.GL_TEXTURE_2D, texture.Name);
                    glGetTexImage(Gl.GL_TEXTURE_2D, 0, Gl.GL_RGBA, Gl.GL_UNSIGNED_BYTE, pixels);
                    texture.Dispose();

                    // Red (248 in the GIF's palette), no green or blue, opaque, in every pixel.
                    for (int pixel = 0; pixel < 6; pixel++)
                    {
                        // The range accepts both the BMP's full red and the GIF's palette red.
                        Assert.InRange(pixels[pixel * 4], 240, 255);
                        // Bytes 1 to 3 of each pixel are green, blue and alpha.
                        Assert.Equal(new byte[] { 0, 0, 255 }, pixels.Skip(pixel * 4 + 1).Take(3));
                    }
                }
            });
        }

        [Fact]
        public void ShaderLayerLeavesUnitZeroActiveAndDisposesBeforeInit()
        {
            // The shader samples two textures, so Update must use more than one texture unit; the
            // file is removed in finally even if the run throws.
            string shader = GraphicsUtils.GetShaderDirectory() + "FSTwoImages.glsl";
            File.WriteAllText(shader, "uniform sampler2D first;\nuniform sampler2D second;\nvarying vec2 position;\n" +
                "void main() { gl_FragColor = texture2D(first, position) * texture2D(second, position); }\n");
            try
            {
                Gui.Run(() =>
                {
                    ShaderLayer layer = new ShaderLayer("two images");
                    layer.Init("FSTwoImages.glsl", 1.25f, 64, 64);
                    layer.SetTextureParameter("disk.png", Gl.GL_TEXTURE_2D, "first");
                    layer.SetTextureParameter("heart.png", Gl.GL_TEXTURE_2D, "second");
                    layer.Update(0f);
                    // The active unit is read before Dispose and asserted after it, so the layer
                    // is released even when the assertion fails.
                    int[] unit = new int[1];
                    glGetIntegerv(GL_ACTIVE_TEXTURE, unit);
                    layer.Dispose();
                    Assert.Equal(Gl.GL_TEXTURE0, unit[0]);

                    // Disposing a layer that never had Init called must not throw.
                    new ShaderLayer("never initialised").Dispose();
                });
            }
            finally
            {
                File.Delete(shader);
            }
        }

        [Fact]
        public void PlayerPlaysTheDemoWithAllItsFilesInPlace()
        {
            // Console output is redirected so the player's log can be searched; the original
            // writer is restored in finally so other tests write to the real console.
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

            // The log must show a loaded shader and none of the listed failure messages.
            string output = console.ToString();
            Assert.Contains("Loaded shader", output);
            foreach (string fault in new[] { "could not be read", "Failed to load image", "Could not find texture parameter", "OpenGL error state" })
                Assert.DoesNotContain(fault, output);
            // These targets are looked up after the demo was disposed, so they must still be
            // registered with the manager.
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
            // Targets link by the numeric Name that the manager assigned, not by the description.
            Gui.Target(target).TargetSignalName = signal.Name;
            // Writes to demoFilename, the same file that LoadComposition reads back in the tests
            // below.
            editor.SaveComposition(demo, DemoComposition.demoFilename);
        }

        [Fact]
        public void SavedCompositionLoadsWithItsSignalLinkedToItsTarget()
        {
            Gui.WithEditor((editor, demo) =>
            {
                SaveLinkedConstant(editor, demo, "saved constant", 0.3f, "Intro texture: Center X");
                // The saved demo is disposed before loading, so the checks that follow run against
                // the composition read back from the file.
                demo.Dispose();

                Composition loaded = SignalEditorForm.LoadComposition(false);

                Assert.IsType<DemoComposition>(loaded);
                Signal relinked = SignalManager.Instance.GetSignal(Gui.Target("Intro texture: Center X").TargetSignalName);
                Assert.Equal("saved constant", relinked.Description);
                // A value of 0.3 at time 0 shows the target was relinked to the restored constant.
                Assert.Equal(0.3f, Gui.Target("Intro texture: Center X").GetValue(0f));
                loaded.Dispose();
            });
        }

        /// <summary>
        /// An unrelated serializable type whose OnDeserialized hook sets a static flag, so the test
        /// can tell whether deserialization ever built an instance it never gets to see.
        /// </summary>
        [Serializable]
        private class Stranger
        {
            public static bool Created = false;

            [OnDeserialized]
            private void Deserialized(StreamingContext context)
            {
                Created = true;
            }
        }

        [Fact]
        public void CompositionFileOfAnotherTypeIsRefusedBeforeItIsCreated()
        {
            // This overwrites the demo composition file with a Stranger; the finally block deletes
            // it.
            string path = Path.Combine(Application.StartupPath, "Compositions", DemoComposition.demoFilename);
            using (FileStream file = File.Create(path))
                new BinaryFormatter().Serialize(file, new Stranger());
            try
            {
                // Loading must return null and must not have deserialized the object at all.
                Assert.Null(SignalEditorForm.LoadComposition(false));
                Assert.False(Stranger.Created);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ReloadSavesTheTemporaryFileAndLoadsItBack()
        {
            Gui.WithEditor((editor, demo) =>
            {
                // One constant is saved to the file and a second is linked only afterwards, so
                // keeping both links proves that reload saves the current state before loading.
                SaveLinkedConstant(editor, demo, "reloaded constant", 0.4f, "Intro texture: Scale");
                ConstantSignal unsaved = new ConstantSignal("unsaved constant", 0.7f);
                SignalManager.Instance.AddSource(unsaved);
                Gui.Target("Intro texture: Rotation").TargetSignalName = unsaved.Name;
                string temporary = Path.Combine(Application.StartupPath, "Compositions", DemoComposition.demoTemporaryFilename);
                // The temporary file is deleted first, so File.Exists below proves that Reload
                // wrote it.
                File.Delete(temporary);

                Gui.Click(editor, "buttonReload");

                Assert.True(File.Exists(temporary));
                Assert.Equal(0.4f, Gui.Target("Intro texture: Scale").GetValue(0f));
                Assert.Equal(0.7f, Gui.Target("Intro texture: Rotation").GetValue(0f));
                // Entries in the linked list read as "<target> linked to <signal description>".
                Assert.Contains("Intro texture: Scale linked to reloaded constant",
                    Gui.Find<ListBox>(editor, "listBoxLinked").Items.Cast<string>());
            });
        }
    }
}
