/*
 * Provides a logistic sigmoid neuron: it runs the damped state update from NeuronSigmoid and maps
 * tmp into (0, 1) with 1/(1+e^-tmp). Fixed drawing colours and an "Nu" label tell it apart from
 * the symmetric variant.
 */
using System;

using System.Drawing;



namespace FendeVel

{



	//
	// Objektorientierter ANN LIB Pro
	//

	#region class NeuronSigmoidNu

	public class NeuronSigmoidNu : NeuronSigmoid

	{



		#region OO-methods



		public NeuronSigmoidNu (Point p, double sigmo,double force,double inertia,double output,bool bOptimize)

		{

			this.bOptimize = bOptimize;


			this.sigmo = sigmo;

			this.output = output;

			this.force= force;

			this.inertia=inertia;



			this.point = p;



			// Starts at rest, so the first output depends only on the first input.
			this.state = 0;

			this.velocity = 0;

			this.tmp = 0;



			this.InitializeNeuron();



			this.myPen = new System.Drawing.Pen(Color.DarkBlue,2);

			this.drawBrush = new System.Drawing.SolidBrush(Color.DarkBlue);

		}	



		public override double CalculateOutput()
		{
			calculateState();

			// Below -30 the output is set to exactly 0, the value the formula approaches there.
			if (tmp<(-30))
			{
				this.output = 0.0;
			}
			else
			{
				// tmp 0 gives 0.5; large positive tmp approaches 1.
				this.output = ( 1 / (1 + System.Math.Exp(-tmp)));
			}
			return this.output;
		}



		public override void Paint(System.Drawing.Graphics g)

		{	

			base.Paint(g);



			g.DrawString("Nu",myFont,drawBrush,point.X,point.Y - 15);

		}



		public override Object Clone()
		{
			// state, tmp and velocity are copied as well, so the copy carries on with the same
			// dynamics and does not restart at rest.
			NeuronSigmoidNu nsnu = new NeuronSigmoidNu(point,this.sigmo,this.force,this.inertia,this.output,this.bOptimize);
			nsnu.state = this.state;
			nsnu.tmp = this.tmp;
			nsnu.velocity = this.velocity;
			base.Clone(nsnu);
			return nsnu;
		}

		#endregion

	}

	#endregion

}
