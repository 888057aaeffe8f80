/*
 * Unit tests for the Maths types. Convex hull corners and measures are checked, including the
 * single-point, empty and collinear cases. The tests also cover Vector arithmetic and transposed
 * products, Heap order after growth, and KDTree nearest-neighbour distances against a brute-force
 * search. The kernels are checked against closed forms and numeric slopes, and the two
 * multivariate Gaussians against hand-computed densities.
 */
using System;
using System.Collections;
using System.Drawing;
using DotNetMatrix;
using Maths;
using Xunit;

namespace Tests
{
	public class MathsTests
	{
		[Fact]
		public void ConvexHullWalksTheOutlineAndMeasuresIt()
		{
			// (1,1) lies inside the triangle (0,0), (4,0), (0,3). Area is 4·3/2 = 6, perimeter is
			// 4+3+5 = 12, and the bounding box is 4 by 3.
			ConvexHull hull = ConvexHull.Create( new Point[]{ new Point(0,0), new Point(4,0), new Point(1,1), new Point(0,3) } );

			Assert.Equal( new Point[]{ new Point(0,0), new Point(4,0), new Point(0,3) }, hull.Path );
			Assert.Equal( 6, hull.Area );
			Assert.Equal( 12, hull.Length );
			Assert.Equal( new Point(1,1), hull.Center );
			Assert.Equal( 4, hull.Width );
			Assert.Equal( 3, hull.Height );

			// One point is its own hull, no points have none, and points on one line end the walk.
			Assert.Equal( new Point[]{ new Point(3,4) }, ConvexHull.Create( new Point[]{ new Point(3,4) } ).Path );
			Assert.Throws<ArgumentException>( () => ConvexHull.Create( new Point[0] ) );
			// Collinear points enclose nothing, so the area is 0.
			Assert.Equal( 0, ConvexHull.Create( new Point[]{ new Point(2,2), new Point(1,1), new Point(0,0), new Point(3,3) } ).Area );
		}

		[Fact]
		public void VectorArithmeticAndMatrixProducts()
		{
			Vector a = new Vector( 1, 2, 3 );
			Vector b = new Vector( 4, 5, 6 );

			Assert.Equal( new Vector( 5, 7, 9 ), a + b );
			Assert.Equal( new Vector( -3, -3, -3 ), a - b );
			Assert.Equal( new Vector( 2, 4, 6 ), 2*a );
			// ^ is the dot product: 4 + 10 + 18 = 32.
			Assert.Equal( 32, a ^ b );
			Assert.Equal( "[1, 2, 3]", a.ToString() );
			Assert.Equal( "[]", Vector.Empty.ToString() );

			// ~ gives a horizontal copy while a stays vertical.
			Vector row = ~a;
			Assert.Equal( VectorOrientation.Horizontal, row.Orientation );
			Assert.Equal( VectorOrientation.Vertical, a.Orientation );
			// Row times column gives a 1x1 matrix holding the dot product.
			Assert.Equal( 32, (row*b).GetElement(0,0) );
			// Column times row is the 3x3 outer product.
			Assert.Equal( 15, (b*row).GetElement(1,2) );
		}

		[Fact]
		public void HeapReturnsItemsInScoreOrderAfterGrowing()
		{
			// A capacity of 2 with ten inserts forces the heap to grow. Removal yields the lowest
			// score first, so the scores come out 0 to 9.
			Heap heap = new Heap( 2 );
			double[] scores = { 5, 1, 4, 9, 2, 8, 3, 7, 6, 0 };
			foreach( double s in scores )
				heap.Insert( "item" + s, s );

			for( int i=0;i<scores.Length;i++)
			{
				HeapNode h = heap.RemoveRoot();
				Assert.Equal( i, h.Score );
				Assert.Equal( "item" + i, h.Data );
			}
			Assert.Equal( 0, heap.Count );
		}

