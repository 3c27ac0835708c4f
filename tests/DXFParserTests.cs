/*
 * Parses plan.dxf and edited copies of it and checks what the parser keeps. Covered are header
 * variables and the static drawing size, table entries and layer colours, and block contents
 * relative to their base points. Also covered are insert attributes, polyline vertices, multiline
 * text pieces, multiline elements and styles, counts of unsupported entity kinds, and the result
 * on text that is not DXF or stops early. Edited copies are built by splicing lines into or
 * cutting lines out of plan.dxf and writing them to temporary files. Parse checks the parser's
 * return value, 1 on success and -1 on failure, before a test reads the parser's lists.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using DXFImport;
using Xunit;

// The parser and the previews share static state (drawing size, layer colours), so these tests run one at a time.
[Collection("DXF")]
public class DXFParserTests
{
    public static string Data(string name)
    {
        return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", name);
    }

    // plan.dxf with these lines added to the DOOR block, whose base point is (10, 10)
    public static string WithInDoorBlock(params string[] extra)
    {
        string[] lines = File.ReadAllLines(Data("plan.dxf"));
        // IndexOf finds the first ENDBLK, which closes DOOR, and the line before it is that
        // block's closing group code; taking lines up to that index puts the extra lines just
        // ahead of it, inside the block.
        int end = Array.IndexOf(lines, "ENDBLK") - 1;
        // GetTempFileName creates an empty file, which WriteAllLines then overwrites.
        string file = Path.GetTempFileName();
        File.WriteAllLines(file, lines.Take(end).Concat(extra).Concat(lines.Skip(end)));
        return file;
    }

    internal static DXFParser Parse(string path, int expected)
    {
        DXFParser parser = new DXFParser();
        using (FileStream stream = File.OpenRead(path))
            Assert.Equal(expected, parser.Parser(stream, 100, 200));
        return parser;
    }

    static DXFDataStructure.DXFElement[] Elements(ArrayList list)
    {
        return list.Cast<DXFDataStructure.DXFElement>().ToArray();
    }

    static DXFDataStructure.TableEntrySet[] Table(DXFParser parser, string name)
    {
        // Single throws unless exactly one table has the name, so a missing or duplicated table
        // fails the test here.
        return parser.listTableNodes.Cast<DXFDataStructure.TableNode>().Single(t => t.strTablename == name)
            .TableEntrySetList.Cast<DXFDataStructure.TableEntrySet>().ToArray();
    }

    static int Rgb(Color colour)
    {
        return colour.ToArgb();
    }

    [Fact]
    public void HeaderKeepsEveryVariableAndTheDrawingSize()
    {
        DXFParser parser = Parse(Data("plan.dxf"), 1);
        DXFDataStructure.HeaderNode[] header = parser.listHeaderNodes.Cast<DXFDataStructure.HeaderNode>().ToArray();
        // The header keeps its variables in file order; EXTMAX at (200, 100) is what the static
        // drawing size is expected to match, 200 wide and 100 high.
        Assert.Equal(new[] { "$ACADVER", "$EXTMIN", "$EXTMAX", "$FILLMODE" }, header.Select(h => h.strVarName));
        Assert.Equal("AC1009", header[0].Data.strName);
        Assert.Equal(200.0, header[2].Data.Coordinates.dxValue);
        Assert.Equal(100.0, header[2].Data.Coordinates.dyValue);
        Assert.Equal(1, header[3].Data.iIntValue);
        Assert.Equal(100, DXFDataStructure.oDXFSize.iDXFHeight);
        Assert.Equal(200, DXFDataStructure.oDXFSize.iDXFWidth);
    }

    [Fact]
    public void NumbersReadTheSameUnderACommaCulture()
    {
        System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
        // de-DE writes decimals with a comma, so a culture-dependent parse could misread 0.5; the
        // culture is thread-wide and is restored in finally for the tests that follow.
        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try
        {
            DXFParser parser = Parse(Data("plan.dxf"), 1);
            DXFDataStructure.HeaderNode extmax = (DXFDataStructure.HeaderNode)parser.listHeaderNodes[2];
            Assert.Equal(200.0, extmax.Data.Coordinates.dxValue);
            Assert.Equal(0.5, Elements(parser.listElementNodes).Single(e => e.strElemName == "ELLIPSE").Data.Ellipse.dRatioMinorToMajor);
        }
        finally
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
        }
    }

    [Fact]
    public void TablesEntriesAndColours()
    {
        DXFParser parser = Parse(Data("plan.dxf"), 1);
        Assert.Equal(new[] { "LTYPE", "LAYER", "STYLE", "BLOCK_RECORD", "MLINESTYLE" },
            parser.listTableNodes.Cast<DXFDataStructure.TableNode>().Select(t => t.strTablename));
        DXFDataStructure.TableEntrySet[] layers = Table(parser, "LAYER");
        // Layers keep file order; WALLS has colour number 1, stored as red.
        Assert.Equal(new[] { "0", "WALLS", "DOORS", "OFF" }, layers.Select(l => l.Entry.Layer.strTablename));
        Assert.Equal(1, layers[1].Entry.Layer.iColorNumber);
        Assert.Equal(Rgb(Color.FromArgb(255, 0, 0)), layers[1].Entry.Layer.iRgbColorNumber);
        Assert.Equal("DASHED", layers[2].Entry.Layer.strLineType);
        // a negative colour marks a layer that is off; its colour is that of the number
        Assert.Equal(-3, layers[3].Entry.Layer.iColorNumber);
        Assert.Equal(Rgb(Color.FromArgb(0, 255, 0)), layers[3].Entry.Layer.iRgbColorNumber);
        // The DASHED pattern has two strokes, a 0.5 dash and a 0.25 gap written as a negative
        // length.
        DXFDataStructure.LtypeTableElement dashed = Table(parser, "LTYPE")[1].Entry.Ltype;
        Assert.Equal(2, dashed.iNumbofstroke_elem);
        Assert.Equal(new[] { 0.5, -0.25 }, dashed.dStrokelem);
        Assert.Equal("STANDARD", Table(parser, "STYLE")[0].Entry.Style.strTablename);
        // The BLOCK_RECORD table is kept even though it has no entries.
        Assert.Empty(Table(parser, "BLOCK_RECORD"));

        DXFDataStructure.DXFElement[] entities = Elements(parser.listElementNodes);
        // by layer: the layer's colour; an explicit colour replaces it
        Assert.True(entities[0].bColorByLayer);
        Assert.Equal(Rgb(Color.FromArgb(255, 0, 0)), entities[0].iRgbColorNumber);
        Assert.False(entities[1].bColorByLayer);
        Assert.Equal(3, entities[1].iColorNumber);
        Assert.Equal(Rgb(Color.FromArgb(0, 255, 0)), entities[1].iRgbColorNumber);
    }

    [Fact]
    public void BlocksHoldTheirHeaderFirstAndInsertsTheirAttributes()
    {
        DXFParser parser = Parse(Data("plan.dxf"), 1);
        DXFDataStructure.DXFElement[] door = Elements(((DXFDataStructure.BlockNode)parser.listBlockNodes[0]).ElementNodeList);
        Assert.Equal(new[] { "BLOCK", "LINE", "ATTDEF" }, door.Select(e => e.strElemName));
        Assert.Equal("DOOR", door[0].Data.Block.strBlockName);
        // Flag 2, which DXF uses for a block holding attribute definitions, matches the ATTDEF the
        // block contains.
        Assert.Equal(2, door[0].Data.Block.iBlockflags);
        // block coordinates are relative to its base point (10,10)
        Assert.Equal(0.0, door[1].Data.Line.StartPoint.dxValue);
        Assert.Equal(10.0, door[1].Data.Line.EndPoint.dyValue);
        Assert.Equal("NO", door[2].Data.Attdef.strTagString);
        DXFDataStructure.DXFElement[] frame = Elements(((DXFDataStructure.BlockNode)parser.listBlockNodes[1]).ElementNodeList);
        // FRAME nests an insert of DOOR ahead of its own circle.
        Assert.Equal(new[] { "BLOCK", "INSERT", "CIRCLE" }, frame.Select(e => e.strElemName));
        Assert.Equal("DOOR", frame[1].Data.Insert.strBlockName);

        DXFDataStructure.DXFElement[] inserts = Elements(parser.listElementNodes).Where(e => e.strElemName == "INSERT").ToArray();
        Assert.Equal(2.0, inserts[0].Data.Insert.dXSizeFactor);
        Assert.Equal(1, inserts[0].Data.Insert.iAttributesFollow);
        // Single also proves that the first insert carries exactly one attribute.
        DXFDataStructure.Attrib attrib = (DXFDataStructure.Attrib)inserts[0].Data.Insert.Attriblist.Cast<object>().Single();
        Assert.Equal("NO", attrib.strAttribTag);
        Assert.Equal("D1", attrib.strDefaultValue);
        // The attribute of a top-level insert keeps drawing coordinates, so its position stays at
        // 150 with no base-point shift.
        Assert.Equal(150.0, attrib.Position.dxValue);
        Assert.Equal("FRAME", inserts[1].Data.Insert.strBlockName);
        Assert.Equal(1.0, inserts[1].Data.Insert.dYSizeFactor);
        Assert.Empty(inserts[1].Data.Insert.Attriblist);
    }

    [Fact]
    public void BlockDirectionsAreNotShiftedByTheBasePoint()
    {
        // the drawing's own ELLIPSE and MLINE, copied into the DOOR block (base point (10, 10))
        string[] lines = File.ReadAllLines(Data("plan.dxf"));
        // Returns one entity's lines: from the group code line just before its name up to, but not
        // including, the next "  0" found from two lines past that start.
        Func<string, string[]> entity = name =>
        {
            int start = Array.IndexOf(lines, name) - 1;
            return lines.Skip(start).Take(Array.IndexOf(lines, "  0", start + 2) - start).ToArray();
        };
        DXFParser parser = Parse(WithInDoorBlock(entity("ELLIPSE").Concat(entity("MLINE")).ToArray()), 1);
        DXFDataStructure.DXFElement[] door = Elements(((DXFDataStructure.BlockNode)parser.listBlockNodes[0]).ElementNodeList);
        DXFDataStructure.DXFElement ellipse = door.Single(e => e.strElemName == "ELLIPSE");
        // Points are shifted by the base point but direction vectors are not: the ellipse centre x
        // reads 50 in the block while its major-axis end, relative to the centre, stays (10, 0).
        Assert.Equal(50.0, ellipse.Data.Ellipse.Center.dxValue);
        Assert.Equal(new[] { 10.0, 0.0 }, new[] { ellipse.Data.Ellipse.MajorAxisEndPoint.dxValue, ellipse.Data.Ellipse.MajorAxisEndPoint.dyValue });
        DXFDataStructure.MultiLineVertex vertex = (DXFDataStructure.MultiLineVertex)door.Single(e => e.strElemName == "MLINE").Data.MLine.MultiLineVertexList[0];
        // The first vertex, at x = 120 in the drawing as the MLINE test shows, becomes 120 - 10 =
        // 110, while its edge and miter directions stay unit vectors along x and y.
        Assert.Equal(110.0, vertex.Vertex.dxValue);
        Assert.Equal(new[] { 1.0, 0.0 }, new[] { vertex.EdgeDirectionVector.dxValue, vertex.EdgeDirectionVector.dyValue });
        Assert.Equal(new[] { 0.0, 1.0 }, new[] { vertex.MiterDirectionVector.dxValue, vertex.MiterDirectionVector.dyValue });
    }

    [Fact]
    public void PolylineAndLightweightPolylineVertices()
    {
        DXFDataStructure.DXFElement[] entities = Elements(Parse(Data("plan.dxf"), 1).listElementNodes);
        DXFDataStructure.DXFElement polyline = entities.Single(e => e.strElemName == "POLYLINE");
        Assert.Equal(1, polyline.Data.Polyline.iPolylineflg);
        DXFDataStructure.Vertex[] vertices = polyline.Data.Polyline.VertexList.Cast<DXFDataStructure.Vertex>().ToArray();
        // The three vertices keep file order, tracing (10, 10) to (40, 10) to (40, 30).
        Assert.Equal(new[] { 10.0, 40.0, 40.0 }, vertices.Select(v => v.Location.dxValue));
        Assert.Equal(new[] { 10.0, 10.0, 30.0 }, vertices.Select(v => v.Location.dyValue));
        // groups after a vertex's Y still reach it
        Assert.Equal(new[] { 0.0, 2.0, 0.0 }, vertices.Select(v => v.Location.dZvalue));
        Assert.Equal(new[] { 0.0, 1.0, 0.0 }, vertices.Select(v => v.dAusbuchtung));

        DXFDataStructure.DXFElement light = entities.Single(e => e.strElemName == "LWPOLYLINE");
        // The lightweight polyline's count field must agree with the three vertices read for it.
        Assert.Equal(3, light.Data.Polyline.iScheitelpkte);
        vertices = light.Data.Polyline.VertexList.Cast<DXFDataStructure.Vertex>().ToArray();
        Assert.Equal(new[] { 60.0, 80.0, 80.0 }, vertices.Select(v => v.Location.dxValue));
        Assert.Equal(new[] { 10.0, 10.0, 30.0 }, vertices.Select(v => v.Location.dyValue));
        Assert.Equal(new[] { 0.0, 0.5, 0.0 }, vertices.Select(v => v.dAusbuchtung));
    }

    [Fact]
    public void MTextKeepsEveryPiece()
    {
        DXFDataStructure.DXFElement mtext = Elements(Parse(Data("plan.dxf"), 1).listElementNodes).Single(e => e.strElemName == "MTEXT");
        // The text arrives in two pieces and the trailing space of the first is kept, so joining
        // them gives Hello World.
        Assert.Equal(new[] { "Hello ", "World" }, mtext.Data.MText.MTextValues.Cast<DXFDataStructure.MTextValue>().Select(v => v.strText));
        Assert.Equal(5.0, mtext.Data.MText.dHeight);
    }

    [Fact]
    public void MLineVerticesElementsAndStyle()
    {
        DXFParser parser = Parse(Data("plan.dxf"), 1);
        DXFDataStructure.MultiLine mline = Elements(parser.listElementNodes).Single(e => e.strElemName == "MLINE").Data.MLine;
        // Flag 1, two vertices and two elements per vertex; each element has two parameters, and
        // the first parameters match the style's element offsets.
        Assert.Equal(new[] { 1, 2, 2 }, new[] { mline.iFlag, mline.iVerticesCount, mline.iElementCount });
        DXFDataStructure.MultiLineVertex[] vertices = mline.MultiLineVertexList.Cast<DXFDataStructure.MultiLineVertex>().ToArray();
        Assert.Equal(new[] { 120.0, 180.0 }, vertices.Select(v => v.Vertex.dxValue));
        Assert.Equal(1.0, vertices[1].MiterDirectionVector.dyValue);
        foreach (DXFDataStructure.MultiLineVertex vertex in vertices)
        {
            DXFDataStructure.MultiLineElement[] elements = vertex.MultiLineElementList.Cast<DXFDataStructure.MultiLineElement>().ToArray();
            Assert.Equal(new[] { 0.5, -0.5 }, elements.Select(e => e.dParameter[0]));
            Assert.All(elements, e => Assert.Equal(2, e.iParameterCount));
        }
        DXFDataStructure.MlineStyleTableElement style = Table(parser, "MLINESTYLE").Single().Entry.Mlinestyle;
        Assert.Equal("STANDARD", style.strStylename);
        Assert.Equal(2, style.iElementCount);
        DXFDataStructure.MlineStyleElement[] styleElements = style.MlineStyleElementList.Cast<DXFDataStructure.MlineStyleElement>().ToArray();
        Assert.Equal(new[] { 0.5, -0.5 }, styleElements.Select(e => e.dEleOffset));
        // The second style element's colour 3 becomes green like the layer and entity colours
        // above, while 256 is kept as read.
        Assert.Equal(new[] { 256, 3 }, styleElements.Select(e => e.iEleColor));
        Assert.Equal(Rgb(Color.FromArgb(0, 255, 0)), styleElements[1].iEleRgbColor);
    }

    [Fact]
    public void UnsupportedKindsAreCountedAndSkipped()
    {
        DXFParser parser = Parse(Data("plan.dxf"), 1);
        // Skipped kinds are counted by name, two HATCH and one SPLINE, and none of them appears in
        // the element list, which otherwise keeps file order.
        Assert.Equal(2, parser.nonSupportedElements["HATCH"]);
        Assert.Equal(1, parser.nonSupportedElements["SPLINE"]);
        DXFDataStructure.DXFElement[] entities = Elements(parser.listElementNodes);
        Assert.Equal(new[] { "LINE", "LINE", "INSERT", "INSERT", "POLYLINE", "LWPOLYLINE", "MTEXT", "TEXT", "MLINE", "CIRCLE",
            "ARC", "ELLIPSE", "POINT", "TRACE", "SOLID", "3DFACE" },
            entities.Select(e => e.strElemName));
        // the skipped groups (colours, points, layers) reached none of the elements before them
        Assert.Equal(3, entities[1].iColorNumber);
        Assert.Equal(90.0, entities[1].Data.Line.EndPoint.dyValue);
        Assert.Equal("DOORS", entities[1].strLayerName);
        Assert.Equal(1, entities[4].iColorNumber);
        Assert.Equal(3, entities[4].Data.Polyline.VertexList.Count);
        Assert.Equal(30.0, ((DXFDataStructure.Vertex)entities[5].Data.Polyline.VertexList[2]).Location.dyValue);
    }

    [Fact]
    public void NotADxfOrCutShortReturnsAFailureWithoutThrowing()
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, "This is a plain text file.\nIt has no group codes.\n");
        Assert.Empty(Parse(path, -1).listElementNodes);
        string[] lines = File.ReadAllLines(Data("plan.dxf"));
        // cut is the index of the group code line before the first HATCH, so Take(cut) keeps
        // everything before that entity; the two elements read before it stay in the list although
        // the parse returns -1.
        int cut = Array.IndexOf(lines, "HATCH") - 1;
        File.WriteAllLines(path, lines.Take(cut));
        Assert.Equal(2, Parse(path, -1).listElementNodes.Count);
        // A trailing group code with no value line, and a group code that is not a number, each
        // end the parse with -1 while keeping the same two elements.
        File.WriteAllLines(path, lines.Take(cut).Concat(new[] { "  8" }));
        Assert.Equal(2, Parse(path, -1).listElementNodes.Count);
        File.WriteAllLines(path, lines.Take(cut).Concat(new[] { "eight", "WALLS", "  0", "EOF" }));
        Assert.Equal(2, Parse(path, -1).listElementNodes.Count);
    }
}
