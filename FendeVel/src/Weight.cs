/*
 * Holds one connection weight together with a flag that marks it for optimisation, which
 * initializeWeights checks before it randomises the value.
 */
using System;




namespace FendeVel

{
	public class Weight : ICloneable

	{


		public double dValue;

		public bool bOptimize;

		public Weight(double dValue,bool bOptimize)

		{

			this.dValue = dValue;

			this.bOptimize = bOptimize;

		}



		/// <summary>
		/// The default weight passes its source output through unchanged and is open to
		/// optimisation.
		/// </summary>
		public Weight()

		{

			dValue = 1;

			bOptimize = true;

		}



		public Object Clone()
		{
			return new Weight(this.dValue,this.bOptimize);
		}



	}



}
