/*
 * Provides a bias neuron whose output stays at 1, no matter what it is given as input or how it is
 * reset.
 */
using System;

using System.Drawing;



namespace FendeVel

{
	//
	// Objektorientierter ANN LIB Pro
	//

	#region class Constant

	public class NeuronConstant : Neuron

	{

		public NeuronConstant(Point p)

		{

			this.point = p;

			// Set here because CalculateOutput returns 1 without writing output, and output is
			// what calculateInput reads from this neuron.
			this.output = 1;

			this.InitializeNeuron();

			this.myPen = new System.Drawing.Pen(Color.Green,2);

			this.drawBrush = new System.Drawing.SolidBrush(Color.Green);



		}

		public override void randomParam(System.Random r)
		{
		}

		public override void standardParam()
		{
		}



		public override double CalculateOutput()

		{

			return 1;

		}



		/// <summary>
		/// Both resets put output back to 1, in case other code has changed it.
		/// </summary>
		public override void reset()

		{

			this.output = 1;

		}

		public override void reset(System.Random r)

		{

			this.output = 1;

		}



		public override void Paint(System.Drawing.Graphics g)

		{

			base.Paint(g);

			// A "C" label goes above the value drawn by the base class.
			g.DrawString("C",myFont,drawBrush,point.X,point.Y - 15);

		}



		public override Object Clone()
		{
			NeuronConstant n = new NeuronConstant(this.point);
			base.Clone(n);
			return n;
		}

	}

	#endregion

}
