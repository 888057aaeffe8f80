using System;
using System.Collections;

namespace Maths
{
	public class KDTree
	{
		/// <summary>
		/// Caps how many leaves one branch-and-bound search may visit, trading exactness for time.
		/// </summary>
		private const int EMAX = 100;

		private KDNode _root;
		private int _count;

		/// <summary>
		/// Reset per query in NearestNeighboor; _tests is never reset and keeps adding up across
		/// queries.
		/// </summary>
		private int _visited; //Number of nodes or samples visited
		private int _tests; //Number of tests performed

		public KDTree(ArrayList values, int leafSize)
		{
			// Split increments _count once per non-empty node, so _count is the node total after
			// building.
			_root = split( new KDNode(), values, leafSize);
		}

		public KDNode Root
		{
			get{ return _root; }
			set{ _root = value; }
		}

		public int Count
		{
			get{ return _count; }
			set{ _count = value; }
		}

		public Vector NearestNeighboor( Vector query )
		{
			// Heap capacity is the node count; the heap grows by itself if more entries are
			// pushed.
			Heap searches = new Heap( _count );
			_visited = 0;

			return nearestNeighbor( _root, query, searches );
		}

		private Vector nearestNeighbor( KDNode node, Vector query, Heap searches )
		{
			//recursivley search the tree

			if( node.Data != null ) //We are at a bottom node
			{
				//Now we get the distance from each sample in the 
				//data to the query vector

				Vector returnValue = Vector.Empty;
				double min_dist = double.MaxValue;
				for(int i=0;i<node.Data.Length;i++)
				{
					//Each element in the data array can be interpreted as a 
					//vector data[i] where i = 0..nsamples
					

					double dist = (node.Data[i] - query).Magnitude;

					if( dist < min_dist )
					{
						min_dist = dist;
						returnValue = node.Data[i];
					}
				}

				//Now to actually guarantee a nearest neightbor we must 
				//visit each node in the searches heap.
				
				while( searches.Count > 0 )
				{
					HeapNode h = searches.RemoveRoot();

					// Scores are the gap to a split plane along one axis, a lower bound on any
					// point beyond it, so a gap above the best distance cannot hold a closer
					// point.
					if( h.Score > min_dist )//We are done!
						break;

					//Now we perform branch and bound search
					//This is where the n space sphear is tested to 
					//see if a better point exists

					//The boundry of the space is judged by the squared distance

					Vector returnVector = branchAndBound((KDNode)h.Data, query, min_dist );

					//If the returned value is not empty we know a better point was found
					//Otherwise a later entry can still hold one
					if( returnVector == Vector.Empty )
						continue;

					//Update min_dist

					double d = (returnVector-query).Magnitude;

					//Enterprising students can simply return when
					// d < whatever threshold we are happy with

					if( d < min_dist )
					{
						min_dist = d;
						returnValue = returnVector;
					}
				}

				return returnValue;
			}

			//Std case
			
			//Obtain info on the split boundry
			double boundry = query[(int)node.Split[0]]; //get the dimension to split over
			double comparePoint = node.Split[1];//get the comparison point for the split
			//get the absoulte distance
			double distance = Math.Abs( boundry-comparePoint );


			// Values equal to the split go right, matching how split() sent values not below the
			// mean right.
			if( boundry < comparePoint )//descide to go left
			{
				//Store the ABSOLUTE value distance from the split
				searches.Insert( node.Right, distance );
				return nearestNeighbor( node.Left, query, searches );
			}
			else//descide to go right
			{
				//Store the ABSOLUTE value distance from the split
				searches.Insert( node.Left, distance );
				return nearestNeighbor( node.Right, query, searches );
			}
		}

