/*
 * Unit tests for the signal model. They cover SampledSignal interpolation and end holding, baking
 * a transform when sampling another signal, the order and combination of LinearTransform,
 * SignalManager's wrapping and lookup of data sources, and SignalTarget's link validation. The
 * manager tests use the shared SignalManager.Instance.
 */
using System.Collections.Generic;
using Synchronization;
using Synchronization.Signals;
using Synchronization.Signals.Transforms;
using Synchronization.Sources;
using Synchronization.Targets;
using Xunit;

namespace Tests
{
    public class SignalTests
    {
        /// <summary>
        /// At a sampling frequency of 1, sample i sits at time i and Length equals the sample
        /// count.
        /// </summary>
        private static SampledSignal Samples(params float[] values)
        {
            SampledSignal signal = new SampledSignal(new List<float>(values));
            signal.SamplingFrequency = 1.0f;
            return signal;
        }

        [Fact]
        public void SampledSignalInterpolatesAndHoldsItsEnds()
        {
            SampledSignal signal = Samples(0f, 10f, 20f);

            // Linear mode: 0.5 lies halfway between 0 and 10, giving 5, and 1.25 gives 10 + 0.25 *
            // 10 = 12.5; times before the start hold 0 and times after the end hold 20.
            Assert.Equal(3f, signal.Length);
            Assert.Equal(5f, signal.GetValue(0.5f));
            Assert.Equal(12.5f, signal.GetValue(1.25f));
            Assert.Equal(0f, signal.GetValue(-5f));
            Assert.Equal(20f, signal.GetValue(5f));

            // In step mode, 0.5 already yields the second sample (10) and 1.5 yields the third
            // (20).
            signal.Interpolation = SampledSignal.InterpolationMode.Step;
            Assert.Equal(10f, signal.GetValue(0.5f));
            Assert.Equal(20f, signal.GetValue(1.5f));
            Assert.Equal(20f, signal.GetValue(2.5f));
            Assert.Equal(20f, signal.GetValue(5f));
        }

        [Fact]
        public void SamplingASignalBakesItsTransformIntoTheSamples()
        {
            ConstantSignal constant = new ConstantSignal("two", 2f);
            // The arguments are scale 3, value offset 1 and time offset 0, so the constant 2
            // becomes 2 * 3 + 1 = 7.
            constant.Transform = new LinearTransform(3f, 1f, 0f);

            // 30 Hz over 1.5 s gives 45 samples, each carrying the transformed value.
            SampledSignal sampled = new SampledSignal(constant, 30f, 1.5f);

            Assert.Equal(45, sampled.Count);
            Assert.Equal(1.5f, sampled.Length, 4);
            Assert.All(sampled.SampleData, sample => Assert.Equal(7f, sample));
        }

        [Fact]
        public void LinearTransformShiftsTimeBeforeScalingAndCombinesWithAnother()
        {
            SampledSignal signal = Samples(0f, 1f, 2f, 3f, 4f, 5f);
            // The time is shifted first: 5 − 3 = 2 reads sample 2, which is then scaled and offset
            // to 1 + 2 * 2 = 5.
            signal.Transform = new LinearTransform(2f, 1f, -3f);
            Assert.Equal(1f + 2f * 2f, signal.GetValue(5f));

            LinearTransform combined = new LinearTransform(1f, 0f, -2f);
            // Scales multiply (1 × 2 = 2), the value offset becomes 1, and time offsets add (−2 +
            // 0.5 = −1.5).
            combined.CombineTransforms(new LinearTransform(2f, 1f, 0.5f));
            Assert.Equal(2f, combined.Scale);
            Assert.Equal(1f, combined.ValueOffset);
            Assert.Equal(-1.5f, combined.TimeOffset);
        }

        [Fact]
        public void SignalManagerWrapsADataSourceUnderItsOwnNameFindsAndDeletesIt()
        {
            SignalManager manager = SignalManager.Instance;
            DelegateDataSource source = new DelegateDataSource(() => 0.25f, "wrapped source");

            // The source is wrapped in a DataSourceSignal under the source's own Name, and its
            // value ignores the time passed in.
            manager.AddSource(source);

            Signal signal = manager.GetSignal(source.Name);
            Assert.IsType<DataSourceSignal>(signal);
            Assert.Same(source, ((DataSourceSignal)signal).Source);
            Assert.Equal(0.25f, signal.GetValue(123f));
            Assert.Same(signal, manager.GetSignalByDescription("wrapped source"));

            // After deletion, lookups by name and by description both return null.
            manager.DeleteSignal(source.Name);
            Assert.Null(manager.GetSignal(source.Name));
            Assert.Null(manager.GetSignalByDescription("wrapped source"));
        }

        [Fact]
        public void TargetRefusesAnUnknownSignalKeepingItsLinkAndResetUnlinks()
        {
            ConstantSignal signal = new ConstantSignal("linked", 0.5f);
            SignalManager.Instance.AddSource(signal);
            SignalTarget target = new SignalTarget("target");

            target.TargetSignalName = signal.Name;
            // A name past NameCount is one the test relies on no signal having; the setter ignores
            // it and keeps the earlier link.
            target.TargetSignalName = Identifiable.NameCount + 1000;
            Assert.Equal(signal.Name, target.TargetSignalName);
            Assert.Equal(0.5f, target.GetValue(1f));

            // Reset sets the link to invalidName, and an unlinked target yields 0.
            target.Reset();
            Assert.Equal(Identifiable.invalidName, target.TargetSignalName);
            Assert.Equal(0f, target.GetValue(1f));
        }
    }
}
