/*
 * Checks each neuron type's output rule in isolation. Step feeds the neuron through one weight
 * from a constant neuron whose output is 1, so calculateInput gives exactly x, and then runs
 * CalculateOutput. Neurons keep their state between Steps, so consecutive calls trace their
 * dynamics. The Clone test compares a copy's next step with the original's.
 */
using System;
using System.Collections;
using System.Drawing;
using FendeVel;
using Xunit;

namespace FendeVel.Tests
{
    /// <summary>The output rule of every neuron type, and Clone keeping a neuron's state.</summary>
    public class NeuronTests
    {
        static readonly Point P = new Point(10, 10);

        /// <summary>Gives <paramref name="n"/> the input <paramref name="x"/>, from a constant neuron weighted x, and steps it.</summary>
        static double Step(Neuron n, double x)
        {
            // The shared key "c" ties the single weight to the constant neuron.
            var net = new Hashtable { { "c", new NeuronConstant(P) } };
            n.weights = new Hashtable { { "c", new Weight(x, false) } };
            n.calculateInput(net);
            n.CalculateOutput();
            return n.output;
        }

        /// <summary>
        /// SigN is the symmetric sigmoid, with range (-1, 1) and value 0 at state 0.
        /// </summary>
        static double SigN(double state, double sigmo) => 2 / (1 + Math.Exp(-state * sigmo)) - 1;

        [Fact]
        public void Sigmoids_FollowInputLikeADampedSpringAndClamp()
        {
            var n = new NeuronSigmoidN(P, 2, 0.04, 0.8, 0, false);
            // The expected states 0.04 and 0.1104 follow v = 0.8·v + 0.04·(1 − s), then s += v.
            // From rest v is 0.04, and next 0.032 + 0.0384 = 0.0704, giving s = 0.1104.
            Assert.Equal(SigN(0.04, 2), Step(n, 1), 12);
            Assert.Equal(SigN(0.1104, 2), Step(n, 1), 12);

            var nu = new NeuronSigmoidNu(P, 2, 0.04, 0.8, 0, false);
            // The unipolar sigmoid has range (0, 1) and gives 0.5 at state 0.
            Assert.Equal(0.5, Step(nu, 0));
            Assert.Equal(1 / (1 + Math.Exp(-0.08)), Step(nu, 1), 12);

            // state is clamped to -10; -10 * sigmo 5 is below -30, where the curves take their limits
            var low = new NeuronSigmoidN(P, 5, 1, 0, 0, false);
            Assert.Equal(-1, Step(low, -100));
            var lowNu = new NeuronSigmoidNu(P, 5, 1, 0, 0, false);
            Assert.Equal(0, Step(lowNu, -100));
            var high = new NeuronSigmoidN(P, 0.1, 1, 0, 0, false);
            // With force 1 and inertia 0 the state would reach 100, but it is clamped to 10.
            Assert.Equal(SigN(10, 0.1), Step(high, 100), 12);
        }

        [Fact]
        public void OtherTypes_FollowTheirRules()
        {
            var d = new NeuronDifferentiate(P, 0, 0, false);
            // The output is the input minus the previous input: 0.3 − 0, then 0.5 − 0.3 = 0.2.
            Assert.Equal(0.3, Step(d, 0.3), 12);
            Assert.Equal(0.2, Step(d, 0.5), 12);

            var thr = new NeuronThreshold(P, 0.5, 2, -3, 0, false);
            // An input equal to t already gives hi, so the comparison is inclusive.
            Assert.Equal(2, Step(thr, 0.5));
            Assert.Equal(-3, Step(thr, 0.49));

            var sin = new NeuronSinusoid(P, 0, 0.1, 0, false);
            // The phase grows by f0 + input at each output: 0.1 and 0.2 with no input, then 0.2 +
            // 0.1 + 0.2 = 0.5. A bare CalculateOutput reuses input 0.2 and reaches 0.8.
            Assert.Equal(Math.Sin(0.1), Step(sin, 0), 12);
            Assert.Equal(Math.Sin(0.2), Step(sin, 0), 12);
            Assert.Equal(Math.Sin(0.5), Step(sin, 0.2), 12);
            Assert.Equal(Math.Sin(0.8), sin.CalculateOutput(), 12);

            var c = new NeuronConstant(P);
            Assert.Equal(1, Step(c, -5));

            // The fixed seed makes the two draws repeatable.
            var rnd = new NeuronRandom(P, 0, false, new Random(3));
            double a = Step(rnd, 0), b = Step(rnd, 0);
            Assert.InRange(a, -1, 1);
            Assert.InRange(b, -1, 1);
            Assert.NotEqual(a, b);
        }

        [Fact]
        public void Clone_ContinuesTheSameTrajectoryWithItsOwnWeights()
        {
            var n = new NeuronSigmoidN(P, 2, 0.3, 0.9, 0, true);
            Step(n, 1);
            Step(n, 1);
            var copy = (NeuronSigmoidN)n.Clone();
            Assert.Equal(n.output, copy.output);
            Assert.True(copy.bOptimize);
            ((Weight)copy.weights["c"]).dValue = 5;
            Assert.Equal(1, ((Weight)n.weights["c"]).dValue);
            // Starting from the same state, both neurons produce the same next output.
            Assert.Equal(Step(n, 1), Step(copy, 1), 12);

            var d = new NeuronDifferentiate(P, 0, 0, false);
            Step(d, 0.7);
            var dCopy = (NeuronDifferentiate)d.Clone();
            Assert.Equal(Step(d, 1), Step(dCopy, 1), 12);
        }
    }
}
