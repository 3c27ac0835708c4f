/*
 * Opens a 480 x 160 window holding five rotated labels at 0, 45, 90, 135 and 180 degrees, each 90
 * x 140, and runs the message loop until the window closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

// Example: a small window showing the rotated label at a few angles.
class Program
{
    [STAThread]
    static void Main()
    {
        Form form = new Form();
        form.Text = "ElriDexLabel";
        form.ClientSize = new Size(480, 160);
        double[] angles = { 0, 45, 90, 135, 180 };
        for (int i = 0; i < angles.Length; i++)
        {
            ElriDexLabel.ElriDexLabel label = new ElriDexLabel.ElriDexLabel();
            label.Text = angles[i] + " degrees";
            label.RotationAngle = angles[i];
            // Label i starts at x = 10 + 95i, so the fifth sits at 390 and ends at 480, the form's
            // width.
            label.Location = new Point(10 + i * 95, 10);
            label.Size = new Size(90, 140);
            form.Controls.Add(label);
        }
        Application.Run(form);
    }
}
