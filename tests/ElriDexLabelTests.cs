/*
 * Paints the rotated label into a 120 x 120 bitmap at 0, 60 and 150 degrees and turns each bitmap
 * into a mask where any pixel differing from the top-left one is '#'. Text must show at 0 and 150
 * degrees, and all three masks must differ.
 */
using System.Drawing;
using Xunit;

public class ElriDexLabelTests
{
    static Bitmap Paint(double angle)
    {
        ElriDexLabel.ElriDexLabel label = new ElriDexLabel.ElriDexLabel();
        label.Size = new Size(120, 120);
        label.Text = "Rotated";
        label.RotationAngle = angle;
        Bitmap bitmap = new Bitmap(120, 120);
        label.DrawToBitmap(bitmap, new Rectangle(0, 0, 120, 120));
        return bitmap;
    }

    static string Pixels(Bitmap bitmap)
    {
        System.Text.StringBuilder text = new System.Text.StringBuilder();
        for (int y = 0; y < bitmap.Height; y++)
            for (int x = 0; x < bitmap.Width; x++)
                text.Append(bitmap.GetPixel(x, y).ToArgb() == bitmap.GetPixel(0, 0).ToArgb() ? '.' : '#');
        return text.ToString();
    }

    [Fact]
    public void PaintedTextChangesWithTheAngleInBothBranches()
    {
        string flat = Pixels(Paint(0)), steep = Pixels(Paint(60)), back = Pixels(Paint(150));
        Assert.Contains('#', flat);
        Assert.Contains('#', back);
        Assert.NotEqual(flat, steep);
        Assert.NotEqual(steep, back);
        Assert.NotEqual(flat, back);
    }
}
