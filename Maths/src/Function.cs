/*
 * Evaluates a one-dimensional Gaussian density, its first and second derivatives behind the shared
 * IFunction interface, and a two-dimensional Laplacian-of-Gaussian kernel that takes x and y
 * directly. Each constructor caches the constant factor and exponent coefficient, so Calculate
 * only expands (x-mean)^2 from the cached mean squared and twice the mean.
 */
using System;

namespace Maths
{

	public interface IFunction
	{
		double Calculate( double d );
	}


	public class Gaussian : IFunction
	{
		//f(x) = a*e^(b(x^2-2mx+m^2)) .. a not equal to 0 && b not equal to 0;
		private double _a, _b, _ms, _2m;

		public Gaussian( double mean, double sigma)
		{
			// For sigma 1 this gives _a = 1/sqrt(2*pi), about 0.3989, and _b = -0.5, so
			// Calculate(mean) returns 0.3989.
			_a = Math.Sqrt(2*Math.PI)*sigma;
			_a = 1/_a;
			_b = -1/(2*sigma*sigma);

			_ms = mean*mean;
			_2m = 2*mean;
		}

		public double Calculate( double x )
		{
			// x*x - 2*mean*x + mean^2 equals (x-mean)^2, so temp is -(x-mean)^2/(2*sigma^2).
			double temp = _b *(x*x - x*_2m + _ms);

			return _a* Math.Pow( Math.E , temp );
		}
	}

	public class Gaussian1 : IFunction
	{
		private double _a, _b, _ms, _2m;

		public Gaussian1( double mean, double sigma)
		{
			// Differentiating the exponent brings down 1/sigma^2, hence sigma cubed here.
			_a = Math.Sqrt(2*Math.PI)*Math.Pow(sigma,3);
			_a = 1/_a;
			_b = -1/(2*sigma*sigma);

			_ms = mean*mean;
			_2m = 2*mean;
		}

		public double Calculate( double x )
		{
			double temp = _b *(x*x - x*_2m + _ms);

			// The factor -(x-mean) makes this the derivative of Gaussian.
			return (_2m/2-x)*_a* Math.Pow( Math.E , temp );
		}
	}

	public class Gaussian2 : IFunction
	{
		private double _a, _b, _ms, _2m;

		public Gaussian2( double mean, double sigma)
		{
			_a = Math.Sqrt(2*Math.PI)*Math.Pow(sigma,3);
			// The minus sign pairs with temp2 so the result is ((x-mean)^2/sigma^2 - 1) times the
			// density over sigma^2.
			_a = -1/_a;
			_b = -1/(2*sigma*sigma);

			_ms = mean*mean;
			_2m = 2*mean;
		}

		public double Calculate( double x )
		{
			double temp1 = _b *(x*x - x*_2m + _ms);
			// 1 + 2b(x-mean)^2 equals 1 - (x-mean)^2/sigma^2, the factor of the second derivative.
			double temp2 = 1 + 2*temp1;
			return temp2*_a*Math.Pow( Math.E , temp1 );
		}
	}

	public class Laplacian
	{
		private double _a,_b;

		public Laplacian( double sigma )
		{
			_a = -1/(Math.PI*Math.Pow(sigma,4));
			_b = -1/(2*sigma*sigma);
		}

		public double Calculate(double x,double y)
		{
			double t = x*x+y*y;

			// At the origin t is 0, so the result is _a, the most negative value.
			return _a*(1+_b*t)*Math.Pow(Math.E, _b*t );
		}
	}
}
