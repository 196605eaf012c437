using System;
using System.Linq;
using System.Threading;
using Synchronization.Sources;
using Synchronization.Signals;
using Synchronization.Signals.Transforms;
using System.Collections.Generic;
using Tao.Glfw;

namespace Synchronization.Recording
{
    public class SampledSignalRecorder
    {
        public bool Recording
        {
            get { return _recording; }
        }

        List<SampledSignal> _recordSignals = new List<SampledSignal>();
        List<DataSource>    _recordSources = new List<DataSource>();

        int        _recordingThreadHandle = -1;

        float      _samplingFrequency = SampledSignal.defaultSamplingFrequency;

        bool       _recording = false;

        public SampledSignalRecorder()
        {

        }

        /// <summary>
        /// Create a signal (remember to keep a handle to it!) for recording. Automatically adds
        /// it to the SignalManager. Creates a SampledData source from the source provided.
        /// </summary>
        public SampledSignal CreateSignalForRecording(DataSourceSignal source)
        {
            // The signal gets its own name, separate from the source's.
            SampledSignal signal = new SampledSignal("Record: "+source.Description);

            // Shares the source's transform object, which StartRecording then replaces with a
            // combined copy.
            signal.Transform = source.Transform;
            SignalManager.Instance.AddSource(signal);

            // The two lists stay index-aligned; the raw source is sampled, so the transform is
            // applied only when reading.
            _recordSources.Add(source.Source);
            _recordSignals.Add(signal);

            return signal;
        }

        /// <summary>
        /// Prepares a new recording and starts the thread that retrieves data from the
        /// recorded sources.
        /// </summary>
        /// <param name="samplingFrequency"></param>
        /// <param name="startTime"></param>
        public void StartRecording(float samplingFrequency, float startTime)
        {
            // Must be set before the thread starts, since the loop reads it once.
            _samplingFrequency = samplingFrequency;

            for (int i = 0; i < _recordSources.Count; i++)
            {
                // Assume all the same size
                _recordSignals[i].SamplingFrequency = samplingFrequency;

                // The signal will start abruptly at 0 on the plot: fix this
                // by adding a time offset to the transform which shifts recording
                // to happen at this point.
                // This works because recording happens after the time manager's timer.Tick().
                if (_recordSignals[i].Transform == null)
                {
                    _recordSignals[i].Transform = new LinearTransform(1.0f, 0.0f, -startTime);
                }
                else
                {
                    // Combining keeps the existing scale and value offset and adds -startTime to
                    // its time offset.
                    LinearTransform newTrans = new LinearTransform(1.0f, 0.0f, -startTime);
                    newTrans.CombineTransforms((LinearTransform)_recordSignals[i].Transform);
                    _recordSignals[i].Transform = newTrans;
                }
            }

            _recording = true;
            // Recording starts only after the lists are prepared; they must not change until
            // StopRecording has waited.
            _recordingThreadHandle = Glfw.glfwCreateThread(this.RecordingLoop, System.IntPtr.Zero);
        }

        private void RecordingLoop(IntPtr dummy)
        {
            double recordingIntervalS = 1.0f / _samplingFrequency;

            // Sleeping toward absolute deadlines keeps overruns from adding up into drift.
            double loopTime = Glfw.glfwGetTime();
            double nextTimeToSleepUntil = loopTime;

            do
            {
                // Perform recording on all sources
                for (int i = 0; i < _recordSources.Count; i++)
                {
                    float currData = _recordSources[i].GetValue();
                    _recordSignals[i].AddSample(currData);
                }

                // Checked after sampling, so one last sample is taken after StopRecording clears
                // the flag.
                if (!_recording)
                    return;

                // Sleep the remainder
                nextTimeToSleepUntil += recordingIntervalS;
                // Negative when behind schedule; the sleep is then skipped so the loop can catch
                // up.
                int sleepTimeMs = (int)(1000 * (nextTimeToSleepUntil - Glfw.glfwGetTime()));

                if (sleepTimeMs > 0)
                    Thread.Sleep(sleepTimeMs);
            } while (true);
        }

        public void StopRecording()
        {
            _recording = false;
            // Waits for the thread to exit before clearing the lists it reads from.
            Glfw.glfwWaitThread(_recordingThreadHandle, Glfw.GLFW_WAIT);
            _recordSources.Clear();
            _recordSignals.Clear();
        }
    }
}
