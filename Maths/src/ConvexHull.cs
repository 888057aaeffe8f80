using System;
using System.Drawing;
using System.Collections;

namespace Maths
{
	public class ConvexHull : Shape
	{
		/// <summary>
		/// The base is given the hull points in walk order, starting at the point with the smallest
		/// Y.
		/// </summary>
		private ConvexHull( Point[] points ):base(points)
		{}

		public static ConvexHull Create( Shape s )
		{
			return Create( s.Path );
		}


		public static ConvexHull Create( Point[] points )
		{
			//Find the upper most point
			//Start there

			ArrayList hull = new ArrayList();

			if( points.Length == 0 )
				throw new ArgumentException("A hull needs at least one point");

			// Starts at Int32.MaxValue so any real point wins; on ties the first point with the
			// smallest Y is kept.
			Point current = new Point(0, Int32.MaxValue);
			
			foreach(Point p in points )
			{
				if( p.Y < current.Y )
				{
					current = p;
				}
			}

			//start at the upper most point
			
			hull.Add( current );


			Point next;
			do
			{
				next = findNext( current, points );
				// The walk stops once it comes back to a point it has taken: the start on a hull,
				// an inner point when all points lie on one line. No point repeats.
				if( hull.Contains( next ) )
					break;
				current = next;
				hull.Add( current );
			}while(true);

			return new ConvexHull( (Point[])( hull.ToArray(typeof(Point)) ) );
		}

		private static Point findNext( Point current, Point[] points )
		{
			// O(n^2) per step: each candidate edge is checked against every other point.
			for(int i=0;i<points.Length;i++)
			{
				//Ignore the current point
				if( points[i]==current )
					continue;
				Point next = points[i];
				
				bool inside = true;
				//Make sure all of the rest of the points lie on the same
				//side of line (current to next)
				for(int j=0;j<points.Length;j++)
				{
					if(points[j] == current || points[j] == next )
						continue;

					// Twice the signed area of the triangle (current, next, point j); zero means
					// the three points are collinear.
					int t = current.X*(next.Y-points[j].Y) -
						next.X*(current.Y-points[j].Y) + 
						points[j].X*(current.Y-next.Y);

					// Collinear points (t == 0) do not reject an edge, so the first candidate in
					// array order is taken among them.
					if( t < 0 )
					{
						inside = false;
						break;
					}
				}

				if( inside == true )
					return next;
			}
			// A lone point has no next one, so the walk stays on it and ends.
			return current;
		}

	}
}