		[Fact]
		public void KDTreeFindsTheNearestPointAmongEqualPoints()
		{
			// The fixed seed makes the points and queries repeatable.
			Random rand = new Random( 1 );
			ArrayList points = new ArrayList();
			// A 30 x 30 grid for 600 points, so many points repeat.
			for( int i=0;i<600;i++)
				points.Add( new Vector( rand.Next(30), rand.Next(30) ) );
			KDTree tree = new KDTree( points, 1 );

			for( int q=0;q<500;q++)
			{
				Vector query = new Vector( rand.NextDouble()*30, rand.NextDouble()*30 );
				double best = double.MaxValue;
				foreach( Vector v in points )
					best = Math.Min( best, (v - query).Magnitude );

				// Distances are compared rather than points, since duplicates or ties may give
				// several equally near answers.
				Assert.Equal( best, (tree.NearestNeighboor(query) - query).Magnitude );
			}
		}

		[Fact]
		public void OneDimensionalKernels()
		{
			// At its mean, a Gaussian with sigma 0.5 is 1/(√(2π)·0.5); the 12 is the number of
			// decimal places compared.
			Assert.Equal( 1/(Math.Sqrt(2*Math.PI)*0.5), new Gaussian(2,0.5).Calculate(2), 12 );

			// The derivatives about a mean other than 0 match the numeric slopes.
			Gaussian g = new Gaussian( 2, 1 );
			Gaussian1 g1 = new Gaussian1( 2, 1 );
			Gaussian2 g2 = new Gaussian2( 2, 1 );
			// A central difference with h = 1e-5 has error of order h², well within 8 decimals.
			double h = 1e-5;
			foreach( double x in new double[]{ 0.5, 3 } )
			{
				Assert.Equal( (g.Calculate(x+h) - g.Calculate(x-h))/(2*h), g1.Calculate(x), 8 );
				Assert.Equal( (g1.Calculate(x+h) - g1.Calculate(x-h))/(2*h), g2.Calculate(x), 8 );
			}

			// At the origin with sigma 2 the value is -1/(π·2⁴).
			Assert.Equal( -1/(Math.PI*16), new Laplacian(2).Calculate(0,0), 12 );
		}

		[Fact]
		public void MultivariateGaussianScalesForItsDimension()
		{
			MultivariateGaussian mg = new MultivariateGaussian();
			mg.Mean = new Vector( 1, 2 );
			// The matrix is symmetric, so column packing gives the same matrix either way.
			mg.Covariance = new GeneralMatrix( new double[]{ 2, 1, 1, 2 }, 2 );
			// Inverse of [[2,1],[1,2]] is [[2,-1],[-1,2]]/3; det 3; offset (1, -1).
			double q = (2 + 2 + 2)/3.0;
			// This is the 2-D density exp(-q/2)/(2π·√det) with q = 2.
			Assert.Equal( Math.Exp(-q/2)/(2*Math.PI*Math.Sqrt(3)), mg.Calculate(new Vector(2,1)), 12 );

			mg.Mean = new Vector( 0, 0, 0 );
			// diag(1,4,9) has determinant 36, so √det = 6; for x = (1,0,0) the quadratic term is
			// 1. The same object is reused at a new dimension.
			mg.Covariance = new GeneralMatrix( new double[]{ 1, 0, 0, 0, 4, 0, 0, 0, 9 }, 3 );
			Assert.Equal( Math.Exp(-0.5)/(Math.Pow(2*Math.PI,1.5)*6), mg.Calculate(new Vector(1,0,0)), 12 );
		}

		[Fact]
		public void DMGEqualsMultivariateGaussianWithTheDiagonal()
		{
			MultivariateGaussian mg = new MultivariateGaussian();
			mg.Mean = new Vector( 1, 2 );
			mg.Covariance = new GeneralMatrix( new double[]{ 2, 0, 0, 0.5 }, 2 );

			DMG dmg = new DMG();
			dmg.Mean = new Vector( 1, 2 );
			dmg.Covariance = new Vector( 2, 0.5 );

			Vector x = new Vector( 3, 2.5 );
			// The offset (2, 0.5) gives q = 4/2 + 0.25/0.5 = 2.5 in both forms.
			Assert.Equal( mg.Calculate(x), dmg.Calculate(x), 12 );
		}
	}
}
