/*
 * Checks how the drawing preview turns parsed blocks into drawing state: which attribute value and
 * width each insert gets, matrices restored after a mirrored and rotated insert, block extents
 * widened by nested circles and bulges, multiline text heights under a comma culture, and lookup
 * of a multiline style by name. Each test parses plan.dxf or an edited copy and wraps the parser's
 * block and table lists in a fresh DrawingPreview. It then points curElement at one element, calls
 * the preview's drawing method, and reads back the lists, matrices or paths that call filled.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Threading;
using DXFImport;
using Xunit;

// Inserts, attributes, multiline text and extents as the preview draws them, fed from the parser as
// HMIGenerator.MakeSymbolForPreview does.
[Collection("DXF")]
public class BlockPreviewTests
{
    /// <summary>
    /// The layer colours go into a static table shared with every other preview, which is why this
    /// class sits in the DXF collection that runs tests one at a time; the preview is given the
    /// parser's own list objects.
    /// </summary>
    static DrawingPreview Preview(DXFParser parser)
    {
        HMIGenerator.htLayer["WALLS"] = Color.Red.ToArgb();
        HMIGenerator.htLayer["DOORS"] = Color.Blue.ToArgb();
        DrawingPreview preview = new DrawingPreview();
        preview.listBlockNodes = parser.listBlockNodes;
        preview.listTableNodes = parser.listTableNodes;
        preview.bImagePreviewSection = true;
        return preview;
    }

    static BlockPreview.MatrixStructure Insert(DrawingPreview preview, DXFDataStructure.DXFElement insert)
    {
        BlockPreview.MatrixStructure matrix = new BlockPreview.MatrixStructure();
        int count = 0;
        // curElement is set before MakeSymbol, which is handed no element of its own, and each
        // call starts from a fresh matrix that is returned for inspection.
        preview.curElement = insert;
        preview.MakeSymbol(matrix, 0, 1, 1, insert.strLayerName, ref count);
        return matrix;
    }

    static DXFDataStructure.DXFElement[] Inserts(DXFParser parser)
    {
        return parser.listElementNodes.Cast<DXFDataStructure.DXFElement>().Where(e => e.strElemName == "INSERT").ToArray();
    }

    static BlockPreview.AttribValue Last(DrawingPreview preview)
    {
        // Reads the most recently added attribute value; with no attribute drawn yet the index is
        // -1 and the cast read throws.
        return (BlockPreview.AttribValue)preview.attribList[preview.attribList.Count - 1];
    }

    [Fact]
    public void AttributesComeFromTheirOwnInsertWithTheStyleWidth()
    {
        DXFParser parser = DXFParserTests.Parse(DXFParserTests.Data("plan.dxf"), 1);
        DrawingPreview preview = Preview(parser);
        DXFDataStructure.DXFElement[] inserts = Inserts(parser);
        Insert(preview, inserts[0]);
        Assert.Equal("D1", Last(preview).strVal);
        Assert.Equal(1f, Last(preview).fWidth);      // STANDARD's width factor, not its slant
        // FRAME holds DOOR without attributes: the definition's default, not the last insert's value
        Insert(preview, inserts[1]);
        Assert.Equal("?", Last(preview).strVal);
        // an insert whose attributes lack the definition's tag
        ((DXFDataStructure.Attrib)inserts[0].Data.Insert.Attriblist[0]).strAttribTag = "OTHER";
        int drawn = preview.attribList.Count;
        Insert(preview, inserts[0]);
        // Exactly one attribute is still drawn for the unmatched tag, and it falls back to the
        // definition's default.
        Assert.Equal(drawn + 1, preview.attribList.Count);
        Assert.Equal("?", Last(preview).strVal);
    }

    static void AssertIdentity(Matrix matrix)
    {
        // Matrix.Elements orders the values m11, m12, m21, m22, dx, dy, so this is the identity
        // with no translation; each value is compared within 0.001 to allow for float rounding.
        float[] identity = { 1, 0, 0, 1, 0, 0 };
        float[] elements = matrix.Elements;
        for (int i = 0; i < 6; i++)
            Assert.True(Math.Abs(identity[i] - elements[i]) < 1e-3, "element " + i + " is " + elements[i]);
    }

    [Fact]
    public void MirroredAndRotatedInsertsUndoTheirTransforms()
    {
        DXFParser parser = DXFParserTests.Parse(DXFParserTests.Data("plan.dxf"), 1);
        DrawingPreview preview = Preview(parser);
        DXFDataStructure.DXFElement[] inserts = Inserts(parser);
        // An X scale of -1 mirrors the block and 90 turns it; once MakeSymbol returns, both
        // matrices must be back to identity and the angle back to 0, so the next element is not
        // drawn in the insert's frame.
        inserts[0].Data.Insert.dXSizeFactor = -1;
        inserts[0].Data.Insert.dTurnAngle = 90;
        BlockPreview.MatrixStructure matrix = Insert(preview, inserts[0]);
        AssertIdentity(matrix.matDrawing);
        AssertIdentity(matrix.matBlock);
        Assert.Equal(0.0, matrix.dAngleOfRotation);
    }

    [Fact]
    public void BlockExtentsHoldCirclesAndBulgesWhereTheyAreInserted()
    {
        // in DOOR: a circle about (20, 0) with radius 2, and a half circle from (0, 30) to (10, 30)
        // bulging up to y = 35; FRAME inserts DOOR at (5, 5)
        string file = DXFParserTests.WithInDoorBlock("  0", "CIRCLE", "  8", "WALLS", " 10", "30.0", " 20", "10.0", " 40", "2.0",
            "  0", "LWPOLYLINE", "  8", "WALLS", " 90", "2", " 70", "0", " 10", "10.0", " 20", "40.0", " 42", "-1.0", " 10", "20.0", " 20", "40.0");
        DXFParser parser = DXFParserTests.Parse(file, 1);
        Insert(Preview(parser), Inserts(parser)[1]);
        DXFDataStructure.BlockElement frame = ((DXFDataStructure.DXFElement)((DXFDataStructure.BlockNode)parser.listBlockNodes[1]).ElementNodeList[0]).Data.Block;
        // With DOOR placed at (5, 5) inside FRAME, the circle's right edge is 20 + 5 + 2 = 27 and
        // the top of the bulge is 35 + 5 = 40.
        Assert.Equal(27.0, frame.dMaxX, 3);
        Assert.Equal(40.0, frame.dMaxY, 3);
        Assert.Equal(-3.0, frame.dMinX, 3);      // FRAME's own circle
    }

    [Fact]
    public void MTextFontOptionsAndHeightsAreDrawnInAnyCulture()
    {
        DXFParser parser = DXFParserTests.Parse(DXFParserTests.Data("plan.dxf"), 1);
        DXFDataStructure.DXFElement mtext = parser.listElementNodes.Cast<DXFDataStructure.DXFElement>().Single(e => e.strElemName == "MTEXT");
        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        // de-DE uses a comma as decimal separator, so a parse that follows the current culture
        // would misread values such as 1.5; the culture belongs to the whole thread and is put
        // back in finally.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            // height 5: the run is 5, 10 or 7.5 high
            foreach (string text in new[] { "\\fArial|b0|i0|c1|p34;A", "\\H2;B", "\\H1.5x;C" })
            {
                mtext.Data.MText.MTextValues = new ArrayList { new DXFDataStructure.MTextValue { strText = text } };
                DrawingPreview preview = Preview(parser);
                preview.curElement = mtext;
                // A bounds height between 1 and 20 accepts 5, 10 and 7.5 but rejects a height
                // scaled by a misread factor such as 15.
                Assert.Equal(0, preview.MakeMultiLineVecText(new BlockPreview.MatrixStructure(), 0, 1, 1, "DOORS"));
                RectangleF bounds = ((ImagePreview.LayerNameInfoList)preview.GraphicsObjectList[0]).graphicsPathObject.GetBounds();
                Assert.InRange(bounds.Height, 1f, 20f);
            }
        }
        finally
        {
            Thread.CurrentThread.CurrentCulture = culture;
        }
    }

    [Fact]
    public void MlineStyleIsFoundPastOtherStyles()
    {
        DXFDataStructure.TableNode table = new DXFDataStructure.TableNode();
        table.strTablename = "MLINESTYLE";
        foreach (string name in new[] { "A", "B", "C" })
        {
            DXFDataStructure.TableEntrySet entry = new DXFDataStructure.TableEntrySet();
            entry.Entry.Mlinestyle.strStylename = name;
            entry.Entry.Mlinestyle.iFlag = 1;
            // Each style's fill colour is its name's character code, so the colour returned for B
            // shows which entry matched, not merely that one did.
            entry.Entry.Mlinestyle.iFillRgbColor = name[0];
            table.TableEntrySetList.Add(entry);
        }
        DrawingPreview preview = new DrawingPreview();
        preview.listTableNodes = new ArrayList { table };
        int colour = 0;
        Assert.True(preview.MlineStyleFill("B", ref colour));
        Assert.Equal('B', colour);
    }
}
