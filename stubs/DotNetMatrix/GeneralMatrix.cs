// Stand-in for the DotNetMatrix library, which no registry serves: only the members that Maths
// calls, handing the work on to MathNet.Numerics.
using MathNet.Numerics.LinearAlgebra;

namespace DotNetMatrix
{
	public class GeneralMatrix
	{
		private Matrix<double> _matrix;

		private GeneralMatrix( Matrix<double> matrix )
		{
			_matrix = matrix;
		}

		/// <summary>
		/// m rows, the values packed column by column.
		/// </summary>
		public GeneralMatrix( double[] vals, int m ):this( Matrix<double>.Build.Dense( m, vals.Length/m, vals ) )
		{}

		public GeneralMatrix Multiply( GeneralMatrix B )
		{
			return new GeneralMatrix( _matrix*B._matrix );
		}

		public GeneralMatrix Multiply( double s )
		{
			return new GeneralMatrix( _matrix*s );
		}

		public GeneralMatrix Inverse()
		{
			return new GeneralMatrix( _matrix.Inverse() );
		}

		public double Determinant()
		{
			return _matrix.Determinant();
		}

		public double GetElement( int i, int j )
		{
			return _matrix[i,j];
		}
	}
}
