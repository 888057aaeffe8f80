/*
 * Holds a double array plus an orientation flag that only matters when converting to a
 * DotNetMatrix GeneralMatrix: Vertical becomes an n-by-1 column, Horizontal a 1-by-n row.
 * Arithmetic builds new Vertical vectors, while ~ clones and flips orientation so ~d * M * d
 * yields a 1-by-1 matrix. Equality compares sizes and elements, ignoring orientation.
 */
using System;
using DotNetMatrix;

namespace Maths
{
	public enum VectorOrientation
	{
		Vertical,
		Horizontal
	}
    
	public struct Vector : ICloneable
	{
		private VectorOrientation _orient;
		/// <summary>
		/// Copying the struct copies only this array reference, so an indexer write through one
		/// copy shows in every copy; Clone makes a separate array.
		/// </summary>
		private double[] _elements;

		public Vector( int size )
		{
			_orient = VectorOrientation.Vertical;
			_elements = new double[ size ];
		}

		public Vector( params double[] elements )
		{
			// The caller's array is stored itself, so later changes to it change the vector.
			_elements = elements;
			_orient = VectorOrientation.Vertical;
		}

		public double this[ int index ]
		{
			get{ return _elements[ index ]; }
			set{ _elements[ index ] = value; }
		}

		public void Fill( double fillValue )
		{
			for( int i=0;i<_elements.Length;i++)
			{
				_elements[i] = fillValue;
			}
		}

		public override bool Equals(object obj)
		{
			// Orientation is not compared, so a row and a column with the same elements are equal.
			if( !(obj is Vector) )
				return false;

			Vector v = (Vector)obj;

			if( v.Size != Size  )
				return false;

			bool areEqual = true;
			for(int i=0;i<v.Size;i++)
			{
				if( v[i] != _elements[i] )
				{
					areEqual = false;
					break;
				}
			}
			return areEqual;
		}

		public override int GetHashCode()
		{
			int hash = 0;
			// Multiplying the running hash by 7 makes element order matter; equal vectors produce
			// equal hashes.
			for(int i=0;i<Size;i++)
				hash = 7*hash + 11*(_elements[i].GetHashCode());
			return hash;
		}

		public double Magnitude
		{
			get
			{
				double retVal = 0;
				foreach(double d in _elements )
				{
					retVal += d*d;
				}
				return Math.Sqrt(retVal);
			}
		}

		public static Vector Empty
		{
			// A fresh zero-length vector each call; since == checks size and elements, any
			// zero-length vector equals Empty.
			get{ return new Vector(0); }
		}

		public int Size
		{
			get
			{ 
				return _elements.Length;
			}
		}

		public VectorOrientation Orientation
		{
			get{ return _orient; }
			set{ _orient = value; }
		}

		public override string ToString()
		{
			// A zero-length vector has no element 0 to start from.
			if( Size == 0 )
				return "[]";
			// For elements 1 and 2.5 this builds "[1, 2.5]".
			string ret = string.Format("[{0}",_elements[0]);
			for(int i=1;i<Size;i++)
				ret+=string.Format(", {0}",_elements[i]);
			return ret + "]";
		}

		public object Clone()
		{
			Vector v = new Vector(this.Size);
			for(int i=0; i < this.Size;i++)
				v[i] = this._elements[i];
			v._orient = this._orient;
			 return v;
		}

		#region Operations

		public static Vector Add( Vector lhs, Vector rhs )
		{
			if( lhs.Size != rhs.Size )
				throw new ArgumentException("Vectors must be the same size");
			Vector retVal = new Vector(lhs.Size);
			for( int i=0;i<retVal.Size;i++)
				retVal[i] = lhs[i] + rhs[i];
			return retVal;
		}

		public static Vector Subtract( Vector lhs, Vector rhs)
		{
			// A size mismatch throws from Add after the negated copy is built.
			return Add( lhs, Multiply( -1, rhs ) );
		}

