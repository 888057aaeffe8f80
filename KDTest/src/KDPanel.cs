/*
 * Paints a KD tree over the panel and either reveals its split lines one at a time or animates a
 * highlight on the stored point nearest a query. Each paint walks the tree from the root, with the
 * whole panel as bounds, cutting the rectangle at every split. It counts splits into _count, which
 * NextStage uses as its ceiling. In nearest-neighbour mode, a 30 ms timer steps every
 * ExpandAnimation, drops the finished ones and repaints. NearestNeighbor makes the nearest point's
 * animation grow and all others shrink.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Maths;

namespace KDTest
{
	public enum KDPanelMode
	{
		Build,
		NearestNeighbor
	}
	
	public class KDPanel : System.Windows.Forms.UserControl
	{
		private static readonly Brush POINT_BRUSH = Brushes.Black;
		private static readonly Brush SELECT_BRUSH = Brushes.Red;

		/// <summary>
		/// Animation steps and dot diameters; MIN_SIZE is also the diameter of every plotted point.
		/// </summary>
		private const int		STEPS = 15;
		private const float MIN_SIZE = 10;
		private const float MAX_SIZE = 20;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Timer timer;

		private ArrayList			_animations;
		private KDTree				_tree;
		/// <summary>
		/// Number of split lines shown in build mode, counted in traversal order.
		/// </summary>
		private int						_stage;
		/// <summary>
		/// Splits visited during the last paint.
		/// </summary>
		private int						_count;
		private KDPanelMode		_mode;

		public KDPanel()
		{
			InitializeComponent();
			
			_animations =	new ArrayList();
			_mode 			=	KDPanelMode.Build;

			SetStyle( ControlStyles.DoubleBuffer | 
				ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint,true);
		}

		public KDPanelMode Mode {
			get {
				return _mode;
			}
			set {
				_mode = value;

				// Leaving nearest-neighbour mode stops the timer and discards highlights, so
				// build-mode painting starts clean.
				if (_mode == KDPanelMode.Build) {
					timer.Stop();
					_animations.Clear();
					Refresh();
				}
				else {
					Refresh();
					timer.Start();
				}
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			lock(this)
			{
				// Reset before each walk, because draw increments it once per split node.
				_count = 0;
				Graphics g = e.Graphics;
				
				if (_tree != null)
					draw(_tree.Root, g, new Rectangle(0, 0, Width, Height));
				
				if (Mode == KDPanelMode.NearestNeighbor) {
					foreach (ExpandAnimation ea in _animations) {
						ea.Draw(g);
					}
				}
			}
		}

		public void NextStage()
		{
			_stage++;
			// Capped at the split count of the last paint so extra clicks do not build up steps
			// that right-clicks must undo.
			_stage = Math.Min(_stage, _count);
			Refresh();
		}

		public void PreviousStage()
		{
			_stage--;
			_stage = Math.Max(_stage, 0);
			Refresh();
		}

		private void draw(KDNode n, Graphics g, RectangleF bounds)
		{
			// A node with null Data is a split: Split[0] is the axis (0 for x, otherwise y) and
			// Split[1] the coordinate.
			if (n.Data == null) {
				// split
				float split = (float) n.Split[1];
				if (n.Split[0] == 0) {
					// In build mode, a line is drawn only while its pre-order index is below
					// _stage; with _stage 3, the first three splits visited appear. Recursion
					// continues regardless, so all points are still drawn.
					if ((Mode == KDPanelMode.Build && _count < _stage) || Mode == KDPanelMode.NearestNeighbor)
						g.DrawLine(Pens.Black, split, bounds.Top, split, bounds.Bottom);
					
					// Left child gets the part of bounds before the split coordinate, right child
					// the part after it.
					RectangleF left		= new RectangleF(bounds.Left, bounds.Top, split - bounds.Left, bounds.Height);
					RectangleF right	= new RectangleF(split, bounds.Top, bounds.Right - split, bounds.Height); 
					
					_count++;
					draw(n.Left, g, left);
					draw(n.Right, g, right);
				}
				else {
					if ((Mode == KDPanelMode.Build && _count < _stage) || Mode == KDPanelMode.NearestNeighbor)
						g.DrawLine(Pens.Black, bounds.Left, split, bounds.Right, split);
					
					RectangleF left		= new RectangleF(bounds.Left, bounds.Top, bounds.Width, split - bounds.Top);
					RectangleF right	= new RectangleF(bounds.Left, split, bounds.Width, bounds.Bottom - split); 
					
					_count++;
					draw(n.Left, g, left);
					draw(n.Right, g, right);
				}
				
			}
			else {
				// Leaf: each stored point is drawn as a dot.
				foreach (Vector v in n.Data) {
					// Offsets by half of MIN_SIZE to centre the dot on the point.
					float x = (float) v[0] - MIN_SIZE/2;
					float y = (float) v[1] - MIN_SIZE/2;
					g.FillEllipse(POINT_BRUSH, x, y, MIN_SIZE, MIN_SIZE);
				}
			}
		}

		public KDTree Tree {
			get {
				return _tree;
			}
			set {
				lock(this) 
				{
					_tree	=	value;
				}
				// A new tree restarts build stepping from no visible splits.
				_stage	=	0;

				if (Mode == KDPanelMode.Build) {
					Refresh();
				}
				else  {
					// Restarting the timer after clearing drops highlights that belonged to the
					// previous tree's points.
					timer.Stop();
					_animations.Clear();
					timer.Start();
				}
			}
		}

		public void NearestNeighbor(Vector query)
		{
			Vector	nn = _tree.NearestNeighboor(query);
			bool		found = false;
			
			foreach (ExpandAnimation ea in _animations) {
				// An animation belongs to the result if its centre equals the point's coordinates
				// exactly.
				if (ea.X == nn[0] && ea.Y == nn[1]) {
					found = true;
					ea.StartExpand();
				}
				else {
					ea.StartDecrease();
				}
			}
			
			// No animation for this point yet, so one is created already expanding.
			if (!found) {
				ExpandAnimation ea = new ExpandAnimation(SELECT_BRUSH, POINT_BRUSH, (float) nn[0], (float) nn[1], MIN_SIZE, MAX_SIZE, STEPS);
				ea.StartExpand();
				_animations.Add(ea);
			}
			
			Refresh();
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timer = new System.Windows.Forms.Timer(this.components);
			// 
			// timer
			// 
			this.timer.Interval = 30;
			this.timer.Tick += new System.EventHandler(this.timer_Tick);
			// 
			// KDPanel
			// 
			this.Name = "KDPanel";
			this.Size = new System.Drawing.Size(368, 320);

		}
		#endregion

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void timer_Tick(object sender, System.EventArgs e)
		{
			// Removal is deferred to a second list because an ArrayList cannot be changed while it
			// is being enumerated.
			ArrayList toRemove = new ArrayList();

			foreach (ExpandAnimation ea in _animations) {
				ea.Increment();
				// Shrunk-back animations are collected here and removed after the loop.
				if (ea.Disposable)
					toRemove.Add(ea);
			}

			foreach (ExpandAnimation ea in toRemove) 
				_animations.Remove(ea);

			Refresh();
		}
	}
}
