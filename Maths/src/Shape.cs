/*
 * Computes once, at construction, the enclosed area, perimeter, vertex-average centre and
 * bounding-box size of a closed polygon given as an ordered list of integer points. The properties
 * return only these cached values, and Path hands back the same array the caller passed in. An
 * empty array makes the integer division for the centre throw DivideByZeroException.
 */
using System;
using System.Drawing;

namespace Maths
{
	public class Shape
	{
		private double _area;
		private double _length;

		private Point _centroid;
		private Point[] _points;

		private int _width;
		private int _height;

		public Shape( Point[] points )
		{
			_points = points;

			int minX, minY, maxX, maxY, sumX, sumY;
			minX = minY = int.MaxValue;
			maxX = maxY = int.MinValue;
			sumX = sumY = 0;
			for(int i=0;i<points.Length;i++)
			{
				// The last point is joined back to the first to close the outline.
				Point p = points[i];
				Point q = points[(i+1)%points.Length];

				// Shoelace sum: twice the signed area enclosed by the outline.
				_area += (double)p.X*q.Y - (double)q.X*p.Y;
				_length += Math.Sqrt( Math.Pow(q.X-p.X,2) + Math.Pow(q.Y-p.Y,2) );

				sumX += p.X;
				sumY += p.Y;
				minX = Math.Min( minX, p.X );
				minY = Math.Min( minY, p.Y );
				maxX = Math.Max( maxX, p.X );
				maxY = Math.Max( maxY, p.Y );
			}
			// The absolute value makes vertex order irrelevant; for (0,0),(2,0),(2,2),(0,2) the
			// sum is 8, giving area 4.
			_area = Math.Abs( _area )/2;
			// Integer division truncates, and this is the mean of the vertices, not the area
			// centroid.
			_centroid = new Point( sumX/points.Length, sumY/points.Length );
			_width = maxX - minX;
			_height = maxY - minY;
		}

		public double Area
		{
			get{ return _area; }
		}

		public double Length
		{
			get{ return _length; }
		}
		
		public Point[] Path
		{
			get{ return _points; }
		}

		public Point Center
		{
			get{ return _centroid; }
		}

		public int Width
		{
			get{ return _width; }
		}

		public int Height
		{
			get{ return _height; }
		}
	}
}