		public static Vector Append( Vector lhs, Vector rhs )
		{
			// No size check is made; [1,2] appended with [3] gives [1,2,3], always Vertical.
			Vector ret = new Vector( lhs.Size + rhs.Size );
			for(int i=0;i<lhs.Size;i++)
				ret[i] = lhs[i];
			for(int i=lhs.Size;i<ret.Size;i++)
				ret[i] = rhs[i-lhs.Size];
			return ret;
		}

		public static double DotProduct( Vector lhs, Vector rhs)
		{
			//This is the scalar value not the matrix operation
			if( lhs.Size != rhs.Size )
				throw new ArgumentException("Vectors must be the same size");
			double retVal = 0;
			for(int i=0;i<lhs.Size;i++)
				retVal += lhs[i]*rhs[i];
			return retVal;
		}

		public static Vector Multiply( double lhs, Vector rhs )
		{
			Vector v = new Vector( rhs.Size );
			for(int i=0;i<v.Size;i++)
				v[i] = lhs*rhs[i];
			return v;
		}

		public static Vector Multiply( Vector lhs, double rhs )
		{
			return Multiply(rhs,lhs);
		}

		#endregion

		#region Vector Operator Overloads

		public static Vector operator +( Vector lhs, Vector rhs )
		{
			return Add( lhs, rhs );
		}

		public static Vector operator -( Vector lhs, Vector rhs )
		{
			return Subtract( lhs, rhs );
		}

		public static double operator ^( Vector lhs, Vector rhs ) //Dot product >:D
		{
			// In C# ^ binds more loosely than + and ==, so wrap dot products in parentheses.
			return DotProduct( lhs, rhs );
		}

		public static Vector operator *( double lhs, Vector rhs )
		{
			return Multiply( lhs, rhs );
		}

		public static Vector operator *( Vector lhs, double rhs )
		{
			return Multiply( lhs, rhs );
		}

		public static bool operator ==( Vector lhs, Vector rhs )
		{
			return lhs.Equals(rhs);
		}

		public static bool operator !=( Vector lhs, Vector rhs )
		{
			return !lhs.Equals(rhs);
		}

		#endregion

		#region Matrix and Vector Operator Overloads

		public static GeneralMatrix operator *(Vector lhs, Vector rhs)
		{
			// GeneralMatrix(values, m) makes an m-row matrix with values.Length/m columns, so 1
			// gives a row and Size gives a column; column times row is an outer product, row times
			// column a 1-by-1 matrix.
			GeneralMatrix A = null;
			if( lhs.Orientation == VectorOrientation.Horizontal )
				A = new GeneralMatrix(lhs._elements, 1);
			else
				A = new GeneralMatrix(lhs._elements, lhs.Size);

			GeneralMatrix B = null;

			if( rhs.Orientation == VectorOrientation.Horizontal )
				B = new GeneralMatrix(rhs._elements, 1);
			else
				B = new GeneralMatrix(rhs._elements, rhs.Size);

			return A.Multiply(B);
		}

		public static GeneralMatrix operator *( Vector lhs, GeneralMatrix rhs )
		{
			GeneralMatrix A = null;
			if( lhs.Orientation == VectorOrientation.Horizontal )
				A = new GeneralMatrix(lhs._elements, 1);
			else
				A = new GeneralMatrix(lhs._elements, lhs.Size);
			return A.Multiply(rhs);
		}

		public static GeneralMatrix operator *( GeneralMatrix lhs, Vector rhs )
		{
			GeneralMatrix A = null;
			if( rhs.Orientation == VectorOrientation.Horizontal )
				A = new GeneralMatrix(rhs._elements, 1);
			else
				A = new GeneralMatrix(rhs._elements, rhs.Size);
			return lhs.Multiply(A);
		}

		public static Vector operator ~( Vector v )
		{
			// Cloning first leaves the operand's orientation unchanged.
			v = (Vector)v.Clone();
			if( v.Orientation == VectorOrientation.Horizontal)
				v.Orientation = VectorOrientation.Vertical;
			else
				v.Orientation = VectorOrientation.Horizontal;
			return v;
		}

		#endregion

		public static Vector operator /(Vector lhs, double rhs)
		{
			// A zero divisor makes the reciprocal infinite, so elements become infinities, or NaN
			// where they were 0.
			return ( 1 / rhs ) * lhs;
		}
	}
}
