using System.Drawing;

namespace Maths
{
	public class Shape
	{
		private double _area;
		private double _length;

		private Point _centroid;
		/// <summary>
		/// Points are held in the order given; the hull builder supplies them as a walk around the
		/// outline.
		/// </summary>
		private Point[] _points;

		private int _width;
		private int _height;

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
