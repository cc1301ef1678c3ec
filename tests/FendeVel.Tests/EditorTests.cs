/*
 * Drives the editor window through its private mouse, menu, toolbar, paint and double-click
 * handlers, reached by reflection through Ui, and checks the neuron table, the link state and the
 * dialogs after each step. Every test opens a fresh, shown editor, and presses on free canvas add
 * neurons keyed 0, 1 and so on in click order. Answers to modal dialogs are scheduled with
 * WhenOpen or CloseMessageBox before the handler that opens the dialog is called, because that
 * call blocks until the dialog closes.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FendeVel;
using Xunit;
using static FendeVel.Tests.Ui;

namespace FendeVel.Tests
{
    /// <summary>The editor's jobs, each driven through the handlers that the main window wires.</summary>
    public class EditorTests
    {
        /// <summary>Neurons 0 at (50, 50) and 1 at (250, 50), then the New connect mode.</summary>
        static void TwoNeuronsInConnectMode(FormEditor f)
        {
            // In the starting New neuron mode each press on free canvas adds a neuron, so these
            // two presses create keys 0 and 1, which the tests that call this helper rely on.
            Down(f, 50, 50);
            Down(f, 250, 50);
            Menu(f, "menuItemEditorNL_Click");
        }

        [Fact]
        public void Start_OpensMainWindowWithMenusAndToolbarInNewNeuronMode()
        {
            using (var f = Editor())
            {
                // The ampersands are the menus' keyboard mnemonics and are part of the Text values
                // compared here.
                Assert.Equal(new[] { "&Network", "&Editor", "&Options", "&Help" },
                    f.Menu.MenuItems.Cast<MenuItem>().Select(m => m.Text));
                Assert.Equal(new[] { "Select neuron", "New neuron", "New connect" },
                    Get<ToolBar>(f, "tbMain").Buttons.Cast<ToolBarButton>().Select(b => b.Text));
                Assert.True(Get<ToolBarButton>(f, "tbbNewNeuron").Pushed);
                Assert.True(Get<MenuItem>(f, "menuItemEditorNN").Checked);
            }
        }

        [Fact]
        public void EditingMode_ToolbarAndEditorMenuStayInStep()
        {
            using (var f = Editor())
            {
                var toolbar = Get<ToolBar>(f, "tbMain");
                // The handler receives arguments naming the Select button, the same as a real
                // click on it.
                Call(f, "tbMain_ButtonClick", toolbar, new ToolBarButtonClickEventArgs(Get<ToolBarButton>(f, "tbbSelectNeuron")));
                Assert.True(Get<MenuItem>(f, "menuItemEditorSN").Checked);
                Assert.False(Get<MenuItem>(f, "menuItemEditorNN").Checked);

                Menu(f, "menuItemEditorNL_Click");
                Assert.True(Get<ToolBarButton>(f, "tbbNewLine").Pushed);
                Assert.False(Get<ToolBarButton>(f, "tbbSelectNeuron").Pushed);
                Assert.False(Get<MenuItem>(f, "menuItemEditorSN").Checked);

                Menu(f, "menuItemEditorNN_Click");
                Assert.True(Get<ToolBarButton>(f, "tbbNewNeuron").Pushed);
                Assert.False(Get<ToolBarButton>(f, "tbbNewLine").Pushed);
            }
        }

        [Fact]
        public void CreateNeuron_ClickOnFreeCanvasAddsDrawnNeuron()
        {
            using (var f = Editor())
            {
                Down(f, 100, 80);
                // (105, 85) falls inside the first neuron's hit area, so this press adds nothing
                // and Assert.Single then finds exactly one neuron.
                Down(f, 105, 85); // on the first neuron: no second one
                var n = Assert.IsType<NeuronSigmoidN>(Assert.Single(f.neurons.Values.Cast<object>()));
                Assert.Equal(new Point(100, 80), n.point);
                // These are the parameters a neuron created by a click starts with: sigmo 2, force
                // 0.04, inertia 0.8.
                Assert.Equal(2, n.sigmo);
                Assert.Equal(0.04, n.force);
                Assert.Equal(0.8, n.inertia);

                using (var bmp = new Bitmap(300, 200))
                using (var g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    Call(f, "panelNetEditor_Paint", null, new PaintEventArgs(g, new Rectangle(0, 0, 300, 200)));
                    // inked counts pixels in [x0, x1) × [y0, y1) whose blue exceeds red by more
                    // than 60. White has equal blue and red and is never counted, so only the
                    // bluish drawing is.
                    Func<int, int, int, int, int> inked = (x0, y0, x1, y1) =>
                        Enumerable.Range(x0, x1 - x0).Sum(x => Enumerable.Range(y0, y1 - y0).Count(y => bmp.GetPixel(x, y).B > bmp.GetPixel(x, y).R + 60));
                    // The three regions lie around the neuron at (100, 80): the outline below and
                    // to the left, the output value to the right, and the type letter above.
                    Assert.True(inked(93, 95, 98, 115) > 0, "outline");
                    Assert.True(inked(100, 80, 115, 93) > 0, "output");
                    Assert.True(inked(100, 65, 115, 78) > 0, "type letter");
                    // Nothing is drawn right of x = 150, far from the only neuron.
                    Assert.Equal(0, inked(150, 0, 300, 200));
                }
            }
        }

        [Fact]
        public void Connect_SecondNeuronTakesFirstOnesOutputWithWeightOne()
        {
            using (var f = Editor())
            {
                TwoNeuronsInConnectMode(f);

                // The first press picks neuron 0 as the source and clears bFirstNeuronLink. The
                // move then stores the pointer in mousePoint while the link is pending.
                Down(f, 50, 50);
                Move(f, 150, 90);
                Assert.False(f.bFirstNeuronLink);
                Assert.Equal(new Point(150, 90), f.mousePoint);
                // The second press completes the link. The target's weights gain an entry keyed by
                // the source key 0 with weight 1, and the source gets none.
                Down(f, 250, 50);
                Assert.True(f.bFirstNeuronLink);
                Assert.Equal(1, Assert.IsType<Weight>(N(f, 1).weights[0]).dValue);
                Assert.Empty(N(f, 0).weights);

                Down(f, 50, 50);
                // Linking the same pair again leaves a single entry under key 0.
                Down(f, 250, 50); // the same pair again
                Assert.Single(N(f, 1).weights.Keys.Cast<object>());

                Down(f, 50, 50);
                // A press on free canvas while a link is pending restores the first-pick state.
                // The next press on neuron 1 then starts a new link, which clears the flag.
                Down(f, 150, 150); // free canvas drops the pending link
                Assert.True(f.bFirstNeuronLink);
                Down(f, 250, 50);
                Assert.False(f.bFirstNeuronLink);
            }
        }

        [Fact]
        public void Move_DragMovesNeuronAndScrollsPastTheEdge()
        {
            using (var f = Editor())
            {
                Down(f, 50, 50);
                Menu(f, "menuItemEditorSN_Click");
                // The press lands 5 px off the neuron's centre. Dragging to (95, 85) moves it by
                // (40, 30) to (90, 80), so the grab offset is kept.
                Down(f, 55, 55);
                Move(f, 95, 85);
                Up(f, 95, 85);
                // After the button is released, moving the pointer drags nothing.
                Move(f, 300, 300); // no drag after the button is up
                Neuron n = N(f, 0);
                Assert.Equal(new Point(90, 80), n.point);
                Assert.True(n.CheckIfOver(new Point(90, 80)));
                Assert.False(n.CheckIfOver(new Point(50, 50)));

                var panel = Get<Panel>(f, "panelNetEditor");
                Down(f, 90, 80);
                // Dragging below the panel's visible height scrolls it, so AutoScrollPosition.Y
                // turns negative while the neuron's point stays in canvas coordinates.
                Move(f, 90, panel.Height + 200);
                Up(f, 90, panel.Height + 200);
                Assert.True(panel.AutoScrollPosition.Y < 0);
                Assert.Equal(panel.Height + 200, n.point.Y);

                Point s = panel.AutoScrollPosition; // a press where the scrolled panel shows the neuron hits it
                // The press is given in panel coordinates, which are the canvas point plus the
                // negative scroll offset. The handler maps it back, so mousePoint equals the
                // neuron's canvas point and a move begins.
                Down(f, n.point.X + s.X, n.point.Y + s.Y);
                Assert.Equal(n.point, f.mousePoint);
                Assert.True(Get<bool>(f, "bMoving"));
            }
        }

        [Fact]
        public void EditNeuron_OkReplacesInPlaceAndCancelKeeps()
        {
            using (var f = Editor())
            {
                TwoNeuronsInConnectMode(f);
                // In connect mode, pressing neuron 1 and then neuron 0 makes neuron 0 take neuron
                // 1's output. Neuron 0 then has a weights table that the edit must carry over.
                Down(f, 250, 50);
                Down(f, 50, 50);
                Neuron before = N(f, 0);
                // A non-default output makes it visible whether the replacement keeps it.
                before.output = 0.25;

                // The double-click handler gets no position, so this move first puts the pointer
                // over neuron 0.
                Move(f, 50, 50);
                // The answer is scheduled before the double-click because the properties dialog is
                // modal and the handler call blocks until the dialog closes.
                WhenOpen(d => d is FormNeuronProperties, d =>
                {
                    Get<RadioButton>(d, "rbThreshold").Checked = true;
                    Get<TextBox>(d, "tbThrT").Text = "0.5";
                    Get<Button>(d, "buttonOk").PerformClick();
                });
                Call(f, "panelNetEditor_DoubleClick", null, EventArgs.Empty);
                // OK replaces the object under key 0 with a neuron of the chosen type. It keeps
                // the point, the output and the very same weights table.
                var thr = Assert.IsType<NeuronThreshold>(N(f, 0));
                Assert.Equal(0.5, thr.t);
                Assert.Equal(new Point(50, 50), thr.point);
                Assert.Equal(0.25, thr.output);
                Assert.Same(before.weights, thr.weights);

                string shown = null;
                WhenOpen(d => d is FormNeuronProperties, d =>
                {
                    Get<RadioButton>(d, "rbSinusoid").Checked = true;
                    Get<TextBox>(d, "tbt").Text = "x";
                    // The message-box closer is armed before OK so that the error box does not
                    // block, and shown ?? s keeps only the first text captured.
                    CloseMessageBox(f, s => shown = shown ?? s);
                    Get<Button>(d, "buttonOk").PerformClick(); // no number: the dialog stays open
                    Get<Button>(d, "buttonCancel").PerformClick();
                });
                Call(f, "panelNetEditor_DoubleClick", null, EventArgs.Empty);
                Assert.Equal("Wrong number format!", shown);
                // Cancel leaves the exact object from the previous edit under key 0.
                Assert.Same(thr, N(f, 0));
            }
        }

        [Fact]
        public void EditWeight_OkSetsValueAndFlagAndCancelKeeps()
        {
            using (var f = Editor())
            {
                TwoNeuronsInConnectMode(f);
                Down(f, 50, 50);
                Down(f, 250, 50);
                // Neurons 0 and 1 are linked, and (150, 50) is the midpoint of the line between
                // them. The double-click therefore edits that link's weight rather than a neuron.
                Move(f, 150, 50);
                WhenOpen(d => d is WeightEditor, d =>
                {
                    Get<TextBox>(d, "tbWeight").Text = "2.5";
                    Get<CheckBox>(d, "cbOptimize").Checked = false;
                    Get<Button>(d, "OK").PerformClick();
                });
                Call(f, "panelNetEditor_DoubleClick", null, EventArgs.Empty);
                var w = (Weight)N(f, 1).weights[0];
                Assert.Equal(2.5, w.dValue);
                Assert.False(w.bOptimize);

                string shown = null;
                WhenOpen(d => d is WeightEditor, d =>
                {
                    Get<TextBox>(d, "tbWeight").Text = "abc";
                    Get<CheckBox>(d, "cbOptimize").Checked = true;
                    CloseMessageBox(f, s => shown = shown ?? s);
                    Get<Button>(d, "OK").PerformClick(); // no number: the dialog stays open
                    // After the error the text is changed and the checkbox set, but Cancel applies
                    // neither, so the weight stays at 2.5 with its flag false.
                    Get<TextBox>(d, "tbWeight").Text = "7";
                    Get<Button>(d, "btnCancel").PerformClick();
                });
                Call(f, "panelNetEditor_DoubleClick", null, EventArgs.Empty);
                Assert.Equal("Wrong number format!", shown);
                Assert.Equal(2.5, ((Weight)N(f, 1).weights[0]).dValue);
                Assert.False(((Weight)N(f, 1).weights[0]).bOptimize);
            }
        }

        [Fact]
        public void Iterate_EveryNeuronTakesTheCurrentOutputsThenComputes()
        {
            using (var f = Editor())
            {
                // A constant neuron's output is 1, whatever its input.
                f.neurons.Add(0, new NeuronConstant(new Point(50, 50)));
                // The arguments are point, sigmo 2, force 0.04, inertia 0.8, output 0 and
                // bOptimize false.
                f.neurons.Add(1, new NeuronSigmoidN(new Point(150, 50), 2, 0.04, 0.8, 0, false));
                f.neurons.Add(2, new NeuronThreshold(new Point(250, 50), 0.3, 1, -1, 0, false));
                N(f, 1).weights.Add(0, new Weight(1, false));
                N(f, 2).weights.Add(1, new Weight(10, false));

                // In the first step neuron 1's input is 1 × 1, so its state is 0.04 and its output
                // is the sigmoid of 0.04 × 2 = 0.08. Neuron 2 reads neuron 1's old output 0, so
                // its input is 10 × 0 = 0, which is below t = 0.3, and it gives lo = -1.
                Menu(f, "NetworkOneStep_Click");
                double n1 = 2 / (1 + Math.Exp(-0.08)) - 1;
                Assert.Equal(n1, N(f, 1).output, 12);
                Assert.Equal(-1, N(f, 2).output); // took neuron 1's output from before the step: 0

                Menu(f, "NetworkOneStep_Click");
                // Neuron 1's output is now about 0.039988, so neuron 2's input is 0.39988. That is
                // at least t, so it gives hi = 1.
                Assert.Equal(1, N(f, 2).output); // 10 * 0.03998 reaches t = 0.3
            }
        }
    }
}
