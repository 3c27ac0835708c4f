/*
 * Label control that keeps its own text and angle, repaints whenever either changes, and in
 * OnPaint moves and rotates the Graphics origin before drawing the text there.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ElriDexLabel
{
	/// <summary>
	/// Label that draws its text rotated by a given angle.
	/// </summary>
	public class ElriDexLabel : System.Windows.Forms.Label
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}

		private double rotationAngle;
		/// <summary>
		/// Backs the Text override; the value is kept here and not passed to the base Label.
		/// </summary>
		private string text;

		public ElriDexLabel()
		{
			InitializeComponent();

			rotationAngle = 0.0;
            this.Size = new Size(105,12);
		}

		[Category("Appearance"), Description("Rotation Angle")]
		public double RotationAngle
		{
			get
			{
				return(rotationAngle);
			}
			set
			{
				rotationAngle = value;
				// Invalidate queues a repaint, so OnPaint redraws with the new angle.
				this.Invalidate();
			}
		}

		[Category("Appearance"),Description("Display Text")]
		public override string Text 
		{
			get
			{
				return(text);
			}
			set
			{
				text = value;
				this.Invalidate();
			}
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics graph = e.Graphics;
			Brush brush = new SolidBrush(this.ForeColor);
			float width = graph.MeasureString(text,this.Font).Width;
			float height = graph.MeasureString(text,this.Font).Height;
			// Degrees to radians, e.g. 90 becomes π/2.
			double angle = rotationAngle / 180.0 * Math.PI;
			if (rotationAngle <= 90)
			{
				// At 0 degrees sin is 0 and cos is 1, so the text starts at (client width − text
				// width) / 4.
				graph.TranslateTransform((this.ClientRectangle.Width + (float)(height * Math.Sin(angle)) - (float)(width * Math.Cos(angle))) / 4,0);}
				else
				{
					// Angles above 90 anchor the origin at nine tenths of the width and one
					// twentieth of the height.
					graph.TranslateTransform(this.ClientRectangle.Width - this.ClientRectangle.Width / 10,this.ClientRectangle.Height / 20);
				}
				// Rotation follows the translation, so the text turns about the shifted origin.
				graph.RotateTransform((float)rotationAngle);
				graph.DrawString(text,this.Font,brush,0,0);	// draw my string
				brush.Dispose();
		    }
    }
}
