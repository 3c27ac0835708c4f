/*
 * Drives the export end to end and checks the images it leaves on disk. HMIGenerator.StartExport
 * reads a DXF file, reports a status, layer list and skipped kinds, and writes JPEG images that
 * are read back pixel by pixel. ImagePreview's per-layer drawing, zooming, saving, recolouring and
 * path serialisation are also called directly on lines drawn by hand. Expected colours come from
 * the static layer table, and each test writes into its own temporary folder.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using DXFImport;
using Xunit;

[Collection("DXF")]
public class DXFExportTests
{
    static readonly int Red = Color.FromArgb(255, 0, 0).ToArgb(), Blue = Color.FromArgb(0, 0, 255).ToArgb();

    static string Folder()
    {
        // A fresh GUID in the name gives each call an empty folder of its own.
        string folder = Path.Combine(Path.GetTempPath(), "dxf-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    static int Pixel(string file, int x, int y)
    {
        // The Bitmap is disposed at once because GDI+ keeps an image file locked while the Bitmap
        // that loaded it is alive.
        using (Bitmap image = new Bitmap(file))
            return image.GetPixel(x, y).ToArgb();
    }

    static Size SizeOf(string file)
    {
        using (Bitmap image = new Bitmap(file))
            return image.Size;
    }

    // plan.dxf spans 0..200 x 0..100, so at 400 x 200 a point (x, y) lands on pixel (2x + 1, 2(100 - y) + 1).
    [Fact]
    public void StartExportDrawsEveryLayerInItsColour()
    {
        string folder = Folder();
        HMIGenerator generator = new HMIGenerator();
        Assert.True(generator.StartExport(DXFParserTests.Data("plan.dxf"), folder, "plan", 400, 200));
        Assert.Equal(0, generator.ImportStatus);
        Assert.Equal(new object[] { "0", "WALLS", "DOORS", "OFF" }, generator.alListOfLayers.ToArray());
        Assert.Equal(2, generator.nonSupportedElements["HATCH"]);
        string image = Path.Combine(folder, "plan.jpg");
        Assert.Equal(new Size(400, 200), SizeOf(image));
        Assert.Equal(new Size(90, 70), SizeOf(Path.Combine(folder, "plan_BV.jpg")));
        Assert.False(File.Exists(Path.Combine(folder, "plan_.jpg")));
        Assert.Equal(Red, Pixel(image, 100, 101));      // LINE on WALLS along y = 50
        Assert.Equal(Blue, Pixel(image, 201, 40));      // LINE on DOORS at x = 100 (its own colour is green)
        // Pixel (321, 41) maps back to the point (160, 80) under the 2x scale.
        Assert.Equal(Blue, Pixel(image, 321, 41));      // the DOOR block inserted at (150, 70), scale 2
        Assert.Equal(Red, Pixel(image, 301, 160));      // MLINE element, offset 0.5 along its miter
        Assert.Equal(Red, Pixel(image, 61, 111));       // top of the ARC about (30, 40), radius 5
        Assert.Equal(Blue, Pixel(image, 331, 191));     // SOLID edge along y = 5
        Assert.Equal(Red, Pixel(image, 371, 141));      // 3DFACE edge along y = 30
        // Pixel (200, 180) is the point (99.5, 10.5), which no layer's geometry passes through.
        Assert.Equal(0, Color.FromArgb(Pixel(image, 200, 180)).A);   // nothing drawn there
    }

    [Fact]
    public void LayerListDrawsOnlyThoseLayers()
    {
        string folder = Folder();
        HMIGenerator generator = new HMIGenerator();
        Assert.True(generator.StartExport(DXFParserTests.Data("plan.dxf"), folder, "doors", 400, 200, new[] { "DOORS" }));
        string image = Path.Combine(folder, "doors.jpg");
        Assert.Equal(Blue, Pixel(image, 201, 40));
        Assert.Equal(0, Color.FromArgb(Pixel(image, 100, 101)).A);
        // the same generator without a list draws every layer again
        Assert.True(generator.StartExport(DXFParserTests.Data("plan.dxf"), folder, "all", 400, 200));
        Assert.Equal(Red, Pixel(Path.Combine(folder, "all.jpg"), 100, 101));
    }

    [Fact]
    public void NoEntitiesOrNoDxfGiveStatusTwoAndCutShortStatusOne()
    {
        string folder = Folder(), file = Path.Combine(folder, "in.dxf");
        string[] lines = File.ReadAllLines(DXFParserTests.Data("plan.dxf"));
        string[][] cases =
        {
            lines.Take(Array.IndexOf(lines, "ENTITIES") + 1).Concat(new[] { "  0", "ENDSEC", "  0", "EOF" }).ToArray(),
            new[] { "AutoCAD Binary DXF", "\u001a" },
            lines.Take(Array.IndexOf(lines, "HATCH") - 1).ToArray(),
            lines.Take(Array.IndexOf(lines, "HATCH") - 1).Concat(new[] { "eight", "WALLS", "  0", "EOF" }).ToArray(),
        };
        int[] statuses = { 2, 2, 1, 1 };
        for (int i = 0; i < cases.Length; i++)
        {
            File.WriteAllLines(file, cases[i]);
            HMIGenerator generator = new HMIGenerator();
            Assert.False(generator.StartExport(file, folder, "out", 400, 200));
            Assert.Equal(statuses[i], generator.ImportStatus);
            Assert.False(File.Exists(Path.Combine(folder, "out.jpg")));
        }
    }

    static ImagePreview Preview()
    {
        // The drawing size and layer colours are static, so these values hold for every preview
        // until another test sets them; with fMaxY 50 the y axis is flipped, putting y = 25 on row
        // (50 - 25) + 1 = 26.
        DXFDataStructure.oDXFSize.iDXFWidth = 100;
        DXFDataStructure.oDXFSize.iDXFHeight = 50;
        HMIGenerator.htLayer["WALLS"] = Red;
        HMIGenerator.htLayer["DOORS"] = Blue;
        ImagePreview preview = new ImagePreview();
        preview.fMaxY = 50;
        preview.DrawLine("WALLS", 0, 25, 90, 25, 0);    // row 26
        preview.DrawLine("DOORS", 50, 0, 50, 40, 0);    // column 51
        return preview;
    }

    [Fact]
    public void LayerImagesAreSavedZoomedAndRedrawnInANewColour()
    {
        string name = "layers" + Guid.NewGuid().ToString("N");
        ImagePreview preview = Preview();
        // ZoomImage(2) doubles the 100 x 50 layer images to 200 x 100, moving the WALLS row to 52
        // and the DOORS column to 102.
        preview.ZoomImage(2);
        // Only the file name of the .dxf path is used, and the layer images land as
        // <name>-<layer>.jpg in the working directory; hence the relative names read back here and
        // deleted in finally.
        preview.SaveImagesinJPEG(Path.Combine(Folder(), name + ".dxf"), "");
        string walls = name + "-WALLS.jpg", doors = name + "-DOORS.jpg";
        try
        {
            Assert.Equal(new Size(200, 100), SizeOf(walls));
            Assert.Equal(Red, Pixel(walls, 20, 52));
            Assert.Equal(0, Color.FromArgb(Pixel(walls, 102, 40)).A);
            Assert.Equal(Blue, Pixel(doors, 102, 40));
            // Recolouring WALLS from red to blue rewrites only that layer's image; the DOORS image
            // keeps its own blue line.
            preview.ReSaveImagesinJPEG("WALLS", Red, Blue);
            Assert.Equal(Blue, Pixel(walls, 20, 52));
            Assert.Equal(Blue, Pixel(doors, 102, 40));
        }
        finally
        {
            File.Delete(walls);
            File.Delete(doors);
        }
    }

    [Fact]
    public void SerializedLayerPathsReadBack()
    {
        ImagePreview preview = Preview();
        PointF[] points = ((ImagePreview.LayerNameInfoList)preview.GraphicsObjectList[0]).graphicsPathObject.PathPoints;
        preview.strTempJpgImgDir = Folder();
        // The directory part of the .dxf path plays no part: the stored path is the temporary
        // folder plus plan-WALLS, and reading it back must give the same points and one type per
        // point.
        preview.SaveAndSerializeGraphicsPath(Path.Combine("any", "plan.dxf"));
        string stored = ((ImagePreview.LayerNameInfoList)preview.GraphicsObjectList[0]).strPathDataFileName;
        Assert.Equal(Path.Combine(preview.strTempJpgImgDir, "plan-WALLS"), stored);
        LayerGraphicsData data = preview.DeSerializeNow(stored);
        Assert.Equal(points, data.pathPoints);
        Assert.Equal(points.Length, data.pathTypes.Length);
    }
}
