/*
 * Provides a noise neuron whose output is a fresh random value in [-1, 1) at every step. Its input
 * and weights play no part. Its resets and parameter methods do nothing.
 */
using System;

using System.Drawing;


namespace FendeVel

{

	//
	// Objektorientierter ANN LIB Pro
	//



	#region class NeuronRandom

	public class NeuronRandom : Neuron

	{

		/// <summary>
		/// The Random instance supplied by the caller, which is kept here and used for every
		/// output.
		/// </summary>
		private System.Random r;

		public NeuronRandom(Point p, double output, bool bOptimize, System.Random r)

		{
			this.r = r;
			this.bOptimize = bOptimize;

			this.point = p;

			this.output = output;



			this.InitializeNeuron();

			this.myPen = new System.Drawing.Pen(Color.DarkGray,2);

			this.drawBrush = new System.Drawing.SolidBrush(Color.DarkGray);

		}



        public override double CalculateOutput()
        {

			// Maps [0, 1) onto [-1, 1); for example, NextDouble 0.75 gives (0.25)*2 = 0.5.
			output = (r.NextDouble()-0.5)*2;

			return output;

		}



		public override void reset()

		{

		}



		public override void randomParam(System.Random r)
		{
		}

		public override void reset(System.Random r)
		{
		}

		public override void standardParam()
		{
		}



		public override void Paint(System.Drawing.Graphics g)

		{

			base.Paint(g);

			g.DrawString("Rnd",myFont,drawBrush,point.X,point.Y - 15);

		}



		public override Object Clone()
		{
			// The copy gets the same Random instance, so the original and the copy draw from one
			// sequence.
			NeuronRandom n = new NeuronRandom(this.point,this.output,this.bOptimize,this.r);
			base.Clone(n);
			return n;
		}

	}

	#endregion

}
