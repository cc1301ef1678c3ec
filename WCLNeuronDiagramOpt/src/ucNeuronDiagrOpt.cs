/*
 * A WinForms user control plots a row of user-placed target values (red) and network values (blue)
 * over a chosen number of intervals, with a black dot at zero for each interval, and scores the
 * squared gap between targets and a list of test values. Clicking the diagram sets a target and
 * shows it in the Y act. box, and Update writes that box and the Y range boxes back. userPoints
 * holds one slot per interval and grows or shrinks at its end when the interval count changes,
 * which also drops netPoints. setDiagramParams and getNetworkError both read a window of the
 * caller's list that starts at min and is as long as the interval count.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace WCLNeuronDiagramOpt
{


    public class ucNeuronDiagrOpt : System.Windows.Forms.UserControl
    {
        #region Form Elements Defs
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panelY;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbActY;
        public int number;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbYMax;
        private System.Windows.Forms.TextBox tbYMin;
        private System.Windows.Forms.Panel panelDiagram;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label4;
        public System.Windows.Forms.NumericUpDown numericUpDownUserIntervals;
        #endregion

        public double yMin;
        public double yMax;

        /// <summary>
        /// Holds one boxed double per interval, or null until the user sets that point.
        /// </summary>
        private ArrayList userPoints;
        public ArrayList netPoints;

        /// <summary>
        /// Index of the last clicked point, which Update overwrites from tbActY; it starts at 0.
        /// </summary>
        private int nPointAct;

        /// <summary>
        /// Interval count that userPoints was last sized to, so the ValueChanged handler knows how
        /// many slots to add or remove.
        /// </summary>
        private int prevInt;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public ucNeuronDiagrOpt(int number)
        {
            InitializeComponent();
            this.number = number;

            prevInt = (int) this.numericUpDownUserIntervals.Value;

            userPoints = new ArrayList();
            for (int i = 0; i < (int) this.numericUpDownUserIntervals.Value; i++)
            {
                userPoints.Add(null);
            }
            
            // Matches the initial texts of tbYMin and tbYMax.
            yMin = -1.1;
            yMax = +1.1;

            netPoints = null;
        }

        public void setDiagramParams(ArrayList netPoints, int min)
        {
            // Takes as many entries as there are intervals, starting at min: with min 40 and 20
            // intervals it takes indices 40 to 59. GetRange throws if the list is too short.
            this.netPoints = netPoints.GetRange(min, (int) this.numericUpDownUserIntervals.Value);
            panelDiagram.Invalidate();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.numericUpDownUserIntervals = new System.Windows.Forms.NumericUpDown();
            this.panelDiagram = new System.Windows.Forms.Panel();
            this.panelY = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.tbActY = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tbYMax = new System.Windows.Forms.TextBox();
            this.tbYMin = new System.Windows.Forms.TextBox();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUserIntervals)).BeginInit();
            this.panelY.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.panelDiagram);
            this.panel1.Controls.Add(this.panelY);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(512, 192);
            this.panel1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.numericUpDownUserIntervals);
            this.panel2.Location = new System.Drawing.Point(112, 144);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(400, 48);
            this.panel2.TabIndex = 14;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(160, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(104, 16);
            this.label4.TabIndex = 1;
            this.label4.Text = "User intervals";
            // 
            // numericUpDownUserIntervals
            // 
            this.numericUpDownUserIntervals.Location = new System.Drawing.Point(264, 16);
            this.numericUpDownUserIntervals.Maximum = new System.Decimal(new int[] {
																					   200,
																					   0,
																					   0,
																					   0});
            this.numericUpDownUserIntervals.Minimum = new System.Decimal(new int[] {
																					   5,
																					   0,
																					   0,
																					   0});
            this.numericUpDownUserIntervals.Name = "numericUpDownUserIntervals";
            this.numericUpDownUserIntervals.TabIndex = 0;
            this.numericUpDownUserIntervals.Value = new System.Decimal(new int[] {
                                                                                     20,
                                                                                     0,
                                                                                     0,
                                                                                     0});
            this.numericUpDownUserIntervals.ValueChanged += new System.EventHandler(this.numericUpDownUserIntervals_ValueChanged);
            // 
            // panelDiagram
            //
            this.panelDiagram.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.panelDiagram.BackColor = System.Drawing.Color.White;
            this.panelDiagram.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelDiagram.Location = new System.Drawing.Point(112, 0);
            this.panelDiagram.Name = "panelDiagram";
            this.panelDiagram.Size = new System.Drawing.Size(400, 144);
            this.panelDiagram.TabIndex = 2;
            this.panelDiagram.Paint += new System.Windows.Forms.PaintEventHandler(this.panelDiagram_Paint);
            this.panelDiagram.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelDiagram_MouseDown);
            // 
            // panelY
            // 
            this.panelY.Controls.Add(this.label3);
            this.panelY.Controls.Add(this.tbActY);
            this.panelY.Controls.Add(this.label2);
            this.panelY.Controls.Add(this.label1);
            this.panelY.Controls.Add(this.tbYMax);
            this.panelY.Controls.Add(this.tbYMin);
            this.panelY.Controls.Add(this.btnUpdate);
            this.panelY.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelY.Location = new System.Drawing.Point(0, 0);
            this.panelY.Name = "panelY";
            this.panelY.Size = new System.Drawing.Size(112, 190);
            this.panelY.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 40);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(40, 23);
            this.label3.TabIndex = 14;
            this.label3.Text = "Y act.";
            // 
            // tbActY
            // 
            this.tbActY.Location = new System.Drawing.Point(56, 40);
            this.tbActY.Name = "tbActY";
            this.tbActY.Size = new System.Drawing.Size(48, 20);
            this.tbActY.TabIndex = 13;
            this.tbActY.Text = "";
            this.tbActY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 80);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 16);
            this.label2.TabIndex = 11;
            this.label2.Text = "Y min";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 23);
            this.label1.TabIndex = 10;
            this.label1.Text = "Y max";
            // 
            // tbYMax
            // 
            this.tbYMax.Location = new System.Drawing.Point(56, 8);
            this.tbYMax.Name = "tbYMax";
            this.tbYMax.Size = new System.Drawing.Size(48, 20);
            this.tbYMax.TabIndex = 9;
            this.tbYMax.Tag = "%f";
            this.tbYMax.Text = Convert.ToString(1.1);
            this.tbYMax.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbYMax.TextChanged += new System.EventHandler(this.yMax_TextChanged);
            // 
            // tbYMin
            // 
            this.tbYMin.Location = new System.Drawing.Point(56, 80);
            this.tbYMin.Name = "tbYMin";
            this.tbYMin.Size = new System.Drawing.Size(48, 20);
            this.tbYMin.TabIndex = 8;
            this.tbYMin.Text = Convert.ToString(-1.1);
            this.tbYMin.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // btnUpdate
            // 
            this.btnUpdate.Location = new System.Drawing.Point(24, 120);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(56, 23);
            this.btnUpdate.TabIndex = 13;
            this.btnUpdate.Text = "Update";
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // ucNeuronDiagrOpt
            // 
            this.Controls.Add(this.panel1);
            this.Name = "ucNeuronDiagrOpt";
            this.Size = new System.Drawing.Size(512, 192);
            this.Load += new System.EventHandler(this.ucNeuronDiagrOpt_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUserIntervals)).EndInit();
            this.panelY.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private void yMax_TextChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Static, so it is shared by every instance; at 0 the plot starts at the panel's left
        /// edge.
        /// </summary>
        private static int offsetX = 0;

        private void drawPoint(Graphics g, Brush b, int x, double y)
        {
            // Splits the width into intervals + 1 steps so that points 1..n keep a margin at both
            // ends. With width 400 and 20 intervals, dx is about 19.05. Y is flipped because
            // screen y grows downward, so yMin lands on the bottom edge. The -2 and the 4f size
            // center a 4-pixel dot.
            double dx = (this.panelDiagram.Width - offsetX) / (1.0 + (int) this.numericUpDownUserIntervals.Value);
            double dy = this.panelDiagram.Height / (yMax - yMin);
            g.FillEllipse(b, (float)(x * dx + offsetX - 2), (float)(this.panelDiagram.Height - (y - yMin) * dy - 2), 4f, 4f);
        }

        private void panelDiagram_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Pen p = new Pen(Color.Black, 2);
            SolidBrush rBrush = new SolidBrush(Color.Red);
            SolidBrush bBrush = new SolidBrush(Color.Blue);
            SolidBrush kBrush = new SolidBrush(Color.Black);
            g.DrawLine(p, offsetX, 0, offsetX, this.panelDiagram.Height);
            double dy = this.panelDiagram.Height / (yMax - yMin);
            // The zero line is drawn only when the range spans zero. For -1.1..1.1 at height 144,
            // dy is about 65.45 and the line sits at y = 72.
            if (yMin * yMax < 0)
            {
                int y = this.panelDiagram.Height - (int) (dy * (-yMin));
                g.DrawLine(p, 0, y, this.panelDiagram.Width, y);
            }
            for (int i = 0; i < (int) this.numericUpDownUserIntervals.Value; i++)
            {
                drawPoint(g, kBrush, i+1, 0);
                if (userPoints[i] != null)
                {
                    drawPoint(g, rBrush, i + 1, (double)userPoints[i]);
                }
                if (netPoints != null)
                {
                    drawPoint(g, bBrush, i + 1, (double)netPoints[i]);
                }
            }
        }

        private void ucNeuronDiagrOpt_Load(object sender, System.EventArgs e)
        {
        }

        private void panelDiagram_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            double dx = (panelDiagram.Width - offsetX) / (1.0 + (int) this.numericUpDownUserIntervals.Value);
            double dy = this.panelDiagram.Height / (yMax - yMin);
            // Point k is drawn at (k + 1) * dx. Subtracting half a step and truncating picks the
            // nearest point: a click at x = 30 with dx 19.05 gives 1.07, so index 1. Clicks left
            // of dx/2 truncate toward zero and give index 0.
            int nPoint = (int) ((e.X - offsetX - dx/2) / dx);
            if (nPoint >= userPoints.Count)
            {
                return;
            }
            // Inverts the y mapping in drawPoint.
            userPoints[nPoint] = yMin + (this.panelDiagram.Height - e.Y)/dy;
            nPointAct = nPoint;
            this.tbActY.Text = Convert.ToString(userPoints[nPoint]);
            this.panelDiagram.Invalidate();
        }

        private void btnUpdate_Click(object sender, System.EventArgs e)
        {
            try
            {
                // An empty box leaves the point unchanged.
                if (nPointAct < userPoints.Count && tbActY.Text != "")
                {
                    userPoints[nPointAct] = Convert.ToDouble(tbActY.Text);
                }
                // The range text is parsed with the current culture, in which the defaults are
                // written.
                this.yMin = Convert.ToDouble(tbYMin.Text);
                this.yMax = Convert.ToDouble(tbYMax.Text);
            }
            catch (FormatException)
            {
                // Values read before a box that holds no number are taken; that box and the ones
                // after it keep their old values.
                MessageBox.Show("Wrong number format!");
            }
            this.panelDiagram.Invalidate();
        }

        public double getNetworkError(ArrayList testPoints, int min)
        {
            double err = 0;
            int p = 0;
            // Pairs testPoints[min + p] with userPoints[p]. Unset points add nothing, so the
            // result is 0 when no target is set.
            for (int i = min; i < min + (int) this.numericUpDownUserIntervals.Value; i++)
            {
                if (userPoints[p] != null)
                {
                    err = err + Math.Pow(Math.Abs((double) testPoints[i] - (double) userPoints[p]), 2);
                }
                p++;
            }
            return err;
        }

        /// <summary>
        /// Skips the base background paint and only asks the diagram panel to repaint.
        /// </summary>
        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs pevent)
        {
            this.panelDiagram.Invalidate();
        }

        private void numericUpDownUserIntervals_ValueChanged(object sender, System.EventArgs e)
        {
            // netPoints was cut to the old interval count, so it is dropped. The network values
            // reappear only after setDiagramParams is called again.
            this.netPoints = null;
            // When the count is unchanged, the else branch runs zero times.
            if (prevInt < (int) this.numericUpDownUserIntervals.Value)
            {
                for (int i = 0; i < (int) this.numericUpDownUserIntervals.Value - prevInt; i++)
                {
                    userPoints.Add(null);
                }
            }
            else
            {
                for (int i = 0; i <  prevInt - (int) this.numericUpDownUserIntervals.Value; i++)
                {
                    userPoints.RemoveAt(userPoints.Count - 1);
                }
            }
            prevInt = (int) this.numericUpDownUserIntervals.Value;
            this.panelDiagram.Invalidate();
        }
    }
}
