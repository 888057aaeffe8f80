/*
 * Animates a filled circle with a fixed centre that grows in equal steps from a minimum to a
 * maximum diameter while in the expand state, and shrinks back toward the minimum otherwise. Each
 * Increment call moves it one step. Draw paints it with one of two brushes chosen by the current
 * state. Disposable reports when it has returned to the minimum after being stepped at least once.
 */
using System.Drawing;

namespace KDTest
{
	public class ExpandAnimation
	{
		private float _x;
		private float _y;
		private float _size;

		private float _minSize;
		private float _maxSize;
		private float _delta;

		private int _steps;
		private bool _expand;
		private int _current;
		private bool _dispose;

		private Brush _expandB;
		private Brush _decreaseB;

		public ExpandAnimation(Brush expand, Brush decrease, float x, float y, float minSize, float maxSize, int steps)
		{
			_expandB		=	expand;
			_decreaseB	=	decrease;

			_steps	=	steps;

			_x					=	x;
			_y					=	y;
			
			_minSize		=	minSize;
			_maxSize		=	maxSize;

			// Per-step change in diameter; with min 10, max 20 and 15 steps, each step is 10/15 ≈
			// 0.67.
			_delta			=	(maxSize - minSize)/steps;
			_size				=	minSize;
		}

		public void Increment()
		{
			// Marks that a step has happened, so Disposable can only become true after the first
			// Increment.
			_dispose = true;

			if (_expand && _current < _steps) {
				_current += 1;
				_size		+= _delta;
				return;
			}

			if (_current > 0) {
				_current -= 1;
				_size -= _delta;
			}
		}

		public float X 
		{
			get {
				return _x;
			}
		}

		public float Y
		{
			get {
				return _y;
			}
		}

		public bool Expand
		{
			get {
				return _expand;
			}
		}

		public void Draw(Graphics g)
		{
			// The stored position is the centre, so the bounding box starts half the size up and
			// to the left.
			g.FillEllipse(_expand ? _expandB : _decreaseB, _x - _size/2, _y - _size/2, _size, _size);
		}

		public bool Disposable 
		{
			get {
				return _dispose && _current == 0;
			}
		}

		public void StartExpand()
		{
			_expand = true;
		}

		public void StartDecrease()
		{
			_expand = false;
		}
	}
}
