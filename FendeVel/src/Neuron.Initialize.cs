using System;

using System.Drawing;

using System.Drawing.Drawing2D;



namespace FendeVel

{

	public abstract partial class Neuron

	{

		/// <summary>
		/// Builds the outline around point and the font of the type letter. Every constructor calls
		/// it once point is set, before it sets myPen and drawBrush. The outline reaches 5 px left
		/// of point, where the links end, and holds the output that Paint writes at point.
		/// </summary>
		protected void InitializeNeuron()

		{

			points = new Point[] {

				new Point(point.X - 5, point.Y - 17),

				new Point(point.X + 28, point.Y - 17),

				new Point(point.X + 38, point.Y),

				new Point(point.X + 28, point.Y + 17),

				new Point(point.X - 5, point.Y + 17)

			};

			gp = new GraphicsPath();

			gp.AddPolygon(points);

			myFont = new System.Drawing.Font("Arial", 8, FontStyle.Bold);

		}

	}

}
