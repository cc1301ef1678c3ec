/*
 * Covers Options > Reset network and the optimization window. The reset test checks which weights
 * are randomized and which neuron state is cleared. The optimization test marks two neurons, gives
 * one of them target values through its diagram, runs the optimizer for both settings of
 * cbSynchronic, and then checks the error, the recorded outputs and which neuron is chosen.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FendeVel;
using WCLNeuronDiagramOpt;
using Xunit;
using static FendeVel.Tests.Ui;

namespace FendeVel.Tests
{
    /// <summary>Options > Reset network and Options > Optimization.</summary>
    public class OptimizationTests
    {
        [Fact]
        public void Reset_RandomizesWhatItIsAskedToAndRestartsTheRest()
        {
            using (var f = Editor())
            {
                f.neurons.Add(0, new NeuronConstant(new Point(10, 10)));
                f.neurons.Add(1, new NeuronSigmoidN(new Point(90, 10), 2, 0.04, 0.8, 0, false));
                f.neurons.Add(2, new NeuronDifferentiate(new Point(170, 10), 0, 0, false));
                N(f, 1).weights.Add(0, new Weight(5, true));
                N(f, 2).weights.Add(0, new Weight(5, false));

                // Only weights flagged for optimization are randomized, into [-1, 1]. The
                // unflagged 5 stays, the sigmoid's output and the differentiator's prevInput
                // become nonzero, and the constant keeps 1.
                Menu(f, "NetworkReset_Click");
                Assert.InRange(((Weight)N(f, 1).weights[0]).dValue, -1, 1);
                Assert.Equal(5, ((Weight)N(f, 2).weights[0]).dValue);
                Assert.NotEqual(0, N(f, 1).output);
                Assert.NotEqual(0, ((NeuronDifferentiate)N(f, 2)).prevInput);
                Assert.Equal(1, N(f, 0).output);

                f.networkStep();
                // With all four arguments false, the reset only clears the outputs, prevInput and
                // the sigmoid's dynamics, and leaves the constant at 1.
                f.resetNetwork(false, false, false, false);
                Assert.Equal(0, N(f, 1).output);
                Assert.Equal(0, N(f, 2).output);
                Assert.Equal(0, ((NeuronDifferentiate)N(f, 2)).prevInput);
                Assert.Equal(1, N(f, 0).output);
                f.networkStep(); // the sigmoid's dynamics start again from rest
                // From rest, one step gives state 0.04·w, and with sigmo 2 the output is the
                // sigmoid of 0.08·w, as for a fresh neuron.
                Assert.Equal(2 / (1 + Math.Exp(-0.08 * ((Weight)N(f, 1).weights[0]).dValue)) - 1, N(f, 1).output, 12);
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void Optimize_ScoresAndDrawsEachNeuronOnItsOwnDiagram(bool synchronic)
        {
            using (var f = Editor())
            {
                for (int i = 0; i < 4; i++)
                    f.neurons.Add(i, new NeuronConstant(new Point(10 + 80 * i, 10)));
                // With hi = lo = -0.5 the threshold neuron outputs -0.5 whatever its input, so it
                // matches every target of -0.5.
                f.neurons[3] = new NeuronThreshold(new Point(250, 10), 0, -0.5, -0.5, 0, true);
                N(f, 1).bOptimize = true;
                Set(f, "nextID", 4);

                var opt = new FormNetworkOptimization(f);
                opt.Show();
                var diagrams = Get<ArrayList>(opt, "ucNeuronDiagrList").Cast<ucNeuronDiagrOpt>().ToList();
                // Only neurons with bOptimize set get a diagram, so keys 1 and 3 get one.
                Assert.Equal(new[] { 1, 3 }, diagrams.Select(d => d.number).OrderBy(k => k));
                var d1 = diagrams.Single(d => d.number == 1);
                var d3 = diagrams.Single(d => d.number == 3);

                // targets -0.5 on the first five slots of neuron 3's diagram, each set by a click and typed
                var panel = Get<Panel>(d3, "panelDiagram");
                // The diagram's width is split into 21 parts, and slot s is pressed at x = (s +
                // 1)·dx. For example, a width of 210 gives dx = 10, so slot 0 is at x = 10.
                double dx = panel.Width / 21.0;
                for (int slot = 0; slot < 5; slot++)
                {
                    Call(d3, "panelDiagram_MouseDown", panel, Mouse((int)((slot + 1) * dx), 10));
                    Get<TextBox>(d3, "tbActY").Text = "-0.5";
                    Call(d3, "btnUpdate_Click", null, EventArgs.Empty);
                }
                string shown = null;
                CloseMessageBox(f, s => shown = shown ?? s);
                // Text that is not a number shows the error box and leaves slot 4 at -0.5.
                Get<TextBox>(d3, "tbActY").Text = "abc"; // no number: slot 4 keeps its target
                Call(d3, "btnUpdate_Click", null, EventArgs.Empty);
                Assert.Equal("Wrong number format!", shown);

                Get<CheckBox>(opt, "cbSynchronic").Checked = synchronic;
                Get<NumericUpDown>(opt, "numericUpDownNumberOfIt").Value = 2;
                Call(opt, "buttonOptimize_Click", null, EventArgs.Empty);

                // The error is "0" because neuron 3's output matches all five targets. Each
                // diagram records 20 outputs, constant at -0.5 and 1.
                Assert.Equal("0", Get<TextBox>(opt, "tbError").Text);
                Assert.Equal(Enumerable.Repeat(-0.5, 20), d3.netPoints.Cast<double>());
                Assert.Equal(Enumerable.Repeat(1.0, 20), d1.netPoints.Cast<double>());
                Assert.Equal(-0.5, N(f, 3).output);

                // Entering a diagram marks its own neuron as chosen and no other.
                Call(d3, "OnEnter", EventArgs.Empty);
                Assert.True(N(f, 3).bChosen);
                Assert.False(N(f, 1).bChosen);
                opt.Close();
            }
        }
    }
}
