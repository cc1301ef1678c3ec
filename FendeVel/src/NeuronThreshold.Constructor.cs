/*
 * Builds a threshold neuron at a canvas point from threshold t, the hi and lo outputs it switches
 * between, and its output, then runs the shared setup and gives it dark magenta drawing tools.
 */
using System;

using System.Drawing;


namespace FendeVel

{

	public partial class NeuronThreshold : Neuron

	{

		public NeuronThreshold(Point p, double t, double hi, double lo, double output, bool bOptimize)

		{

			this.bOptimize = bOptimize;

			this.point = p;

			this.t = t;

			this.hi = hi;

			this.lo = lo;

			this.output = output;



			this.InitializeNeuron();

			this.myPen = new System.Drawing.Pen(Color.DarkMagenta,2);

			this.drawBrush = new System.Drawing.SolidBrush(Color.DarkMagenta);

		}

	}

}
