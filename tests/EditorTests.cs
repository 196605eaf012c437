/*
 * Drives the signal editor form the way a user would, then checks the effect on the shared
 * SignalManager singleton and on the form's list boxes. Each test hands a lambda to
 * Gui.WithEditor, which builds a demo composition on freshly cleared signals and targets, opens
 * the editor on it on the GUI thread, and closes both afterwards, so every control access runs on
 * the thread that owns the form. Controls are reached by their designer names through Gui.Find,
 * Type, Click and Select. Typing sets a text box's Text property, so any TextChanged handling the
 * form has runs before the next line. Signals the editor creates are looked up again by
 * description after each action, since the test holds no reference to them.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Synchronization.Midi;
using Synchronization.Signals;
using Synchronization.Signals.Transforms;
using Synchronization.SignalEditor;
using Synchronization.Sources;
using Xunit;

namespace Tests
{
    public class EditorTests
    {
        /// <summary>
        /// The value goes in as text and the editor parses it itself: "0.25" must come out as a
        /// signal whose value is 0.25f, as checked below.
        /// </summary>
        private static void CreateConstant(SignalEditorForm editor, string description, string value)
        {
            Gui.Type(editor, "textBoxSignalDescription", description);
            Gui.Type(editor, "textBoxConstantValue", value);
            Gui.Click(editor, "buttonCreateConstant");
        }

        /// <summary>
        /// Gives each item as the list box displays it (GetItemText, which honours DisplayMember
        /// and otherwise uses ToString), so assertions compare against what a user sees. The result
        /// is lazy and reads the items only when enumerated, so it reflects the list at that
        /// moment.
        /// </summary>
        private static IEnumerable<string> Listed(SignalEditorForm editor, string listBox)
        {
            ListBox list = Gui.Find<ListBox>(editor, listBox);
            return list.Items.Cast<object>().Select(item => list.GetItemText(item));
        }

        [Fact]
        public void EditorListsTheDemosTargets()
        {
            Gui.WithEditor((editor, demo) =>
            {
                // The demo composition is the only source of these targets, because Gui.NewDemo
                // clears the signal manager's targets before building it.
                IEnumerable<string> targets = Listed(editor, "listBoxSignalTarget");
                Assert.Contains("Intro texture: Scale", targets);
                Assert.Contains("Intro dancer: transparency", targets);
                Assert.Contains("Intro dancer: zoom", targets);
            });
        }

        [Fact]
        public void CreatedConstantIsRegisteredAndListed()
        {
            Gui.WithEditor((editor, demo) =>
            {
                CreateConstant(editor, "first constant", "0.25");
                CreateConstant(editor, "second constant", "-2");

                // Time 9 is arbitrary: a constant gives the typed value whatever time it is asked
                // for.
                Assert.Equal(0.25f, SignalManager.Instance.GetSignalByDescription("first constant").GetValue(9f));
                Assert.Equal(-2f, SignalManager.Instance.GetSignalByDescription("second constant").GetValue(9f));
                Assert.Contains("first constant", Listed(editor, "listBoxSource"));
                Assert.Contains("second constant", Listed(editor, "listBoxSource"));
            });
        }

        [Fact]
        public void MidiChannelSignalReadsTheControllerTypedOnStandardInput()
        {
            // The stub input device's reading thread takes Console.In when recording first starts,
            // so the reader is swapped before StartListening; the line "2 64" then arrives as a
            // message on channel 2 with Data2 64.
            TextReader standardInput = System.Console.In;
            System.Console.SetIn(new StringReader("2 64\n"));
            try
            {
                Gui.WithEditor((editor, demo) =>
                {
                    Label channel = Gui.Find<Label>(editor, "labelCurrentChannel");
                    MidiManager.Instance.StartListening();
                    // Polls up to 100 times, 20 ms apart, about two seconds in all, because the
                    // message is delivered on the device's own thread, not this one.
                    for (int wait = 0; wait < 100 && MidiManager.Instance.GetLastMidiChannel(false) != 2; wait++)
                        Thread.Sleep(20);
                    Assert.Equal("Current channel: 2", channel.Text);

                    Gui.Type(editor, "textBoxSignalDescription", "fader");
                    Gui.Click(editor, "buttonCreateMidi");

                    // The editor appends the channel to the typed description, so the lookup uses
                    // the full text.
                    Signal fader = SignalManager.Instance.GetSignalByDescription("fader (Midi channel 2)");
                    // The expected 0.5 is what controller value 64 gives, i.e. 64/128; time 3 is
                    // arbitrary.
                    Assert.Equal(0.5f, fader.GetValue(3f));
                    Assert.Contains("fader (Midi channel 2)", Listed(editor, "listBoxSource"));
                    MidiManager.Instance.StopListening();
                });
            }
            finally
            {
                // Puts the original reader back even when the test fails, so later reads of
                // Console.In do not hit the exhausted StringReader.
                System.Console.SetIn(standardInput);
            }
        }

        [Fact]
        public void LinkedSignalDrivesTheTargetAndIsListed()
        {
            Gui.WithEditor((editor, demo) =>
            {
                CreateConstant(editor, "mover", "0.6");
                Gui.Select(editor, "listBoxSource", "mover");
                Gui.Select(editor, "listBoxSignalTarget", "Intro texture: Center X");
                Gui.Click(editor, "buttonLinkSignal");

                // Linking makes the target follow the selected source, so at time 1 it returns the
                // constant 0.6. The linked list shows the pair as "<target> linked to <source
                // description>".
                Assert.Equal(0.6f, Gui.Target("Intro texture: Center X").GetValue(1f));
                Assert.Contains("Intro texture: Center X linked to mover", Listed(editor, "listBoxLinked"));
            });
        }

        [Fact]
        public void DeletedSignalIsGoneAndItsTargetsUnlinked()
        {
            Gui.WithEditor((editor, demo) =>
            {
                CreateConstant(editor, "doomed", "1");
                CreateConstant(editor, "kept", "2");
                // Links the target directly by the signal's Name, not its description, bypassing
                // the link button. The delete therefore has to unlink targets that were set this
                // way too.
                Gui.Target("Intro texture: Rotation").TargetSignalName = SignalManager.Instance.GetSignalByDescription("doomed").Name;

                Gui.Select(editor, "listBoxSource", "doomed");
                Gui.Click(editor, "buttonDelete");

                Assert.Null(SignalManager.Instance.GetSignalByDescription("doomed"));
                // With its source deleted, the target reads 0 at time 1.
                Assert.Equal(0f, Gui.Target("Intro texture: Rotation").GetValue(1f));
                // Equal on the whole sequence also proves nothing else is left: only "kept", in
                // that order.
                Assert.Equal(new[] { "kept" }, Listed(editor, "listBoxSource"));
            });
        }

        [Fact]
        public void RenamedRecordingSourceShowsItsNewNameInBothLists()
        {
            Gui.WithEditor((editor, demo) =>
            {
                // A source added straight to the signal manager appears in the editor only after
                // UpdateSignalsAndTargets refreshes the lists.
                SignalManager.Instance.AddSource(new DelegateDataSource(() => 0f, "sensor"));
                editor.UpdateSignalsAndTargets();
                Gui.Select(editor, "listBoxSource", "sensor");
                // The recording source is listed among the sources as "Record: sensor" and, under
                // the same name, in listBoxRecordingSources, which the rename below must update as
                // well.
                Gui.Click(editor, "buttonAddRecordingSource");

                Gui.Select(editor, "listBoxSource", "Record: sensor");
                Gui.Type(editor, "textBoxSignalDescription", "take one");
                Gui.Click(editor, "buttonRename");

                Assert.Contains("take one", Listed(editor, "listBoxSource"));
                Assert.DoesNotContain("Record: sensor", Listed(editor, "listBoxSource"));
                Assert.Equal(new[] { "take one" }, Listed(editor, "listBoxRecordingSources"));
            });
        }

        [Fact]
        public void TransformationIsAppliedAndFillsTheBoxesWhenSelected()
        {
            Gui.WithEditor((editor, demo) =>
            {
                CreateConstant(editor, "scaled", "0.25");
                CreateConstant(editor, "plain", "1");
                Gui.Select(editor, "listBoxSource", "scaled");
                Gui.Type(editor, "textBoxScale", "2");
                Gui.Type(editor, "textBoxValueOffset", "1");
                Gui.Type(editor, "textBoxTimeOffset", "-3");
                Gui.Click(editor, "buttonApplyTransformation");

                LinearTransform transform = (LinearTransform)SignalManager.Instance.GetSignalByDescription("scaled").Transform;
                // Checks that the scale, value offset and time offset boxes map to the matching
                // transform properties: 2, 1 and -3.
                Assert.Equal(new[] { 2f, 1f, -3f }, new[] { transform.Scale, transform.ValueOffset, transform.TimeOffset });

                // Selecting another signal and blanking the scale box first proves that
                // reselecting "scaled" refills all three boxes from its transform, rather than
                // leaving the earlier typing in place.
                Gui.Select(editor, "listBoxSource", "plain");
                Gui.Type(editor, "textBoxScale", "");
                Gui.Select(editor, "listBoxSource", "scaled");
                Assert.Equal(new[] { "2", "1", "-3" },
                    new[] { "textBoxScale", "textBoxValueOffset", "textBoxTimeOffset" }.Select(box => Gui.Find<TextBox>(editor, box).Text));
            });
        }

        [Fact]
        public void ValueAtTheTypedTimeIsShownTransformed()
        {
            Gui.WithEditor((editor, demo) =>
            {
                SampledSignal ramp = new SampledSignal(new List<float> { 0f, 1f, 2f, 3f });
                ramp.SamplingFrequency = 1f;
                ramp.Description = "ramp";
                // Read here as scale 10, value offset 0, time offset 1. Typed time 0.5 becomes
                // 1.5, halfway between samples 1 and 2 at one sample per second, which gives 1.5;
                // times 10 that is the 15 expected below.
                ramp.Transform = new LinearTransform(10f, 0f, 1f);
                SignalManager.Instance.AddSource(ramp);
                editor.UpdateSignalsAndTargets();
                Gui.Select(editor, "listBoxSource", "ramp");

                // Typing the time alone must refresh the value label; no button is clicked.
                Gui.Type(editor, "textBoxSignalTime", "0.5");

                Assert.Equal("Value: 15", Gui.Find<Label>(editor, "labelSignalValue").Text);
            });
        }

        [Fact]
        public void ClonedSampledSignalIsListedAtOnce()
        {
            Gui.WithEditor((editor, demo) =>
            {
                SampledSignal original = new SampledSignal(new List<float> { 1f, 2f });
                original.Description = "original";
                SignalManager.Instance.AddSource(original);
                editor.UpdateSignalsAndTargets();
                Gui.Select(editor, "listBoxSource", "original");

                Gui.Click(editor, "buttonCloneSignal");

                // No UpdateSignalsAndTargets call comes between the click and this check, so the
                // clone button must refresh the list itself. The clone's description is the
                // original's prefixed with "Clone of ".
                Assert.Contains("Clone of original", Listed(editor, "listBoxSource"));
                SampledSignal clone = (SampledSignal)SignalManager.Instance.GetSignalByDescription("Clone of original");
                // Compares the two sample lists item by item.
                Assert.Equal(original.SampleData, clone.SampleData);
            });
        }

        [Fact]
        public void ExitClosesTheEditor()
        {
            Gui.WithEditor((editor, demo) =>
            {
                MenuStrip menu = Gui.Find<MenuStrip>(editor, "editorMenuStrip");
                ToolStripMenuItem file = (ToolStripMenuItem)menu.Items[0];
                // The Exit item is found by its text under the first top-level menu.
                file.DropDownItems.Cast<ToolStripItem>().Single(item => item.Text == "Exit").PerformClick();

                Assert.True(editor.ExitApplication);
                // A form shown modelessly with Show is disposed by Close, so this proves that Exit
                // closed the form and did not merely hide it.
                Assert.True(editor.IsDisposed);
            });
        }
    }
}