		private Vector branchAndBound( KDNode node, Vector query, double min_dist )
		{
			if( _visited >= EMAX )
				return Vector.Empty;

			if( node.Data != null ) //We are at a data node!!!
			{
				_visited++;

				//Proccess this info
				//Check distance from data to query vector
				//Return best match

				Vector returnValue = Vector.Empty;
				for(int i=0;i<node.Data.Length;i++)
				{
					double dist = (node.Data[i] - query).Magnitude;
					_tests++;//Performed a comparision

					// Only points that beat the caller's bound are returned, so empty means no
					// improvement here.
					if( dist < min_dist )
					{
						min_dist = dist;
						returnValue = node.Data[i];
					}
				}

				return returnValue;
			}

			//Std case

			//Obtain info on the split boundry
			double boundry = query[(int)node.Split[0]]; //get the dimension to split over
			double comparePoint = node.Split[1];//get the comparison point for the split
			//get the absoulte distance
			double distance = Math.Abs( boundry-comparePoint );

			Vector temp1, temp2;
			temp1 = temp2 = Vector.Empty;
			
			if( boundry < comparePoint )
			{
				// min_dist is passed by value, so a better point found here does not tighten the
				// bound for the other side.
				temp1 = branchAndBound( node.Left, query, min_dist );
				
				//Determine if a boundry intersects the circle at the center formed 
				//by the boundry ( the split dimension! distance <= boundry
				if( distance < min_dist  )
				{
					//We can see other nodes
					temp2 = branchAndBound( node.Right, query, min_dist );
				}
			}
			else
			{
				temp2 = branchAndBound( node.Right, query, min_dist );
				//Determine if a boundry intersects the circle at the center formed 
				//by the boundry ( the split dimension! distance <= boundry
				if( distance < min_dist  )
				{
					//We can see other nodes
					temp1 = branchAndBound( node.Left, query, min_dist );
				}
			}
			
			//determine the return value increase the min_dist variable
			//if a better match is found

			if( temp1 != Vector.Empty && temp2 != Vector.Empty )
			{
				//Calculate which one was closer!!!
				double dist1 = (temp1 - query).Magnitude;
				double dist2 = (temp2 - query).Magnitude;
				_tests++;
				if( dist1 < dist2 )
					return temp1;
				else
					return temp2;
			}
			else if( temp1 != Vector.Empty )
				return temp1;
			else if( temp2 != Vector.Empty )
				return temp2;
			else
				return Vector.Empty;
		}
		
		private KDNode split(KDNode node, ArrayList values, int leafSize)
		{
			//if we have nothing then return a null node
			if( values.Count == 0 )
				return null;

			_count++;

			//If we cannot split then we are a leaf node
			if( values.Count <= leafSize )
			{
				node.Data = (Vector[])(values.ToArray(typeof(Vector)));
				return node;
			}
			//we need to find how we are splitting the data
			//we are forming a splitting boundry across the 
			//dimension of the sample with the most variance
			//(not including class dimension. for classification!

			int dimension = 0; //which dimension to split over
			double maxRange = double.MinValue; //Range of the data
			for(int i=0, c=((Vector)values[0]).Size;i<c;i++)
			{
				//loop over the range of the dimension

				double minValue, maxValue;
				minValue = double.MaxValue;
				maxValue = double.MinValue;
				foreach(Vector v in values)
				{
					if( v[i] < minValue)
						minValue = v[i];
					if( v[i] > maxValue)
						maxValue = v[i];
				}

				// Example: values 2, 5 and 9 give a range of 9 - 2 = 7; the widest-range dimension
				// is split.
				double range = maxValue-minValue;
				if( range > maxRange )
				{
					maxRange = range;
					dimension = i;
				}
			}

			//Now we have our split boundry we need to obtain a value
    		//for the comparrison point.

			//We use the mean
			double mean = 0;
			foreach( Vector v in values )
				mean += v[dimension];
			// Splitting at the mean: 1, 2 and 9 give mean 4, so {1,2} go left and {9} right.
			mean/=values.Count;

			//Now we do our split :)
			ArrayList left = new ArrayList();
			ArrayList right = new ArrayList();
			foreach(Vector v in values)
			{
				if( v[dimension] < mean )
					left.Add(v);
				else
					right.Add(v);
			}

			// Equal points cannot be divided: one side gets them all, so they become one leaf
			// that holds them all, even past leafSize.
			if( left.Count == 0 || right.Count == 0 )
			{
				node.Data = (Vector[])(values.ToArray(typeof(Vector)));
				return node;
			}

			// Stored as (dimension, mean), read back by the searches as Split[0] and Split[1].
			node.Split = new Vector( dimension, mean );
			node.Left = split( new KDNode(), left, leafSize );
			node.Right = split( new KDNode(), right, leafSize );

			return node;
		}
	}

	public class KDNode
	{
		private KDNode _left;
		private KDNode _right;
		private Vector[] _data;

		//Dimension, CompareValue
		private Vector _split;

		private Hashtable _info;

		/// <summary>
		/// Data stays null on inner nodes; the searches treat a non-null Data as the leaf marker.
		/// </summary>
		public KDNode()
		{
			_info = new Hashtable();
			_data = null;
			_split = Vector.Empty;
		}

		public KDNode Left
		{
			get{ return _left; }
			set{ _left = value; }
		}

		public KDNode Right
		{
			get{ return _right; }
			set{ _right = value; }
		}

		public Vector Split //Split(dimension, compare)
		{
			get{ return _split; }
			set{ _split = value; }
		}

		public Vector[] Data
		{
			get{ return _data; }
			set{ _data = value; }
		}

		/// <summary>
		/// Allows a user to set some extra data in the node.
		/// </summary>
		public Object this[object key]
		{
			get{ return _info[key]; }
			set{ _info[key] = value; }
		}
	}

}
