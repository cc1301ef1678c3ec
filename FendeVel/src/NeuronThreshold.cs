/*
 * Provides a step neuron whose output is lo while the weighted input is below t, and hi otherwise.
 * Its resets do nothing, because it keeps no state between steps.
 */
using System;

using System.Drawing;


namespace FendeVel

{

	//
	// Objektorientierter ANN LIB Pro
	//

	#region class NeuronThreshold

	public partial class NeuronThreshold : Neuron

	{


		public double t;

		public double hi;

		public double lo;



		public override double CalculateOutput()

		{

			// An input equal to t counts as not below it. With the standard values, input 0 gives
			// hi, which is 1.
			if (this.input < t)

			{

				this.output = lo;

			}

			else

			{

				this.output = hi;

			}



			return this.output;

		}


		public override void standardParam()
		{
			t=0;
			hi=1;
			lo=-1;
		
		}

		public override void reset(System.Random r)
		{
		}
		public override void reset()
		{
		}
		public override void randomParam(System.Random r)
		{
			// Only the threshold is randomised, in [0, 1); hi and lo keep their values.
			t = 0+r.NextDouble()*1;
		}

		public override void Paint(System.Drawing.Graphics g)

		{	

			base.Paint(g);



			g.DrawString("Thr",myFont,drawBrush,point.X,point.Y - 15);

		}



		public override Object Clone()
		{
			NeuronThreshold nth = new NeuronThreshold(this.point,this.t,this.hi,this.lo,this.output,this.bOptimize);

			base.Clone(nth);
			
			return nth;

		}

	}

	#endregion

}
