using System;
using DotNetMatrix;

namespace Maths
{
	public class MultivariateGaussian
	{
		private Vector _mean;
		private GeneralMatrix _covariance, _inverse;
		private double _det;

		public Vector Mean
		{
			get{ return _mean; }
			set{ _mean = value; }
		}

		public GeneralMatrix Covariance
		{
			get{ return _covariance; }
			set
			{
				_covariance = value; 
				// Inverse and determinant are cached when the covariance is set, so changing the
				// matrix in place leaves them stale.
				_inverse = _covariance.Inverse();
				_det = _covariance.Determinant();
			}
		}

		public double Calculate(Vector x)
		{
			
			// 1/((2*pi)^(n/2)*sqrt(det)) is the normalising factor for n dimensions.
			double temp1 = 1/(Math.Pow(2*Math.PI,x.Size/2.0)*Math.Sqrt(_det));

			Vector diff = x - Mean;

			// ~diff gives a row copy of the column diff, so row*matrix*column is the 1x1 quadratic
			// form.
			double temp2 = ((~diff)*_inverse*diff).Multiply(-.5).GetElement(0,0);

			//This is acceptable when only using this distribution
			//for output values. This comes close to inf when the covariance matrix
			//is thought to be singular, and close to zero when there is a large standard
			//deviation. In this particular application of mulit-gaussian neural networks
			//we can safely assume non of this will happen. 

			return temp1*Math.Pow( Math.E, temp2 );
		}
	}
}
