/*
 * Gives every neuron in the network a common base: its incoming weights, its output value, its
 * drawing on a canvas and hit-testing against it. Each neuron keeps its incoming connections in
 * `weights`, a table that maps a source neuron's key to a `Weight`. `calculateInput` sums source
 * outputs times weight values into `input`. The subclass `CalculateOutput` then turns `input` into
 * `output`, so the two calls must run in that order. `Clone(Neuron)` copies the weights and the
 * shared state onto a copy that a subclass has already built.
 */
using System;

using System.Drawing;

using System.Collections;

using System.Drawing.Drawing2D;



namespace FendeVel

{



	//
	// Objektorientierter ANN LIB Pro
	//



	#region class Neuron

	public abstract partial class Neuron : System.ICloneable

	{		



		#region Attributes

		/// <summary>
		/// Keyed by the source neuron's key in the table passed to calculateInput;
		/// initializeWeights casts every key to int.
		/// </summary>
		public System.Collections.Hashtable weights=new System.Collections.Hashtable();

		protected System.Drawing.Drawing2D.GraphicsPath gp;

		public bool bChosen;

		protected System.Drawing.Point[] points;

		public System.Drawing.Point point;

		protected System.Drawing.Pen myPen;

		protected System.Drawing.Font myFont;

		protected System.Drawing.SolidBrush drawBrush;

		protected double input;



		public int k;

		public double output;

		public bool bOptimize;

		#endregion



		#region OO-methods
		public abstract void randomParam(System.Random r);
		public abstract void reset(Random r);
		public abstract void reset();
		public abstract void standardParam();
		public abstract Object Clone();

		public virtual void Paint(System.Drawing.Graphics g)

		{

			g.DrawPath(myPen,gp);

			System.Drawing.Font drawFont = new System.Drawing.Font("Arial",8); 

			if (bChosen)

			{

				g.DrawString("opt",drawFont,drawBrush,new Point(point.X -20,point.Y  ));
			}

			g.DrawString(output.ToString("0.##"),drawFont,drawBrush,point.X,point.Y   );

			drawFont.Dispose();

		}



		/// <summary>
		/// Counts the point as over the neuron if it lies on the outline stroke, measured at the
		/// pen's width, or inside the filled path.
		/// </summary>
		public bool CheckIfOver(Point p)

		{

            if (gp.IsOutlineVisible(p, myPen) || gp.IsVisible(p))

			{

				return true;

			}

			else

			{

				return false;

			}

		}	



		/// <summary>
		/// Moves the path and the anchor point by the same offset, so hit-testing and the labels
		/// drawn at point stay lined up.
		/// </summary>
		public void moveBy(Point p)

		{

			Matrix m = new Matrix();

			m.Translate(p.X,p.Y);

			this.gp.Transform(m);

			m.Dispose();

			this.point.X = p.X + this.point.X;

			this.point.Y = p.Y + this.point.Y;

		}




		public virtual double CalculateOutput()

		{

			output = 8;

			return 0;

		}



		/// <summary>
		/// Every key in weights must exist in neurons; a missing key gives null and throws on
		/// .output. With no weights, input is 0. Example: source outputs 0.5 and -1 with weights 2
		/// and 0.5 give 0.5*2 + -1*0.5 = 0.5.
		/// </summary>
		public double calculateInput(Hashtable neurons)
		{

			input = 0;
			IDictionaryEnumerator enumerator = weights.GetEnumerator();
			while (enumerator.MoveNext())
			{
				input += ((Neuron)neurons[enumerator.Key]).output * ((Weight)enumerator.Value).dValue;
			}
			return input;

		}



		public void resetOutput(Random r)

		{

			// Uniform in [-1, 1).
			output = -1 + 2*r.NextDouble();

		}

		public void resetOutput()

		{

			output = 0;

		}



		public void initializeWeights(double min,double max,Random r)

		{

				// Initialise weights with random values		

            ArrayList keys = new ArrayList();

            // Keys are copied to a list first, and each is then read back as an int.
            foreach (DictionaryEntry dictionaryEntry in weights)
            {
                keys.Add(dictionaryEntry.Key);
            }

			foreach (int key in keys)

			{

                // Only weights flagged for optimisation are changed; the value is uniform in [min,
                // max). For example, min -1, max 1 and NextDouble 0.25 give -0.5.
                if (((Weight)weights[key]).bOptimize)
                {
                    ((Weight)weights[key]).dValue = min + r.NextDouble() * (max - min);
                }

			}

		}


		/// <summary>
		/// Each Weight is cloned, so the copy's weights can change without touching this neuron.
		/// The path, pens and position are not copied here.
		/// </summary>
		protected Object Clone(Neuron n)
		{
			n.weights =new System.Collections.Hashtable();
			System.Collections.IEnumerator enum_iter = weights.Keys.GetEnumerator();
			while (enum_iter.MoveNext())
			{
				n.weights.Add(enum_iter.Current,((Weight)weights[enum_iter.Current]).Clone());
			}


			n.input = input;
			n.output = output;
			n.bChosen = bChosen;
			n.bOptimize = bOptimize;
			n.k = k;
			return n;

		}



		#endregion

	}

	#endregion

}
