/*
 * Outputs the change in its weighted input since the previous step, which is a discrete
 * derivative. Each CalculateOutput call shifts the current input into prevInput, so results depend
 * on the order of calls.
 */
using System;

using System.Drawing;


namespace FendeVel

{



	//
	// Objektorientierter ANN LIB Pro
	//



	#region class Diff.

	public partial class NeuronDifferentiate : Neuron

	{



		/// <summary>
		/// The input from the last CalculateOutput call; reset sets it to 0 or to a random value.
		/// </summary>
		public double prevInput;



		public override void randomParam(System.Random r)
		{
		}


		public override double CalculateOutput()

		{

			// Example: input 3 and prevInput 1 give output 2, and prevInput then becomes 3.
			this.output = this.input - this.prevInput;

			this.prevInput = this.input;

			return this.output;

		}



		public override void reset()

		{

			this.prevInput = 0;

		}

		public override void reset(Random r)

		{

			// Uniform in [-1, 1), so the first output after this reset is offset by a random
			// amount.
			this.prevInput = -1 + 2*r.NextDouble();

		}

		public override void standardParam()

		{

		}



		public override void Paint(System.Drawing.Graphics g)

		{

			base.Paint(g);

			g.DrawString("D",this.myFont,drawBrush,point.X,point.Y - 15);

		}



		public override Object Clone()
		{
			NeuronDifferentiate n = new NeuronDifferentiate(point,prevInput,output,bOptimize);
			base.Clone(n);
			return n;
		}

	}

	#endregion

}
