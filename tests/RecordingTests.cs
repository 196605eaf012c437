/*
 * Tests signal recording, first on SampledSignalRecorder directly and then through the editor's
 * play button. A delegate source is sampled into a SampledSignal registered as "Record:
 * <description>", with its time axis shifted so that the start time maps to the first sample. The
 * button text toggles between play and stop states, and it changes to recording states once a
 * recording source is added. Timing depends on Thread.Sleep, so sample counts are checked as
 * ranges.
 */
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Synchronization.Recording;
using Synchronization.Signals;
using Synchronization.Signals.Transforms;
using Synchronization.Sources;
using Xunit;

namespace Tests
{
    public class RecordingTests
    {
        [Fact]
        public void RecorderSamplesTheSourceAtItsFrequencyShiftedToTheStartTime()
        {
            Gui.Run(() => { });
            // The lambda captures this local, so changing it halfway through changes what the
            // source returns.
            float reading = 0.75f;
            DelegateDataSource source = new DelegateDataSource(() => reading, "recorded source");
            SignalManager.Instance.AddSource(source);
            SampledSignalRecorder recorder = new SampledSignalRecorder();
            SampledSignal recording = recorder.CreateSignalForRecording((DataSourceSignal)SignalManager.Instance.GetSignal(source.Name));

            // The arguments set the 50 Hz sampling frequency and the start time of 4 that the
            // assertions check.
            recorder.StartRecording(50f, 4f);
            Thread.Sleep(300);
            reading = 0.25f;
            Thread.Sleep(300);
            recorder.StopRecording();

            Assert.False(recorder.Recording);
            Assert.Same(recording, SignalManager.Instance.GetSignalByDescription("Record: recorded source"));
            // About 600 ms at 50 Hz gives roughly 30 samples; the range 15–45 allows for timer
            // jitter.
            Assert.InRange(recording.Count, 15, 45);
            Assert.Equal(50f, recording.SamplingFrequency);
            // A time offset of −4 maps time 4 onto the first sample, so GetValue(4) returns the
            // first reading, 0.75, and 4 + Length returns the held last reading, 0.25.
            Assert.Equal(-4f, ((LinearTransform)recording.Transform).TimeOffset);
            Assert.Equal(0.75f, recording.GetValue(4f));
            Assert.Equal(0.25f, recording.GetValue(4f + recording.Length));
            // Distinct keeps the original order, so exactly two values must appear, 0.75 before
            // 0.25.
            Assert.Equal(new[] { 0.75f, 0.25f }, recording.SampleData.Distinct());
        }

        [Fact]
        public void PlayButtonPlaysFromTheStartTimeAndTogglesToStop()
        {
            Gui.WithEditor((editor, demo) =>
            {
                Button play = Gui.Find<Button>(editor, "buttonPlay");
                // The start time lies past the demo's end.
                Gui.Type(editor, "textBoxStartTime", (demo.Length + 1f).ToString());

                Gui.Click(editor, "buttonPlay");
                Assert.Equal("Stop playing", play.Text);
                Gui.Click(editor, "buttonPlay");
                Assert.Equal("Play", play.Text);
            });
        }

        [Fact]
        public void PlayRecordsTheAddedSourceUntilStopped()
        {
            Gui.WithEditor((editor, demo) =>
            {
                Button play = Gui.Find<Button>(editor, "buttonPlay");
                SignalManager.Instance.AddSource(new DelegateDataSource(() => 0.5f, "knob"));
                editor.UpdateSignalsAndTargets();
                Gui.Select(editor, "listBoxSource", "knob");
                Gui.Click(editor, "buttonAddRecordingSource");
                // Adding a recording source turns the play button into a recording button.
                Assert.Equal("Start recording", play.Text);
                Gui.Type(editor, "textBoxStartTime", (demo.Length + 1f).ToString());
                Gui.Type(editor, "textBoxSamplingFrequency", "100");

                Gui.Click(editor, "buttonPlay");
                Assert.Equal("Stop recording", play.Text);
                Thread.Sleep(100);
                Gui.Click(editor, "buttonPlay");

                Assert.Empty(Gui.Find<ListBox>(editor, "listBoxRecordingSources").Items);
                SampledSignal recording = (SampledSignal)SignalManager.Instance.GetSignalByDescription("Record: knob");
                Assert.Equal(100f, recording.SamplingFrequency);
                // About 100 ms at 100 Hz gives roughly 10 samples, so 2–30 allows for timing.
                Assert.InRange(recording.Count, 2, 30);
                Assert.All(recording.SampleData, sample => Assert.Equal(0.5f, sample));
            });
        }
    }
}
