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
			set
			{
				_covariance = value;
				// The covariance holds the diagonal of the matrix; its reciprocals and the
				// normalising factor are cached when it is set.
				_inverse = new Vector( _covariance.Size );
				double det = 1;
				for( int i=0;i<_covariance.Size;i++)
				{
					_inverse[i] = 1/_covariance[i];
					det *= _covariance[i];
				}
				_a = 1/Math.Sqrt( Math.Pow(2*Math.PI,_covariance.Size)*det );
			}
		}

		/// <summary>
		/// Each squared offset is divided by its variance, the covariance element.
		/// </summary>
		public double Calculate(Vector x)
		{
			// Rebinds only the local copy; the caller's vector is not changed.
			x = x - _mean;

			double dist = 0;
			for( int i=0;i<x.Size;i++)
			{
				dist += Math.Pow(x[i],2)*_inverse[i];
			}
			return _a*Math.Pow( Math.E ,-(dist/2));
		}
	}
}
