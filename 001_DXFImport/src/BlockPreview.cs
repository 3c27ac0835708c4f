/*
 * Turns DXF entities into preview drawing calls: the caller sets curElement and calls DrawObject,
 * which picks a handler by entity name. Most handlers pick a colour, map the points through the
 * drawing matrix of the MatrixStructure they get, add the preview offsets and call a base-class
 * Draw method. The same points go through the block matrix, and while lInBlock is above zero
 * GetBlockDimensions widens the bounds in that MatrixStructure. MakeSymbol draws an insert by
 * appending its transform, drawing the block's elements through DrawObject, undoing the transform
 * and restoring curElement and listAttribs. Table lookups leave their last hits in tablescur and
 * curtable.
 */
namespace DXFImport
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	/// <summary>
	/// The preview size fields, the offsets iOffSetX and iOffSetY and the Draw methods used below
	/// are not declared in this class and come from ImagePreview. The public fields hold the parsed
	/// drawing (blocks, tables) and the scratch state that the handlers share instead of passing it
	/// as parameters.
	/// </summary>
	public class BlockPreview : ImagePreview
	{

		/// <summary>
		/// Carries the state that one chain of inserts shares. MakeSymbol appends each insert's
		/// transform to matDrawing, and to matBlock only for nested inserts, and removes it again
		/// afterwards; the angle and scale factors follow the same add-then-undo pattern. The
		/// handlers widen the four bounds through GetBlockDimensions. One instance is handed down
		/// the whole chain, so bounds accumulate over every element measured with it.
		/// </summary>
		public class MatrixStructure
		{
			/// <summary>
			/// Maps element coordinates to preview coordinates before the offsets are added.
			/// TransformPoints overwrites the array it is given, which is why the handlers build a
			/// second copy of each point set for matBlock.
			/// </summary>
			public Matrix matDrawing; // Rotation + Translation + Scaling
			/// <summary>
			/// Used for the extents only; MakeSymbol extends it just for inserts reached with
			/// lInBlock above zero, so a top-level insert leaves it as it was on entry.
			/// </summary>
			public Matrix matBlock; // Rotation + Translation + Scaling
			/// <summary>
			/// Sum of the rotations of the inserts being drawn, in degrees; MakeAttdef and MakeArc
			/// add it to their own angles.
			/// </summary>
			public double dAngleOfRotation; // rotation angle
			public double dScalingFactorX; // scaling factors
			public double dScalingFactorY; // scaling factors
			/// <summary>
			/// Grows by each nested insert's rotation in MakeSymbol, using the mirrored angle when
			/// the X scale is negative.
			/// </summary>
			public double dAngleOfRotationForArc; // rotation angle
			/// <summary>
			/// Running bounds for GetBlockDimensions; MakeSymbol copies them into the block header
			/// element after drawing a block.
			/// </summary>
			public double dMaxX; // to get the extents when a part of drawing is selected
			public double dMinX;
			public double dMaxY;
			public double dMinY;
			/// <summary>
			/// Any value other than -1 becomes the colour of elements drawn with this structure,
			/// unless an element has bColorByLayer set to false, which keeps its own RGB value.
			/// </summary>
			public int iRgbColorNumber; // for checking whether layer color priority is used or not
			//  initializes the matrix
			public MatrixStructure()
			{
				// identity matrix
				matDrawing = new Matrix();
				// A new Matrix is the identity, so a fresh structure draws points unchanged until
				// MakeSymbol appends a transform.
				matBlock = new Matrix();
				dAngleOfRotation = 0.0;
				dScalingFactorX = 1.0;
				dScalingFactorY = 1.0;
				// float.MinValue is the most negative float, so the maximum bounds start below any
				// point and the minimum bounds above it. The first point GetBlockDimensions sees
				// therefore replaces all four, and a structure that measured nothing still holds
				// these sentinels, which MakeSymbol's merge relies on.
				dMaxX = float.MinValue;
				dMinX = float.MaxValue;
				dMaxY = float.MinValue;
				dMinY = float.MaxValue;
				iRgbColorNumber = -1;
			}
		} // MatrixStructure

		// attribute text drawn in the preview
		public struct AttribValue
		{
			/// <summary>
			/// MakeAttdef fills these with the matrix-mapped corner of the attribute's text box,
			/// without the preview offsets, and with the text, size, colour, angle and font set it
			/// drew.
			/// </summary>
			public float fX_Pos;
			public float fY_Pos;
			public float fWidth;
			public float fHeight;
			public float fFontHeight;
			public int iColor;
			public string strVal;
			public float fAngle;
			public string strFontset;
			public bool bBold;
			public bool bItalic;
			public bool bUnderline;
		} // AttribValue

		// Special color numbers to represent layer
		public const int COLORLAYER = 256;
		// Special color numbers to represent block
		public const int COLORBLOCK = 0;
		public ArrayList curListElementNodes; // current element nodes list
		/// <summary>
		/// Each node's ElementNodeList starts with the block header element, whose Data.Block holds
		/// the name, flags and base point that MakeSymbol matches and reads; the elements after it
		/// are the block's contents.
		/// </summary>
		public ArrayList listBlockNodes;              // block nodes
		/// <summary>
		/// Searched by table name ("LAYER", "STYLE", "MLINESTYLE"); each lookup uses only the first
		/// table with a matching name.
		/// </summary>
		public ArrayList listTableNodes;      // table nodes
		/// <summary>
		/// Scratch fields overwritten by GetColor, GetStyleAttribute and MlineStyleFill. After a
		/// lookup they hold the last table and entry it examined, and MakeMline reads curtable
		/// right after calling MlineStyleFill, so the order of those calls matters.
		/// </summary>
		public DXFDataStructure.TableEntrySet curtable;		// current table
		public DXFDataStructure.TableNode tablescur;			// current table node
		/// <summary>
		/// The element being drawn. DrawObject and every handler read it instead of taking a
		/// parameter, so callers must set it before calling DrawObject; MakeSymbol points it at
		/// each element of a block while drawing the block.
		/// </summary>
		public DXFDataStructure.DXFElement curElement;			// a DXF element
		/// <summary>
		/// Set by MakeSymbol to the block being searched or drawn, and reset to that block after
		/// each nested element; GetColor reads its header for the by-block colour.
		/// </summary>
		public DXFDataStructure.BlockNode curBlock;			// a block node
		/// <summary>
		/// Set by MakeAttdef to the insert attribute whose tag matches the definition being drawn,
		/// or to null when none matches.
		/// </summary>
		public DXFDataStructure.Attrib curAttrib;				// a block attribute
		public DXFDataStructure.MultiLineVertex curMlineVertex; // a vertex structure of an Mline
		public DXFDataStructure.MultiLineElement curMlineElement;// Mline elements
		public DXFDataStructure.MlineStyleElement curMlineStyleElement;// Mline style
		public ArrayList listVertices; // For polylines
		/// <summary>
		/// Attributes of the insert whose block is being drawn. MakeSymbol swaps in the insert's
		/// own list when it has any and puts the previous list back when it returns, and MakeAttdef
		/// matches definitions against it by tag.
		/// </summary>
		public ArrayList listAttribs; // For block attributes
        /// <summary>
        /// MakePline's current vertex while it walks a polyline's vertex list.
        /// </summary>
        public DXFDataStructure.Vertex curVertex;       // a vertex
		/// <summary>
		/// When true, MakeAttdef records every attribute it draws as an AttribValue in attribList
		/// and sets bAttribpresent.
		/// </summary>
		public bool bImagePreviewSection;
		public bool bAttribpresent;
		/// <summary>
		/// A struct: each Add to attribList boxes a copy, so filling this field again for the next
		/// attribute leaves the earlier entries unchanged.
		/// </summary>
		public AttribValue attrvalue;

		public ArrayList attribList = new ArrayList();

		// names of the blocks whose inserts are being drawn at the moment
		private ArrayList insertedBlockNames = new ArrayList();

		/// <summary>
		/// Indexed by position: MakeMultiLineVecText reads the red, green and blue fields of the
		/// entry at the colour index taken from \C or |c codes, falling back to index 7. The table
		/// has 256 entries, so the indexes accepted there run from 1 to 255.
		/// </summary>
		public static DXFDataStructure.ColorTable_str[] c_table=new DXFDataStructure.ColorTable_str[]
		{new DXFDataStructure.ColorTable_str(0,0,0,0,0),
		new DXFDataStructure.ColorTable_str(255,0,0,1,0),
		new DXFDataStructure.ColorTable_str(255,255,0,2,0),
		new DXFDataStructure.ColorTable_str(0,255,0,3,0),
		new DXFDataStructure.ColorTable_str(0,255,255,4,0),
		new DXFDataStructure.ColorTable_str(0,0,255,5,0),
		new DXFDataStructure.ColorTable_str(255,0,255,6,0),
		new DXFDataStructure.ColorTable_str(255,255,255,7,0),
		new DXFDataStructure.ColorTable_str(128,128,128,8,0),
		new DXFDataStructure.ColorTable_str(192,192,192,9,0),
		new DXFDataStructure.ColorTable_str(255,0,0,10,0),
		new DXFDataStructure.ColorTable_str(255,127,127,11,0),
		new DXFDataStructure.ColorTable_str(204,0,0,12,0),
		new DXFDataStructure.ColorTable_str(204,102,102,13,0),
		new DXFDataStructure.ColorTable_str(153,0,0,14,0),
		new DXFDataStructure.ColorTable_str(153,76,76,15,0),
		new DXFDataStructure.ColorTable_str(128,0,0,16,0),
		new DXFDataStructure.ColorTable_str(127,63,63,17,0),
		new DXFDataStructure.ColorTable_str(76,0,0,18,0),
		new DXFDataStructure.ColorTable_str(76,38,38,19,0),
		new DXFDataStructure.ColorTable_str(255,63,0,20,0),
		new DXFDataStructure.ColorTable_str(255,159,127,21,0),
		new DXFDataStructure.ColorTable_str(204,51,0,22,0),
		new DXFDataStructure.ColorTable_str(204,127,102,23,0),
		new DXFDataStructure.ColorTable_str(153,38,0,24,0),
		new DXFDataStructure.ColorTable_str(153,95,76,25,0),
		new DXFDataStructure.ColorTable_str(127,31,0,26,0),
		new DXFDataStructure.ColorTable_str(127,79,63,27,0),
		new DXFDataStructure.ColorTable_str(76,19,0,28,0),
		new DXFDataStructure.ColorTable_str(76,47,38,29,0),
		new DXFDataStructure.ColorTable_str(255,127,0,30,0),
		new DXFDataStructure.ColorTable_str(255,191,127,31,0),
		new DXFDataStructure.ColorTable_str(204,102,0,32,0),
		new DXFDataStructure.ColorTable_str(204,153,102,33,0),
		new DXFDataStructure.ColorTable_str(153,76,0,34,0),
		new DXFDataStructure.ColorTable_str(153,114,76,35,0),
		new DXFDataStructure.ColorTable_str(127,63,0,36,0),
		new DXFDataStructure.ColorTable_str(127,95,63,37,0),
		new DXFDataStructure.ColorTable_str(76,38,0,38,0),
		new DXFDataStructure.ColorTable_str(76,57,38,39,0),
		new DXFDataStructure.ColorTable_str(255,191,0,40,0),
		new DXFDataStructure.ColorTable_str(255,223,127,41,0),
		new DXFDataStructure.ColorTable_str(204,153,0,42,0),
		new DXFDataStructure.ColorTable_str(204,178,102,43,0),
		new DXFDataStructure.ColorTable_str(153,114,0,44,0),
		new DXFDataStructure.ColorTable_str(153,133,76,45,0),
		new DXFDataStructure.ColorTable_str(127,95,0,46,0),
		new DXFDataStructure.ColorTable_str(127,111,63,47,0),
		new DXFDataStructure.ColorTable_str(76,57,0,48,0),
		new DXFDataStructure.ColorTable_str(76,66,38,49,0),
		new DXFDataStructure.ColorTable_str(255,255,0,50,0),
		new DXFDataStructure.ColorTable_str(255,255,127,51,0),
		new DXFDataStructure.ColorTable_str(204,204,0,52,0),
		new DXFDataStructure.ColorTable_str(204,204,102,53,0),
		new DXFDataStructure.ColorTable_str(153,153,0,54,0),
		new DXFDataStructure.ColorTable_str(153,153,76,55,0),
		new DXFDataStructure.ColorTable_str(127,127,0,56,0),
		new DXFDataStructure.ColorTable_str(127,127,63,57,0),
		new DXFDataStructure.ColorTable_str(76,76,0,58,0),
		new DXFDataStructure.ColorTable_str(76,76,38,59,0),
		new DXFDataStructure.ColorTable_str(191,255,0,60,0),
		new DXFDataStructure.ColorTable_str(223,255,127,61,0),
		new DXFDataStructure.ColorTable_str(153,204,0,62,0),
		new DXFDataStructure.ColorTable_str(178,204,102,63,0),
		new DXFDataStructure.ColorTable_str(114,153,0,64,0),
		new DXFDataStructure.ColorTable_str(133,153,76,65,0),
		new DXFDataStructure.ColorTable_str(95,127,0,66,0),
		new DXFDataStructure.ColorTable_str(111,127,63,67,0),
		new DXFDataStructure.ColorTable_str(57,76,0,68,0),
		new DXFDataStructure.ColorTable_str(66,76,38,69,0),
		new DXFDataStructure.ColorTable_str(127,255,0,70,0),
		new DXFDataStructure.ColorTable_str(191,255,127,71,0),
		new DXFDataStructure.ColorTable_str(102,204,0,72,0),
		new DXFDataStructure.ColorTable_str(153,204,102,73,0),
		new DXFDataStructure.ColorTable_str(76,153,0,74,0),
		new DXFDataStructure.ColorTable_str(114,153,76,75,0),
		new DXFDataStructure.ColorTable_str(63,127,0,76,0),
		new DXFDataStructure.ColorTable_str(95,127,63,77,0),
		new DXFDataStructure.ColorTable_str(38,76,0,78,0),
		new DXFDataStructure.ColorTable_str(57,76,38,79,0),
		new DXFDataStructure.ColorTable_str(63,255,0,80,0),
		new DXFDataStructure.ColorTable_str(159,255,127,81,0),
		new DXFDataStructure.ColorTable_str(51,204,0,82,0),
		new DXFDataStructure.ColorTable_str(127,204,102,83,0),
		new DXFDataStructure.ColorTable_str(38,153,0,84,0),
		new DXFDataStructure.ColorTable_str(95,153,76,85,0),
		new DXFDataStructure.ColorTable_str(31,127,0,86,0),
		new DXFDataStructure.ColorTable_str(79,127,63,87,0),
		new DXFDataStructure.ColorTable_str(19,76,0,88,0),
		new DXFDataStructure.ColorTable_str(47,76,38,89,0),
		new DXFDataStructure.ColorTable_str(0,255,0,90,0),
		new DXFDataStructure.ColorTable_str(127,255,127,91,0),
		new DXFDataStructure.ColorTable_str(0,204,0,92,0),
		new DXFDataStructure.ColorTable_str(102,204,102,93,0),
		new DXFDataStructure.ColorTable_str(0,153,0,94,0),
		new DXFDataStructure.ColorTable_str(76,153,76,95,0),
		new DXFDataStructure.ColorTable_str(0,127,0,96,0),
		new DXFDataStructure.ColorTable_str(63,127,63,97,0),
		new DXFDataStructure.ColorTable_str(0,76,0,98,0),
		new DXFDataStructure.ColorTable_str(38,76,38,99,0),
		new DXFDataStructure.ColorTable_str(0,255,63,100,0),
		new DXFDataStructure.ColorTable_str(127,255,159,101,0),
		new DXFDataStructure.ColorTable_str(0,204,51,102,0),
		new DXFDataStructure.ColorTable_str(102,204,127,103,0),
		new DXFDataStructure.ColorTable_str(0,153,38,104,0),
		new DXFDataStructure.ColorTable_str(76,153,95,105,0),
		new DXFDataStructure.ColorTable_str(0,127,31,106,0),
		new DXFDataStructure.ColorTable_str(63,127,79,107,0),
		new DXFDataStructure.ColorTable_str(0,76,19,108,0),
		new DXFDataStructure.ColorTable_str(38,76,47,109,0),
		new DXFDataStructure.ColorTable_str(0,255,127,110,0),
		new DXFDataStructure.ColorTable_str(127,255,191,111,0),
		new DXFDataStructure.ColorTable_str(0,204,102,112,0),
		new DXFDataStructure.ColorTable_str(102,204,153,113,0),
		new DXFDataStructure.ColorTable_str(0,153,76,114,0),
		new DXFDataStructure.ColorTable_str(76,153,114,115,0),
		new DXFDataStructure.ColorTable_str(0,127,63,116,0),
		new DXFDataStructure.ColorTable_str(63,127,95,117,0),
		new DXFDataStructure.ColorTable_str(0,76,38,118,0),
		new DXFDataStructure.ColorTable_str(38,76,57,119,0),
		new DXFDataStructure.ColorTable_str(0,255,191,120,0),
		new DXFDataStructure.ColorTable_str(127,255,223,121,0),
		new DXFDataStructure.ColorTable_str(0,204,153,122,0),
		new DXFDataStructure.ColorTable_str(102,204,178,123,0),
		new DXFDataStructure.ColorTable_str(0,153,114,124,0),
		new DXFDataStructure.ColorTable_str(76,153,133,125,0),
		new DXFDataStructure.ColorTable_str(0,127,95,126,0),
		new DXFDataStructure.ColorTable_str(63,127,111,127,0),
		new DXFDataStructure.ColorTable_str(0,76,57,128,0),
		new DXFDataStructure.ColorTable_str(38,76,66,129,0),
		new DXFDataStructure.ColorTable_str(0,255,255,130,0),
		new DXFDataStructure.ColorTable_str(127,255,255,131,0),
		new DXFDataStructure.ColorTable_str(0,204,204,132,0),
		new DXFDataStructure.ColorTable_str(102,204,204,133,0),
		new DXFDataStructure.ColorTable_str(0,153,153,134,0),
		new DXFDataStructure.ColorTable_str(76,153,153,135,0),
		new DXFDataStructure.ColorTable_str(0,127,127,136,0),
		new DXFDataStructure.ColorTable_str(63,127,127,137,0),
		new DXFDataStructure.ColorTable_str(0,76,76,138,0),
		new DXFDataStructure.ColorTable_str(38,76,76,139,0),
		new DXFDataStructure.ColorTable_str(0,191,255,140,0),
		new DXFDataStructure.ColorTable_str(127,255,255,141,0),
		new DXFDataStructure.ColorTable_str(0,153,204,142,0),
		new DXFDataStructure.ColorTable_str(102,178,204,143,0),
		new DXFDataStructure.ColorTable_str(0,114,153,144,0),
		new DXFDataStructure.ColorTable_str(76,133,153,145,0),
		new DXFDataStructure.ColorTable_str(0,95,127,146,0),
		new DXFDataStructure.ColorTable_str(63,111,127,147,0),
		new DXFDataStructure.ColorTable_str(0,57,76,148,0),
		new DXFDataStructure.ColorTable_str(38,66,76,149,0),
		new DXFDataStructure.ColorTable_str(0,127,255,150,0),
		new DXFDataStructure.ColorTable_str(127,191,255,151,0),
		new DXFDataStructure.ColorTable_str(0,102,204,152,0),
		new DXFDataStructure.ColorTable_str(102,153,204,153,0),
		new DXFDataStructure.ColorTable_str(0,76,153,154,0),
		new DXFDataStructure.ColorTable_str(76,114,153,155,0),
		new DXFDataStructure.ColorTable_str(0,63,127,156,0),
		new DXFDataStructure.ColorTable_str(63,95,127,157,0),
		new DXFDataStructure.ColorTable_str(0,38,76,158,0),
		new DXFDataStructure.ColorTable_str(38,57,76,159,0),
		new DXFDataStructure.ColorTable_str(0,63,255,160,0),
		new DXFDataStructure.ColorTable_str(127,159,255,161,0),
		new DXFDataStructure.ColorTable_str(0,51,204,162,0),
		new DXFDataStructure.ColorTable_str(102,127,204,163,0),
		new DXFDataStructure.ColorTable_str(0,38,153,164,0),
		new DXFDataStructure.ColorTable_str(76,95,153,165,0),
		new DXFDataStructure.ColorTable_str(0,31,127,166,0),
		new DXFDataStructure.ColorTable_str(63,79,127,167,0),
		new DXFDataStructure.ColorTable_str(0,19,76,168,0),
		new DXFDataStructure.ColorTable_str(38,47,76,169,0),
		new DXFDataStructure.ColorTable_str(0,0,255,170,0),
		new DXFDataStructure.ColorTable_str(127,127,255,171,0),
		new DXFDataStructure.ColorTable_str(0,0,204,172,0),
		new DXFDataStructure.ColorTable_str(102,102,204,173,0),
		new DXFDataStructure.ColorTable_str(0,0,153,174,0),
		new DXFDataStructure.ColorTable_str(76,76,153,175,0),
		new DXFDataStructure.ColorTable_str(0,0,127,176,0),
		new DXFDataStructure.ColorTable_str(63,63,127,177,0),
		new DXFDataStructure.ColorTable_str(0,0,76,178,0),
		new DXFDataStructure.ColorTable_str(38,38,76,179,0),
		new DXFDataStructure.ColorTable_str(63,0,255,180,0),
		new DXFDataStructure.ColorTable_str(159,127,255,181,0),
		new DXFDataStructure.ColorTable_str(51,0,204,182,0),
		new DXFDataStructure.ColorTable_str(127,102,204,183,0),
		new DXFDataStructure.ColorTable_str(38,0,153,184,0),
		new DXFDataStructure.ColorTable_str(95,76,153,185,0),
		new DXFDataStructure.ColorTable_str(31,0,127,186,0),
		new DXFDataStructure.ColorTable_str(79,63,127,187,0),
		new DXFDataStructure.ColorTable_str(19,0,76,188,0),
		new DXFDataStructure.ColorTable_str(47,38,76,189,0),
		new DXFDataStructure.ColorTable_str(127,0,255,190,0),
		new DXFDataStructure.ColorTable_str(191,127,255,191,0),
		new DXFDataStructure.ColorTable_str(102,0,204,192,0),
		new DXFDataStructure.ColorTable_str(153,102,204,193,0),
		new DXFDataStructure.ColorTable_str(76,0,153,194,0),
		new DXFDataStructure.ColorTable_str(114,76,153,195,0),
		new DXFDataStructure.ColorTable_str(63,0,127,196,0),
		new DXFDataStructure.ColorTable_str(95,63,127,197,0),
		new DXFDataStructure.ColorTable_str(38,0,76,198,0),
		new DXFDataStructure.ColorTable_str(57,38,76,199,0),
		new DXFDataStructure.ColorTable_str(191,0,255,200,0),
		new DXFDataStructure.ColorTable_str(223,127,255,201,0),
		new DXFDataStructure.ColorTable_str(153,0,204,202,0),
		new DXFDataStructure.ColorTable_str(178,102,204,203,0),
		new DXFDataStructure.ColorTable_str(114,0,153,204,0),
		new DXFDataStructure.ColorTable_str(133,76,153,205,0),
		new DXFDataStructure.ColorTable_str(95,0,127,206,0),
		new DXFDataStructure.ColorTable_str(111,63,127,207,0),
		new DXFDataStructure.ColorTable_str(57,0,76,208,0),
		new DXFDataStructure.ColorTable_str(66,38,76,209,0),
		new DXFDataStructure.ColorTable_str(255,0,255,210,0),
		new DXFDataStructure.ColorTable_str(255,127,255,211,0),
		new DXFDataStructure.ColorTable_str(204,0,204,212,0),
		new DXFDataStructure.ColorTable_str(204,102,204,213,0),
		new DXFDataStructure.ColorTable_str(153,0,153,214,0),
		new DXFDataStructure.ColorTable_str(153,76,153,215,0),
		new DXFDataStructure.ColorTable_str(127,0,127,216,0),
		new DXFDataStructure.ColorTable_str(127,63,127,217,0),
		new DXFDataStructure.ColorTable_str(76,0,76,218,0),
		new DXFDataStructure.ColorTable_str(76,38,76,219,0),
		new DXFDataStructure.ColorTable_str(255,0,191,220,0),
		new DXFDataStructure.ColorTable_str(255,127,223,221,0),
		new DXFDataStructure.ColorTable_str(204,0,153,222,0),
		new DXFDataStructure.ColorTable_str(204,102,178,223,0),
		new DXFDataStructure.ColorTable_str(153,0,114,224,0),
		new DXFDataStructure.ColorTable_str(153,76,133,225,0),
		new DXFDataStructure.ColorTable_str(127,0,95,226,0),
		new DXFDataStructure.ColorTable_str(127,63,111,227,0),
		new DXFDataStructure.ColorTable_str(76,0,57,228,0),
		new DXFDataStructure.ColorTable_str(76,38,66,229,0),
		new DXFDataStructure.ColorTable_str(255,0,127,230,0),
		new DXFDataStructure.ColorTable_str(255,127,191,231,0),
		new DXFDataStructure.ColorTable_str(204,0,102,232,0),
		new DXFDataStructure.ColorTable_str(204,102,153,233,0),
		new DXFDataStructure.ColorTable_str(153,0,76,234,0),
		new DXFDataStructure.ColorTable_str(153,76,114,235,0),
		new DXFDataStructure.ColorTable_str(127,0,63,236,0),
		new DXFDataStructure.ColorTable_str(127,63,95,237,0),
		new DXFDataStructure.ColorTable_str(76,0,38,238,0),
		new DXFDataStructure.ColorTable_str(76,38,57,239,0),
		new DXFDataStructure.ColorTable_str(255,0,63,240,0),
		new DXFDataStructure.ColorTable_str(255,127,159,241,0),
		new DXFDataStructure.ColorTable_str(204,0,51,242,0),
		new DXFDataStructure.ColorTable_str(204,102,127,243,0),
		new DXFDataStructure.ColorTable_str(153,0,38,244,0),
		new DXFDataStructure.ColorTable_str(153,76,95,245,0),
		new DXFDataStructure.ColorTable_str(127,0,31,246,0),
		new DXFDataStructure.ColorTable_str(127,63,79,247,0),
		new DXFDataStructure.ColorTable_str(76,0,19,248,0),
		new DXFDataStructure.ColorTable_str(76,38,47,249,0),
		new DXFDataStructure.ColorTable_str(51,51,51,250,0),
		new DXFDataStructure.ColorTable_str(91,91,91,251,0),
		new DXFDataStructure.ColorTable_str(132,132,132,252,0),
		new DXFDataStructure.ColorTable_str(173,173,173,253,0),
		new DXFDataStructure.ColorTable_str(214,214,214,254,0),
		new DXFDataStructure.ColorTable_str(255,255,255,255,0)};

		//  constructor
		public BlockPreview()
		{
			// Minimum dimensions are taken as maximum and minimum dimensions of the
			// dwg file. These will change 
			fMaxX = 150;
			fMaxY = 150;
			iPreviewXMaxSize = 100;
			iPreviewYMaxSize = 100;
			iImageHeight = 200;
			iImageWidth = 200;
		  // listAttribs starts empty, so MakeAttdef draws each definition's default value until
		  // MakeSymbol swaps in the attribute list of an insert that has one.
		  listAttribs = new ArrayList();
		}

		/// <summary>
		/// lInBlock counts how deep inside inserts curElement is; the handlers widen the bounds
		/// only when it is above zero. Dispatch compares curElement.strElemName case-sensitively,
		/// so names must match exactly as listed; LWPOLYLINE shares MakePline with POLYLINE.
		/// DIMENSION, VIEWPORT, SHAPE and any unlisted name return 0 without drawing.
		/// </summary>
		public int DrawObject (MatrixStructure curBlockMatrix, int lInBlock, double xScale, double yScale, string layername, float lInsertX, float lInsertY, ref int elementCountInBlock)
		{

			int result = 0;
			// An exception thrown by a handler, such as an index past the end of a vertex list or
			// a number in MTEXT that fails to parse, is swallowed by the catch below and 0 is
			// returned. Whatever the handler had changed before the throw, such as curElement,
			// listAttribs or the matrices, is not undone.
			try
			{
				// Each branch returns its handler's result; of these handlers only MakeAttdef,
				// MakeVecText, MakePline and MakeSymbol can return -1, all others return 0.
				if (string.Compare(curElement.strElemName, "LINE") == 0) return MakeLine(curBlockMatrix, lInBlock, xScale, yScale, layername); // drawing a line
				if (string.Compare(curElement.strElemName, "CIRCLE") == 0) return MakeCircle(curBlockMatrix,lInBlock, xScale, yScale, layername); // drawing a circle
                if (string.Compare(curElement.strElemName, "ELLIPSE") == 0) return MakeEllipse(curBlockMatrix, lInBlock, xScale, yScale, layername); // drawing a ellipse
                if (string.Compare(curElement.strElemName, "ARC") == 0) return MakeArc(curBlockMatrix, lInBlock, xScale, yScale, layername);		   // drawing an arc
				if (string.Compare(curElement.strElemName, "POINT") == 0) return MakePoint(curBlockMatrix, lInBlock, xScale, yScale, layername);      // drawing a point
				if (string.Compare(curElement.strElemName, "TRACE") == 0) return MakeTrace(curBlockMatrix, lInBlock, xScale, yScale, layername);      // drawing a trace
                if (string.Compare(curElement.strElemName, "SOLID") == 0) return MakeSolid(curBlockMatrix, lInBlock, xScale, yScale, layername);      // drawing a solid
                if (string.Compare(curElement.strElemName, "TEXT") == 0) return MakeVecText(curBlockMatrix, lInBlock, xScale, yScale, layername);      // drawing a text
				if (string.Compare(curElement.strElemName, "MTEXT") == 0) return MakeMultiLineVecText(curBlockMatrix, lInBlock, xScale, yScale, layername);   // drawing a Mtext
				if (string.Compare(curElement.strElemName, "POLYLINE") == 0) return MakePline(curBlockMatrix, lInBlock, xScale, yScale, layername); // Drawing a Polyline
				if (string.Compare(curElement.strElemName, "3DLINE") == 0) return Make3dLine(curBlockMatrix, lInBlock, xScale, yScale, layername);      // Drawing a 3DLINE
				if (string.Compare(curElement.strElemName, "3DFACE") == 0) return Make3dFace(curBlockMatrix, lInBlock, xScale, yScale, layername);		// Drawing a 3DFACE
				if (string.Compare(curElement.strElemName, "ATTDEF") == 0) 
				{
					return MakeAttdef(curBlockMatrix, lInBlock, xScale, yScale, layername);// Drawing a ATTDEF
				}
				if (string.Compare(curElement.strElemName, "DIMENSION") == 0) return result;   // Drawing a DIMENSION
				if (string.Compare(curElement.strElemName, "VIEWPORT") == 0) return result;   // Drawing a VIEWPORT
				if (string.Compare(curElement.strElemName, "SHAPE") == 0) return result;   // Drawing a SHAPE
				if (string.Compare(curElement.strElemName, "INSERT") == 0) 
				{
					// insertedBlockNames works as a stack of the blocks on the current insert
					// chain. A block already on it, directly or through other blocks, is skipped
					// with 0, which ends endless recursion: if A inserts B and B inserts A,
					// drawing A pushes A, B's insert pushes B, and B's insert of A finds A and
					// draws nothing. The name is pushed before MakeSymbol and popped in the
					// finally, so it comes off even when MakeSymbol throws.
					string insertedBlockName = curElement.Data.Insert.strBlockName;
					if (insertedBlockNames.Contains(insertedBlockName)) return result; // a block cannot contain itself
					insertedBlockNames.Add(insertedBlockName);
					try
					{
						return MakeSymbol(curBlockMatrix, lInBlock, xScale, yScale, layername, ref elementCountInBlock); // Drawing an INSERT
					}
					finally
					{
						// Removes the last entry, which is the one pushed above, because every
						// nested call has already popped its own by the time this runs.
						insertedBlockNames.RemoveAt(insertedBlockNames.Count - 1);
					}
				}
                if (string.Compare(curElement.strElemName, "LWPOLYLINE") == 0) return MakePline(curBlockMatrix, lInBlock, xScale, yScale, layername); // Drawing a LWPOLYLINE
                if (string.Compare(curElement.strElemName, "MLINE") == 0) return MakeMline(curBlockMatrix, lInBlock, xScale, yScale, layername); // Drawing a MLINE


			}
			catch (Exception)  // in case if a run time error occurs
			{
			}
			return result;
		} // DrawObject

		/// <summary>
		/// Draws one LINE. The point pair is built twice because TransformPoints overwrites its
		/// array: one copy goes through matDrawing and then gets the preview offsets for drawing,
		/// the other goes through matBlock for the extents.
		/// </summary>
		public int MakeLine(MatrixStructure curBlockMatrix, int lInBlock, double xScale, double yScale, string layername)
		{
			int result = 0;
			int lClr = 0;

			// color
			if(lInBlock > 0 && curElement.iColorNumber !=COLORLAYER && curElement.iColorNumber !=COLORBLOCK)
				lClr=curElement.iRgbColorNumber;
			else if(curElement.iColorNumber ==COLORLAYER || curElement.iColorNumber ==COLORBLOCK)
			{
				// Both colour numbers 256 and 0 are resolved through the layer table here;
				// GetColor looks the layer up by curElement.strLayerName and gives 0 when no LAYER
				// table or entry matches.
				lClr=GetColor(COLORLAYER, curElement.strLayerName);
			}
			else
				lClr=curElement.iRgbColorNumber;
			// Later assignments win, so the colour is chosen in this order: an element with
			// bColorByLayer false keeps its own RGB value; otherwise a structure override other
			// than -1 wins; otherwise colour numbers 0 and 256 take the layer's RGB and any other
			// number the element's RGB. The first branch above gives the same value as the final
			// else, so depth does not change the result. Example: number 256 on a layer with RGB
			// value L, no override, bColorByLayer true, gives L.
			if(curBlockMatrix.iRgbColorNumber != -1) lClr=curBlockMatrix.iRgbColorNumber;
			if(curElement.bColorByLayer==false)
				lClr=curElement.iRgbColorNumber;

			string linetypename;
			linetypename = curElement.strLineTypeName;

			// first line
			PointF[] pointsLine = new PointF[2];
			// Coordinates are narrowed from double to float here, the precision the GDI+ Matrix
			// works in.
			pointsLine[0].X = (float)curElement.Data.Line.StartPoint.dxValue;
			pointsLine[0].Y = (float)curElement.Data.Line.StartPoint.dyValue;
			pointsLine[1].X = (float)curElement.Data.Line.EndPoint.dxValue;
			pointsLine[1].Y = (float)curElement.Data.Line.EndPoint.dyValue;

			// calculation of found line
			PointF[] pointsLine1 = new PointF[2];
			pointsLine1[0].X = (float)curElement.Data.Line.StartPoint.dxValue;
			pointsLine1[0].Y = (float)curElement.Data.Line.StartPoint.dyValue;
			pointsLine1[1].X = (float)curElement.Data.Line.EndPoint.dxValue;
			pointsLine1[1].Y = (float)curElement.Data.Line.EndPoint.dyValue;
			// The offsets are added only after the drawing copy is mapped, so they shift the
			// result in preview space and are never scaled or rotated by the matrix.
			curBlockMatrix.matDrawing.TransformPoints(pointsLine);
			DrawLine(layername, pointsLine[0].X + iOffSetX, pointsLine[0].Y + iOffSetY, pointsLine[1].X + iOffSetX,pointsLine[1].Y + iOffSetY, lClr) ;
			// block dimensions
			curBlockMatrix.matBlock.TransformPoints(pointsLine1);
			// calculation of block dimentions for inserts only
			if(lInBlock > 0)
			{				
				// Extents are collected only inside inserts; a top-level line does not touch the
				// bounds.
				GetBlockDimensions(ref curBlockMatrix, pointsLine1);

			} // lInBlock
			return result;
		} // MakeLine

		/// <summary>
		/// Draws an ELLIPSE from its centre, the major-axis end point read as a vector from the
		/// centre, the minor-to-major ratio and the start and end parameters, turning them into the
		/// axis lengths, rotation and start and end angles DrawEllipse takes.
		/// </summary>
		public int MakeEllipse(MatrixStructure curBlockMatrix, int lInBlock, double xScale, double yScale, string layername)
		{
			int result = 0;
			int lClr = 0;

			// color
			if(lInBlock > 0 && curElement.iColorNumber !=COLORLAYER && curElement.iColorNumber !=COLORBLOCK)
				lClr=curElement.iRgbColorNumber;
			else if(curElement.iColorNumber ==COLORLAYER || curElement.iColorNumber ==COLORBLOCK)
			{
				lClr=GetColor(COLORLAYER, curElement.strLayerName);
			}
			else
				lClr=curElement.iRgbColorNumber;
			if(curBlockMatrix.iRgbColorNumber != -1) lClr=curBlockMatrix.iRgbColorNumber;
			if(curElement.bColorByLayer==false)
				lClr=curElement.iRgbColorNumber;

			string linetypename;
			linetypename = curElement.strLineTypeName;

			// ellipse
			float ftemp1, ftemp2, ftemp3;
			PointF[] pointsCtr = new PointF[1];
			pointsCtr[0].X = (float)curElement.Data.Ellipse.Center.dxValue;
			pointsCtr[0].Y = (float)curElement.Data.Ellipse.Center.dyValue;
			//calculating the length of drawing ellipse's major axis
			// The major axis is given in terms of the radius

			PointF[] pointsCtr1 = new PointF[1];
			pointsCtr1[0].X = (float)curElement.Data.Ellipse.Center.dxValue;
			pointsCtr1[0].Y = (float)curElement.Data.Ellipse.Center.dyValue;

			// Twice the length of the major-axis vector, which is the full axis length: a vector
			// (3, 4) gives 10. The minor axis length below is this times the ratio.
			ftemp1 = (float)(2.0 * Math.Pow(Math.Pow(curElement.Data.Ellipse.MajorAxisEndPoint.dxValue, 2)+Math.Pow(curElement.Data.Ellipse.MajorAxisEndPoint.dyValue, 2), 0.5));

			// length of minor axis
			ftemp2 = (float)(ftemp1*curElement.Data.Ellipse.dRatioMinorToMajor);

			// calculating angle of rotation
			ftemp3 = (float)Math.Round(Math.Atan(curElement.Data.Ellipse.MajorAxisEndPoint.dyValue/curElement.Data.Ellipse.MajorAxisEndPoint.dxValue)*180/Math.PI);

			// ftemp3 comes from Atan of dy/dx, which spans only -90 to 90 degrees and is rounded
			// to a whole degree; an x component of 0 divides to an infinity and gives ±90 without
			// throwing. The test below moves left-pointing axes into the other half-turn: (-3, 4)
			// gives Atan(-1.33), rounded -53, plus 180 = 127. A vector (-3, 0) gives 0 and is not
			// moved, since its y component is neither above nor below zero.
			curBlockMatrix.matDrawing.TransformPoints(pointsCtr);

			// major axis pointing to the left
			if(curElement.Data.Ellipse.MajorAxisEndPoint.dxValue < 0 && (curElement.Data.Ellipse.MajorAxisEndPoint.dyValue > 0 || curElement.Data.Ellipse.MajorAxisEndPoint.dyValue < 0))
				ftemp3 += 180;

			// Start and end keep these values only if none of the cases below matches.
			float fStartangle=0.0f, fEndangle=360.0f;

			// start angle
			float stheta = (float)Math.Sin(curElement.Data.Ellipse.dStartParameter);
			float ctheta = (float)Math.Cos(curElement.Data.Ellipse.dStartParameter);
			// Atan(ratio · tan t) turns the parameter t into the polar angle of the point (a·cos
			// t, b·sin t), rounded to a whole degree and again limited to -90..90; the signs of
			// the sine and cosine below pick the half-turn.
			float ftemp4 = (float)Math.Round(Math.Atan(curElement.Data.Ellipse.dRatioMinorToMajor* stheta/ctheta)*180/Math.PI);

			// The chosen value lands 180 degrees from that polar angle: with ratio 1, t = 45°
			// gives 45 and lands at 225, t = 135° gives -45 and lands at 315, and t = 225° gives
			// 45 and stays 45.
			if((stheta>0)&&(ctheta>0))
			{
				fStartangle = 180+ftemp4;
			}
			else
			{
				if((stheta>0)&&(ctheta<0) && ctheta < -0.0001)
				{
					fStartangle = 360+ftemp4;
				}
				else
				{
					if((stheta<0)&&(stheta < -0.0001) && (ctheta<0)&&(ctheta < -0.0001))
					{
						fStartangle = ftemp4;
					}
					else
					{
						if((stheta<0)&&(stheta < -0.0001) && (ctheta>0))
						{
							fStartangle = 180+ftemp4;
						}
						else
						{
							// Sines or cosines within 0.0001 of zero, where the tangent is near
							// zero or unbounded, get fixed angles instead: a sine in [-0.0001, 0],
							// as for t = 0, gives 180, and a cosine in [-0.0001, 0] gives 90.
							if((stheta <=0) &&(stheta >= -0.0001))
							{
								fStartangle = 180;
							}
							else
							{
								if((ctheta <=0) && (ctheta >= -0.0001))
								{
									fStartangle=90;
								}
								else
								{
									if((stheta >=0) && (stheta <= 0.0001))
									{
										fStartangle = 0;
									}
									else
									{
										if((ctheta >=0)&&(ctheta <=0.0001))
										{
											fStartangle = 270;
										}
									}
								}
							}
						}
					}
				}
			}

			// end angle
			stheta = (float)Math.Sin(curElement.Data.Ellipse.dEndParameter);
			// The end parameter goes through the same mapping as the start parameter above.
			ctheta = (float)Math.Cos(curElement.Data.Ellipse.dEndParameter);
			ftemp4 = (float)Math.Round(Math.Atan(curElement.Data.Ellipse.dRatioMinorToMajor* stheta/ctheta) *180/Math.PI );

			if((stheta>0)&&(ctheta>0))
			{
				fEndangle = 180 + ftemp4;
			}
			else
			{
				if((stheta>0)&& (ctheta<0) && ctheta < -0.0001)
				{
					fEndangle = 360+ftemp4;
				}
				else
				{
					if((stheta<0) && (stheta < -0.0001) && (ctheta<0) && (ctheta < -0.0001))
					{
						fEndangle = ftemp4;
					}
					else
					{
						if((stheta<0)&&(stheta < -0.0001) && (ctheta>0))
						{
							fEndangle = 180 + ftemp4;
						}
						else
						{
							if((stheta <=0) &&(stheta >= -0.0001))
							{
								fEndangle = 180;
							}
							else
							{
								if((ctheta <=0) && (ctheta >= -0.0001))
								{
									fEndangle = 90;
								}
								else
								{
									if((stheta >=0) && (stheta <= 0.0001))
									{
										fEndangle = 0;
									}
									else
									{
										if((ctheta >=0) && (ctheta <= 0.0001))
										{
											fEndangle = 270;
										}
									}
								}
							}
						}
					}
				}
			}


			// Only the centre is mapped by matDrawing; the axis lengths are multiplied by the
			// absolute accumulated scale factors, so a mirrored insert does not make them
			// negative.
			DrawEllipse(layername, pointsCtr[0].X + iOffSetX, pointsCtr[0].Y + iOffSetY, ftemp1 * (float)Math.Abs(curBlockMatrix.dScalingFactorX), ftemp2 *(float)Math.Abs( curBlockMatrix.dScalingFactorY), ftemp3, fStartangle, fEndangle, lClr);
			// calculation of the extents
			PointF[] pointsBoundEllipse = new PointF[2];
			// The extents box is the centre plus and minus the full major-axis length on both
			// axes, which covers the ellipse at any rotation: centre (10, 10) with a (3, 4) vector
			// gives corners (20, 20) and (0, 0).
			pointsBoundEllipse[0].X = pointsCtr1[0].X + ftemp1;
			pointsBoundEllipse[0].Y = pointsCtr1[0].Y + ftemp1;
			pointsBoundEllipse[1].X = pointsCtr1[0].X - ftemp1;
			pointsBoundEllipse[1].Y = pointsCtr1[0].Y - ftemp1;
			curBlockMatrix.matBlock.TransformPoints(pointsBoundEllipse);
			// calculation of block dimentions for inserts only
			if(lInBlock > 0)
			{				
				GetBlockDimensions(ref curBlockMatrix, pointsBoundEllipse);

			} // lInBlock
			return result;
		} // MakeEllipse

		/// <summary>
		/// Draws a CIRCLE: only the centre goes through matDrawing, and the radius is multiplied by
		/// the absolute X scale factor alone, so a non-uniform insert scale still draws a circle.
		/// </summary>
		public int MakeCircle(MatrixStructure curBlockMatrix, int lInBlock, double xScale, double yScale, string layername)
		{
			int result = 0;
			int lClr=0;

			// color
			if(lInBlock > 0 && curElement.iColorNumber !=COLORLAYER && curElement.iColorNumber !=COLORBLOCK)
				lClr=curElement.iRgbColorNumber;
			else if(curElement.iColorNumber ==COLORLAYER || curElement.iColorNumber ==COLORBLOCK)
			{
				lClr=GetColor(COLORLAYER, curElement.strLayerName);
			}
			else
				lClr=curElement.iRgbColorNumber;
			if(curBlockMatrix.iRgbColorNumber !=-1) lClr=curBlockMatrix.iRgbColorNumber;
			if(curElement.bColorByLayer==false)
				lClr=curElement.iRgbColorNumber;

			string linetypename;
			linetypename = curElement.strLineTypeName;

			// first circle
			PointF[] pointsCtr = new PointF[2];
			pointsCtr[0].X =(float) curElement.Data.Circle.Center.dxValue;
			pointsCtr[0].Y = (float)curElement.Data.Circle.Center.dyValue;
			// The radius is stored as a second point. Only the centre is used for drawing.
			pointsCtr[1].X = (float)curElement.Data.Circle.dRadius;
			pointsCtr[1].Y = (float)curElement.Data.Circle.dRadius;

			// calculation of found circle
			PointF[] pointsCtr1 = new PointF[2];
			pointsCtr1[0].X = (float)curElement.Data.Circle.Center.dxValue;
			pointsCtr1[0].Y = (float)curElement.Data.Circle.Center.dyValue;
			pointsCtr1[1].X = (float)curElement.Data.Circle.dRadius;
			pointsCtr1[1].Y = (float)curElement.Data.Circle.dRadius;
			// calculation of the bound rect for drawing a circle
			PointF[] pointsBoundCircle = new PointF[2];
			curBlockMatrix.matDrawing.TransformPoints(pointsCtr);
			DrawCircle(layername,pointsCtr[0].X + iOffSetX, pointsCtr[0].Y + iOffSetY,(float)(curElement.Data.Circle.dRadius * (float)Math.Abs(curBlockMatrix.dScalingFactorX)), lClr);

			// block dimensions
			// The extents box is the centre plus and minus the radius, transformed corner by
			// corner, as for the ellipse.
			pointsBoundCircle[0].X = pointsCtr1[0].X + pointsCtr1[1].X;
			pointsBoundCircle[0].Y = pointsCtr1[0].Y + pointsCtr1[1].Y;
			pointsBoundCircle[1].X = pointsCtr1[0].X - pointsCtr1[1].X;
			pointsBoundCircle[1].Y = pointsCtr1[0].Y - pointsCtr1[1].Y;
			// Example: centre (5, 5) with radius 2 gives corners (7, 7) and (3, 3) before matBlock
			// maps them.
			curBlockMatrix.matBlock.TransformPoints(pointsBoundCircle);

			// calculation of block dimentions for inserts only
			if(lInBlock > 0)
			{				
				GetBlockDimensions(ref curBlockMatrix, pointsBoundCircle);

			} // lInBlock
			return result;
		} // MakeCircle

		/// <summary>
		/// Draws a POINT as a circle of radius 1 in preview units; that radius is not scaled, so
		/// the marker keeps its size at any insert scale. The single mapped point is enough for the
		/// extents.
		/// </summary>
		public int MakePoint(MatrixStructure curBlockMatrix, int lInBlock, double xScale, double yScale, string layername)
		{
			int result = 0;
			int lClr = 0;

			// color
			if(lInBlock > 0 && curElement.iColorNumber !=COLORLAYER && curElement.iColorNumber !=COLORBLOCK)
				lClr=curElement.iRgbColorNumber;
			else if(curElement.iColorNumber ==COLORLAYER || curElement.iColorNumber ==COLORBLOCK)
			{
				lClr=GetColor(COLORLAYER, curElement.strLayerName);
			}
			else
				lClr=curElement.iRgbColorNumber;
			if(curBlockMatrix.iRgbColorNumber !=-1) lClr=curBlockMatrix.iRgbColorNumber;
			if(curElement.bColorByLayer==false)
				lClr=curElement.iRgbColorNumber;

			// circle to denote point
			float ftemp1 = 1;

			PointF[] pointsPoint = new PointF[1];
			pointsPoint[0].X = (float)curElement.Data.Point.Point.dxValue;
			pointsPoint[0].Y = (float)curElement.Data.Point.Point.dyValue;

			PointF[] pointsPoint1 = new PointF[1];
			pointsPoint1[0].X = (float)curElement.Data.Point.Point.dxValue;
			pointsPoint1[0].Y = (float)curElement.Data.Point.Point.dyValue;

			curBlockMatrix.matDrawing.TransformPoints(pointsPoint);
			curBlockMatrix.matBlock.TransformPoints(pointsPoint1);
			DrawCircle(layername, pointsPoint[0].X + iOffSetX, pointsPoint[0].Y + iOffSetY, ftemp1, lClr);
			// calculation of block dimentions for inserts only
			if(lInBlock > 0)
			{				
				GetBlockDimensions(ref curBlockMatrix, pointsPoint1);
			} // lInBlock
			return result;
		} // MakePoint

		/// <summary>
		/// Draws a SOLID as a closed five-point path that visits the corners in the order first,
		/// second, fourth, third and then first again, so the fourth stored corner is the third one
		/// on the path.
		/// </summary>
		public int MakeSolid(MatrixStructure curBlockMatrix, int lInBlock, double xScale, double yScale, string layername)
		{
			int result = 0;
			ArrayList xpoints = new ArrayList();
			ArrayList ypoints = new ArrayList();

            // color
            int lClr=0;
            // Same colour precedence as in MakeLine.
            if (lInBlock > 0 && curElement.iColorNumber != COLORLAYER && curElement.iColorNumber != COLORBLOCK)
                lClr = curElement.iRgbColorNumber;
            else if (curElement.iColorNumber == COLORLAYER || curElement.iColorNumber == COLORBLOCK)
            {
                lClr = GetColor(COLORLAYER, curElement.strLayerName);
            }
            else
                lClr = curElement.iRgbColorNumber;
            if (curBlockMatrix.iRgbColorNumber != -1) lClr = curBlockMatrix.iRgbColorNumber;
            if (curElement.bColorByLayer == false)
                lClr = curElement.iRgbColorNumber;
			// get Solid attributes
			PointF[] points = new PointF[5];
			PointF[] points1 = new PointF[5];
			points[0].X = (float)curElement.Data.Solid.FirstEdge.dxValue;
			points[0].Y = (float)curElement.Data.Solid.FirstEdge.dyValue;
			points[1].X = (float)curElement.Data.Solid.SecondEdge.dxValue;
			points[1].Y = (float)curElement.Data.Solid.SecondEdge.dyValue;
			points[2].X = (float)curElement.Data.Solid.FourthEdge.dxValue;
			points[2].Y = (float)curElement.Data.Solid.FourthEdge.dyValue;
			points[3].X = (float)curElement.Data.Solid.ThirdEdge.dxValue;
			points[3].Y = (float)curElement.Data.Solid.ThirdEdge.dyValue;
			points[4].X = (float)curElement.Data.Solid.FirstEdge.dxValue;
			points[4].Y = (float)curElement.Data.Solid.FirstEdge.dyValue;

			points1[0].X = (float)curElement.Data.Solid.FirstEdge.dxValue;
			points1[0].Y = (float)curElement.Data.Solid.FirstEdge.dyValue;
			points1[1].X = (float)curElement.Data.Solid.SecondEdge.dxValue;
			points1[1].Y = (float)curElement.Data.Solid.SecondEdge.dyValue;
			points1[2].X = (float)curElement.Data.Solid.FourthEdge.dxValue;
			points1[2].Y = (float)curElement.Data.Solid.FourthEdge.dyValue;
			points1[3].X = (float)curElement.Data.Solid.ThirdEdge.dxValue;
			points1[3].Y = (float)curElement.Data.Solid.ThirdEdge.dyValue;
			points1[4].X = (float)curElement.Data.Solid.FirstEdge.dxValue;
			points1[4].Y = (float)curElement.Data.Solid.FirstEdge.dyValue;

			curBlockMatrix.matDrawing.TransformPoints(points);
			// block dimensions
			curBlockMatrix.matBlock.TransformPoints(points1);
			// convert into an array of x and y values

			for(int i = 0; i < 5; i++) // i for no. of points
			{
				// DrawSolid takes separate ArrayLists of x and y, so the mapped points are split
				// and boxed as floats with the preview offsets added.
				xpoints.Add(points[i].X + iOffSetX);
				ypoints.Add(points[i].Y + iOffSetY);
			}
			DrawSolid(layername, xpoints, ypoints, lClr);

			// calculation of block dimentions for inserts only
			if(lInBlock > 0)
			{				
				GetBlockDimensions(ref curBlockMatrix, points1);
			}// lInBlock
			return result;
		} 

		/// <summary>
		/// Draws a TRACE the same way as MakeSolid, with the same corner order, except that each
		/// coordinate is first multiplied by xScale or yScale before matDrawing maps it; MakeSymbol
		/// passes 1 for both when it draws block contents.
		/// </summary>
		public int MakeTrace(MatrixStructure curBlockMatrix, int lInBlock,  double xScale, double yScale, string layername)
		{
			int result = 0;
			ArrayList xpoints = new ArrayList();
			ArrayList ypoints = new ArrayList();

            // color
            int lClr=0;
            if (lInBlock > 0 && curElement.iColorNumber != COLORLAYER && curElement.iColorNumber != COLORBLOCK)
                lClr = curElement.iRgbColorNumber;
            else if (curElement.iColorNumber == COLORLAYER || curElement.iColorNumber == COLORBLOCK)
            {
                lClr = GetColor(COLORLAYER, curElement.strLayerName);
            }
            else
                lClr = curElement.iRgbColorNumber;
            if (curBlockMatrix.iRgbColorNumber != -1) lClr = curBlockMatrix.iRgbColorNumber;
            if (curElement.bColorByLayer == false)
                lClr = curElement.iRgbColorNumber;

			PointF[] points = new PointF[5];
			points[0].X = (float)(curElement.Data.Trace.FirstEdge.dxValue*xScale);
			points[0].Y = (float)(curElement.Data.Trace.FirstEdge.dyValue*yScale);
			points[1].X = (float)(curElement.Data.Trace.SecondEdge.dxValue*xScale);
			points[1].Y = (float)(curElement.Data.Trace.SecondEdge.dyValue*yScale);
			points[2].X = (float)(curElement.Data.Trace.FourthEdge.dxValue*xScale);
			points[2].Y = (float)(curElement.Data.Trace.FourthEdge.dyValue*yScale);
			points[3].X = (float)(curElement.Data.Trace.ThirdEdge.dxValue*xScale);
			points[3].Y = (float)(curElement.Data.Trace.ThirdEdge.dyValue*yScale);
			points[4].X = (float)(curElement.Data.Trace.FirstEdge.dxValue*xScale);
			points[4].Y = (float)(curElement.Data.Trace.FirstEdge.dyValue*yScale);

			PointF[] points1 = new PointF[5];
			points1[0].X = (float)(curElement.Data.Trace.FirstEdge.dxValue*xScale);
			points1[0].Y = (float)(curElement.Data.Trace.FirstEdge.dyValue*yScale);
			points1[1].X = (float)(curElement.Data.Trace.SecondEdge.dxValue*xScale);
			points1[1].Y = (float)(curElement.Data.Trace.SecondEdge.dyValue*yScale);
			points1[2].X = (float)(curElement.Data.Trace.FourthEdge.dxValue*xScale);
			points1[2].Y = (float)(curElement.Data.Trace.FourthEdge.dyValue*yScale);
			points1[3].X = (float)(curElement.Data.Trace.ThirdEdge.dxValue*xScale);
			points1[3].Y = (float)(curElement.Data.Trace.ThirdEdge.dyValue*yScale);
			points1[4].X = (float)(curElement.Data.Trace.FirstEdge.dxValue*xScale);
			points1[4].Y = (float)(curElement.Data.Trace.FirstEdge.dyValue*yScale);

			curBlockMatrix.matDrawing.TransformPoints(points);
			// block dimensions
			curBlockMatrix.matBlock.TransformPoints(points1);
			// convert into an array of x and y values

			for(int i = 0; i < 5; i++) // i for no. of points
			{
				xpoints.Add(points[i].X + iOffSetX);
				ypoints.Add(points[i].Y + iOffSetY);
			}
			DrawTrace(layername, xpoints, ypoints, lClr);

			// calculation of block dimentions for inserts only
			if(lInBlock > 0)
			{				
				GetBlockDimensions(ref curBlockMatrix, points1);

			} // lInBlock
			return result;
		} 
  
		/// <summary>
		/// Draws a 3DFACE as the path first, second, third, fourth, first, in stored order unlike
		/// SOLID and TRACE, and passes the face's iFlags unchanged to Draw3DFace.
		/// </summary>
		public int Make3dFace(MatrixStructure curBlockMatrix, int lInBlock, double xScale, double yScale, string layername)
		{
			int result = 0;
			ArrayList xpoints = new ArrayList();
			ArrayList ypoints = new ArrayList();

            // color
            int lClr=0;
            if (lInBlock > 0 && curElement.iColorNumber != COLORLAYER && curElement.iColorNumber != COLORBLOCK)
                lClr = curElement.iRgbColorNumber;
            else if (curElement.iColorNumber == COLORLAYER || curElement.iColorNumber == COLORBLOCK)
            {
                lClr = GetColor(COLORLAYER, curElement.strLayerName);
            }
            else
                lClr = curElement.iRgbColorNumber;
            if (curBlockMatrix.iRgbColorNumber != -1) lClr = curBlockMatrix.iRgbColorNumber;
            if (curElement.bColorByLayer == false)
                lClr = curElement.iRgbColorNumber;
			int lflags;

			// get 3DFACE attributes
			lflags = curElement.Data.Dface3.iFlags;

			PointF[] points = new PointF[5];
			PointF[] points1 = new PointF[5];
			points[0].X = (float)curElement.Data.Dface3.FirstEdge.dxValue;
			points[0].Y = (float)curElement.Data.Dface3.FirstEdge.dyValue;
			points[1].X = (float)curElement.Data.Dface3.SecondEdge.dxValue;
			points[1].Y = (float)curElement.Data.Dface3.SecondEdge.dyValue;
			points[2].X = (float)curElement.Data.Dface3.ThirdEdge.dxValue;
			points[2].Y = (float)curElement.Data.Dface3.ThirdEdge.dyValue;
			points[3].X = (float)curElement.Data.Dface3.FourthEdge.dxValue;
			points[3].Y = (float)curElement.Data.Dface3.FourthEdge.dyValue;
			points[4].X = (float)curElement.Data.Dface3.FirstEdge.dxValue;
			points[4].Y = (float)curElement.Data.Dface3.FirstEdge.dyValue;

			points1[0].X = (float)curElement.Data.Dface3.FirstEdge.dxValue;
			points1[0].Y = (float)curElement.Data.Dface3.FirstEdge.dyValue;
			points1[1].X = (float)curElement.Data.Dface3.SecondEdge.dxValue;
			points1[1].Y = (float)curElement.Data.Dface3.SecondEdge.dyValue;
			points1[2].X = (float)curElement.Data.Dface3.ThirdEdge.dxValue;
			points1[2].Y = (float)curElement.Data.Dface3.ThirdEdge.dyValue;
			points1[3].X = (float)curElement.Data.Dface3.FourthEdge.dxValue;
			points1[3].Y = (float)curElement.Data.Dface3.FourthEdge.dyValue;
			points1[4].X = (float)curElement.Data.Dface3.FirstEdge.dxValue;
			points1[4].Y = (float)curElement.Data.Dface3.FirstEdge.dyValue;

			curBlockMatrix.matDrawing.TransformPoints(points);
			// block dimensions
			curBlockMatrix.matBlock.TransformPoints(points1);

			// convert into an array of x and y values
			for(int i = 0; i < 5; i++) // i for no. of points
			{
				// The mapped points are handed over without iOffSetX and iOffSetY.
				xpoints.Add(points[i].X);
				ypoints.Add(points[i].Y);
			}

			Draw3DFace(layername, xpoints, ypoints, lflags, lClr);

			// calculation of block dimentions for inserts only
			if(lInBlock > 0)
			{				
				GetBlockDimensions(ref curBlockMatrix, points1);

			} // lInBlock
			return result;
		} 

		/// <summary>
		/// Draws an attribute definition: the text starts as the definition's default value in the
		/// definition's style, and the insert attribute with the same tag replaces value, style,
		/// size and position when listAttribs holds one. An attribute with an empty value returns
		/// -1 and draws nothing; a definition with an empty default still draws an empty string.
		/// </summary>
		public int MakeAttdef(MatrixStructure curBlockMatrix, int lInBlock,  double xScale, double yScale, string layername)
		{
			int result = 0;
			double ftextwidth = 0;
			double ftextslant = 0;
			double ftextangle = 0;
			double txtheight = 1;
			string txtstyle = "";
			string fttxt = "";
			string fontset = "";
			int iOrientationFlag = 0;
			float px, py;

			int txtcolor=0;
			int elementscolor = 0;

			PointF[] pBoundingBox = new PointF[2];//for calculating the text bounding box
			PointF[] pBound = new PointF[2];

			// get the strings
			// 1) text itself
			txtstyle = curElement.Data.Attdef.strTextStyle;

			// GetStyleAttribute writes its outputs only when the style exists, so an unknown style
			// leaves width 0, slant 0 and an empty font set.
			GetStyleAttribute(ref ftextwidth, ref ftextslant, ref iOrientationFlag, ref fontset, txtstyle);

			txtcolor = curElement.iRgbColorNumber;
			ftextangle = curElement.Data.Attdef.dRotationAngle;
			txtheight = curElement.Data.Attdef.dHeight;
			// Order matters: the style's width factor must be read before it is multiplied by the
			// element's relative X factor.
			ftextwidth *= curElement.Data.Attdef.dRelXFactor;
			ftextslant = curElement.Data.Attdef.dObliqueAngle;

			// color
			if(lInBlock > 0 && curElement.iColorNumber !=COLORLAYER && curElement.iColorNumber !=COLORBLOCK)
				elementscolor=curElement.iRgbColorNumber;
			else if(curElement.iColorNumber ==COLORLAYER || curElement.iColorNumber ==COLORBLOCK)
			{
				elementscolor=GetColor(COLORLAYER, curElement.strLayerName);
			}
			else
				elementscolor=curElement.iRgbColorNumber;
			if(curBlockMatrix.iRgbColorNumber != -1) elementscolor=curBlockMatrix.iRgbColorNumber;
			if(curElement.bColorByLayer==false)
				elementscolor=curElement.iRgbColorNumber;
			fttxt = curElement.Data.Attdef.strDefaultvalue;
			// listAttribs is replaced by MakeSymbol whenever an insert carries attributes, so this
			// branch only applies to definitions drawn under such an insert, and only when one of
			// its attributes has this definition's tag.
			curAttrib = null;
			if(listAttribs.Count != 0)
			{

				// Tags are compared with ==, which is exact and case-sensitive; the first matching
				// attribute wins.
				for(int i=0;i <   listAttribs.Count;i++)
				{
					if(((DXFDataStructure.Attrib) listAttribs[i]).strAttribTag == curElement.Data.Attdef.strTagString)
					{
						curAttrib = (DXFDataStructure.Attrib)listAttribs[i];
						break;
					}
				}
			}
			if(curAttrib != null)
			{
				txtstyle = curAttrib.strTextStyle;
				// The style lookup runs again for the attribute's own style, and the width becomes
				// that style's factor times the attribute's relative X factor.
				GetStyleAttribute(ref ftextwidth, ref ftextslant, ref iOrientationFlag, ref fontset, txtstyle);
				ftextangle = curAttrib.dRotationAngle;
				txtheight = curAttrib.dHeight;
				ftextwidth *= curAttrib.dRelXFactor;
				ftextslant = curAttrib.dObliqueAngle;

				fttxt = curAttrib.strDefaultValue;
				if(fttxt == "")
					return -1; //"No attribute value specified"
				// position
				px = (float)curAttrib.Position.dxValue;
				py = (float)curAttrib.Position.dyValue;
			}
			else
			{
				px = (float)curElement.Data.Attdef.Position.dxValue;
				py = (float)curElement.Data.Attdef.Position.dyValue;
			}
			// The anchor is raised by one text height, and the box is measured down from it,
			// counting each character as one text height wide: "ABC" at (10, 5) with height 2
			// gives corners (10, 7) and (16, 5).
			py = py + (float)(1*txtheight);
			pBoundingBox[0].X = px;
			pBoundingBox[0].Y = py;
			pBoundingBox[1].X = px + fttxt.Length*(float)txtheight;
			pBoundingBox[1].Y = py - (float)txtheight;
			pBound[0].X = px;
			pBound[0].Y = py;
			pBound[1].X = px +  fttxt.Length*(float)txtheight;
			pBound[1].Y = py - (float) txtheight;
			

			// Only the drawing copy is mapped here; pBound is mapped by matBlock after the preview
			// record, for the extents.
			curBlockMatrix.matDrawing.TransformPoints(pBoundingBox);
			
			// The angle drawn is the text's own plus the rotation of the inserts around it.
			ftextangle += curBlockMatrix.dAngleOfRotation;

			DrawString(layername, pBoundingBox[0].X + iOffSetX , pBoundingBox[0].Y + iOffSetY, (float)ftextwidth, (float)txtheight, (float)txtheight, elementscolor, fttxt, (float)ftextangle, fontset);

			// attribList gets the mapped position without the preview offsets; bold, italic and
			// underline are recorded as false for every entry.
			if(bImagePreviewSection)
			{
				bAttribpresent = true;
				attrvalue.fX_Pos = pBoundingBox[0].X;
				attrvalue.fY_Pos = pBoundingBox[0].Y;
				attrvalue.fWidth = (float)ftextwidth;
				attrvalue.fHeight = (float)txtheight;
				attrvalue.fFontHeight = (float)txtheight;
				attrvalue.iColor = elementscolor;
				attrvalue.strVal = fttxt;
				attrvalue.fAngle = (float)ftextangle;
				attrvalue.strFontset = fontset;
				attrvalue.bBold = false;
				attrvalue.bItalic = false;
				attrvalue.bUnderline = false;
				attribList.Add(attrvalue);
			}

			// block dimensions
			curBlockMatrix.matBlock.TransformPoints(pBound);
			// calculation of block dimentions for inserts only
			if(lInBlock > 0)
			{				
				GetBlockDimensions(ref curBlockMatrix, pBound);

			} // lInBlock
			return result;
		} // makeAttdef


		/// <summary>
		/// Draws a single-line TEXT. Style values are read first because GetTextAttribute
		/// multiplies the style's width factor by the element's relative X factor. An empty string
		/// returns -1 before any drawing or extents work.
		/// </summary>
		public int MakeVecText(MatrixStructure curBlockMatrix, int lInBlock,  double xScale, double yScale, string layername)
		{
			int result = 0;
			double ftextwidth = 0;
			double ftextslant = 0;
			double ftextangle = 0;
			double txtheight = 1;
			string txtstyle = "";
			string fttxt = "";
			string fontset = "";
			int iOrientationFlag = 0;
			// bounding box for calculating the extents
			float px, py;

			int txtcolor=0;
            int elementscolor = 0;
			PointF[] pBoundingBox = new PointF[2];
			PointF[] pBound = new PointF[2];
			// get the strings
			// 1) text itself
			txtstyle = curElement.Data.Text.strTextStyle;

			GetStyleAttribute(ref ftextwidth, ref ftextslant, ref iOrientationFlag, ref fontset, txtstyle);
			GetTextAttribute(ref txtcolor, ref ftextangle, ref txtheight, ref ftextwidth, ref ftextslant);
			// color
            if (lInBlock > 0 && curElement.iColorNumber != COLORLAYER && curElement.iColorNumber != COLORBLOCK)
                elementscolor = curElement.iRgbColorNumber;
            else if (curElement.iColorNumber == COLORLAYER || curElement.iColorNumber == COLORBLOCK)
            {
                elementscolor = GetColor(COLORLAYER, curElement.strLayerName);
            }
            else
                elementscolor = curElement.iRgbColorNumber;
            if (curBlockMatrix.iRgbColorNumber != -1) elementscolor = curBlockMatrix.iRgbColorNumber;
            if (curElement.bColorByLayer == false)
                elementscolor = curElement.iRgbColorNumber;

			fttxt = curElement.Data.Text.strText;
			// -1 tells the caller nothing was drawn and no bounds were widened.
			if(fttxt == "")
				return -1; //"No text value specified"
			else
			{
				// The insertion point is rounded to whole units with Math.Round, which sends
				// halves to the even neighbour: 2.5 becomes 2 and 3.5 becomes 4. The box then
				// follows MakeAttdef's rule of one text height per character.
				px = (float)(System.Math.Round(curElement.Data.Text.InputPoint.dxValue ));
				py = (float)(System.Math.Round(curElement.Data.Text.InputPoint.dyValue));
				py = py + (float)(1*txtheight);
				pBoundingBox[0].X = px;
				pBoundingBox[0].Y = py;
				pBoundingBox[1].X = px + fttxt.Length*(float)txtheight;
				pBoundingBox[1].Y = py - (float)txtheight;
				pBound[0].X = px;
				pBound[0].Y = py;
				pBound[1].X = px + fttxt.Length*(float)txtheight;
				pBound[1].Y = py - (float)txtheight;

				// calculation of the extents
				// get the center and its two corners
				curBlockMatrix.matDrawing.TransformPoints(pBoundingBox);
				// Only the font height is multiplied by the structure's Y scale factor; the width
				// and height before it are the text's own, and the angle is not combined with the
				// structure's rotation.
				DrawString(layername, pBoundingBox[0].X + iOffSetX,pBoundingBox[0].Y + iOffSetY, (float)ftextwidth, (float)txtheight, (float)txtheight*(float)curBlockMatrix.dScalingFactorY, elementscolor,fttxt,(float)ftextangle, fontset);
				// block dimensions
				curBlockMatrix.matBlock.TransformPoints(pBound);
				// calculation of block dimentions for inserts only
				if(lInBlock > 0)
				{				
					GetBlockDimensions(ref curBlockMatrix, pBound);
				
				} // lInBlock

				return result;
			}
		} // VecText

		/// <summary>
		/// Draws an MTEXT by scanning each stored text value character by character, collecting
		/// plain characters and drawing them as a segment whenever a backslash, a brace or the end
		/// of the value is reached. Formatting codes change the state used for the next segment: \P
		/// starts a new line, \H scales the height, \C and \F set the colour index and font, and a
		/// closing brace restores the defaults.
		/// </summary>
		public int MakeMultiLineVecText(MatrixStructure curBlockMatrix, int lInBlock,  double xScale, double yScale, string layername)
		{
			int result = 0;

			double ftextwidth = 0;
			double ftextslant = 0;
			double ftextheight = 0;
			double ftextangle = 0;
			double origheight = 0;
			string txtstyle = "";
			string fttxt = "";
			string fontset="" ;
			int txtcolor=0;
			int iOrientationFlag = 0;
			float px, py;
			int skipgap = 0;
			int lastsegstrwidth=0;
			int lastsegstrheight = 0;
			string ch="";
			string ch1="";
			string retstr="";
			// Set by \H; the factor is applied to height and width only when the next segment is
			// drawn, then cleared.
			bool fheight =false;
			// Colour index into c_table; 7 is the value restored by \F and by a closing brace.
			int tempcolor=7;
			bool fbold = false;
			bool funderline = false;
			int vlen =0;
			string fontname="";
			bool fnewline=false;
			bool fitalic =false;
			float hscal_factor=1;
			// Font name collected from \F codes; "txt" is the default a closing brace restores.
			string font="txt";
			// True until the first segment is drawn, so that segment stays at the starting
			// position.
			bool first_char=true;

			txtstyle = curElement.Data.MText.strTextStyle;
			GetStyleAttribute (ref ftextwidth, ref ftextslant, ref iOrientationFlag, ref fontset, txtstyle);
			// GetMultilineTextAttribute multiplies the style width by the reference rectangle
			// width, so it must run after GetStyleAttribute.
			GetMultilineTextAttribute(ref txtcolor, ref ftextangle, ref ftextheight, ref ftextwidth, ref ftextslant);
			// color
			if(lInBlock > 0 && curElement.iColorNumber !=COLORLAYER && curElement.iColorNumber !=COLORBLOCK)
				txtcolor=curElement.iRgbColorNumber;
			else if(curElement.iColorNumber ==COLORLAYER || curElement.iColorNumber ==COLORBLOCK)
			{
				txtcolor=GetColor(COLORLAYER, curElement.strLayerName);
			}
			else
				txtcolor=curElement.iRgbColorNumber;
			if (curBlockMatrix.iRgbColorNumber!=-1) txtcolor=curBlockMatrix.iRgbColorNumber;
			if(curElement.bColorByLayer==false)
				txtcolor=curElement.iRgbColorNumber;

			// Saved so that a closing brace can undo any \H scaling.
			origheight = ftextheight;

			px = (float)(Math.Round(curElement.Data.MText.InputPoint.dxValue));
			py = (float)(Math.Round(curElement.Data.MText.InputPoint.dyValue));
			// Unlike TEXT, the first line starts one text height below the rounded insertion
			// point.
			py = py - (float)(1*ftextheight);

			// The x that every new line returns to.
			float prev_x=px;
			PointF[] pBoundingBox = new PointF[2];
			PointF[] pBound = new PointF[2];
			// The text is stored in pieces; each piece is scanned from its first character, but
			// position and formatting carry over from one piece to the next, and the text pending
			// at the end of each piece is drawn before the next starts.
			foreach(DXFDataStructure.MTextValue mtextvalue in curElement.Data.MText.MTextValues)
			{
                int i = 0;
				fttxt = mtextvalue.strText;
                 // i is also moved past code characters inside the switch, so a code that reads
                 // beyond the end of the value makes Substring throw; DrawObject swallows that
                 // exception and the rest of the element is not drawn.
                 while (!(i== fttxt.Length))

				{
                    
					ch=fttxt.Substring(i++, 1);
					// The pending text is drawn before the code that stopped it is applied, so it
					// keeps the formatting that was in force while it was collected.
					if ((ch == "\\" || ch=="{" || ch=="}") && retstr.Length != 0)
					{
						if (fheight == true)
						{
							ftextwidth*=hscal_factor;
							ftextheight*=hscal_factor;
							fheight =false;
						}
						
						// The font set is the name up to and including its first dot, or the whole
						// name when there is none: "arial.ttf" gives "arial." and the default
						// "txt" stays "txt".
						vlen= font.IndexOf(".");
                        if (vlen == -1)
                        {
                            vlen = font.Length;
                            fontname = font;
                        }
                        else
                        {
                            vlen++;
                            fontname = font.Substring(0, vlen);
                        }
						fontset = fontname;

                        //setting starting x and y positions
                        if (fnewline == true)
                        {
                            // After \P the segment goes back to the left edge and down by the
                            // previous segment's height divided by yScale and floored: height 10
                            // at yScale 1 moves it down 10.
                            px = prev_x;
                            py -= (float)System.Math.Floor(lastsegstrheight / yScale);
                            fnewline = false;
                        }
                        else
                        {
                            if (first_char == false)
                            {
                                // Otherwise a later segment on the same line moves right by the
                                // previous width over xScale, and its y gains skipgap less the
                                // previous height: with height 10 and scale 1, skipgap is 10 +
                                // ceil(10 / 4.3) = 13, so y grows by 3.
                                px += (float)System.Math.Floor(lastsegstrwidth / xScale);
                                skipgap = (int)(ftextheight * yScale) + (int)System.Math.Ceiling((ftextheight * yScale) / 4.3);
                                py = py - (float)System.Math.Floor(lastsegstrheight / yScale) + (float)(skipgap / yScale);
                            }
                        }

                        // The colour computed at the top of the method is replaced here by the
                        // c_table entry for the current index, so every segment is coloured by
                        // index, 7 when no code set one.
                        txtcolor = Color.FromArgb(c_table[tempcolor].iRedno, c_table[tempcolor].iGreenno, c_table[tempcolor].iBlueno).ToArgb();
						
                        pBoundingBox[0].X = px;
                        pBoundingBox[0].Y = py;
                        pBoundingBox[1].X = px + fttxt.Length*(float)ftextheight;
                        pBoundingBox[1].Y = py - (float)ftextheight;
                        pBound[0].X = px;
                        pBound[0].Y = py;
                        pBound[1].X = px + fttxt.Length*(float)ftextheight;
                        pBound[1].Y = py - (float)ftextheight;

						// calculation of the extents
						// get the center and its two corners
						curBlockMatrix.matDrawing.TransformPoints(pBoundingBox);
						DrawString(layername, (pBoundingBox[0].X + iOffSetX), (pBoundingBox[0].Y + iOffSetY), (float)ftextwidth, (float)ftextheight, (float)ftextheight*(float)curBlockMatrix.dScalingFactorY, txtcolor, retstr, (float)ftextangle, fontset);
                        // Whole-number sizes of this segment for placing the next one; the width
                        // counts each character as one text height, so "AB" at height 2.5 gives
                        // width 5 and height 2.
                        lastsegstrheight = (int)(ftextheight*1.0);
						lastsegstrwidth=(int)(ftextheight*retstr.Length);
						retstr="";
						fheight=false;
						first_char = false;
						
						// calculation of block dimentions for inserts only
						curBlockMatrix.matBlock.TransformPoints(pBound);
						if(lInBlock > 0)
						{				
							GetBlockDimensions(ref curBlockMatrix, pBound);
						
						} // lInBlock
				}
				// Only the letters P, H, C, L and F, in either case, are recognised after a
				// backslash; any other letter is dropped and the characters after it are read as
				// text.
				switch(ch)
				{
					case "\\":
						ch1 =fttxt.Substring(i++, 1);
						switch (ch1)
						{
							case "P" :
							case "p" :
								// A newline only sets a flag; the next segment drawn uses it for
								// placement and clears it.
								fnewline = true;
								break;
							case "H":
							case "h":
                                string buf = fttxt.Substring(i);

                                // Reads the number before the ';' without its "x", so "\H2x;" and
                                // "\H2;" give 2. It then skips to the closing ';'. The number has
                                // a decimal point whatever the culture.
                                hscal_factor = (float)double.Parse(buf.Substring(0, buf.IndexOf(";")).Replace("x", ""), System.Globalization.CultureInfo.InvariantCulture);
								fheight = true;
                                // Skips to the closing ';' so the number is not read as text.
                                while (ch1[0] != ';')
                                    ch1 = fttxt.Substring(i++, 1);
								break;
							case "C":
							case "c":
                                string buf4 = fttxt.Substring(i);
                                // A colour index of 0 or less, or past the end of c_table, falls
                                // back to 7; text that is not an integer, or a missing ';', makes
                                // this line throw and ends the element.
                                tempcolor = int.Parse(buf4.Substring(0, buf4.IndexOf(";")));
								if(tempcolor <= 0 || tempcolor >= c_table.Length)
									tempcolor=7;
                                while (ch1[0] != ';')
                                    ch1 = fttxt.Substring(i++, 1);
								break;
							case "L":
							case "l":
								funderline=true;
								break;
							// \F resets bold, italic and colour, then collects the font name up to
							// ';'; a '|' introduces a modifier letter instead of a name character.
							case "F":
							case "f":
								fitalic=false;
								fbold=false;
								tempcolor=7;
								font="";
								while(ch1!=";")
								{
									ch1=fttxt.Substring(i++, 1);
									if(ch1 != ";")
									{
										if(ch1=="|")
										{
											ch1=fttxt.Substring(i++, 1);
                                            switch (ch1)
                                            {
                                                case "b":
                                                case "B":
                                                    fbold = ((char.GetNumericValue(fttxt.Substring(i++, 1), 0) - 48) == 1);
                                                    break;
                                                case "i":
                                                case "I":
                                                    fitalic = ((char.GetNumericValue(fttxt.Substring(i++, 1), 0) - 48) == 1);
                                                    break;
                                                case "c":
                                                case "C":
                                                    string buf1 = fttxt.Substring(i);
                                                    // Inside \F the colour number ends at ';' or '|',
                                                    // and the loop below then skips to ';', so nothing
                                                    // after a |c modifier is read.
                                                    tempcolor = int.Parse(buf1.Substring(0, buf1.IndexOfAny(new char[] { ';', '|' })));
                                                    if (tempcolor <= 0 || tempcolor >= c_table.Length)
                                                        tempcolor = 7;
                                                    while (ch1 != ";")
                                                        ch1 = fttxt.Substring(i++, 1);
                                                    break;
                                            }
                                            
										}
                                        else
                                            font += ch1;
                                    }
								}
								break;

						}
						break;  //end of sl \\ case
					case "{":
						// An opening brace only ends the pending segment; what the group sets is
						// undone by its closing brace.
						continue;
					case "}":
						// A closing brace restores every default, including the height saved in
						// origheight and a height factor of 1.
						funderline = false;				
						fbold = false;
						fitalic = false;
						tempcolor = 7;
						hscal_factor = 1;
						font = "txt";
                        ftextheight = origheight;
						break;
					default:
						// Plain characters collect in retstr until the next code or the end of the
						// value.
						retstr += ch;
						break;
				}//end of switch
				}//end of while loop
				// Draws what is left at the end of each text value with the same placement rules
				// as inside the loop; here the font set is the whole font name, not cut at its
				// first dot.
				if (retstr.Length != 0)
				{
					if (fheight == true)
					{
						ftextwidth *= hscal_factor;
						ftextheight *= hscal_factor;
						fheight = false;
					}
					fontset = font;
                    //setting starting x and y positions
                    if (fnewline == true)
                    {
                        px = prev_x;
                        py -= (float)System.Math.Floor(lastsegstrheight / yScale);
                        fnewline = false;
                    }
                    else
                    {
                        if (first_char == false)
                        {
                            px += (float)System.Math.Floor(lastsegstrwidth / xScale);
                            skipgap = (int)(ftextheight * yScale) + (int)System.Math.Ceiling((ftextheight * yScale) / 4.3);
                            py = py - (float)System.Math.Floor(lastsegstrheight / yScale) + (float)(skipgap / yScale);
                        }
                    }

                    txtcolor = Color.FromArgb(c_table[tempcolor].iRedno, c_table[tempcolor].iGreenno, c_table[tempcolor].iBlueno).ToArgb();

                    pBoundingBox[0].X = px;
                    pBoundingBox[0].Y = py;
                    pBoundingBox[1].X = px + fttxt.Length*(float)ftextheight;
                    pBoundingBox[1].Y = py - (float)ftextheight;
                    pBound[0].X = px;
                    pBound[0].Y = py;
                    pBound[1].X = px + fttxt.Length*(float)ftextheight;
                    pBound[1].Y = py - (float)ftextheight;

					// calculation of the extents
					// get the center and its two corners
					curBlockMatrix.matDrawing.TransformPoints(pBoundingBox);
					DrawString(layername,(pBoundingBox[0].X + iOffSetX), (pBoundingBox[0].Y + iOffSetY), (int)ftextwidth, (int)ftextheight, (int)ftextheight*(float)curBlockMatrix.dScalingFactorY, txtcolor, retstr, (int)ftextangle, fontset);
					lastsegstrheight = (int)(ftextheight*1.0);
					lastsegstrwidth=(int)(ftextheight*retstr.Length);
					retstr="";
					// calculation of block dimentions for inserts only
					curBlockMatrix.matBlock.TransformPoints(pBound);
					if(lInBlock > 0)
					{				
						GetBlockDimensions(ref curBlockMatrix, pBound);
					
					} // lInBlock

                }//end of IF
            }//end of FOREACH
			return result;
		} // MultiVecText

		/// <summary>
		/// Draws POLYLINE and LWPOLYLINE elements from their vertex list. Straight stretches are
		/// collected as scaled points and drawn as one polyline; a vertex with a non-zero
		/// dAusbuchtung ends the stretch, which is drawn at once, and the arc to the next vertex is
		/// drawn on its own through its circumcentre. Only flag values 0, 1, 5 and 128 are drawn;
		/// any other returns 0 without drawing.
		/// </summary>
		public int MakePline(MatrixStructure curBlockMatrix, int lInBlock, double xScale, double yScale, string layername)
		{
			int result = 0;
            ArrayList xpoints = new ArrayList();
            ArrayList ypoints = new ArrayList();
            float vx, vy, vx2, vy2;
            float arcstart, arcend;
            float cx, cy;
            float num, nenner;

            int vertexcounter = 0;
            int polyflag;
            float startPointx;
            float startPointy;

            // color
            int elementscolor;
            if (lInBlock > 0 && curElement.iColorNumber != COLORLAYER && curElement.iColorNumber != COLORBLOCK)
                elementscolor = curElement.iRgbColorNumber;
            else if (curElement.iColorNumber == COLORLAYER || curElement.iColorNumber == COLORBLOCK)
            {
                elementscolor = GetColor(COLORLAYER, curElement.strLayerName);
            }
            else
                elementscolor = curElement.iRgbColorNumber;
            if (curBlockMatrix.iRgbColorNumber != -1) elementscolor = curBlockMatrix.iRgbColorNumber;
            if (curElement.bColorByLayer == false)
                elementscolor = curElement.iRgbColorNumber;

            // polyline attributes
            polyflag = curElement.Data.Polyline.iPolylineflg;
            double globalWidth = curElement.Data.Polyline.dGlobalWidth;
            string linetypename = curElement.strLineTypeName;

            switch (polyflag)
            {
                case 1:
                case 0:
                case 128:
                case 5:
                    break;
                default:
                    return result;
            }

            // 5 is handled exactly as 1 from here on.
            if (polyflag == 5) polyflag = 1;

            try
            {
                // An empty vertex list throws on this index and returns -1 before anything is
                // drawn.
                curVertex = (DXFDataStructure.Vertex)curElement.Data.Polyline.VertexList[vertexcounter];
                if (polyflag == 1)
                {
                    // The first vertex is appended to the element's own list and the element's
                    // flag set to 0, so the path closes by repeating its first point. Because the
                    // element itself is changed, a later draw of the same element, as when its
                    // block is inserted again, sees flag 0 and appends nothing more.
                    curElement.Data.Polyline.VertexList.Add(curVertex);
                    curElement.Data.Polyline.iPolylineflg = 0;
                }
            }
            catch (Exception)
            {
                return -1;
            }

            // Straight stretches are kept as scaled but unmapped points and mapped only when
            // drawn, once by matDrawing and once by matBlock.
            ArrayList scaledxpoints = new ArrayList();
            ArrayList scaledypoints = new ArrayList();

            vx2 = (float)(curVertex.Location.dxValue * xScale);
            vy2 = (float)(curVertex.Location.dyValue * yScale);
            startPointx = vx2;
            startPointy = vy2;
            try
            {
                DXFDataStructure.Vertex t;

                t = (DXFDataStructure.Vertex)curElement.Data.Polyline.VertexList[vertexcounter];
                curVertex = (DXFDataStructure.Vertex)curElement.Data.Polyline.VertexList[vertexcounter];
                DXFDataStructure.Vertex curVertex2;
                // An open list with a single vertex throws here; the catch below ends quietly and
                // the code after it finds no collected points, so nothing is drawn.
                curVertex2 = (DXFDataStructure.Vertex)curElement.Data.Polyline.VertexList[vertexcounter + 1];
                ++vertexcounter;
                #region for loop
                // The loop runs one index past the list so the last vertex is still added; an
                // index past the end inside the body throws and is caught below, keeping the
                // points collected so far.
                while (vertexcounter < curElement.Data.Polyline.VertexList.Count + 1)
                {
                    // A non-zero dAusbuchtung makes the segment from t to curVertex2 an arc
                    // instead of a straight line.
                    if (curVertex.dAusbuchtung != 0)
                    {
                        // Set to 0 so every later DrawPolyLine call for this element draws an open
                        // path.
                        polyflag = 0; // to draw properly

                        // A stretch of a single point has no segment and is dropped by the Clear
                        // below.
                        if (scaledxpoints.Count > 1)
                        {
                            PointF[] pointsXX = new PointF[scaledxpoints.Count];
                            PointF[] points2XX = new PointF[scaledxpoints.Count];
                            for (int i = 0; i < scaledxpoints.Count; ++i)
                            {
                                pointsXX[i].X = ((float)scaledxpoints[i]);
                                pointsXX[i].Y = ((float)scaledypoints[i]);
                                points2XX[i].X = ((float)scaledxpoints[i]);
                                points2XX[i].Y = ((float)scaledypoints[i]);
                            }
                            curBlockMatrix.matDrawing.TransformPoints(pointsXX);
                            curBlockMatrix.matBlock.TransformPoints(points2XX);
                            for (int i = 0; i < pointsXX.Length; ++i)
                            {
                                xpoints.Add(pointsXX[i].X + iOffSetX);
                                ypoints.Add(pointsXX[i].Y + iOffSetY);
                            }
                            DrawPolyLine(layername, xpoints, ypoints, polyflag, elementscolor);

                            // calculation of block dimentions for inserts only
                            if (lInBlock > 0)
                            {
                                GetBlockDimensions(ref curBlockMatrix, points2XX);
                            } // lInBlock
                        }
                        scaledxpoints.Clear();
                        scaledypoints.Clear();
                        xpoints.Clear();
                        ypoints.Clear();

                        PointF[] pointsFirst = new PointF[2];
                        PointF[] points2First = new PointF[2];
                        pointsFirst[0].X = (float)t.Location.dxValue;
                        pointsFirst[0].Y = (float)t.Location.dyValue;
                        pointsFirst[1].X = (float)curVertex2.Location.dxValue;
                        pointsFirst[1].Y = (float)curVertex2.Location.dyValue;
                        // The arc lies within half the chord, times the bulge when that is over
                        // 1, of the chord's middle; that square is what the extents take.
                        points2First[0].X = (pointsFirst[0].X + pointsFirst[1].X) / 2;
                        points2First[0].Y = (pointsFirst[0].Y + pointsFirst[1].Y) / 2;
                        // Example: a chord from (0, 0) to (4, 0) with dAusbuchtung 1 gives middle
                        // (2, 0) and half-size 2 · max(1, 1) = 2, so the extents square runs from
                        // (0, -2) to (4, 2).
                        points2First[1].X = (float)(Math.Max(1, Math.Abs(curVertex.dAusbuchtung)) * Math.Sqrt(Math.Pow(pointsFirst[1].X - points2First[0].X, 2) + Math.Pow(pointsFirst[1].Y - points2First[0].Y, 2)));
                        points2First[1].Y = points2First[1].X;

                        // Only the endpoints are mapped for drawing, so the arc is built in
                        // preview space; the unmapped middle and half-size above serve the
                        // extents.
                        curBlockMatrix.matDrawing.TransformPoints(pointsFirst);

                        // The mapped endpoints are written into t and curVertex2 and read back
                        // from them below.
                        t.Location.dxValue = pointsFirst[0].X;
                        t.Location.dyValue = pointsFirst[0].Y;
                        curVertex2.Location.dxValue = pointsFirst[1].X;
                        curVertex2.Location.dyValue = pointsFirst[1].Y;

                        // point on the arc: middle of the chord moved by the bulge
                        vx = (float)((t.Location.dxValue + curVertex2.Location.dxValue) / 2);
                        vy = (float)((t.Location.dyValue + curVertex2.Location.dyValue) / 2);

                        // Turning the half-chord (hx, hy) to (hy, -hx) and scaling it by
                        // dAusbuchtung moves the chord middle onto the arc: endpoints (0, 0) and
                        // (4, 0) with 1 give half-chord (2, 0), offset (0, -2) and arc point (2,
                        // -2).
                        DXFDataStructure.Vector halfchord = new DXFDataStructure.Vector();
                        halfchord.dxValue = curVertex2.Location.dxValue - vx;
                        halfchord.dyValue = curVertex2.Location.dyValue - vy;
                        DXFDataStructure.Vector bulgeoffset = new DXFDataStructure.Vector();
                        bulgeoffset.dxValue = halfchord.dyValue;
                        bulgeoffset.dyValue = -halfchord.dxValue;
                        bulgeoffset.dxValue *= curVertex.dAusbuchtung;
                        bulgeoffset.dyValue *= curVertex.dAusbuchtung;
                        vx += (float)bulgeoffset.dxValue;
                        vy += (float)bulgeoffset.dyValue;

                        // center of the circle through start point, arc point and end point
                        float xdTemp, ydTemp, xeTemp, yeTemp;
                        xdTemp = (float)t.Location.dxValue;
                        ydTemp = (float)t.Location.dyValue;
                        xeTemp = (float)curVertex2.Location.dxValue;
                        yeTemp = (float)curVertex2.Location.dyValue;
                        // nenner is twice the signed area of the triangle start, arc point, end;
                        // in the example it is 2·0 − (−2)·4 = 8.
                        nenner = (vx - xdTemp) * (yeTemp - ydTemp) - (vy - ydTemp) * (xeTemp - xdTemp);

                        // Zero means the three points lie on one line, as when the endpoints
                        // coincide, and no circle passes through them, so both the arc and its
                        // extents are skipped.
                        if (nenner != 0)
                        {
                            // Circumcentre of the three points: the example gives cx = 32 / 16 = 2
                            // and cy = 0 / 16 = 0, and a radius of 2.
                            num = (vx * vx + vy * vy - (xdTemp * xdTemp + ydTemp * ydTemp)) * (yeTemp - ydTemp) - (xeTemp * xeTemp + yeTemp * yeTemp - (xdTemp * xdTemp + ydTemp * ydTemp)) * (vy - ydTemp);
                            cx = num / (2f * nenner);
                            num = (vx - xdTemp) * (xeTemp * xeTemp + yeTemp * yeTemp - (xdTemp * xdTemp + ydTemp * ydTemp)) - (xeTemp - xdTemp) * (vx * vx + vy * vy - (xdTemp * xdTemp + ydTemp * ydTemp));
                            cy = num / (2f * nenner);

                            float arcradius = 0.0f;
                            arcradius = (float)System.Math.Pow(((cx - vx) * (cx - vx) + (cy - vy) * (cy - vy)), 0.5);
                            // Negating CalculateAngle against the ray to (cx + r, cy) gives a
                            // point's counterclockwise angle from the +x direction: the example
                            // start (0, 0) gives -180 and the end (4, 0) gives 0.
                            arcstart = -CalculateAngle(xdTemp, ydTemp, cx, cy, cx + arcradius, cy);
                            arcend = -CalculateAngle(xeTemp, yeTemp, cx, cy, cx + arcradius, cy);

                            // A negative dAusbuchtung swaps the two angles, reversing the sweep
                            // DrawArc is given.
                            if (curVertex.dAusbuchtung < 0)
                            {
                                DrawArc(layername, cx + iOffSetX, cy + iOffSetY, arcradius, arcend, arcstart, elementscolor);
                            }
                            else
                            {
                                DrawArc(layername, cx + iOffSetX, cy + iOffSetY, arcradius, arcstart, arcend, elementscolor);
                            }

                            //calculation of arc bounding box
                            PointF[] pointsBoundArc2 = new PointF[2];
                            pointsBoundArc2[0].X = points2First[0].X + points2First[1].X;
                            pointsBoundArc2[0].Y = points2First[0].Y + points2First[1].Y;
                            pointsBoundArc2[1].X = points2First[0].X - points2First[1].X;
                            pointsBoundArc2[1].Y = points2First[0].Y - points2First[1].Y;

                            curBlockMatrix.matBlock.TransformPoints(pointsBoundArc2);
                            // calculation of block dimentions for inserts only
                            if (lInBlock > 0)
                            {
                                GetBlockDimensions(ref curBlockMatrix, pointsBoundArc2);
                            } // lInBlock
                        }

                        // Steps past the arc: the vertex at vertexcounter becomes current and is
                        // added below as the first point of the next straight stretch.
                        t = (DXFDataStructure.Vertex)curElement.Data.Polyline.VertexList[vertexcounter];
                        curVertex = (DXFDataStructure.Vertex)curElement.Data.Polyline.VertexList[vertexcounter];
                        // The next vertex is read only if one exists; otherwise curVertex2 keeps
                        // its old value.
                        if (vertexcounter + 1 < curElement.Data.Polyline.VertexList.Count)
                            curVertex2 = (DXFDataStructure.Vertex)curElement.Data.Polyline.VertexList[vertexcounter + 1];
                        ++vertexcounter;
                    }

                    // Straight points are multiplied by xScale and yScale here and mapped by
                    // matDrawing only when their stretch is drawn.
                    vx = (float)(curVertex.Location.dxValue * xScale);
                    vy = (float)(curVertex.Location.dyValue * yScale);

                    scaledxpoints.Add(vx);
                    scaledypoints.Add(vy);

                    // t, curVertex and curVertex2 move one place along for the next pass; past the
                    // last vertex they keep their values and the loop ends on its condition.
                    if (vertexcounter < curElement.Data.Polyline.VertexList.Count)
                    {
                        t = (DXFDataStructure.Vertex)curElement.Data.Polyline.VertexList[vertexcounter - 1];
                        curVertex = (DXFDataStructure.Vertex)curElement.Data.Polyline.VertexList[vertexcounter];
                        if (vertexcounter < curElement.Data.Polyline.VertexList.Count - 1)
                        {
                            curVertex2 = (DXFDataStructure.Vertex)curElement.Data.Polyline.VertexList[vertexcounter + 1];
                        }
                    }
                    ++vertexcounter;
                }//end of for
                #endregion
            }
            catch (Exception)
            {
            }

            // actual polyline
            if (globalWidth != -1)
            {
                globalWidth = globalWidth * xScale;
            }
            else
            {
                globalWidth = 1.0;
            }

            // The straight points left after the last arc form the final stretch; a single point
            // is not drawn but still counts for the extents.
            PointF[] points = new PointF[scaledxpoints.Count];
            PointF[] points2 = new PointF[scaledxpoints.Count];
            for (int i = 0; i < scaledxpoints.Count; ++i)
            {
                points[i].X = ((float)scaledxpoints[i]);
                points[i].Y = ((float)scaledypoints[i]);
                points2[i].X = ((float)scaledxpoints[i]);
                points2[i].Y = ((float)scaledypoints[i]);
            }
            if (points.Length > 0)
            {
                curBlockMatrix.matDrawing.TransformPoints(points);
                curBlockMatrix.matBlock.TransformPoints(points2);
            }
            for (int i = 0; i < points.Length; ++i)
            {
                xpoints.Add(points[i].X + iOffSetX);
                ypoints.Add(points[i].Y + iOffSetY);
            }
            if (points.Length > 1) DrawPolyLine(layername, xpoints, ypoints, polyflag, elementscolor);
            // calculation of block dimentions for inserts only
            if (lInBlock > 0)
            {
                // Runs even for an empty list, which leaves the bounds unchanged.
                GetBlockDimensions(ref curBlockMatrix, points2);
            } // lInBlock
            return result;
        }//end of function

        /// <summary>
        /// Signed angle in degrees at vertex b between the rays to a and to c, from -180 to 180;
        /// the size comes from the dot and cross products and the sign from the cross product,
        /// negative when a lies counterclockwise of c. Example: a = (0, 2), b = (0, 0), c = (2, 0)
        /// gives dot 0, so 90, and cross -4, so -90.
        /// </summary>
        public float CalculateAngle(float ax, float ay, float bx, float by, float cx, float cy)
        {
            //Control Algorithm
            float BAx = ax - bx;
            float BAy = ay - by;
            float BCx = cx - bx;
            float BCy = cy - by;
            float dot_product = BAx * BCx + BAy * BCy;
            float cross_product = BAx * BCy - BAy * BCx;
            float res;
            // A dot product within 0.0001 of zero is taken as a right angle, which avoids dividing
            // by it; otherwise Atan of cross/dot gives an angle up to 90, and a negative dot moves
            // it to 180 minus that.
            if (System.Math.Abs(dot_product) < 0.0001) res = (float)(Math.PI / 2); else res = (float)System.Math.Abs(System.Math.Atan(cross_product / dot_product));
            if (dot_product < 0) res = (float)Math.PI - res;
            if (cross_product < 0) res = -res;
            res = res * 180 / (float)Math.PI;
            return res;
        }
		/// <summary>
		/// Draws an MLINE: at each vertex every line element is offset along the vertex's miter
		/// direction, and the points of each element form one polyline. The style's fill, when
		/// MlineStyleFill finds it, is drawn first as a polygon between the first and last element
		/// lines.
		/// </summary>
		public int MakeMline(MatrixStructure curBlockMatrix, int lInBlock, double xScale, double yScale, string layername)
		{
			// lineCount: No. of lines depending upon the flags and elements_count
			// array list:  "PointsArray:" These arrays list should contain the found
			// points in each line(total "lineCount" lines) processed
			int result = 0;
			// Each vertex must hold at least this many element entries; fewer make the element
			// index below throw, and DrawObject drops the element.
			int lineCount = curElement.Data.MLine.iElementCount; // initially number of lines = number of elements
			System.Collections.ArrayList[] PointsArray_x = new ArrayList[lineCount];
			System.Collections.ArrayList[] PointsArray_y = new ArrayList[lineCount];
			System.Collections.ArrayList PointsArray_Tempx = new ArrayList();
			System.Collections.ArrayList PointsArray_Tempy = new ArrayList();

			float  pastx, pasty, past_x, past_y, currentx, currenty;
			string mlinestylename;
			int mflags;
			int elementscolor = 0;

			float  tempx, tempy;
			DXFDataStructure.Vector miterDirectionVector;

			mlinestylename = curElement.Data.MLine.strStylename;
			
			// color
            if (lInBlock > 0 && curElement.iColorNumber != COLORLAYER && curElement.iColorNumber != COLORBLOCK)
            {
                elementscolor = curElement.iRgbColorNumber;
            }
			else if(curElement.iColorNumber ==COLORLAYER || curElement.iColorNumber ==COLORBLOCK)
			{
				elementscolor = GetColor(COLORLAYER, curElement.strLayerName);
			}
			else
            {
                elementscolor = curElement.iRgbColorNumber;
            }
			if(curBlockMatrix.iRgbColorNumber != -1) elementscolor=curBlockMatrix.iRgbColorNumber;
			if(curElement.bColorByLayer==false)
            {
                elementscolor = curElement.iRgbColorNumber;
            }
			mflags = curElement.Data.MLine.iFlag;

			for (int i = 0; i < lineCount; i++)  // for Multiple lines
			{
                PointsArray_x[i] = new ArrayList();
				PointsArray_y[i] = new ArrayList();
			}
            

			// An MLINE whose iFlag has neither 1 nor 2 set, 0 or 4 for example, returns 0 with
			// nothing drawn.
			if ((mflags & 1) == 1 || (mflags & 2) == 2)  // with fill is ON || of elements ON
			{
				int counter = 0;
				for (counter = 0; counter < curElement.Data.MLine.iVerticesCount; counter++)
				{
                    // pointsbound2 has one slot per element line, so all points of this vertex
                    // share one matBlock pass, while each drawing point is mapped alone through
                    // pointsbound.
                    PointF[] pointsbound2 = new PointF[lineCount];
                    PointF[] pointsbound = new PointF[1];

					// reading each vertex
                    curMlineVertex = (DXFDataStructure.MultiLineVertex)curElement.Data.MLine.MultiLineVertexList[counter];
                    pastx = (float)curMlineVertex.Vertex.dxValue;
                    pasty = (float)curMlineVertex.Vertex.dyValue;
                    miterDirectionVector = curMlineVertex.MiterDirectionVector;
                    for (int lineindex = 0; lineindex < lineCount; lineindex++)
                    {
                        curMlineElement = (DXFDataStructure.MultiLineElement)curMlineVertex.MultiLineElementList[lineindex];
                        // Each point is the vertex plus the miter direction times dParameter[0],
                        // with dParameter[1] added to both coordinates, all multiplied by the
                        // scale: vertex (10, 0), direction (0, 1) and parameters [2, 0] give (10,
                        // 2) at scale 1.
                        currentx = (float)((pastx + (miterDirectionVector.dxValue * curMlineElement.dParameter[0] + curMlineElement.dParameter[1])) * xScale);
                        currenty = (float)((pasty + (miterDirectionVector.dyValue * curMlineElement.dParameter[0] + curMlineElement.dParameter[1])) * yScale);
                        pointsbound[0].X = currentx;
                        pointsbound[0].Y = currenty;
                        pointsbound2[lineindex].X = currentx;
                        pointsbound2[lineindex].Y = currenty;
                        curBlockMatrix.matDrawing.TransformPoints(pointsbound);

                        PointsArray_x[lineindex].Add(pointsbound[0].X + iOffSetX);
                        PointsArray_y[lineindex].Add(pointsbound[0].Y + iOffSetY);
                    }
                    // block dimensions
                    curBlockMatrix.matBlock.TransformPoints(pointsbound2);
                    if (lInBlock > 0)
                    {
                        GetBlockDimensions(ref curBlockMatrix, pointsbound2);
                    } // lInBlock
				}

				// with fill is ON
				// because just drawing lines will not have the effect of filled rectangular
				// box's between the lines.
				// Here we draw the outer line and then fill the region between them.

				int temp_lClr = elementscolor, temp_lClr2 = elementscolor;
				int pointindex = 0;
				// The fill polygon walks the first line forward and the last line backward and
				// closes at the first point: with three vertices it is a0, a1, a2, b2, b1, b0, a0.
				// When the fill applies, an MLINE with no vertices or no lines makes the first
				// index throw.
				if(MlineStyleFill(mlinestylename,ref temp_lClr2))
				{
					tempx = (float)PointsArray_x[0][pointindex];
					tempy = (float)PointsArray_y[0][pointindex];
					past_x = tempx;
					past_y = tempy;
					// The break leaves pointindex equal to the count, so the loop below starts
					// from the last index.
					while (pointindex != PointsArray_x[0].Count)
					{
						PointsArray_Tempx.Add(past_x);
						PointsArray_Tempy.Add(past_y);
						++pointindex;

						if (pointindex != PointsArray_x[0].Count)
						{
							past_x = (float)PointsArray_x[0][pointindex];
							past_y = (float)PointsArray_y[0][pointindex];
						}
						else break;
                    
					}
					// Walks the last line back to index 0, so the polygon's second side runs in
					// reverse.
					do
					{
						--pointindex;
						past_x = (float)PointsArray_x[lineCount-1][pointindex];
						past_y = (float)PointsArray_y[lineCount-1][pointindex];
						PointsArray_Tempx.Add(past_x);
						PointsArray_Tempy.Add(past_y);
					} while (pointindex != 0);
					// Closes the polygon at the first point of the first line, kept in tempx and
					// tempy.
					PointsArray_Tempx.Add(tempx);
					PointsArray_Tempy.Add(tempy);
					DrawSolid(layername,PointsArray_Tempx,PointsArray_Tempy, temp_lClr2);
				}
				// curtable here is the entry of a filled style when MlineStyleFill found one;
				// otherwise it is whatever entry the last lookup left there.
				if (curtable.Entry.Mlinestyle.iFlag == 1)
				{
					for (int lineindex = 0; lineindex < lineCount; ++lineindex)
					{
						elementscolor = temp_lClr;
						// Each element line is drawn open, flag 0, in the element's colour, after
						// the fill.
						DrawPolyLine(layername, PointsArray_x[lineindex], PointsArray_y[lineindex], 0, elementscolor);

					}
				}
				else
				{
					for (int lineindex = 0; lineindex < lineCount; ++lineindex)
					{
						elementscolor = temp_lClr;
						DrawPolyLine(layername, PointsArray_x[lineindex], PointsArray_y[lineindex], 0, elementscolor);
					}
				}
			}
			return result;
		} // end Mline
		/// <summary>
		/// Looks for the style by exact name in the first MLINESTYLE table only; it returns true
		/// and writes the style's fill RGB only for an entry with 1 set in iFlag, and otherwise
		/// leaves lfillrgbcolor as passed and returns false. A name match without that value does
		/// not stop the search, so a later entry with the same name can still match.
		/// </summary>
		public bool MlineStyleFill(string mlinestylename, ref int lfillrgbcolor)
		{
			bool result = false;
			for(int i = 0; i != listTableNodes.Count; i++)
			{
				tablescur = (DXFDataStructure.TableNode)listTableNodes[i];
				// The break after the inner loop ends the outer loop whether or not a style
				// matched.
				if(tablescur.strTablename == "MLINESTYLE")
				{
					int k=0;
					while(k != tablescur.TableEntrySetList.Count)
					{
						curtable = (DXFDataStructure.TableEntrySet)tablescur.TableEntrySetList[k++];
						if(curtable.Entry.Mlinestyle.strStylename == mlinestylename)
						{
							if((curtable.Entry.Mlinestyle.iFlag & 1) == 1)
							{
								lfillrgbcolor = curtable.Entry.Mlinestyle.iFillRgbColor;
								result= true;
								break;
							}
						}
					}
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Draws an ARC: the centre goes through matDrawing, the radius is multiplied by the
		/// absolute X scale factor, and the start and end angles, in degrees, get the structure's
		/// rotation added.
		/// </summary>
		public int MakeArc(MatrixStructure curBlockMatrix, int lInBlock,  double xScale, double yScale, string layername)
		{
			int result = 0;
			float cx, cy, radius, startAngle, endAngle;
			PointF[] points = new PointF[2];
			PointF[] points1 = new PointF[2];

			
			string lt;
			int elementscolor = 0;

			// color
            if (lInBlock > 0 && curElement.iColorNumber != COLORLAYER && curElement.iColorNumber != COLORBLOCK)
            {
                elementscolor = curElement.iRgbColorNumber;
            }
			else if(curElement.iColorNumber ==COLORLAYER || curElement.iColorNumber ==COLORBLOCK)
			{
				elementscolor = GetColor(COLORLAYER, curElement.strLayerName);
			}
			else
            {
                elementscolor = curElement.iRgbColorNumber;
            }
			if(curBlockMatrix.iRgbColorNumber != -1) elementscolor=curBlockMatrix.iRgbColorNumber;
			if(curElement.bColorByLayer==false)
            {
                elementscolor = curElement.iRgbColorNumber;
            }

			cx = (float)curElement.Data.Arc.Center.dxValue;
			cy = (float)curElement.Data.Arc.Center.dyValue;
			// The drawn radius uses the absolute X factor; the extents use the unscaled radius.
			radius = (float)curElement.Data.Arc.dRadius;

			if(curBlockMatrix.dScalingFactorX < 0)
            {
                radius *= -(float)curBlockMatrix.dScalingFactorX;
            }
			else
            {
                radius *= (float)curBlockMatrix.dScalingFactorX;
            }

			startAngle = (float)curElement.Data.Arc.dStartAngle;
			endAngle = (float)curElement.Data.Arc.dEndAngle;

			points[0].X = cx;
			points[0].Y = cy;
			points[1].X = (float)curElement.Data.Arc.dRadius;
			points[1].Y = (float)curElement.Data.Arc.dRadius;
            
			// calculation of the extents
			points1[0].X = cx;
			points1[0].Y = cy;
			points1[1].X = (float)curElement.Data.Arc.dRadius;
			points1[1].Y = (float)curElement.Data.Arc.dRadius;
			// The extents are measured before the drawing copy is mapped; points1 holds the centre
			// and, as a second point, the radius, both mapped by matBlock.
			curBlockMatrix.matBlock.TransformPoints(points1);
			// calculating the extents' values
			PointF[] pointsArcBound = new PointF[2];
			pointsArcBound[0].X = points1[0].X + points1[1].X;
			pointsArcBound[0].Y = points1[0].Y + points1[1].Y;
			pointsArcBound[1].X = points1[0].X - points1[1].X;
			pointsArcBound[1].Y = points1[0].Y - points1[1].Y;


			// block dimensions
			// calculation of block dimentions for inserts only
			if(lInBlock > 0)
			{				
				GetBlockDimensions(ref curBlockMatrix, pointsArcBound);

			} // lInBlock

			// draw the arc
			curBlockMatrix.matDrawing.TransformPoints(points);
			lt = curElement.strLineTypeName;

			// A negative or zero X scale mirrors the arc: the angles are negated, swapped and
			// turned by 180, so 0 to 90 with no rotation becomes 90 to 180.
			if(curBlockMatrix.dScalingFactorX > 0)
			{
				DrawArc(layername, points[0].X + iOffSetX, points[0].Y + iOffSetY,
					radius, startAngle + (float)curBlockMatrix.dAngleOfRotation, endAngle + (float)curBlockMatrix.dAngleOfRotation,
					elementscolor);
			}
			else
			{
				DrawArc(layername, points[0].X + iOffSetX, points[0].Y + iOffSetY,
					radius,-endAngle + (float)curBlockMatrix.dAngleOfRotation+180, -startAngle + (float)curBlockMatrix.dAngleOfRotation+180,
					elementscolor);
			}
			return result;
		} // end Arc

		private int Make3dLine(MatrixStructure curBlockMatrix, int lInBlock,  double xScale, double yScale, string layername)
		{
			int result = 0;

			return result;
		} // 3dline

		#region symbol

		// Parameters: dxf element, current block nodelist 
		public int MakeSymbol(MatrixStructure curBlockMatrix, int lInBlock,  double xScale, double yScale, string layername, ref int elementCountInBlock)
		{
			// Draws an INSERT by finding its block in listBlockNodes, appending the insert's
			// translation, scale and rotation to the shared matrices and drawing every element
			// after the block header through DrawObject; on that path it then undoes the
			// transform, restores curElement and writes the running bounds into the block header.
			// Returns -1 when no block has the name, and 0 otherwise, including for names
			// IsValidDrawingBlock rejects.
			int result = 0;
			float cx, cy, rot;
			string blockName;
			float xs, ys;
			double xScaleOld, yScaleOld;           // temp scale variables
			double xScaleTotal, yScaleTotal;       // combined scale factors
			// Stays an identity structure unless the insert has attributes, in which case it
			// becomes a snapshot of the parent's state below; ATTDEF elements in the block are
			// drawn with it, so their positions are mapped as in the parent and not through this
			// insert's transform.
			MatrixStructure tempMatrix = new MatrixStructure();
			string tempLayerName;
			DXFDataStructure.DXFElement telement = curElement; // temporarily stores the current drawing element
			ArrayList parentAttribs = listAttribs; // restored with curElement
			// to get the attributes
			cx = (float)curElement.Data.Insert.InputPoint.dxValue;
			cy = (float)curElement.Data.Insert.InputPoint.dyValue;
			// In degrees, the unit Matrix.Rotate takes.
			rot = (float)curElement.Data.Insert.dTurnAngle;
			xScaleOld = curElement.Data.Insert.dXSizeFactor;
			yScaleOld = curElement.Data.Insert.dYSizeFactor;
			blockName = curElement.Data.Insert.strBlockName;
            // valid block name, or might be missing blockname for dictionaries
			if(!IsValidDrawingBlock(blockName))
			{
				// A rejected name returns before any state changes, so there is nothing to undo.
				return result;
			}

			// Store the attributes into
			if(curElement.Data.Insert.Attriblist.Count > 0)
			{
				listAttribs = curElement.Data.Insert.Attriblist;
				// which is sent in case of parent insert has any attributes for the block
				tempMatrix.dAngleOfRotation = curBlockMatrix.dAngleOfRotation;
				// Clone gives tempMatrix its own matrix, so the Translate, Scale and Rotate calls
				// below on curBlockMatrix do not move it.
				tempMatrix.matDrawing = curBlockMatrix.matDrawing.Clone();
				tempMatrix.dMaxX = curBlockMatrix.dMaxX;
				tempMatrix.dMaxY = curBlockMatrix.dMaxY;
				tempMatrix.dMinX = curBlockMatrix.dMinX;
				tempMatrix.dMinY = curBlockMatrix.dMinY;
				tempMatrix.iRgbColorNumber = curBlockMatrix.iRgbColorNumber;
				tempMatrix.dScalingFactorX = curBlockMatrix.dScalingFactorX;
				tempMatrix.dScalingFactorY = curBlockMatrix.dScalingFactorY;
			}
			//convert the data into drawing environment

			curBlockMatrix.dAngleOfRotation += rot;
			// Only the insert's own factors are multiplied in here; the reversal further down
			// divides by xScale times these, which is the same while xScale is 1, as it is in
			// every call this method makes through DrawObject.
			curBlockMatrix.dScalingFactorX = curBlockMatrix.dScalingFactorX * xScaleOld;
			curBlockMatrix.dScalingFactorY = curBlockMatrix.dScalingFactorY * yScaleOld;

			// get the block that is inserted using name
			// loop is added to find the valid block
			int blockindex = 0;
			int i = 0;
			// The search reads listBlockNodes[0] and its first element before testing the count,
			// so an empty block list throws; index 0 of each node is the header whose name is
			// compared.
			curBlock = (DXFDataStructure.BlockNode)listBlockNodes[blockindex];
			curElement = (DXFDataStructure.DXFElement)curBlock.ElementNodeList[0];
			// The first block whose header name equals blockName exactly, case included, is used.
			while(blockindex != listBlockNodes.Count && blockName != curElement.Data.Block.strBlockName)
			{
				blockindex++;
				if(blockindex == listBlockNodes.Count)
				{
					curElement = telement;
					break;
				}
				curBlock = (DXFDataStructure.BlockNode)listBlockNodes[blockindex];
				if(!(blockindex == listBlockNodes.Count))
				{
					curElement = (DXFDataStructure.DXFElement)curBlock.ElementNodeList[0];
				}
			}
			// to get the block element nodes of inserted block
			DXFDataStructure.BlockNode curBlockNode;
			// Kept so that curBlock can be reset after each nested draw changes it.
			curBlockNode = curBlock;
			// Unknown block: curElement, the attributes, the rotation and the scaling factors are
			// restored and -1 is returned.
			if(blockindex == listBlockNodes.Count)
			{
				curElement = telement;
				listAttribs = parentAttribs;
				curBlockMatrix.dAngleOfRotation -= rot;
				curBlockMatrix.dScalingFactorX /= xScaleOld;
				curBlockMatrix.dScalingFactorY /= yScaleOld;
				return - 1;
			}
			else
			{
				// elementCountInBlock grows by the block's whole element list, header included: a
				// header plus five elements adds 6, and nested inserts add theirs through the same
				// ref.
				elementCountInBlock = elementCountInBlock + curBlock.ElementNodeList.Count;
				// there are only three types of flags which could be used for a block
				// basic block, external dependent, contains attdefs
				// when type is a basic block
				// draw its elements
				
				if(curElement.Data.Block.iBlockflags == 0 || curElement.Data.Block.iBlockflags == 1 || curElement.Data.Block.iBlockflags == 2)
				{
					// Only block flag values 0, 1 and 2 reach this branch; any other value, 3 or 4
					// for example, is neither drawn nor measured.
					tempLayerName = layername;
					xs = (float)curElement.Data.Block.BlockBasePoint.dxValue;
					ys = (float)curElement.Data.Block.BlockBasePoint.dyValue;
					// combined scaling values
					xScaleTotal = xScale * xScaleOld;
					yScaleTotal = yScale * yScaleOld;
					// draw and find the extents which are not transformed
					// perform transformations
					if(rot != 0)
					{
						if(xScaleOld < 0)
						{
							// With the default prepend order, points are rotated first, then
							// scaled, then translated to the insertion point. A negative X scale
							// uses 360 − rot so the mirrored rotation turns the right way; rot
							// keeps that angle for the extents matrix and for undoing both.
							curBlockMatrix.matDrawing.Translate(cx, cy);
							curBlockMatrix.matDrawing.Scale((float)xScaleTotal, (float)yScaleTotal);
							curBlockMatrix.matDrawing.Rotate((float)360.0 - rot);
							rot = 360 - rot;
						}
						else
						{
							// Points are rotated, scaled and moved to (cx, cy) and only then pass
							// through the transform the matrix already held, which places the
							// block inside its parent's frame.
							curBlockMatrix.matDrawing.Translate(cx, cy);
							curBlockMatrix.matDrawing.Scale((float)xScaleTotal, (float)yScaleTotal);
							curBlockMatrix.matDrawing.Rotate(rot);
						}
					}
					else
					{
						// rot is 0 here, so points are only scaled and moved to the insertion
						// point; a negative X scale is carried by the scale alone.
						curBlockMatrix.matDrawing.Translate(cx, cy);
						curBlockMatrix.matDrawing.Scale((float)xScaleTotal, (float)yScaleTotal);
						curBlockMatrix.matDrawing.Rotate(rot);
					}

					// block dimensions
					if(lInBlock > 0)
					{
						// The extents matrix is only extended for nested inserts, with the same
						// (possibly mirrored) angle as the drawing matrix.
						curBlockMatrix.matBlock.Translate(cx, cy);
						curBlockMatrix.matBlock.Scale((float)xScaleTotal, (float)yScaleTotal);
						curBlockMatrix.matBlock.Rotate(rot);
						curBlockMatrix.dAngleOfRotationForArc += rot;

					}
					// i starts at 1, skipping the header element at index 0.
					i++;
					// complex block containing lines and other things
					// draw the elements in block

					if(curBlock.ElementNodeList.Count > 1)
					{
						// lInBlock is raised so the block's elements, and any inserts inside it,
						// widen the bounds; it is lowered after the loop, so the checks further
						// down see the depth this call started with, the same one that decided
						// whether matBlock was extended.
						lInBlock++;
						// to get the next element after a insert
						curElement = (DXFDataStructure.DXFElement)curBlock.ElementNodeList[i];
						// Each element is placed in curElement before DrawObject runs, nested
						// inserts pass back through DrawObject's guard, and every element is drawn
						// with xScale and yScale of 1 and this call's layer name.
						while(!(i == curBlock.ElementNodeList.Count))
						{
							if(curElement.strElemName != "ATTDEF")
								DrawObject(curBlockMatrix, lInBlock, 1, 1, tempLayerName, cx, cy, ref elementCountInBlock);
							else
								DrawObject(tempMatrix, lInBlock, 1, 1, tempLayerName, cx, cy, ref elementCountInBlock);
							


							// move each element back into block in order for different inserts to use them
							curBlock = curBlockNode;

							i++;
							if(i < curBlock.ElementNodeList.Count)
							{
								curElement = (DXFDataStructure.DXFElement)curBlock.ElementNodeList[i];
							}
							else
							{
								break;
							}
						} // block
						lInBlock--;

					}
					// curElement must be restored before the angle is reduced below, because that
					// line reads the insert's dTurnAngle from it.
					curElement = telement;
					// reverse the scaling from current object on fly 
					curBlockMatrix.matDrawing.Rotate(-rot);
					// Because each call is prepended, undoing rotation, then scale, then
					// translation removes the appended steps innermost first and returns the
					// matrix to its value on entry, up to float rounding; rot is the mirrored
					// angle when it was mirrored above. A zero scale gives an infinite reversing
					// factor, so that transform cannot be undone.
					curBlockMatrix.matDrawing.Scale((float)(1 / xScaleTotal), (float)(1 / yScaleTotal));
					curBlockMatrix.matDrawing.Translate(-cx, -cy);

					// block dimensions, extended for nested inserts only
					if(lInBlock > 0)
					{
						curBlockMatrix.matBlock.Rotate(-rot);
						curBlockMatrix.matBlock.Scale((float)(1 / xScaleTotal), (float)(1 / yScaleTotal));
						curBlockMatrix.matBlock.Translate(-cx, -cy);
					}

					curBlockMatrix.dScalingFactorX /= xScaleTotal;
					curBlockMatrix.dScalingFactorY /= yScaleTotal;
					// the angle added at the start, before any mirroring
					curBlockMatrix.dAngleOfRotation -= (float)curElement.Data.Insert.dTurnAngle;

					// attribs
					PointF[] PointsSection = new PointF[2];
						// When the insert carried attributes, the bounds the ATTDEFs gathered in
						// tempMatrix are merged in, a sentinel on either side taking the other
						// side's value. An untouched tempMatrix still holds the sentinels, so
						// merging it changes nothing.
						if(listAttribs.Count != 0)
						{
							if(curBlockMatrix.dMaxX != float.MinValue)
							{
								if(curBlockMatrix.dMaxX < tempMatrix.dMaxX) 
									curBlockMatrix.dMaxX = tempMatrix.dMaxX;
							}
							else
								curBlockMatrix.dMaxX = tempMatrix.dMaxX;

							if(curBlockMatrix.dMaxY != float.MinValue)
							{
								if(curBlockMatrix.dMaxY < tempMatrix.dMaxY) 
									curBlockMatrix.dMaxY = tempMatrix.dMaxY;
							}
							else
								curBlockMatrix.dMaxY = tempMatrix.dMaxY;

							if(curBlockMatrix.dMinX != float.MaxValue)
							{
								if(curBlockMatrix.dMinX > tempMatrix.dMinX) 
									curBlockMatrix.dMinX = tempMatrix.dMinX;
							}
							else
								curBlockMatrix.dMinX = tempMatrix.dMinX;

							if(curBlockMatrix.dMinY != float.MaxValue)
							{
								if(curBlockMatrix.dMinY > tempMatrix.dMinY) 
									curBlockMatrix.dMinY = tempMatrix.dMinY;
							}
							else
								curBlockMatrix.dMinY = tempMatrix.dMinY;
						}
						// store current block extents
						PointsSection[0].X = (float)curBlockMatrix.dMaxX;
						// These are the structure's running bounds, which are not reset when an
						// insert starts, so they cover everything measured with this structure so
						// far, not this block alone. For an insert reached at depth 0 its elements
						// are measured through a matBlock without this insert's transform.
						PointsSection[0].Y = (float)curBlockMatrix.dMaxY;
						PointsSection[1].X = (float)curBlockMatrix.dMinX;
						PointsSection[1].Y = (float)curBlockMatrix.dMinY;

						((DXFDataStructure.DXFElement)curBlock.ElementNodeList[0]).Data.Block.dMaxX = PointsSection[0].X;
						((DXFDataStructure.DXFElement)curBlock.ElementNodeList[0]).Data.Block.dMinX = PointsSection[1].X;
						((DXFDataStructure.DXFElement)curBlock.ElementNodeList[0]).Data.Block.dMaxY = PointsSection[0].Y;
						((DXFDataStructure.DXFElement)curBlock.ElementNodeList[0]).Data.Block.dMinY = PointsSection[1].Y;

				}
				else
				{
					if((curElement.Data.Block.iBlockflags & 4) == 4)
					{
						// external block, not drawn
					}
				}
			}
			// end block not found	
			listAttribs = parentAttribs;
			return result;
		} // end symbol





		#endregion symbol

		/// <summary>
		/// Finds the first STYLE table and in it the first entry whose name equals textstyle
		/// ignoring case, then writes the width factor, slant angle, flags and font set to the ref
		/// outputs. With no such table or entry the outputs keep the caller's values; it returns 0
		/// either way.
		/// </summary>
		public int GetStyleAttribute(ref double textwidth, ref double textslant, ref int direction, ref string fontset, string textstyle)
		{
			bool status=false;
			for(int i = 0; i < listTableNodes.Count; i++)
			{
				tablescur = (DXFDataStructure.TableNode)listTableNodes[i];
				if(tablescur.strTablename == "STYLE")
				{
					status = true;
					break;
				}
			}
			if(status)
			{
				for(int i = 0; i < tablescur.TableEntrySetList.Count; i++)
				{
					curtable = (DXFDataStructure.TableEntrySet)tablescur.TableEntrySetList[i];
					// Both names are upper-cased before comparing, so "standard" matches
					// "STANDARD".
					if(curtable.Entry.Style.strTablename.ToUpper() == textstyle.ToUpper())
					{
						textwidth = curtable.Entry.Style.dWidthFactor;
						textslant = curtable.Entry.Style.dSlantAngle;
						direction = curtable.Entry.Style.iTabEntryFlgs;
						fontset = curtable.Entry.Style.strFontset;
						break;
					}
				}
			}
			return 0;

		}
		// text attributes
		public int GetTextAttribute(ref int color, ref double textangle, ref double textheight, ref double textwidth, ref double textslant)
		{
			// Reads TEXT values from curElement. The width is multiplied, not replaced, so the
			// style's width factor must already be in textwidth: factor 0.8 with relative X 1.5
			// gives 1.2.
			color=curElement.iRgbColorNumber;
			textangle=curElement.Data.Text.dTurnangle;
			textheight=curElement.Data.Text.dHeight;
			textwidth=textwidth*curElement.Data.Text.dRelXFactor;
			textslant=curElement.Data.Text.dSlantAngle;
			return 0;
		}

		// mext attributes
		public int GetMultilineTextAttribute(ref int color, ref double textangle, ref double textheight, ref double textwidth, ref double textslant)
		{
			// Same as GetTextAttribute for MTEXT, with the reference rectangle width as the
			// multiplier.
			color=curElement.iRgbColorNumber;
			textangle=curElement.Data.MText.dTurnAngle;
			textheight=curElement.Data.MText.dHeight;
			textwidth=textwidth*curElement.Data.MText.dRefRectWidth;
			textslant=curElement.Data.MText.dSlantAngle;
			return 0;
		}
		/// <summary>
		/// Resolves a colour number to an RGB value: 256 looks up the layer named by
		/// curElement.strLayerName in the first LAYER table, and 0 returns the RGB value of the
		/// current block's header element. Any other number, or a layer that is not found, gives 0.
		/// </summary>
		public int GetColor(int colnumber, string layername)
		{
			if(colnumber == COLORLAYER) // for bylayer color
			{
				bool status = false;
				for(int i = 0; i < listTableNodes.Count; i++)
				{
					tablescur = (DXFDataStructure.TableNode)listTableNodes[i];
					if(tablescur.strTablename == "LAYER")
					{
						status = true;
						break;
					}
				}
				if(status)
				{
					for(int i = 0; i < tablescur.TableEntrySetList.Count; i++)
					{
						curtable = (DXFDataStructure.TableEntrySet)tablescur.TableEntrySetList[i];
						// Layer names are compared exactly, case included, and the first match
						// wins.
						if(curtable.Entry.Layer.strTablename == curElement.strLayerName)
						{
							colnumber = curtable.Entry.Layer.iColorNumber;
							return curtable.Entry.Layer.iRgbColorNumber;
						}
					}
				}
			}
			else if(colnumber == COLORBLOCK) // for byblock color
			{
				colnumber = ((DXFDataStructure.DXFElement)curBlock.ElementNodeList[0]).iColorNumber;
				return ((DXFDataStructure.DXFElement)curBlock.ElementNodeList[0]).iRgbColorNumber;
			}
			return 0;
		}
		/// <summary>
		/// Accepts a block name only when it contains none of the twelve listed characters; a name
		/// such as "*D12" fails on '*', and MakeSymbol then draws nothing. A null name makes
		/// IndexOfAny throw.
		/// </summary>
		public bool IsValidDrawingBlock(string strBlockName)
		{
			char[] invalidChar = new char[]{'<', '>', '/' , '\\' , '"' , ':' , '?' , '*' , '|' , ',' , '=', '\'' };
			if(strBlockName.IndexOfAny(invalidChar) == -1)
				return true;
			return false;
		}

		/// <summary>
		/// Widens the structure's four bounds to take in the given points: bounds 0 to 10 on both
		/// axes and points (12, -3) and (5, 5) become x 0 to 12 and y -3 to 10. An empty array
		/// changes nothing, because the temporary minimum and maximum stay at their starting
		/// extremes and no comparison succeeds.
		/// </summary>
		public void GetBlockDimensions(ref MatrixStructure curBlockMatrix, PointF[] pointsBoundArray)
		{
			ArrayList PointsboundarrayX = new ArrayList(), PointsboundarrayY = new ArrayList();
			for(int i = 0; i < pointsBoundArray.Length; i++)
			{
				PointsboundarrayX.Add(pointsBoundArray[i].X);
				PointsboundarrayY.Add(pointsBoundArray[i].Y);
			}
			float tMinX = float.MaxValue;
			float tMinY = float.MaxValue;
			float tMaxX = float.MinValue;
			float tMaxY = float.MinValue;
			for(int i = 0; i < pointsBoundArray.Length; i++)
			{
				tMinX = Math.Min(tMinX, ((float)PointsboundarrayX[i]));
				tMaxX = Math.Max(tMaxX, ((float)PointsboundarrayX[i]));
				tMinY = Math.Min(tMinY, ((float)PointsboundarrayY[i]));
				tMaxY = Math.Max(tMaxY, ((float)PointsboundarrayY[i]));
			}
			// The stored bounds are doubles and are narrowed to float for each comparison.
			if((float)curBlockMatrix.dMinX > tMinX)
			{
				curBlockMatrix.dMinX = tMinX;
			}
			if((float)curBlockMatrix.dMinY > tMinY)
			{
				curBlockMatrix.dMinY = tMinY;
			}
			if((float)curBlockMatrix.dMaxX < tMaxX)
			{
				curBlockMatrix.dMaxX = tMaxX;
			}
			if((float)curBlockMatrix.dMaxY < tMaxY)
			{
				curBlockMatrix.dMaxY = tMaxY;
			}
		}


	}
}
