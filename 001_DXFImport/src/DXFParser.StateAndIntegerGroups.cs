namespace DXFImport
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.IO;

	// DXF解析器: parser state, results, the stream loop, the integer groups and the remaining handlers
	public partial class DXFParser
	{
		/// <summary>
		/// Where the parser stands: between sections, in a section, in a table (INx is a table's
		/// header, INDx one of its entries), or on an entity inside a block (INBx) or in the
		/// entities section (INEx).
		/// </summary>
		public enum states
		{
			OFFSECTION, INSECTION, INHEADER, INTABLES, INBLOCKS, INENTITIES, INBLOCK, INENDBLK,
			INVPORT, INLTYPE, INLAYER, INSTYLE, INVIEW, INUCS, INAPPID, INDIMSTYLE,
			INDVPORT, INDLTYPE, INDLAYER, INDSTYLE, INDVIEW, INDUCS, INDAPPID, INDDIMSTYLE, INDDWGMGR, INMLINESTYLE,
			INB3DFACE, INB3DLINE, INBARC, INBATTDEF, INBATTRIB, INBCIRCLE, INBDIMENSION, INBELLIPSE, INBINSERT,
			INBLINE, INBLWPOLYLINE, INBMLINE, INBMTEXT, INBPOINT, INBPOLYLINE, INBSEQEND, INBSHAPE, INBSOLID,
			INBTEXT, INBTRACE, INBVERTEX, INBVIEWPORT,
			INE3DFACE, INE3DLINE, INEARC, INEATTDEF, INEATTRIB, INECIRCLE, INEDIMENSION, INEELLIPSE, INEINSERT,
			INELINE, INELWPOLYLINE, INEMLINE, INEMTEXT, INEPOINT, INEPOLYLINE, INESEQEND, INESHAPE, INESOLID,
			INETEXT, INETRACE, INEVERTEX, INEVIEWPORT
		}

		// BlockPreview holds the colour table and the special colour numbers; the parser uses the same ones.
		public const int COLORLAYER = BlockPreview.COLORLAYER;
		public const int COLORBLOCK = BlockPreview.COLORBLOCK;
		public DXFDataStructure.ColorTable_str[] c_table { get { return BlockPreview.c_table; } }

		public states status;
		public System.IO.FileStream dxf_fp;

		// results
		public ArrayList listHeaderNodes;		// header variables (HeaderNode)
		public ArrayList listTableNodes;		// tables (TableNode), MLINESTYLE objects included
		public ArrayList listBlockNodes;		// blocks (BlockNode), header element first
		public ArrayList listElementNodes;		// entities (DXFElement)
		public Hashtable nonSupportedElements;	// unsupported kind -> count

		// cursors
		public DXFDataStructure.DXFElement curElement;		// element being read
		public DXFDataStructure.DXFElement tempelement;		// element just appended
		public DXFDataStructure.TableEntrySet curtable;		// table entry being read
		public DXFDataStructure.TableNode tablescur;		// table being read
		public DXFDataStructure.HeaderNode curHeaderNode;
		public DXFDataStructure.HeaderNode tempHeaderNode;
		public DXFDataStructure.BlockNode curBlock;
		public DXFDataStructure.Vertex curVertex;
		public DXFDataStructure.Attrib curAttrib;
		public DXFDataStructure.MultiLineVertex curMlineVertex;
		public DXFDataStructure.MultiLineElement curMlineElement;
		public DXFDataStructure.MlineStyleElement curMlineStyleElement;
		public DXFDataStructure.MTextValue curMTextValue;
		public bool bMlineStyleElementOffset;		// an element (group 49) of the MLINESTYLE has begun
		public double curBlockBaseX, curBlockBaseY, curBlockBaseZ;
		public int curparamcount, curareaparamcount;
		public int iStrokeIndex;		// next LTYPE dash slot

		public DXFParser()
		{
			listHeaderNodes = new ArrayList();
			listTableNodes = new ArrayList();
			listBlockNodes = new ArrayList();
			listElementNodes = new ArrayList();
			nonSupportedElements = new Hashtable();
			curHeaderNode = new DXFDataStructure.HeaderNode();
			status = states.OFFSECTION;
		}

		/// <summary>
		/// Reads the stream as pairs of lines, group code and value, up to EOF, and returns 1 then.
		/// A stream that ends before EOF, a group code that is no number or a missing value
		/// returns -1. The height and width are kept as the drawing size.
		/// </summary>
		public int Parser(FileStream fp, int height, int width)
		{
			DXFDataStructure.oDXFSize.iDXFHeight = height;
			DXFDataStructure.oDXFSize.iDXFWidth = width;
			status = states.OFFSECTION;
			StreamReader reader = new StreamReader(fp, System.Text.Encoding.Default);
			try
			{
				string code;
				while((code = reader.ReadLine()) != null)
				{
					string buffer = reader.ReadLine();
					int group;
					if(buffer == null || !int.TryParse(code.Trim(), out group))
						return -1;
					// Texts (groups 1 and 3) keep their spaces.
					if(group != 1 && group != 3)
						buffer = buffer.Trim();
					if(group >= 0 && group <= 9)
					{
						// ReadString1 stores a header variable when the next begins, so the last
						// one is stored here, when the group 0 that closes the header comes.
						if(group == 0 && status == states.INHEADER && curHeaderNode.strVarName != "")
						{
							listHeaderNodes.Add(curHeaderNode);
							curHeaderNode = new DXFDataStructure.HeaderNode();
						}
						ReadString1(group, buffer);
						if(group == 0 && String.Compare("EOF", buffer) == 0)
							return 1;
					}
					else if(group >= 10 && group <= 59)
						ReadFloat1(group, buffer);
					else if(group >= 60 && group <= 99)
						ReadInt1(group, buffer);
				}
			}
			catch(Exception)
			{}
			return -1;
		}

		/// <summary>
		/// Stores an integer group (62 colour, 66, 67, 70 to 79, 90 to 99) in the current object
		/// according to the state. Returns 0, or -1 if the buffer holds no integer.
		/// </summary>
		public int ReadInt1(int group, string buffer)
		{
			int value;
			try
			{
				value = int.Parse(buffer);
			}
			catch(Exception)
			{
				return -1;
			}
			if(status == states.INHEADER)
			{
				curHeaderNode.Data.iIntValue = value;
				return 0;
			}
			switch(group)
			{
				case 62:	// colour number
					switch(status)
					{
						case states.INDLAYER:
							// A negative number marks a layer that is off; its colour is the same.
							curtable.Entry.Layer.iColorNumber = value;
							curtable.Entry.Layer.iRgbColorNumber = RgbColor(value);
							break;
						case states.INBATTRIB:
						case states.INEATTRIB:
							SetColor(value, ref curAttrib.iColorNumber, ref curAttrib.iRgbColor, ref curAttrib.bColorByLayer);
							break;
						case states.INBVERTEX:
						case states.INEVERTEX:
							SetColor(value, ref curVertex.iColorNumber, ref curVertex.iRgbColor, ref curVertex.bColorByLayer);
							break;
						case states.INMLINESTYLE:
							// Before the first element (group 49) it is the fill colour.
							if(bMlineStyleElementOffset)
								SetColor(value, ref curMlineStyleElement.iEleColor, ref curMlineStyleElement.iEleRgbColor, ref curMlineStyleElement.bColorByLayer);
							else
								SetColor(value, ref curtable.Entry.Mlinestyle.iFillcolor, ref curtable.Entry.Mlinestyle.iFillRgbColor, ref curtable.Entry.Mlinestyle.bColorByLayer);
							break;
						default:
							if(IsINELEMENT())
								SetColor(value, ref curElement.iColorNumber, ref curElement.iRgbColorNumber, ref curElement.bColorByLayer);
							break;
					}
					break;
				case 66:	// attributes follow
					if(status == states.INBINSERT || status == states.INEINSERT)
						curElement.Data.Insert.iAttributesFollow = value;
					break;
				case 67:	// paper or model space
					if(status == states.INBATTRIB || status == states.INEATTRIB)
						curAttrib.iModorpap = value;
					else if(status == states.INBVERTEX || status == states.INEVERTEX)
						curVertex.iModorpap = value;
					else if(IsINELEMENT())
						curElement.iModorpap = value;
					break;
				case 70:	// flags
					switch(status)
					{
						case states.INVPORT:
						case states.INLTYPE:
						case states.INLAYER:
						case states.INSTYLE:
						case states.INVIEW:
						case states.INUCS:
						case states.INAPPID:
						case states.INDIMSTYLE:
							tablescur.iTableflags = value;
							break;
						case states.INDVPORT:
							curtable.Entry.Vport.iTabentryflgs = value;
							break;
						case states.INDLTYPE:
							curtable.Entry.Ltype.iTabentryFlgs = value;
							break;
						case states.INDLAYER:
							curtable.Entry.Layer.iTabentryFlgs = value;
							break;
						case states.INDSTYLE:
							curtable.Entry.Style.iTabEntryFlgs = value;
							break;
						case states.INDVIEW:
							curtable.Entry.View.iTabentryflgs = value;
							break;
						case states.INDUCS:
							curtable.Entry.Ucs.iTabentryflgs = value;
							break;
						case states.INDAPPID:
							curtable.Entry.Appid.iFlagvalue = value;
							break;
						case states.INDDIMSTYLE:
							curtable.Entry.Dimstyle.iFlagvalue = value;
							break;
						case states.INMLINESTYLE:
							curtable.Entry.Mlinestyle.iFlag = value;
							break;
						case states.INBLOCK:
							curElement.Data.Block.iBlockflags = value;
							break;
						case states.INBPOLYLINE:
						case states.INEPOLYLINE:
						case states.INBLWPOLYLINE:
						case states.INELWPOLYLINE:
							curElement.Data.Polyline.iPolylineflg = value;
							break;
						case states.INBVERTEX:
						case states.INEVERTEX:
							curVertex.iScheitelflg = value;
							break;
						case states.INB3DFACE:
						case states.INE3DFACE:
							curElement.Data.Dface3.iFlags = value;
							break;
						case states.INBINSERT:
						case states.INEINSERT:
							curElement.Data.Insert.iCntColons = value;
							break;
						case states.INBMLINE:
						case states.INEMLINE:
							curElement.Data.MLine.iJustification = value;
							break;
					}
					break;
				case 71:
					switch(status)
					{
						case states.INBPOLYLINE:
						case states.INEPOLYLINE:
							curElement.Data.Polyline.iM_scheitel = value;
							break;
						case states.INBINSERT:
						case states.INEINSERT:
							curElement.Data.Insert.iCntRows = value;
							break;
						case states.INBMLINE:
						case states.INEMLINE:
							curElement.Data.MLine.iFlag = value;
							break;
						case states.INBTEXT:
						case states.INETEXT:
							curElement.Data.Text.iGenerateFlg = value;
							break;
						case states.INBMTEXT:
						case states.INEMTEXT:
							curElement.Data.MText.iGenerateFlg = value;
							break;
						case states.INBATTDEF:
						case states.INEATTDEF:
							curElement.Data.Attdef.iTextFlag = value;
							break;
						case states.INBATTRIB:
						case states.INEATTRIB:
							curAttrib.iTextFlag = value;
							break;
						case states.INDSTYLE:
							curtable.Entry.Style.iTextGenerateFlags = value;
							break;
						case states.INMLINESTYLE:
							curtable.Entry.Mlinestyle.iElementCount = value;
							break;
						case states.INDVPORT:
							curtable.Entry.Vport.iViewmode = value;
							break;
					}
					break;
				case 72:
					switch(status)
					{
						case states.INBPOLYLINE:
						case states.INEPOLYLINE:
							curElement.Data.Polyline.iN_scheitel = value;
							break;
						case states.INBMLINE:
						case states.INEMLINE:
							curElement.Data.MLine.iVerticesCount = value;
							break;
						case states.INBTEXT:
						case states.INETEXT:
							curElement.Data.Text.iAdjusttyp = value;
							break;
						case states.INBMTEXT:
						case states.INEMTEXT:
							curElement.Data.MText.iAdjusttyp = value;
							break;
						case states.INBATTDEF:
						case states.INEATTDEF:
							curElement.Data.Attdef.iHorizontalJustification = value;
							break;
						case states.INBATTRIB:
						case states.INEATTRIB:
							curAttrib.iHorizontalJustification = value;
							break;
						case states.INDLTYPE:
							curtable.Entry.Ltype.iAdjustCode = value;
							break;
						case states.INDVPORT:
							curtable.Entry.Vport.iKreiszoomprozent = value;
							break;
					}
					break;
				case 73:
					switch(status)
					{
						case states.INBPOLYLINE:
						case states.INEPOLYLINE:
							curElement.Data.Polyline.iM_dichte = value;
							break;
						case states.INBMLINE:
						case states.INEMLINE:
							curElement.Data.MLine.iElementCount = value;
							break;
						case states.INBTEXT:
						case states.INETEXT:
							curElement.Data.Text.iAdjustTypeVert = value;
							break;
						case states.INBATTDEF:
						case states.INEATTDEF:
							curElement.Data.Attdef.iAttribFlag = value;
							break;
						case states.INBATTRIB:
						case states.INEATTRIB:
							curAttrib.iAttribFlag = value;
							break;
						case states.INDLTYPE:
							// The dash count sizes the dash lengths that group 49 fills.
							curtable.Entry.Ltype.iNumbofstroke_elem = value;
							curtable.Entry.Ltype.dStrokelem = new double[value];
							iStrokeIndex = 0;
							break;
						case states.INDVPORT:
							curtable.Entry.Vport.iFastzoom = value;
							break;
					}
					break;
				case 74:
					switch(status)
					{
						case states.INBPOLYLINE:
						case states.INEPOLYLINE:
							curElement.Data.Polyline.iN_dichte = value;
							break;
						case states.INBMLINE:
						case states.INEMLINE:
							// Starts the next element of the current MLINE vertex; its parameters
							// (group 41) follow.
							curMlineElement = new DXFDataStructure.MultiLineElement();
							curMlineElement.iParameterCount = value;
							curparamcount = 0;
							curMlineVertex.MultiLineElementList.Add(curMlineElement);
							break;
						case states.INBATTDEF:
						case states.INEATTDEF:
							curElement.Data.Attdef.iVerticalJustification = value;
							break;
						case states.INBATTRIB:
						case states.INEATTRIB:
							curAttrib.iVerticalJustification = value;
							break;
						case states.INDVPORT:
							curtable.Entry.Vport.iUcs_symbol = value;
							break;
					}
					break;
				case 75:
					if(status == states.INBMLINE || status == states.INEMLINE)
					{
						// The area fill parameters (group 42) of the element follow.
						curMlineElement.iAreaParameterCount = value;
						curareaparamcount = 0;
					}
					else if(status == states.INDVPORT)
						curtable.Entry.Vport.iFang_on_off = value;
					break;
				case 76:
					if(status == states.INDVPORT)
						curtable.Entry.Vport.iRaster_on_off = value;
					break;
				case 77:
					if(status == states.INDVPORT)
						curtable.Entry.Vport.iFangisopair = value;
					break;
				case 78:
					if(status == states.INDVPORT)
						curtable.Entry.Vport.iFangstil = value;
					break;
				case 90:
					if(status == states.INDVPORT)
						curtable.Entry.Vport.iStatusfield = value;
					else if(status == states.INBLWPOLYLINE || status == states.INELWPOLYLINE)
						curElement.Data.Polyline.iScheitelpkte = value;
					break;
				default:
					break;
			}
			return 0;
		}

		/// <summary>
		/// 256 (BYLAYER) keeps the layer's colour; any other number takes its colour from the table
		/// and no longer follows the layer.
		/// </summary>
		private void SetColor(int value, ref int colour, ref int rgb, ref bool byLayer)
		{
			colour = value;
			if(value == COLORLAYER)
				return;
			rgb = RgbColor(value);
			byLayer = false;
		}

		// The packed colour of a colour number; 0 and numbers past the table take entry 7, as in BlockPreview.
		private int RgbColor(int value)
		{
			int index = Math.Abs(value);
			if(index <= 0 || index >= c_table.Length)
				index = 7;
			return Color.FromArgb(c_table[index].iRedno, c_table[index].iGreenno, c_table[index].iBlueno).ToArgb();
		}

		/// <summary>
		/// Gives the colour number and packed colour of the named layer from the LAYER table; an
		/// unknown layer leaves both as they are.
		/// </summary>
		public void SearchLayer(string name, ref int colour, ref int rgb)
		{
			foreach(DXFDataStructure.TableNode node in listTableNodes)
			{
				if(node.strTablename != "LAYER")
					continue;
				foreach(DXFDataStructure.TableEntrySet entry in node.TableEntrySetList)
				{
					if(entry.Entry.Layer.strTablename == name)
					{
						colour = entry.Entry.Layer.iColorNumber;
						rgb = entry.Entry.Layer.iRgbColorNumber;
						return;
					}
				}
				return;
			}
		}

		// true inside a block: its header or one of its entities
		public bool IsINBALL()
		{
			switch(status)
			{
				case states.INBLOCK:
				case states.INB3DFACE: case states.INB3DLINE: case states.INBARC: case states.INBATTDEF:
				case states.INBATTRIB: case states.INBCIRCLE: case states.INBDIMENSION: case states.INBELLIPSE:
				case states.INBINSERT: case states.INBLINE: case states.INBLWPOLYLINE: case states.INBMLINE:
				case states.INBMTEXT: case states.INBPOINT: case states.INBPOLYLINE: case states.INBSEQEND:
				case states.INBSHAPE: case states.INBSOLID: case states.INBTEXT: case states.INBTRACE:
				case states.INBVERTEX: case states.INBVIEWPORT:
					return true;
			}
			return false;
		}

		// true in the entities section
		public bool IsINEALL()
		{
			switch(status)
			{
				case states.INENTITIES:
				case states.INE3DFACE: case states.INE3DLINE: case states.INEARC: case states.INEATTDEF:
				case states.INEATTRIB: case states.INECIRCLE: case states.INEDIMENSION: case states.INEELLIPSE:
				case states.INEINSERT: case states.INELINE: case states.INELWPOLYLINE: case states.INEMLINE:
				case states.INEMTEXT: case states.INEPOINT: case states.INEPOLYLINE: case states.INESEQEND:
				case states.INESHAPE: case states.INESOLID: case states.INETEXT: case states.INETRACE:
				case states.INEVERTEX: case states.INEVIEWPORT:
					return true;
			}
			return false;
		}

		// true while the groups belong to curElement itself (not to an attribute, a vertex or a skipped kind)
		private bool IsINELEMENT()
		{
			return (IsINBALL() || IsINEALL()) && status != states.INENTITIES
				&& status != states.INBSEQEND && status != states.INESEQEND
				&& status != states.INBATTRIB && status != states.INEATTRIB
				&& status != states.INBVERTEX && status != states.INEVERTEX;
		}

		public int Append_Elem_In_Block()
		{
			tempelement = new DXFDataStructure.DXFElement();
			curBlock.ElementNodeList.Add(tempelement);
			curElement = tempelement;
			return 0;
		}

		public int Append_Elem_In_Entities()
		{
			tempelement = new DXFDataStructure.DXFElement();
			listElementNodes.Add(tempelement);
			curElement = tempelement;
			return 0;
		}

		// Starts the next MTEXT piece; the pieces stay in arrival order.
		public void Append_Mtextval_In_Mtextentity()
		{
			curMTextValue = new DXFDataStructure.MTextValue();
			curElement.Data.MText.MTextValues.Add(curMTextValue);
		}

		public void Append_Mlinevertex_In_Mlineentity()
		{
			curMlineVertex = new DXFDataStructure.MultiLineVertex();
			curElement.Data.MLine.MultiLineVertexList.Add(curMlineVertex);
		}

		public void Append_Mlinestyleelement_In_Mlinestyle()
		{
			curMlineStyleElement = new DXFDataStructure.MlineStyleElement();
			curMlineStyleElement.iEleColor = COLORLAYER;
			curMlineStyleElement.bColorByLayer = true;
			curMlineStyleElement.strLineType = "BYLAYER";
			curtable.Entry.Mlinestyle.MlineStyleElementList.Add(curMlineStyleElement);
		}

		/// <summary>
		/// Stores curVertex in the current polyline. While the vertex stored last is still the one
		/// being read (same X and Y), it is replaced, so groups read after its Y still reach it.
		/// </summary>
		private void Append_Vertex_In_Polyline()
		{
			ArrayList list = curElement.Data.Polyline.VertexList;
			int last = list.Count - 1;
			if(last >= 0 && ((DXFDataStructure.Vertex)list[last]).Location.dxValue == curVertex.Location.dxValue
				&& ((DXFDataStructure.Vertex)list[last]).Location.dyValue == curVertex.Location.dyValue)
				list[last] = curVertex;
			else
			{
				// a new vertex: a bulge of the one before does not carry over
				curVertex.dAusbuchtung = 0;
				list.Add(curVertex);
			}
		}

		// Starts a vertex with the defaults of an element.
		private void New_Vertex()
		{
			curVertex = new DXFDataStructure.Vertex();
			curVertex.strElemname = "VERTEX";
			curVertex.strLineTypeName = "BYLAYER";
			curVertex.iColorNumber = COLORLAYER;
			curVertex.bColorByLayer = true;
		}

		/// <summary>
		/// Group 0 VERTEX of a POLYLINE stores the vertex read so far and starts a new one. Called
		/// by ReadFloat1 after a vertex's Y or bulge, it stores the vertex read so far.
		/// </summary>
		public int Vertex_Fun(string buffer)
		{
			int ret = 0;
			bool bInBlock = IsINBALL();
			if(String.Compare("VERTEX", buffer) != 0)
			{
				if(status == states.INBLWPOLYLINE || status == states.INELWPOLYLINE ||
					status == states.INBVERTEX || status == states.INEVERTEX)
					Append_Vertex_In_Polyline();
			}
			else if(status == states.INBPOLYLINE || status == states.INEPOLYLINE ||
				status == states.INBVERTEX || status == states.INEVERTEX)
			{
				if(status == states.INBVERTEX || status == states.INEVERTEX)
					Append_Vertex_In_Polyline();
				status = bInBlock ? states.INBVERTEX : states.INEVERTEX;
				New_Vertex();
			}
			else
			{
				ret = -1;
			}
			return ret;
		}

		// Ends the vertices of a POLYLINE or the attributes of an INSERT.
		public int Seqend_Fun(string buffer)
		{
			int ret = 0;
			if(status == states.INBVERTEX || status == states.INEVERTEX)
				Append_Vertex_In_Polyline();
			if(IsINBALL())
				status = states.INBSEQEND;
			else if(IsINEALL())
				status = states.INESEQEND;
			else
				ret = -1;
			return ret;
		}

		/// <summary>
		/// Skips the groups of a kind that is not read: they land in a state that stores nothing,
		/// and the next entity is read as usual.
		/// </summary>
		public int Temp_Fun(string buffer)
		{
			if(IsINBALL())
				status = states.INBSEQEND;
			else if(IsINEALL())
				status = states.INESEQEND;
			else if(status == states.INMLINESTYLE)
				status = states.INSECTION;
			else if(status == states.INTABLES)
				status = states.INDDWGMGR;	// entries of a table that is not read
			return 0;
		}

		public int Eof_Fun(string buffer)
		{
			status = states.OFFSECTION;
			return 0;
		}

		public int Tables_Fun(string buffer)
		{
			int ret = 0;
			if(status == states.INSECTION)
				status = states.INTABLES;
			else
				ret = -1;
			return ret;
		}

		public int Blocks_Fun(string buffer)
		{
			int ret = 0;
			if(status == states.INSECTION)
				status = states.INBLOCKS;
			else
				ret = -1;
			return ret;
		}

		// TABLE makes a table node; its name (group 2) follows.
		public int Table_Fun(string buffer)
		{
			int ret = 0;
			if(status == states.INTABLES)
			{
				tablescur = new DXFDataStructure.TableNode();
				listTableNodes.Add(tablescur);
			}
			else
			{
				ret = -1;
			}
			return ret;
		}

		public int Endtab_Fun(string buffer)
		{
			int ret = 0;
			// the table states run from INVPORT to INMLINESTYLE
			if(status == states.INTABLES || (status >= states.INVPORT && status <= states.INMLINESTYLE))
				status = states.INTABLES;
			else
				ret = -1;
			return ret;
		}

		/// <summary>
		/// A table keyword as the table's name (group 2 after TABLE) opens the table's header; as
		/// group 0 in that table it adds a new entry.
		/// </summary>
		private int TableEntry_Fun(states header, states entry)
		{
			int ret = 0;
			if(status == states.INTABLES)
			{
				status = header;
			}
			else if(status == header || status == entry)
			{
				status = entry;
				curtable = new DXFDataStructure.TableEntrySet();
				tablescur.TableEntrySetList.Add(curtable);
			}
			else
			{
				ret = -1;
			}
			return ret;
		}

		public int VPort_Fun(string buffer)
		{
			return TableEntry_Fun(states.INVPORT, states.INDVPORT);
		}

		public int Ltype_Fun(string buffer)
		{
			iStrokeIndex = 0;
			return TableEntry_Fun(states.INLTYPE, states.INDLTYPE);
		}

		public int Layer_Fun(string buffer)
		{
			return TableEntry_Fun(states.INLAYER, states.INDLAYER);
		}

		public int Style_Fun(string buffer)
		{
			return TableEntry_Fun(states.INSTYLE, states.INDSTYLE);
		}

		public int View_Fun(string buffer)
		{
			return TableEntry_Fun(states.INVIEW, states.INDVIEW);
		}

		public int Ucs_Fun(string buffer)
		{
			return TableEntry_Fun(states.INUCS, states.INDUCS);
		}

		public int Appid_Fun(string buffer)
		{
			return TableEntry_Fun(states.INAPPID, states.INDAPPID);
		}

		public int Dimstyle_Fun(string buffer)
		{
			return TableEntry_Fun(states.INDIMSTYLE, states.INDDIMSTYLE);
		}

		// DWGMGR entries are read nowhere.
		public int Dwgmgr_Fun(string buffer)
		{
			int ret = 0;
			if(status == states.INTABLES || status == states.INDDWGMGR)
				status = states.INDDWGMGR;
			else
				ret = -1;
			return ret;
		}

		/// <summary>
		/// An MLINESTYLE object becomes an entry of the table node named MLINESTYLE, made on the
		/// first one.
		/// </summary>
		public int Mlinestyle_Fun(string buffer)
		{
			int ret = 0;
			if(status == states.INSECTION || status == states.INMLINESTYLE)
			{
				status = states.INMLINESTYLE;
				tablescur = null;
				foreach(DXFDataStructure.TableNode node in listTableNodes)
					if(node.strTablename == buffer)
						tablescur = node;
				if(tablescur == null)
				{
					tablescur = new DXFDataStructure.TableNode();
					tablescur.strTablename = buffer;
					listTableNodes.Add(tablescur);
				}
				curtable = new DXFDataStructure.TableEntrySet();
				curtable.Entry.Mlinestyle.MlineStyleElementList = new ArrayList();
				tablescur.TableEntrySetList.Add(curtable);
				bMlineStyleElementOffset = false;
			}
			else
			{
				ret = -1;
			}
			return ret;
		}

		// The defaults that every element handler gives the element just appended.
		private void Set_Elem_Defaults(string buffer)
		{
			tempelement.strElemName = buffer;
			tempelement.strLineTypeName = "BYLAYER";
			tempelement.iColorNumber = COLORLAYER;
			tempelement.bColorByLayer = true;
			tempelement.strLayerName = "";
			tempelement.strHexref = "";
			tempelement.dErhebung = 0;
			tempelement.dObjectHeight = 0;
			tempelement.iModorpap = 0;
			tempelement.Hochzugrichtung.dxValue = 0;
			tempelement.Hochzugrichtung.dyValue = 0;
			tempelement.Hochzugrichtung.dZvalue = 0;
		}

		// Appends an element of the kind in buffer to the current block or to the entities.
		private int Entity_Fun(string buffer, states inBlock, states inEntities)
		{
			int ret = 0;
			if(IsINBALL())
			{
				status = inBlock;
				ret = Append_Elem_In_Block();
			}
			else if(IsINEALL())
			{
				status = inEntities;
				ret = Append_Elem_In_Entities();
			}
			else
			{
				ret = -1;
			}
			if(ret != -1)
				Set_Elem_Defaults(buffer);
			return ret;
		}

		/// <summary>
		/// BLOCK makes a block node whose first element is the block's own header element.
		/// </summary>
		public int Block_Fun(string buffer)
		{
			int ret = 0;
			if(status == states.INBLOCKS || status == states.INENDBLK)
			{
				status = states.INBLOCK;
				curBlock = new DXFDataStructure.BlockNode();
				listBlockNodes.Add(curBlock);
				Append_Elem_In_Block();
				Set_Elem_Defaults(buffer);
				tempelement.Data.Block.strBlockName = "";
				tempelement.Data.Block.strFilename = "";
				tempelement.Data.Block.strFilepath = "";
			}
			else
			{
				ret = -1;
			}
			return ret;
		}

		public int Endblk_Fun(string buffer)
		{
			int ret = 0;
			if(IsINBALL())
				status = states.INENDBLK;
			else
				ret = -1;
			return ret;
		}

		public int Attdef_Fun(string buffer)
		{
			int ret = Entity_Fun(buffer, states.INBATTDEF, states.INEATTDEF);
			if(ret != -1)
			{
				tempelement.Data.Attdef.dRelXFactor = 1.0;
				tempelement.Data.Attdef.strTextStyle = "STANDARD";
				tempelement.Data.Attdef.strDefaultvalue = "";
				tempelement.Data.Attdef.strTagString = "";
				tempelement.Data.Attdef.strPromptString = "";
			}
			return ret;
		}

		// ATTRIBs after an INSERT go into its attribute list.
		public int Attrib_Fun(string buffer)
		{
			int ret = 0;
			if(status == states.INBINSERT || status == states.INBATTRIB)
				status = states.INBATTRIB;
			else if(status == states.INEINSERT || status == states.INEATTRIB)
				status = states.INEATTRIB;
			else
				ret = -1;
			if(ret != -1)
			{
				curAttrib = new DXFDataStructure.Attrib();
				curAttrib.strElemName = buffer;
				curAttrib.strLayerName = "";
				curAttrib.strHexref = "";
				curAttrib.strLineTypeName = "BYLAYER";
				curAttrib.iColorNumber = COLORLAYER;
				curAttrib.bColorByLayer = true;
				curAttrib.strDefaultValue = "";
				curAttrib.strAttribTag = "";
				curElement.Data.Insert.Attriblist.Add(curAttrib);
			}
			return ret;
		}

		public int Insert_Fun(string buffer)
		{
			int ret = Entity_Fun(buffer, states.INBINSERT, states.INEINSERT);
			if(ret != -1)
			{
				// scale factors are 1.0 when the file omits them
				tempelement.Data.Insert.dXSizeFactor = 1.0;
				tempelement.Data.Insert.dYSizeFactor = 1.0;
				tempelement.Data.Insert.dZSizeFactor = 1.0;
				tempelement.Data.Insert.strBlockName = "";
			}
			return ret;
		}

		public int Dline3_Fun(string buffer)
		{
			return Entity_Fun(buffer, states.INB3DLINE, states.INE3DLINE);
		}

		public int Dface3_Fun(string buffer)
		{
			return Entity_Fun(buffer, states.INB3DFACE, states.INE3DFACE);
		}

		public int Text_Fun(string buffer)
		{
			int ret = Entity_Fun(buffer, states.INBTEXT, states.INETEXT);
			if(ret != -1)
			{
				tempelement.Data.Text.dRelXFactor = 1.0;
				tempelement.Data.Text.strTextStyle = "STANDARD";
				tempelement.Data.Text.strText = "";
			}
			return ret;
		}

		public int Mtext_Fun(string buffer)
		{
			int ret = Entity_Fun(buffer, states.INBMTEXT, states.INEMTEXT);
			if(ret != -1)
			{
				tempelement.Data.MText.dRelXFactor = 1.0;
				tempelement.Data.MText.strTextStyle = "STANDARD";
				tempelement.Data.MText.MTextValues = new ArrayList();
			}
			return ret;
		}

		public int Mline_Fun(string buffer)
		{
			int ret = Entity_Fun(buffer, states.INBMLINE, states.INEMLINE);
			if(ret != -1)
				tempelement.Data.MLine.MultiLineVertexList = new ArrayList();
			return ret;
		}

		public int Trace_Fun(string buffer)
		{
			return Entity_Fun(buffer, states.INBTRACE, states.INETRACE);
		}

		public int Solid_Fun(string buffer)
		{
			return Entity_Fun(buffer, states.INBSOLID, states.INESOLID);
		}

		public int Shape_Fun(string buffer)
		{
			int ret = Entity_Fun(buffer, states.INBSHAPE, states.INESHAPE);
			if(ret != -1)
				tempelement.Data.Shape.dRelSizeFactor = 1.0;
			return ret;
		}

		public int ViewPort_Fun(string buffer)
		{
			return Entity_Fun(buffer, states.INBVIEWPORT, states.INEVIEWPORT);
		}

		public int Dimension_Fun(string buffer)
		{
			return Entity_Fun(buffer, states.INBDIMENSION, states.INEDIMENSION);
		}

		// LWPOLYLINE keeps its vertices in a VertexList like POLYLINE; ReadFloat1 stores each one.
		public int Lwpoly_Fun(string buffer)
		{
			int ret = Entity_Fun(buffer, states.INBLWPOLYLINE, states.INELWPOLYLINE);
			if(ret != -1)
			{
				tempelement.Data.Polyline.VertexList = new ArrayList();
				New_Vertex();
			}
			return ret;
		}
	}
}
