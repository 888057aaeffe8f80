using System;

namespace Maths
{
	/// <summary>
	/// Min-heap held in a 1-based array: slot 0 is never used, and node k has children 2k and 2k+1.
	/// </summary>
	public class Heap
	{
		private const int DEFAULT_CAPACITY = 1000;

		private HeapNode[] _heap;

		//Keep track of the elements in the heap
		private int _count;

		public Heap():this(DEFAULT_CAPACITY)
		{}

		public Heap( int capacity)
		{
			_heap = new HeapNode[capacity];
		}

		private void grow()
		{
			// Doubling _count, which equals the array length when this runs, so every index up to
			// the new count fits.
			HeapNode[] newheap = new HeapNode[ _count*2];
			Array.Copy( _heap, 0, newheap, 0, _count );
			_heap = newheap;
		}
		



		/// <summary>
		/// Inserts a new value into the heap
		/// The value will be stored with a 
		/// specified sorting value.
		/// </summary>
		public void Insert(object o, double score)
		{
			// Incremented first because indexing is 1-based; the new item goes in slot _count.
			_count++;

			//Check and see if we need to grow
			if( _count == _heap.Length )
				grow();

			_heap[ _count ] = new HeapNode( o, score );

			int child = _count;
			int parent = _count/2;

			while( parent >= 1)
			{
				// Ties also move up, so an equal-scored newer item can rise above an older one.
				if( _heap[child].Score <= _heap[parent].Score )
				{
					//swap them
					HeapNode temp = _heap[parent];
					_heap[parent] = _heap[child];
					_heap[child] = temp ;
					child = parent; 
					parent = parent/2;
				}
				else 
				{
					// Zero ends the loop, since parent >= 1 is the loop condition.
					parent = 0;
				}
			}
		}

		public int Count
		{
			get{ return _count; }
		}

		/// <summary>
		/// Returns the top most element
		/// Resorts the heap
		/// </summary>
		/// <returns></returns>
		public HeapNode RemoveRoot()
		{
			//Remove the top element
			HeapNode h = _heap[1];

			//place the last element at the root

			_heap[1] = _heap[_count];

			//Make the count smaller!
			_count--;

			// go through the tree and resort
			int parent = 1;
			int kid = 2;

			while( kid <= _count)
			{
				//Check to see if the second kid is smaller than the first
				if( kid+1 <= _count && _heap[kid+1].Score < _heap[kid].Score )
				{
					//Second kid is smaller
					kid++;
				}

				//Now switch the smallest kid with the parent node if the kid
				//is smaller than the parent
				if( _heap[parent].Score > _heap[kid].Score )
				{
					HeapNode temp = _heap[parent];
					_heap[parent] = _heap[kid];
					_heap[kid] = temp ;
					parent = kid; 
					kid *= 2;
				}
				else 
				{
					// Pushing kid past _count ends the sift-down once the heap order holds.
					kid = _count + 1;
				}
			}
			return h;
		}
	}


	public class HeapNode
	{
		private object _data;
		private double _score;

		public HeapNode()
		{}

		public HeapNode(object data, double score)
		{
			_data = data;
			_score = score;
		}

		public object Data
		{
			get{ return _data; }
			set{ _data = value; }
		}

		public double Score
		{
			get{ return _score; }
			set{ _score = value; }
		}
	}
}
