/*
 * Drives the KD tree demo form and panel through Windows Forms. The tests check the panel's state
 * and also what it paints, by rendering the control to a bitmap and reading single pixels. Build
 * mode is stepped forward and back through the tree's splits. Nearest-neighbour mode is checked
 * for where the red marker lands and for its timer-driven growth, which needs the message pump run
 * by hand.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using KDTest;
using Maths;
using Xunit;

namespace Tests
{
	public class KDTestTests
	{
		/// <summary>
		/// A node with non-null Data counts as a leaf; any other node is followed into both
		/// children, so the sum covers every stored point.
		/// </summary>
		private static int countPoints( KDNode n )
		{
			if( n.Data != null )
				return n.Data.Length;
			return countPoints( n.Left ) + countPoints( n.Right );
		}

		private static Color pixel( Control c, int x, int y )
		{
			// Draws the control off screen at full size and reads one pixel in the control's own
			// coordinates; the bitmap is disposed after each read.
			using( Bitmap b = new Bitmap( c.Width, c.Height ) )
			{
				c.DrawToBitmap( b, new Rectangle( 0, 0, c.Width, c.Height ) );
				return b.GetPixel( x, y );
			}
		}

		/// <summary>
		/// Lets the panel's timer run until the pixel has the colour wanted or two seconds pass.
		/// </summary>
		private static Color waitFor( Control c, int x, int y, Color wanted )
		{
			DateTime end = DateTime.Now.AddSeconds( 2 );
			Color now = pixel( c, x, y );
			// Compares ARGB values because Color equality also compares names, and Color.Red would
			// not equal the same colour read back from a bitmap.
			while( now.ToArgb() != wanted.ToArgb() && DateTime.Now < end )
			{
				// Pumps pending messages so the panel's timer ticks and repaints happen on this
				// thread between reads.
				Application.DoEvents();
				Thread.Sleep( 10 );
				now = pixel( c, x, y );
			}
			return now;
		}

		/// <summary>
		/// Points (10,10), (50,50) and (90,10) with leaf size 1 split at x = 50, then at x = 70.
		/// </summary>
		private static KDPanel showPanel( Form f )
		{
			KDPanel panel = new KDPanel();
			panel.Size = new Size( 100, 100 );
			f.Controls.Add( panel );
			f.Show();
			panel.Tree = new KDTree( new ArrayList{ new Vector(10,10), new Vector(50,50), new Vector(90,10) }, 1 );
			return panel;
		}

		[Fact]
		public void WindowStartsWithOneHundredPointsInBuildMode()
		{
			using( KDDemoForm f = new KDDemoForm() )
			{
				f.Show();
				KDPanel panel = (KDPanel)f.Controls.Find( "kdPanel", true )[0];

				Assert.Equal( "KD Tree Demo", f.Text );
				Assert.Equal( KDPanelMode.Build, panel.Mode );
				// A fresh form starts out holding 100 points spread over the tree's leaves.
				Assert.Equal( 100, countPoints( panel.Tree.Root ) );
			}
		}

		[Fact]
		public void PlotGivesANewTreeInBuildMode()
		{
			using( KDDemoForm f = new KDDemoForm() )
			{
				f.Show();
				KDPanel panel = (KDPanel)f.Controls.Find( "kdPanel", true )[0];
				((RadioButton)f.Controls.Find( "nnRB", true )[0]).Checked = true;
				((NumericUpDown)f.Controls.Find( "pointCountNUD", true )[0]).Value = 20;
				((NumericUpDown)f.Controls.Find( "leafSizeNUD", true )[0]).Value = 20;

				((Button)f.Controls.Find( "plotB", true )[0]).PerformClick();

				// Plotting returns the panel to Build mode even though the nearest-neighbour
				// option was checked.
				Assert.Equal( KDPanelMode.Build, panel.Mode );
				// Twenty points with leaf size 20 make one leaf.
				Assert.Equal( 20, panel.Tree.Root.Data.Length );
			}
		}

		[Fact]
		public void BuildModeStepsThroughTheSplits()
		{
			using( Form f = new Form() )
			{
				KDPanel panel = showPanel( f );
				int black = Color.Black.ToArgb();

				// The first stage draws the x = 50 split. y = 70 sits below every dot at y 10 and
				// 50, so only split lines can turn these pixels black.
				panel.NextStage();
				Assert.Equal( black, pixel( panel, 50, 70 ).ToArgb() );
				Assert.NotEqual( black, pixel( panel, 70, 70 ).ToArgb() );

				// Clicks past the last split build up nothing.
				for( int i=0;i<5;i++)
					panel.NextStage();
				// The x = 70 split is now drawn, and the extra stages have not removed it.
				Assert.Equal( black, pixel( panel, 70, 70 ).ToArgb() );

				// Each step back removes only the most recent split.
				panel.PreviousStage();
				Assert.Equal( black, pixel( panel, 50, 70 ).ToArgb() );
				Assert.NotEqual( black, pixel( panel, 70, 70 ).ToArgb() );
				panel.PreviousStage();
				Assert.NotEqual( black, pixel( panel, 50, 70 ).ToArgb() );
			}
		}

		[Fact]
		public void NearestNeighborModeMarksTheNearestPoint()
		{
			using( Form f = new Form() )
			{
				KDPanel panel = showPanel( f );
				panel.Mode = KDPanelMode.NearestNeighbor;
				// x = 97 lies 7 pixels right of the dot at (90,10): clear of the dot but inside
				// the grown marker. The pixel is sampled before any marker exists.
				Color background = pixel( panel, 97, 10 );

				// Distances from (80,30) are about 22.4 to (90,10) and 36 to (50,50), so (90,10)
				// is marked.
				panel.NearestNeighbor( new Vector( 80, 30 ) );
				Assert.Equal( Color.Red.ToArgb(), pixel( panel, 90, 10 ).ToArgb() );
				// The marker grows past the 10 pixel dot.
				Assert.Equal( Color.Red.ToArgb(), waitFor( panel, 97, 10, Color.Red ).ToArgb() );

				// (10,10) is about 14.1 away and wins. The old point turns back to a black dot,
				// and its grown marker pixel returns to background once the animation settles.
				panel.NearestNeighbor( new Vector( 20, 20 ) );
				Assert.Equal( Color.Red.ToArgb(), pixel( panel, 10, 10 ).ToArgb() );
				Assert.Equal( Color.Black.ToArgb(), pixel( panel, 90, 10 ).ToArgb() );
				Assert.Equal( background.ToArgb(), waitFor( panel, 97, 10, background ).ToArgb() );
			}
		}
	}
}
