using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Graphics;
using Graphics.Display.Settings;
using Graphics.Player;
using Synchronization.Signals;
using Synchronization.SignalEditor;
using Synchronization.Targets;
using Tao.Glfw;
using Xunit;

// The signal manager and MIDI manager are singletons, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs GL and form work on one thread, the one that opened the player's window, as the
    /// program does on its main thread.
    /// </summary>
    static class Gui
    {
        private static readonly BlockingCollection<Action> _work = StartThread();

        public static CompositionPlayer Player { get; private set; }

        private static BlockingCollection<Action> StartThread()
        {
            BlockingCollection<Action> work = new BlockingCollection<Action>();
            Thread thread = new Thread(() => { foreach (Action action in work.GetConsumingEnumerable()) action(); });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            work.Add(() =>
            {
                Glfw.glfwInit();
                Player = new CompositionPlayer();
                Player.Init(DisplaySettingsForm.GetDefaultRenderingSettings(), Path.Combine("Music", "none.mp3"));
            });
            return work;
        }

        public static void Run(Action action)
        {
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                _work.Add(() =>
                {
                    try { action(); }
                    catch (Exception e) { error = e; }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// A new demo composition with an empty signal manager, as the program makes when none is saved.
        /// </summary>
        public static DemoComposition NewDemo()
        {
            SignalManager.Instance.ClearSignals();
            SignalManager.Instance.ClearTargets();
            return new DemoComposition(1.25f);
        }

        /// <summary>
        /// Opens the editor on a new demo composition, runs the test on the GUI thread and closes both.
        /// </summary>
        public static void WithEditor(Action<SignalEditorForm, DemoComposition> test)
        {
            Run(() =>
            {
                DemoComposition demo = NewDemo();
                // Set up as DemoApplication does in editor mode.
                SignalEditorForm editor = new SignalEditorForm();
                editor.SetComposition(Player, demo);
                editor.UpdateSignalsAndTargets();
                editor.Show();
                try
                {
                    test(editor, demo);
                }
                finally
                {
                    editor.Close();
                    demo.Dispose();
                }
            });
        }

        public static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        public static void Click(Form form, string button)
        {
            Find<Button>(form, button).PerformClick();
        }

        public static void Type(Form form, string textBox, string text)
        {
            Find<TextBox>(form, textBox).Text = text;
        }

        public static void Select(Form form, string listBox, string description)
        {
            ListBox list = Find<ListBox>(form, listBox);
            list.SelectedItem = list.Items.Cast<object>().Single(item => item.ToString() == description);
        }

        public static SignalTarget Target(string description)
        {
            return SignalManager.Instance.GetTargets().Single(target => target.Description == description);
        }
    }
}
