/*
 * Checks the Network file commands and the Help menu by calling their menu handlers, with the file
 * dialogs and message boxes answered through Ui. The round trip saves one neuron of every type
 * with links in both directions and a self-link, opens the file again and compares types,
 * parameters, positions and weights. Other tests cover a line the reader rejects, cancelling Open,
 * New, and the Help items. Each file gets a unique name and is deleted in finally even when an
 * assertion fails.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FendeVel;
using Xunit;
using static FendeVel.Tests.Ui;

namespace FendeVel.Tests
{
    /// <summary>Network > Save, Open and New, Help > About and Help.</summary>
    public class FileTests
    {
        /// <summary>
        /// Guid "N" format gives 32 hex digits with no dashes, so parallel or repeated runs never
        /// share a file.
        /// </summary>
        static string TempFile(string name) => Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + name);

        [Fact]
        public void SaveThenOpen_BringsBackEveryTypeWithLinksAndWeights()
        {
            string path = TempFile(".nnt");
            try
            {
                using (var f = Editor())
                {
                    // The fixed seed makes NeuronRandom's sequence repeatable.
                    var rnd = new Random(1);
                    f.neurons.Add(0, new NeuronSigmoidN(new Point(10, 20), 2.5, 0.05, 0.75, 0, false));
                    f.neurons.Add(1, new NeuronSigmoidNu(new Point(30, 40), 3, 0.1, 0.5, 0, false));
                    f.neurons.Add(2, new NeuronDifferentiate(new Point(50, 60), 0.25, 0, false));
                    f.neurons.Add(3, new NeuronThreshold(new Point(70, 80), 0.5, 2, -3, 0, false));
                    f.neurons.Add(4, new NeuronSinusoid(new Point(90, 100), 0.125, 0.375, 0, false));
                    f.neurons.Add(5, new NeuronRandom(new Point(110, 120), 0, false, rnd));
                    f.neurons.Add(6, new NeuronConstant(new Point(130, 140)));
                    // Neurons added straight into the table leave nextID untouched, so it is set
                    // past the keys 0 to 6 used here.
                    Set(f, "nextID", 7);
                    N(f, 0).weights.Add(6, new Weight(-1.5, true));
                    N(f, 3).weights.Add(0, new Weight(0.25, false));
                    N(f, 3).weights.Add(4, new Weight(2, true));
                    N(f, 1).weights.Add(1, new Weight(1, true));

                    AnswerFileDialog(f, Get<SaveFileDialog>(f, "saveNetworkDialog"), path);
                    Menu(f, "menuItemNetworkSave_Click");
                    // The saved threshold line lists t, lo, hi and then x and y. That is a
                    // different order from the constructor's (t, hi, lo), so hi = 2 and lo = -3
                    // must not swap.
                    Assert.Contains("n:d=\"Thr:t=0.5,lo=-3,hi=2,x=70,y=80\"", File.ReadAllText(path));

                    AnswerFileDialog(f, Get<OpenFileDialog>(f, "openNetworkDialog"), path);
                    Menu(f, "menuItemNetworkOpen_Click");

                    // Opening replaces the table with exactly the seven saved neurons.
                    Assert.Equal(7, f.neurons.Count);
                    var n = Assert.IsType<NeuronSigmoidN>(N(f, 0));
                    Assert.Equal(new[] { 2.5, 0.05, 0.75 }, new[] { n.sigmo, n.force, n.inertia });
                    Assert.Equal(new Point(10, 20), n.point);
                    var nu = Assert.IsType<NeuronSigmoidNu>(N(f, 1));
                    Assert.Equal(new[] { 3, 0.1, 0.5 }, new[] { nu.sigmo, nu.force, nu.inertia });
                    Assert.Equal(0.25, Assert.IsType<NeuronDifferentiate>(N(f, 2)).prevInput);
                    var thr = Assert.IsType<NeuronThreshold>(N(f, 3));
                    Assert.Equal(new[] { 0.5, 2, -3 }, new[] { thr.t, thr.hi, thr.lo });
                    var sin = Assert.IsType<NeuronSinusoid>(N(f, 4));
                    Assert.Equal(new[] { 0.125, 0.375 }, new[] { sin.t, sin.f0 });
                    Assert.IsType<NeuronRandom>(N(f, 5));
                    Assert.IsType<NeuronConstant>(N(f, 6));
                    Assert.Equal(new Point(130, 140), N(f, 6).point);

                    Assert.Equal(-1.5, ((Weight)N(f, 0).weights[6]).dValue);
                    Assert.Equal(0.25, ((Weight)N(f, 3).weights[0]).dValue);
                    Assert.Equal(2, ((Weight)N(f, 3).weights[4]).dValue);
                    Assert.Equal(1, ((Weight)N(f, 1).weights[1]).dValue);
                    // The three weighted neurons hold four weights in total, so no link was added
                    // on reading.
                    Assert.Equal(4, N(f, 0).weights.Count + N(f, 1).weights.Count + N(f, 3).weights.Count);

                    // Closing the open dialog without an answer acts as Cancel, and the loaded
                    // network stays.
                    WhenOpen(d => d != f, d => d.Close()); // Open, then Cancel: the network stays
                    Menu(f, "menuItemNetworkOpen_Click");
                    Assert.Equal(7, f.neurons.Count);
                }
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void Open_LineThatIsNeitherNeuronNorConnection_ShowsError()
        {
            string path = TempFile(".nnt");
            // The file holds one valid constant-neuron line followed by a line whose prefix marks
            // neither a neuron nor a link.
            File.WriteAllText(path, "n:d=\"*:const=1,x=5,y=6\"\nx:nothing\n");
            try
            {
                using (var f = Editor())
                {
                    string shown = null;
                    CloseMessageBox(f, s => shown = shown ?? s);
                    AnswerFileDialog(f, Get<OpenFileDialog>(f, "openNetworkDialog"), path);
                    Menu(f, "menuItemNetworkOpen_Click");
                    Assert.Equal("Error reading file!", shown);
                    // The error is shown, and the neuron read before the bad line remains as the
                    // only one.
                    Assert.IsType<NeuronConstant>(Assert.Single(f.neurons.Values.Cast<object>()));
                }
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void New_EmptiesTheCanvas()
        {
            using (var f = Editor())
            {
                Down(f, 50, 50);
                Menu(f, "menuItemEditorSN_Click");
                // New empties the table and switches back to New neuron mode even from Select
                // mode.
                Menu(f, "menuItemNetworkNew_Click");
                Assert.Empty(f.neurons);
                Assert.True(Get<MenuItem>(f, "menuItemEditorNN").Checked);
            }
        }

        [Fact]
        public void HelpMenu_AboutShowsTitleAndHelpShowsMessage()
        {
            using (var f = Editor())
            {
                string title = null;
                WhenOpen(d => d is FormAbout, d =>
                {
                    // The About dialog's label is expected to show the main window's title.
                    foreach (Control c in d.Controls)
                        if (c is Label) title = c.Text;
                    foreach (Control c in d.Controls)
                        if (c is Button) ((Button)c).PerformClick();
                });
                Menu(f, "menuItemHelpAbout_Click");
                Assert.Equal(f.Text, title);

                string shown = null;
                CloseMessageBox(f, s => shown = shown ?? s);
                Menu(f, "menuItemHelpHelp_Click");
                Assert.False(string.IsNullOrEmpty(shown));
            }
        }
    }
}
