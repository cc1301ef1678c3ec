/*
 * Builds a differentiating neuron at a canvas point from its previous input and output, runs the
 * shared neuron setup, then gives it a red pen and brush.
 */
using System;

using System.Drawing;


namespace FendeVel

{

	public partial class NeuronDifferentiate : Neuron

	{

		public NeuronDifferentiate(Point p, double prevInput, double output, bool bOptimize)

		{

			this.bOptimize = bOptimize;

			this.point = p;

			this.prevInput = prevInput;

			this.output = output;



			this.InitializeNeuron();

			this.myPen = new System.Drawing.Pen(Color.Red,2);

			this.drawBrush = new System.Drawing.SolidBrush(Color.Red);

		}

	}

}
