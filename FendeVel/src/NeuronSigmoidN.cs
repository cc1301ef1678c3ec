/*
 * Provides a symmetric sigmoid neuron: it runs the damped state update from NeuronSigmoid and maps
 * tmp into (-1, 1) with 2/(1+e^-tmp) - 1. Fixed drawing colours and an "N" label tell it apart
 * from the other neuron types.
 */
using System;

using System.Drawing;


namespace FendeVel

{	

	#region class NeuronSigmoidN

	public class NeuronSigmoidN : NeuronSigmoid

	{



		#region OO-methods



		public NeuronSigmoidN (Point p, double sigmo, double force, double inertia, double output, bool bOptimize)

		{
			this.bOptimize = bOptimize;


			this.sigmo = sigmo;

			this.output = output;

			this.force = force;

			this.inertia = inertia;



			this.point = p;



			// Starts at rest, so the first output depends only on the first input.
			this.state = 0;

			this.velocity = 0;

			this.tmp = 0;



			this.InitializeNeuron();



			this.myPen = new System.Drawing.Pen(Color.Blue,2);

			this.drawBrush = new System.Drawing.SolidBrush(Color.Blue);

		}	



		public override double CalculateOutput()
		{
			calculateState();
			// Below -30 the output is set to exactly -1, the value the formula approaches there.
			if (tmp<(-30))
			{
				this.output = -1.0;
			} 
			else 
			{
				// For example, tmp 0 gives 0, and tmp 0.08 gives 2/1.9231 - 1, which is about
				// 0.04.
				this.output = ( 2.0d / (1 + System.Math.Exp(-tmp))) - 1;
			}
			return this.output;
		}


		public override void Paint(System.Drawing.Graphics g)

		{	

			base.Paint(g);



			g.DrawString("N",myFont,drawBrush,point.X,point.Y - 15);

		}



		/// <summary>
		/// state, tmp and velocity are copied as well, so the copy carries on with the same
		/// dynamics and does not restart at rest.
		/// </summary>
		public override Object Clone()
		{
			NeuronSigmoidN nsn = new NeuronSigmoidN(point,this.sigmo,this.force,this.inertia,this.output,this.bOptimize);
			nsn.state = this.state;
			nsn.tmp = this.tmp;
			nsn.velocity = this.velocity;
			base.Clone(nsn);
			return nsn;
		}

		#endregion

	}

	#endregion

}
