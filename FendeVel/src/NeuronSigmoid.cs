/*
 * Gives sigmoid neurons a shared damped inner state that follows the weighted input instead of
 * jumping to it. calculateState moves state by a velocity made of a pull toward input (force) plus
 * carried-over velocity (inertia). It clamps state to [-10, 10] and scales it by sigmo into tmp,
 * which the subclasses pass through their sigmoid.
 */
using System;

using System.Drawing;


namespace FendeVel

{



	//
	// Objektorientierter ANN LIB Pro
	//



	#region class NeuronSigmoid

	public abstract class NeuronSigmoid : Neuron

	{


		public double sigmo;

		public double force;

		public double inertia;



		protected double state;

		protected double velocity;

		protected double tmp;

		private const double NEURO_MAX = 10;


		protected void calculateState()
		{
			// Example with force 0.04, inertia 0.8, input 1 and state and velocity both 0:
			// velocity becomes 0.04, state becomes 0.04, and with sigmo 2, tmp becomes 0.08.
			velocity = force * (input - state) + inertia * velocity;
			state = state + velocity;
			// The clamp keeps |tmp| at most 10*sigmo.
			if (state > NEURO_MAX)
			{
				state = NEURO_MAX;
			}
			else if (state < -NEURO_MAX)
			{
				state = -NEURO_MAX;
			}

			tmp = state * sigmo;
		}

		public override void randomParam(System.Random r)
		{
			// sigmo lies in [0, 10), and force and inertia each lie in [0, 1).
			sigmo = 0+r.NextDouble()*10;
			force = 0+r.NextDouble()*1;
			inertia = 0+r.NextDouble()*1;			
		}

		public override void reset()
		{
			state = 0;
			velocity = 0;
			tmp = 0;
		}

		public override void standardParam()
		{
			sigmo = 2;
			force = 0.04;
			inertia = 0.8;

		}


		public override void reset(System.Random r)
		{
			// Only state is randomised, in [0, 1); velocity starts at rest.
			state = 0 + r.NextDouble()*1;
			velocity = 0;
			tmp = 0;
		}

		public override void Paint(System.Drawing.Graphics g)

		{	

			base.Paint(g);
		}

	}

	#endregion

}
