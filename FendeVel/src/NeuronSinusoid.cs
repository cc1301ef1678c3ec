/*
 * Provides an oscillator neuron that adds a fixed step f0 plus its weighted input to the phase t
 * at every step and outputs the sine of that phase. Neither reset touches t, so the phase builds
 * up until standardParam or randomParam sets it again.
 */
using System;

using System.Drawing;



namespace FendeVel

{



	//
	// Objektorientierter ANN LIB Pro
	//

	#region class NeuronSinusoid

	public class NeuronSinusoid : Neuron

	{



		#region Attributes

		/// <summary>
		/// The phase, which grows at each CalculateOutput call.
		/// </summary>
		public double t;

		/// <summary>
		/// The step added to the phase at each call, on top of the input.
		/// </summary>
		public double f0;

		#endregion



		#region OO-methods



		public NeuronSinusoid (Point p,double t,double f0, double output,bool bOptimize)

		{
			this.bOptimize = bOptimize;

			this.point = p;

			this.output = output;

			this.t = t;

			this.f0= f0;



			this.InitializeNeuron();

			this.myPen = new System.Drawing.Pen(Color.Brown,2);

			this.drawBrush = new System.Drawing.SolidBrush(Color.Brown);



		}	



		public override double CalculateOutput()
		{
			// Example: f0 0.1, t 0 and input 0.2 give t 0.3 and output sin(0.3), which is about
			// 0.2955. Output stays in [-1, 1].
			this.t = this.f0 + this.t + input;
			this.output = System.Math.Sin(t);
			return this.output;
		}

		public override void reset()
		{
		}
		public override void reset(System.Random r)
		{
		}

		public override void randomParam(System.Random r)
		{
			// Both values are uniform in [0, π/2).
			t = 0 + r.NextDouble()*(Math.PI/2);
			f0 = 0 + r.NextDouble()*(Math.PI/2);
		}

		public override void standardParam()
		{
			t = 0;
			f0 = 0;
		}

		public override void Paint(System.Drawing.Graphics g)

		{	

			base.Paint(g);



			g.DrawString("Sin",myFont,drawBrush,point.X,point.Y - 15);

		}



		public override Object Clone()
		{
			// The current phase goes to the copy, so it carries on from the same point.
			NeuronSinusoid ns = new NeuronSinusoid(this.point,this.t,this.f0,this.output,this.bOptimize);
			base.Clone(ns);
			return ns;
		}

		#endregion

	}

	#endregion

}
