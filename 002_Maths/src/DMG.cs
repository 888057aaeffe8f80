using System;

namespace Maths
{
	public class DMG
	{	
		 private Vector _mean,_covariance,_inverse;
		 private double _a;

		public Vector Mean
		{
			get{ return _mean; }
			set{ _mean = value; }
		}

		public Vector Covariance
		{
			get{ return _covariance; }
			set{ _covariance = value; }
		}

		/// <summary>
		/// Each covariance element multiplies its squared offset directly, so the values act as
		/// per-dimension weights.
		/// </summary>
		public double Calculate(Vector x)
		{
			// Rebinds only the local copy; the caller's vector is not changed.
			x = x - _mean;

			double dist = 0;
			for( int i=0;i<x.Size;i++)
			{
				dist += Math.Pow(x[i],2)*_covariance[i];
			}
			return _a*Math.Pow( Math.E ,-(dist/2));
		}
	}
}
