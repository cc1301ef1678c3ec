/*
 * Searches for a network state that fits targets set in per-neuron diagrams. For each of a set
 * number of iterations it resets the network held by formEditor, optionally randomizing weights,
 * outputs, initial states and parameters. It then runs the network for a set number of steps and
 * records a clone and the output of every neuron marked bOptimize after each step. Each neuron's
 * diagram scores that output trace from a given start step. The best-scoring snapshots across all
 * iterations are written back into formEditor.neurons, and the lowest total error is shown in
 * tbError; synchronic mode uses one shared start step for all neurons, asynchronic mode picks a
 * start step per neuron.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using WCLNeuronDiagramOpt;

using System.Collections.Generic;

namespace FendeVel
{
    public class FormNetworkOptimization : System.Windows.Forms.Form
    {
        /// <summary>
        /// Holds the neurons dictionary and resetNetwork/networkStep; it must be set before
        /// RenewComponents runs, because that method reads neurons.
        /// </summary>
        private FormEditor formEditor;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button buttonOptimize;
        private System.Windows.Forms.NumericUpDown numericUpDownNumOfIntervals;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown numericUpDownNumberOfIt;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox cbRandomizeParameters;
        private System.Windows.Forms.CheckBox cbRandomizeinitialstates;
        private System.Windows.Forms.CheckBox cbRandomizeOutputs;
        private System.Windows.Forms.CheckBox cbRandomizeWeights;
        private System.Windows.Forms.CheckBox cbSynchronic;
        private System.Windows.Forms.GroupBox gbOptions;
        private System.Windows.Forms.GroupBox gbOptimization;
        private System.Windows.Forms.TextBox tbError;
		private System.Windows.Forms.Panel p1;
		/// <summary>
		/// One ucNeuronDiagrOpt per neuron marked bOptimize, in dictionary enumeration order;
		/// getDiagram searches it linearly and the Resize handler sets its widths.
		/// </summary>
		ArrayList ucNeuronDiagrList;

        /// <summary>
        /// Stacks diagrams under the Optimization group box 170 pixels apart, so with the box 144
        /// high the first three sit at y = 144, 314 and 484. Keys are cast to int, so the
        /// dictionary must use boxed ints.
        /// </summary>
        public void RenewComponents()
        {
            IDictionaryEnumerator e = formEditor.neurons.GetEnumerator();
            int n=0;
            while (e.MoveNext()) {
                if (((Neuron) e.Value).bOptimize) {
                    ucNeuronDiagrOpt diagram = new ucNeuronDiagrOpt((int) e.Key);
                    this.Controls.Add(diagram);
                    diagram.Location = new Point(0, gbOptimization.Height + n*170);
                    diagram.Height = 150;
                    diagram.Width = Width - 10;
					// Each diagram keeps its neuron's key in number, by which the optimize methods
					// find it (getDiagram).
					ucNeuronDiagrList.Add(diagram);
                    // Focus entering or leaving a diagram toggles the highlight of its neuron in
                    // the editor.
                    diagram.Enter += new EventHandler(diagram_Enter);
                    diagram.Leave +=new EventHandler(diagram_Leave);
                    n++;
                }

			}
            
        }


		private System.ComponentModel.Container components = null;

		public FormNetworkOptimization(FormEditor formEditor)
		{
            // The list is created before RenewComponents, which adds to it.
            this.formEditor = formEditor;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		    p1 = new Panel();
            p1.BackColor = Color.Black;
            p1.Show();
            p1.Size = new Size(500, 500);

            ucNeuronDiagrList = new ArrayList();
            this.RenewComponents();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is never assigned in this form, so it stays null here and only
			// base.Dispose does work.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.gbOptimization = new System.Windows.Forms.GroupBox();
            this.numericUpDownNumOfIntervals = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.numericUpDownNumberOfIt = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.tbError = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.buttonOptimize = new System.Windows.Forms.Button();
            this.cbRandomizeParameters = new System.Windows.Forms.CheckBox();
            this.cbRandomizeinitialstates = new System.Windows.Forms.CheckBox();
            this.cbRandomizeOutputs = new System.Windows.Forms.CheckBox();
            this.cbRandomizeWeights = new System.Windows.Forms.CheckBox();
            this.cbSynchronic = new System.Windows.Forms.CheckBox();
            this.gbOptions = new System.Windows.Forms.GroupBox();
            this.gbOptimization.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNumOfIntervals)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNumberOfIt)).BeginInit();
            this.gbOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbOptimization
            // 
            this.gbOptimization.Controls.Add(this.numericUpDownNumOfIntervals);
            this.gbOptimization.Controls.Add(this.label5);
            this.gbOptimization.Controls.Add(this.numericUpDownNumberOfIt);
            this.gbOptimization.Controls.Add(this.label1);
            this.gbOptimization.Controls.Add(this.tbError);
            this.gbOptimization.Controls.Add(this.label3);
            this.gbOptimization.Controls.Add(this.buttonOptimize);
            this.gbOptimization.Location = new System.Drawing.Point(0, 0);
            this.gbOptimization.Name = "gbOptimization";
            this.gbOptimization.Size = new System.Drawing.Size(480, 144);
            this.gbOptimization.TabIndex = 13;
            this.gbOptimization.TabStop = false;
            this.gbOptimization.Text = "Optimization";
            // 
            // numericUpDownNumOfIntervals
            // 
            this.numericUpDownNumOfIntervals.Location = new System.Drawing.Point(176, 80);
            this.numericUpDownNumOfIntervals.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numericUpDownNumOfIntervals.Minimum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericUpDownNumOfIntervals.Name = "numericUpDownNumOfIntervals";
            this.numericUpDownNumOfIntervals.Size = new System.Drawing.Size(80, 20);
            this.numericUpDownNumOfIntervals.TabIndex = 23;
            this.numericUpDownNumOfIntervals.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDownNumOfIntervals.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(16, 80);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(120, 16);
            this.label5.TabIndex = 22;
            this.label5.Text = "Width of interval range";
            // 
            // numericUpDownNumberOfIt
            // 
            this.numericUpDownNumberOfIt.Increment = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericUpDownNumberOfIt.Location = new System.Drawing.Point(176, 40);
            this.numericUpDownNumberOfIt.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.numericUpDownNumberOfIt.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownNumberOfIt.Name = "numericUpDownNumberOfIt";
            this.numericUpDownNumberOfIt.Size = new System.Drawing.Size(80, 20);
            this.numericUpDownNumberOfIt.TabIndex = 19;
            this.numericUpDownNumberOfIt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDownNumberOfIt.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(112, 16);
            this.label1.TabIndex = 18;
            this.label1.Text = "Number of iterations";
            // 
            // tbError
            // 
            this.tbError.Enabled = false;
            this.tbError.Location = new System.Drawing.Point(352, 40);
            this.tbError.Name = "tbError";
            this.tbError.Size = new System.Drawing.Size(104, 20);
            this.tbError.TabIndex = 12;
            this.tbError.Text = "";
            this.tbError.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(280, 40);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 23);
            this.label3.TabIndex = 11;
            this.label3.Text = "Overall error";
            // 
            // buttonOptimize
            // 
            this.buttonOptimize.Location = new System.Drawing.Point(328, 104);
            this.buttonOptimize.Name = "buttonOptimize";
            this.buttonOptimize.Size = new System.Drawing.Size(104, 24);
            this.buttonOptimize.TabIndex = 10;
            this.buttonOptimize.Text = "Optimize";
            this.buttonOptimize.Click += new System.EventHandler(this.buttonOptimize_Click);
            // 
            // cbRandomizeParameters
            // 
            this.cbRandomizeParameters.Location = new System.Drawing.Point(32, 88);
            this.cbRandomizeParameters.Name = "cbRandomizeParameters";
            this.cbRandomizeParameters.Size = new System.Drawing.Size(136, 24);
            this.cbRandomizeParameters.TabIndex = 28;
            this.cbRandomizeParameters.Text = "randomize parameters";
            // 
            // cbRandomizeinitialstates
            // 
            this.cbRandomizeinitialstates.Location = new System.Drawing.Point(32, 64);
            this.cbRandomizeinitialstates.Name = "cbRandomizeinitialstates";
            this.cbRandomizeinitialstates.Size = new System.Drawing.Size(144, 24);
            this.cbRandomizeinitialstates.TabIndex = 27;
            this.cbRandomizeinitialstates.Text = "randomize initial states";
            // 
            // cbRandomizeOutputs
            // 
            this.cbRandomizeOutputs.Location = new System.Drawing.Point(32, 40);
            this.cbRandomizeOutputs.Name = "cbRandomizeOutputs";
            this.cbRandomizeOutputs.Size = new System.Drawing.Size(152, 24);
            this.cbRandomizeOutputs.TabIndex = 26;
            this.cbRandomizeOutputs.Text = "randomize initial outputs";
            // 
            // cbRandomizeWeights
            // 
            this.cbRandomizeWeights.Checked = true;
            this.cbRandomizeWeights.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbRandomizeWeights.Location = new System.Drawing.Point(32, 16);
            this.cbRandomizeWeights.Name = "cbRandomizeWeights";
            this.cbRandomizeWeights.Size = new System.Drawing.Size(120, 24);
            this.cbRandomizeWeights.TabIndex = 25;
            this.cbRandomizeWeights.Text = "randomize weights";
            // 
            // cbSynchronic
            // 
            this.cbSynchronic.Checked = true;
            this.cbSynchronic.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSynchronic.Location = new System.Drawing.Point(32, 112);
            this.cbSynchronic.Name = "cbSynchronic";
            this.cbSynchronic.Size = new System.Drawing.Size(144, 24);
            this.cbSynchronic.TabIndex = 24;
            this.cbSynchronic.Text = "synchronic optimization";
            this.cbSynchronic.CheckedChanged += new System.EventHandler(this.cbSynchronic_CheckedChanged);
            // 
            // gbOptions
            // 
            this.gbOptions.Controls.Add(this.cbRandomizeParameters);
            this.gbOptions.Controls.Add(this.cbRandomizeinitialstates);
            this.gbOptions.Controls.Add(this.cbRandomizeOutputs);
            this.gbOptions.Controls.Add(this.cbRandomizeWeights);
            this.gbOptions.Controls.Add(this.cbSynchronic);
            this.gbOptions.Location = new System.Drawing.Point(480, 0);
            this.gbOptions.Name = "gbOptions";
            this.gbOptions.Size = new System.Drawing.Size(208, 144);
            this.gbOptions.TabIndex = 14;
            this.gbOptions.TabStop = false;
            this.gbOptions.Text = "Options";
            // 
            // FormNetworkOptimization
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(688, 333);
            this.Controls.Add(this.gbOptions);
            this.Controls.Add(this.gbOptimization);
            this.Name = "FormNetworkOptimization";
            this.Text = "Network optimization";
            this.Resize += new System.EventHandler(this.FormNetworkOptimization_Resize);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FormNetworkOptimization_Paint);
            this.gbOptimization.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNumOfIntervals)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNumberOfIt)).EndInit();
            this.gbOptions.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

      		/// <summary>
      		/// Wired to Paint in InitializeComponent; it draws nothing itself.
      		/// </summary>
      		private void FormNetworkOptimization_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{

		}

        private void ucNeuronDiagrOpt1_Load(object sender, System.EventArgs e)
        {

        }

		private void numericUpDownNumOfIntervals_ValueChanged(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// The checkbox is read at click time, and the whole search runs to completion inside this
		/// handler.
		/// </summary>
		private void buttonOptimize_Click(object sender, System.EventArgs e)
		{
            if (cbSynchronic.Checked) {
                optimizeSynchronic();
                return;
            }
            optimizeAsynchronic();
		}

        /// <summary>
        /// Sets bChosen on the neuron behind the focused diagram and repaints the editor so the
        /// highlight shows; diagram_Leave clears it again.
        /// </summary>
        private void diagram_Enter(object sender, EventArgs e) {
            Neuron neuron = (Neuron) formEditor.neurons[((ucNeuronDiagrOpt) sender).number];
            neuron.bChosen = true;
            formEditor.Invalidate();
        }

        private void diagram_Leave(object sender, EventArgs e) {
            Neuron neuron = (Neuron) formEditor.neurons[((ucNeuronDiagrOpt) sender).number];
            neuron.bChosen = false;
            formEditor.Invalidate();
        }


        /// <summary>
        /// The diagram made for the neuron under this key.
        /// </summary>
        private ucNeuronDiagrOpt getDiagram(object key) {
            // Compares number with the key cast to int and returns null when no diagram matches,
            // so callers depend on every bOptimize neuron having a diagram from RenewComponents.
            foreach (ucNeuronDiagrOpt diagram in ucNeuronDiagrList) {
                if (diagram.number == (int) key) {
                    return diagram;
                }
            }
            return null;
        }

        //optimizes all neurons asynchronically
        private void optimizeAsynchronic() {
            // Lowest summed error over all iterations. With no neuron marked bOptimize the sum is
            // 0, so the box shows 0.
            double minError = 999999999;

            // Key to a saved clone of each neuron's best state, written back after the last
            // iteration.
            Hashtable minNeuron = new Hashtable();

            for (int iteration = 0;
                 iteration < numericUpDownNumberOfIt.Value;
                 iteration++) {
                // Each iteration starts from a reset network; the checkboxes choose what
                // resetNetwork randomizes.
                formEditor.resetNetwork(
                    cbRandomizeWeights.Checked,
                    cbRandomizeOutputs.Checked,
                    cbRandomizeinitialstates.Checked,
                    cbRandomizeParameters.Checked);
                // Only bOptimize neurons get traces: intervalList holds a Clone per step and
                // intervalOutputList holds the output per step, both indexed by step number.
                Hashtable intervalList = new Hashtable();
                Hashtable intervalOutputList = new Hashtable();
                IEnumerator k = formEditor.neurons.Keys.GetEnumerator();
                while (k.MoveNext()) {
                    Neuron n = (Neuron) formEditor.neurons[k.Current];
                    if (n.bOptimize) {
                        intervalList.Add(k.Current, new ArrayList());
                        intervalOutputList.Add(k.Current, new ArrayList());
                    }
                }

                // h is rewound with Reset before every pass, so each pass visits the traced
                // neurons in the same order.
                IEnumerator h = intervalList.Keys.GetEnumerator();
                //make a list contaning neuron state for all intervals

                //make steps of simulation
				//and creating a list of neuron at each state
				//and a list of those neurons's output
                for (int interval = 0;
                     interval < numericUpDownNumOfIntervals.Value;
                     interval++) {
                    // One step of the whole network, then a snapshot of each traced neuron, so
                    // index i in both lists is the state after step i+1.
                    formEditor.networkStep();
                    h.Reset();
                    while (h.MoveNext()) {
                        ArrayList neuronList = (ArrayList) intervalList[h.Current];
                        ArrayList outputList = (ArrayList) intervalOutputList[h.Current];
                        Neuron n = (Neuron) formEditor.neurons[h.Current];
                        neuronList.Add(n.Clone());
                        outputList.Add(n.output);
                    }
                }

				Hashtable bestIntervalList = new Hashtable();
				Hashtable minErrorList = new Hashtable();
				h.Reset();
			
				//bestIntervalList contains the best interval of simulation 
				//for each neuron
				//minErrorList contains the error of the output of this neuron
				while (h.MoveNext()) {
					// 9999999.99 and -1 mean that no start step has been chosen yet; any error
					// below 9999999.99 replaces them.
					minErrorList.Add(h.Current, 9999999.99);
					bestIntervalList.Add(h.Current, -1);
				}

				
                //finding the best suitable interval for each neuron
                double networkError = 0;
                h.Reset();
                while (h.MoveNext()) {
                    bool isBigger = false;
                    for (int interval = 0;
                         interval < numericUpDownNumOfIntervals.Value;
                         interval++) {
                        ucNeuronDiagrOpt diagram = getDiagram(h.Current);
                        int intervals = (int) diagram.numericUpDownUserIntervals.Value;
                        // Start steps are tried from 0 upward. The first step whose window of user
                        // intervals reaches the trace end is still scored, and then the loop
                        // stops. For example, with 100 steps and 30 user intervals, starts 0 to 70
                        // are scored.
                        if (interval + intervals >=
                            numericUpDownNumOfIntervals.Value) {
                            isBigger = true;
                        }

						ArrayList outputList = (ArrayList) intervalOutputList[h.Current];
                        double error = diagram.getNetworkError(outputList, interval);
                        // A strictly lower error wins, so on ties the earlier start step is kept.
                        if (error < (double) minErrorList[h.Current]) {
                            minErrorList[h.Current] = error;
                            bestIntervalList[h.Current] = interval;
                        }

                        if (isBigger) {
                            break;
                        }

                    }
                    // Adds each neuron's own best error, even though the neurons may have
                    // different start steps.
                    networkError += (double) minErrorList[h.Current];
                }

                h.Reset();


                // Only an iteration whose total beats every earlier one is applied to the editor
                // and diagrams.
                if (networkError < minError) {
                    minError = networkError;
                    while (h.MoveNext()) {
                        ArrayList neuronList =
                            (ArrayList) intervalList[h.Current];
                        int bestInterval =
                            (int) bestIntervalList[h.Current];
                        Neuron neuron = (Neuron) neuronList[bestInterval];
                        // minNeuron gets its own Clone, not the object put into
                        // formEditor.neurons; these saved clones are what the final loop restores.
                        minNeuron[h.Current] = neuron.Clone();
                        formEditor.neurons[h.Current] = neuron;

                        // Compares the snapshot's output with the output recorded at the same
                        // step; a mismatch only shows a message box.
                        if (neuron.output !=
                            (double) ((ArrayList) intervalOutputList[h.Current])[bestInterval]) {
                            MessageBox.Show("Niezgadza się");
                        }
                        ucNeuronDiagrOpt diagram = getDiagram(h.Current);
                        // The diagram receives the neuron's full output trace plus the chosen
                        // start step.
                        diagram.setDiagramParams((ArrayList)intervalOutputList[h.Current], bestInterval);
                        diagram.Invalidate(true);
                        formEditor.Invalidate();

                    }
                }
            }

            // Restores every neuron saved in minNeuron. If no iteration beat the start value,
            // nothing changes and tbError shows 999999999.
            IEnumerator en = minNeuron.Keys.GetEnumerator();
            while (en.MoveNext()) {
                formEditor.neurons[en.Current] = minNeuron[en.Current];
            }
            tbError.Text = Convert.ToString(minError);
            formEditor.Invalidate();
        }

		/// <summary>
		/// Same simulation as optimizeAsynchronic, but all traced neurons share one start step, and
		/// the value compared is the sum of their errors at that step.
		/// </summary>
		private void optimizeSynchronic()
		{
            double minError = 999999999;


            Hashtable minNeuron = new Hashtable();

			// step 1: perform a given number of iterations 
            for (int iteration = 0;
                 iteration < numericUpDownNumberOfIt.Value;
                 iteration++)
			{
				//step 1.1: randomize the values of the network
                formEditor.resetNetwork(
                    cbRandomizeWeights.Checked,
                    cbRandomizeOutputs.Checked,
                    cbRandomizeinitialstates.Checked,
                    cbRandomizeParameters.Checked);
                Hashtable intervalList = new Hashtable();
				Hashtable intervalOutputList = new Hashtable();
                IEnumerator k = formEditor.neurons.Keys.GetEnumerator();
                while (k.MoveNext()) {
                    Neuron n = (Neuron) formEditor.neurons[k.Current];
                    if (n.bOptimize) {
                        intervalList.Add(k.Current, new ArrayList());
                        intervalOutputList.Add(k.Current, new ArrayList());
                    }
                }

                IEnumerator h = intervalList.Keys.GetEnumerator();
                //make a list contaning neuron state for all intervals

                //make steps of simulation
                //and creating a list of neuron at each state
                //and a list of those neurons's output
                for (int interval = 0;
                     interval < numericUpDownNumOfIntervals.Value;
                     interval++) {
                    formEditor.networkStep();
                    h.Reset();
                    while (h.MoveNext()) {
                        ArrayList neuronList = (ArrayList) intervalList[h.Current];
                        ArrayList outputList = (ArrayList) intervalOutputList[h.Current];
                        Neuron n = (Neuron) formEditor.neurons[h.Current];
                        neuronList.Add(n.Clone());
                        outputList.Add(n.output);
                    }
                }

                //finding the best suitable interval for each neuron
                for (int interval = 0;
                     interval < numericUpDownNumOfIntervals.Value;
                     interval++) {
                    // Sums every traced neuron's error from this shared start step.
                    double networkError = 0;
                    h.Reset();
                    bool isBigger = false;
                    while (h.MoveNext()) {
                        ucNeuronDiagrOpt diagram = getDiagram(h.Current);
                        int intervals = (int) diagram.numericUpDownUserIntervals.Value;
                        if (interval + intervals >= numericUpDownNumOfIntervals.Value) {
                            isBigger = true;
                        }
                        ArrayList outputList = (ArrayList)intervalOutputList[h.Current];
                        networkError += diagram.getNetworkError(outputList, interval);
                    }
                    // Unlike the asynchronic search, the step at which any window reaches the
                    // trace end is not scored. For example, with 100 steps and user intervals 30
                    // and 40, 60+40 >= 100, so starts 0 to 59 are compared. If a window is at
                    // least as long as the trace, no step is scored in that iteration.
                    if (isBigger) {
                        break;
                    }

                    // Compared against the best over all earlier start steps and iterations, so
                    // one iteration may apply several improvements in turn.
                    if (networkError < minError) {
                        minError = networkError;
                        h.Reset();
                        while (h.MoveNext()) {
                            ArrayList neuronList = (ArrayList) intervalList[h.Current];
                            // Every neuron takes its snapshot from the same step.
                            Neuron neuron = (Neuron) neuronList[interval];
                            minNeuron[h.Current] = neuron.Clone();
                            formEditor.neurons[h.Current] = neuron;

                            if (neuron.output !=
                                (double) ((ArrayList) intervalOutputList[h.Current])[interval]) {
                                MessageBox.Show("Niezgadza się");
                            }

                            ucNeuronDiagrOpt diagram = getDiagram(h.Current);
                            diagram.setDiagramParams(
                                (ArrayList)intervalOutputList[h.Current], interval);
                            diagram.Invalidate(true);
                            formEditor.Invalidate();
                        }
                    }
                }

			}

			// Writes back the saved best clones, replacing whatever the last applied improvement
			// left in the editor.
			IEnumerator en = minNeuron.Keys.GetEnumerator();
			while (en.MoveNext())
			{
				formEditor.neurons[en.Current] = minNeuron[en.Current];
			}
            
			tbError.Text = Convert.ToString(minError);
			formEditor.Invalidate();
		}

        /// <summary>
        /// Keeps diagrams 20 pixels narrower than the form but never under 696. Width 800 gives 780
        /// and Width 700 gives 696; at 716 both branches meet at 696.
        /// </summary>
        private void FormNetworkOptimization_Resize(object sender, System.EventArgs e) {
            for (int i = 0; i < ucNeuronDiagrList.Count; i++) {
                if (Width > 716) {
                    ((ucNeuronDiagrOpt) ucNeuronDiagrList[i]).Width = Width - 20;
                }
                else {
                    ((ucNeuronDiagrOpt) ucNeuronDiagrList[i]).Width = 696;
                }
            }
        }

	    /// <summary>
	    /// Empty: the checkbox is read only when Optimize is clicked, so toggling it has no effect
	    /// until then.
	    /// </summary>
	    private void cbSynchronic_CheckedChanged(object sender, System.EventArgs e)
	    {
    	
	    }
    }
}
