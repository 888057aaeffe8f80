/*
 * Hosts a KDPanel with controls for point count, leaf size and mode. On load and on each Plot
 * click, it builds a KDTree from random points and hands it to the panel. In build mode, mouse
 * clicks step through the tree's split lines. In nearest-neighbour mode, mouse movement issues
 * queries. The two radio buttons keep each other exclusive, and each one sets the panel's Mode
 * when it becomes checked.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Maths;

namespace KDTest
{
	public class KDDemoForm : System.Windows.Forms.Form
	{
		private KDPanel kdPanel;
		
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.RadioButton buildRB;
		private System.Windows.Forms.RadioButton nnRB;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown pointCountNUD;
		private System.Windows.Forms.NumericUpDown leafSizeNUD;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button plotB;

		private Random _rand;

		public KDDemoForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.kdPanel = new KDTest.KDPanel();
			this.buildRB = new System.Windows.Forms.RadioButton();
			this.nnRB = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.pointCountNUD = new System.Windows.Forms.NumericUpDown();
			this.leafSizeNUD = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.plotB = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.pointCountNUD)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.leafSizeNUD)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// kdPanel
			// 
			this.kdPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.kdPanel.Location = new System.Drawing.Point(8, -8);
			this.kdPanel.Mode = KDTest.KDPanelMode.Build;
			this.kdPanel.Name = "kdPanel";
			this.kdPanel.Size = new System.Drawing.Size(664, 392);
			this.kdPanel.TabIndex = 0;
			this.kdPanel.Tree = null;
			this.kdPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.kdPanel_MouseMove);
			this.kdPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.kdPanel_MouseDown);
			// 
			// buildRB
			// 
			this.buildRB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.buildRB.Checked = true;
			this.buildRB.Location = new System.Drawing.Point(408, 24);
			this.buildRB.Name = "buildRB";
			this.buildRB.Size = new System.Drawing.Size(88, 24);
			this.buildRB.TabIndex = 1;
			this.buildRB.TabStop = true;
			this.buildRB.Text = "Build Mode";
			this.buildRB.CheckedChanged += new System.EventHandler(this.buildRB_CheckedChanged);
			// 
			// nnRB
			// 
			this.nnRB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.nnRB.Location = new System.Drawing.Point(504, 24);
			this.nnRB.Name = "nnRB";
			this.nnRB.Size = new System.Drawing.Size(144, 24);
			this.nnRB.TabIndex = 2;
			this.nnRB.Text = "Nearest Neighbor Mode";
			this.nnRB.CheckedChanged += new System.EventHandler(this.nnRB_CheckedChanged);
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.label1.Location = new System.Drawing.Point(16, 24);
			this.label1.Name = "label1";
			this.label1.TabIndex = 4;
			this.label1.Text = "Number of Points";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pointCountNUD
			// 
			this.pointCountNUD.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.pointCountNUD.Location = new System.Drawing.Point(120, 24);
			this.pointCountNUD.Maximum = new System.Decimal(new int[] {
																		  10000,
																		  0,
																		  0,
																		  0});
			this.pointCountNUD.Minimum = new System.Decimal(new int[] {
																		  1,
																		  0,
																		  0,
																		  0});
			this.pointCountNUD.Name = "pointCountNUD";
			this.pointCountNUD.Size = new System.Drawing.Size(72, 20);
			this.pointCountNUD.TabIndex = 5;
			this.pointCountNUD.Value = new System.Decimal(new int[] {
																		100,
																		0,
																		0,
																		0});
			// 
			// leafSizeNUD
			// 
			this.leafSizeNUD.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.leafSizeNUD.Location = new System.Drawing.Point(264, 24);
			this.leafSizeNUD.Maximum = new System.Decimal(new int[] {
																		20,
																		0,
																		0,
																		0});
			this.leafSizeNUD.Minimum = new System.Decimal(new int[] {
																		1,
																		0,
																		0,
																		0});
			this.leafSizeNUD.Name = "leafSizeNUD";
			this.leafSizeNUD.Size = new System.Drawing.Size(48, 20);
			this.leafSizeNUD.TabIndex = 6;
			this.leafSizeNUD.Value = new System.Decimal(new int[] {
																	  1,
																	  0,
																	  0,
																	  0});
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.label2.Location = new System.Drawing.Point(192, 24);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 23);
			this.label2.TabIndex = 7;
			this.label2.Text = "Leaf Size";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.plotB);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.pointCountNUD);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.leafSizeNUD);
			this.groupBox1.Controls.Add(this.buildRB);
			this.groupBox1.Controls.Add(this.nnRB);
			this.groupBox1.Location = new System.Drawing.Point(8, 392);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(664, 56);
			this.groupBox1.TabIndex = 8;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Controls";
			// 
			// plotB
			// 
			this.plotB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.plotB.Location = new System.Drawing.Point(328, 24);
			this.plotB.Name = "plotB";
			this.plotB.Size = new System.Drawing.Size(56, 23);
			this.plotB.TabIndex = 8;
			this.plotB.Text = "Plot";
			this.plotB.Click += new System.EventHandler(this.plotB_Click);
			// 
			// KDDemoForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(680, 454);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.kdPanel);
			this.Name = "KDDemoForm";
			this.Text = "KD Tree Demo";
			this.Load += new System.EventHandler(this.KDDemoForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.pointCountNUD)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.leafSizeNUD)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new KDDemoForm());
		}

		private void KDDemoForm_Load(object sender, System.EventArgs e)
		{
			// _rand must exist before getTree runs, so it is created here before the first tree is
			// built.
			_rand = new Random();
			kdPanel.Tree = getTree((int)pointCountNUD.Value);
		}
		
		private KDTree getTree(int numPoints)
		{
			ArrayList points = new ArrayList();
			
			for (int i = 0; i < numPoints; i++)
				points.Add(new Vector(new double[] { 10 + _rand.Next(kdPanel.Width-20), 10+_rand.Next(kdPanel.Height-20) }));
			
			return new KDTree(points, (int) leafSizeNUD.Value);
		}

		private void kdPanel_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Clicks only change the display in build mode: left shows one more split line, right
			// hides one.
			if (kdPanel.Mode == KDPanelMode.Build) {
				if (e.Button == MouseButtons.Left)
					kdPanel.NextStage();
				else if (e.Button == MouseButtons.Right)
					kdPanel.PreviousStage();
			}
		}

		private void plotB_Click(object sender, System.EventArgs e)
		{
			// Checking buildRB first puts the panel in build mode, so the new tree is shown from
			// stage zero with no highlights.
			buildRB.Checked = true;
			kdPanel.Tree = getTree((int)pointCountNUD.Value);
		}

		private void buildRB_CheckedChanged(object sender, System.EventArgs e)
		{
			if (buildRB.Checked) {
				// Unchecking the other button keeps exactly one mode selected even when Checked is
				// set from code.
				nnRB.Checked = false;
				kdPanel.Mode = KDPanelMode.Build;
			}
		}

		private void nnRB_CheckedChanged(object sender, System.EventArgs e)
		{
			if (nnRB.Checked) {
				buildRB.Checked = false;
				kdPanel.Mode	=	KDPanelMode.NearestNeighbor;
			}
		}

		private void kdPanel_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The mouse position in panel coordinates is the query, matching the pixel coordinates
			// the points were generated in.
			if (kdPanel.Mode == KDPanelMode.NearestNeighbor)
				kdPanel.NearestNeighbor(new Vector(new double[] { e.X, e.Y }));
		}
	}
}
