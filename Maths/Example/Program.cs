/*
 * Prints example results from the Maths library to the console. It builds the convex hull of five
 * points and prints its corners and measures. It then evaluates the 1-D Gaussian kernels and a
 * Laplacian at fixed points. Last, it evaluates a full-covariance and a diagonal-covariance
 * multivariate Gaussian at the same point.
 */
using System;
using System.Drawing;
using DotNetMatrix;
using Maths;

namespace Example
{
	public class Program
	{
		static void Main()
		{
			// The inner point (2, 1) is left out of the hull.
			ConvexHull hull = ConvexHull.Create( new Point[]{ new Point(0,0), new Point(4,0), new Point(2,1), new Point(4,3), new Point(0,3) } );
			foreach( Point p in hull.Path )
				Console.WriteLine( "Corner {0}", p );
			Console.WriteLine( "Area {0}, Length {1}, Center {2}, Width {3}, Height {4}", hull.Area, hull.Length, hull.Center, hull.Width, hull.Height );

			Console.WriteLine( "Gaussian(0, 1) at 0.5: {0}", new Gaussian(0,1).Calculate(0.5) );
			Console.WriteLine( "Gaussian1(0, 1) at 0.5: {0}", new Gaussian1(0,1).Calculate(0.5) );
			Console.WriteLine( "Gaussian2(0, 1) at 0.5: {0}", new Gaussian2(0,1).Calculate(0.5) );
			Console.WriteLine( "Laplacian(1) at (0.5, 0.5): {0}", new Laplacian(1).Calculate(0.5,0.5) );

			Vector x = new Vector( 2, 3 );
			MultivariateGaussian mg = new MultivariateGaussian();
			mg.Mean = new Vector( 1, 2 );
			// The values are packed column by column, so this is the diagonal matrix diag(2, 0.5).
			mg.Covariance = new GeneralMatrix( new double[]{ 2, 0, 0, 0.5 }, 2 );
			Console.WriteLine( "MultivariateGaussian at {0}: {1}", x, mg.Calculate(x) );

			DMG dmg = new DMG();
			dmg.Mean = new Vector( 1, 2 );
			// Holds only the diagonal variances, the same ones as the matrix above, so both
			// printed densities should be equal.
			dmg.Covariance = new Vector( 2, 0.5 );
			Console.WriteLine( "DMG at {0}: {1}", x, dmg.Calculate(x) );
		}
	}
}
