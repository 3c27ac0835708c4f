/*
 * Turns the string values of DXF group pairs into parser state and stored data. ReadString1
 * receives each group code with its string value and, based on the current states value in status,
 * writes the string into the header node, table entry, element, attribute, vertex or
 * multiline-text piece being built. Group 0 values and some group 2 values are keywords, which
 * IsToken and IsToken2 route to handler methods; these move status between section, table, block
 * and entity states and signal a refused transition with -1. The element handlers shown pick a
 * block or entities state, append a new element and reset its fields to defaults, so later group
 * codes fill in the rest. All these methods share status and current-object fields such as
 * curElement, curAttrib and curtable, so every result depends on the order in which group pairs
 * arrive.
 */
namespace DXFImport 
{
	#region 系统命名空间
	using System;
	using System.Collections;
	using DXFImport;
	#endregion

    // DXF解析器
	public partial class DXFParser
	{
		/// <summary>
		/// Stores one string-valued group pair. The group code picks the kind of field and status
		/// picks the object that receives it, so group 2 fills a block name in INBLOCK but an entry
		/// name in INDLAYER. Any state not listed under a group leaves the value unused. Returns
		/// IsToken's result for group 0 and 0 for every other group.
		/// </summary>
		public  int ReadString1(int group,string buffer)
		{
			int			ret = 0;
					
			switch(group)//组码
			{
				// Group 0 starts a new object or section. IsToken switches status, and its return
				// value, -1 on a refused transition, is passed straight back to the caller.
				case 0://字符类型数据
					ret = IsToken( buffer );
					break;
				case 1:		//关于字符类型的数据处理
				{
					// Group 1 is stored only by states that have a matching field; the dimension
					// states accept it without storing anything.
					switch(status)
					{
						case states.INHEADER://当前正处于变量节段
							curHeaderNode.Data.strName = buffer;//标志字符串
							break;
						case states.INBLOCK://当前正处于块节段
							curElement.Data.Block.strFilepath = buffer;//标志字符串
							break;
						case states.INBTEXT://当前正处于文本对象段节点
						case states.INETEXT:
							// TEXT keeps its whole value in one field, so a second group 1
							// overwrites the first, while MTEXT below adds a piece for each value.
							curElement.Data.Text.strText =  buffer;//文本字符串
							break;
						case states.INBMTEXT://当前正处于多行文本对象段节点
						case states.INEMTEXT:
							// Append_Mtextval_In_Mtextentity runs before the assignment, so the
							// text goes into whatever curMTextValue refers to after that call.
							Append_Mtextval_In_Mtextentity();
							curMTextValue.strText = buffer;
							break;
						case states.INBATTDEF://属性定义对象段
						case states.INEATTDEF:
							curElement.Data.Attdef.strDefaultvalue = buffer;
							break;
						case states.INBATTRIB://属性段
						case states.INEATTRIB:
							curAttrib.strDefaultValue = buffer;
							break;
						case states.INBDIMENSION://标注对象段节点
						case states.INEDIMENSION:
							break;
						default:
							break;
					}
				}
					break;
				case 2://关于字符类型的数据处理
				{
					// IsToken2 has already run the matching section or table handler, so status
					// may have changed by the time the switch below reads it. A nonzero result
					// means either the string is not a keyword (-1) or a handler refused the
					// transition. In both cases the string is stored as a name of the current
					// object.
					int tr = IsToken2( buffer );//检验是否为关键字
					if(tr!=0)
					{
						switch(status)
						{
							case states.INHEADER://当前正处于变量节段
								curHeaderNode.Data.strName = buffer;//标志字符串
								break;
							case states.INTABLES://a table that is not read still gets its name
								tablescur.strTablename = buffer;
								break;
							case states.INBLOCK:
								curElement.Data.Block.strBlockName = buffer;//标志字符串
								break;
							case states.INDLTYPE:
								curtable.Entry.Ltype.strTableName = buffer;
								break;
							case states.INDVPORT:
								curtable.Entry.Vport.strTablename = buffer;
								break;
							case states.INDLAYER:
								curtable.Entry.Layer.strTablename = buffer;
								break;
							case states.INDSTYLE:
								curtable.Entry.Style.strTablename = buffer;
								break;
							case states.INDVIEW:
								curtable.Entry.View.strTablename = buffer;
								break;
							case states.INDUCS:
								curtable.Entry.Ucs.strTablename = buffer;
								break;
							case states.INDAPPID:
								curtable.Entry.Appid.strApplicname = buffer;
								break;
							case states.INDDIMSTYLE:
								curtable.Entry.Dimstyle.strBemstylename = buffer;
								break;
							case states.INBSHAPE:
							case states.INESHAPE:
								curElement.Data.Shape.strSymbolName = buffer;
								break;
							case states.INBINSERT:
							case states.INEINSERT:
								curElement.Data.Insert.strBlockName = buffer;
								break;
							case states.INBATTDEF://属性定义对象段
							case states.INEATTDEF:
								curElement.Data.Attdef.strTagString = buffer;
								break;
							case states.INBATTRIB://属性段
							case states.INEATTRIB:
								curAttrib.strAttribTag = buffer;
								break;
							case states.INBMLINE:
							case states.INEMLINE:
								curElement.Data.MLine.strStylename = buffer;
								break;
							case states.INBDIMENSION:
							case states.INEDIMENSION:
								break;
							case states.INMLINESTYLE:
								curtable.Entry.Mlinestyle.strStylename = buffer;
								break;
							default:
								break;
						}
						// ret is already 0 here, so group 2 never reports a failure to the caller.
						ret= 0;
					}
					else
					{
						// Reached only when IsToken2 recognised a keyword and its handler returned
						// 0. The check reads the status that handler left, so if Layer_Fun moves
						// status to INLAYER, a group 2 value LAYER is also recorded as the table
						// name in tablescur.
						if(status==states.INVPORT||status==states.INLTYPE ||
							status==states.INVIEW||status==states.INLAYER ||
							status==states.INSTYLE||status==states.INUCS  ||
							status==states.INAPPID||status==states.INDIMSTYLE)
							tablescur.strTablename = buffer;
					}
				}
					break;
				case 3:
				{
					// Group 3 sets a second string field whose target depends on status, for
					// blocks, attribute definitions, multiline text and several table entries.
					switch(status)
					{
						case states.INBLOCK:
							curElement.Data.Block.strFilename = buffer;
							break;
						case states.INBATTDEF://属性定义对象段
						case states.INEATTDEF:
							curElement.Data.Attdef.strPromptString = buffer;
							break;
						case states.INBMTEXT:
						case states.INEMTEXT:
							// A group 3 piece of multiline text goes through the same
							// append-then-assign step as group 1.
							Append_Mtextval_In_Mtextentity();
							curMTextValue.strText = buffer;
							break;
						case states.INDLTYPE:
							curtable.Entry.Ltype.strLineType = buffer;                            
							break;
						case states.INDSTYLE:
							curtable.Entry.Style.strFontset = buffer;
							break;
						case states.INDDIMSTYLE:
							curtable.Entry.Dimstyle.strBemnach = buffer;
							break;
						case states.INMLINESTYLE:
							curtable.Entry.Mlinestyle.strDescription = buffer;
							break;
						default:
							break;
					}
				}
					break;
				case 4:
				{
					// Group 4 is kept only for style and dimension style table entries.
					switch(status)
					{
						case states.INDSTYLE:
							curtable.Entry.Style.strBigfont = buffer;
							break;
						case states.INDDIMSTYLE:
							curtable.Entry.Dimstyle.strBemanach = buffer;
							break;
						default:
							break;
					}
				}
					break;
				case 5:
				{
					// Group 5 lands in strHexref of the current element, attribute or vertex; in
					// the header it becomes the node's string value, and in a dimension style it
					// fills strBemblk.
					switch(status)
					{
						case states.INHEADER://当前正处于变量节段
							curHeaderNode.Data.strName = buffer;//句柄
							break;
						case states.INBLOCK://当前正处于块节段
						case states.INBATTDEF:
						case states.INBTEXT:
						case states.INBMTEXT:
						case states.INBPOINT:					
						case states.INBLINE:
						case states.INBMLINE:
						case states.INBCIRCLE:
						case states.INBELLIPSE:
						case states.INBARC:
						case states.INBTRACE:
						case states.INBSOLID:
						case states.INBSHAPE:
						case states.INBINSERT:
						case states.INBPOLYLINE:
						case states.INB3DLINE:
						case states.INB3DFACE:
						case states.INEATTDEF:
						case states.INETEXT:
						case states.INEMTEXT:
						case states.INEPOINT:					
						case states.INELINE:
						case states.INEMLINE:
						case states.INECIRCLE:
						case states.INEELLIPSE:
						case states.INEARC:
						case states.INETRACE:
						case states.INESOLID:
						case states.INESHAPE:
						case states.INEINSERT:
						case states.INEPOLYLINE:
						case states.INE3DLINE:
						case states.INE3DFACE:
						case states.INEVIEWPORT:
						case states.INBVIEWPORT:
						case states.INBLWPOLYLINE:
						case states.INELWPOLYLINE:
							// All block and element states share curElement, so the handle goes to
							// whichever element the last group 0 keyword set up.
							curElement.strHexref = buffer;//句柄
							break;
						case states.INBATTRIB://属性段
						case states.INEATTRIB:
							curAttrib.strHexref = buffer;
							break;
						case states.INBVERTEX:
						case states.INEVERTEX:
							 curVertex.strHexref = buffer;							
							break;
						case states.INDDIMSTYLE:
							 curtable.Entry.Dimstyle.strBemblk = buffer;							
							break;
						default:
							break;
					}
				}
					break;
				case 6:
				{
					// Group 6 uses the same state grouping as group 5, with layer entries,
					// dimension styles and multiline style elements as extra targets.
					switch(status)
					{
						case states.INHEADER://当前正处于变量节段
							curHeaderNode.Data.strName = buffer;
							break;
						case states.INBLOCK://当前正处于块节段
						case states.INBATTDEF:
						case states.INBTEXT:
						case states.INBMTEXT:	
						case states.INBPOINT:					
						case states.INBLINE:
						case states.INBMLINE:
						case states.INBCIRCLE:
						case states.INBELLIPSE:
						case states.INBARC:
						case states.INBTRACE:
						case states.INBSOLID:
						case states.INBSHAPE:
						case states.INBINSERT:
						case states.INBPOLYLINE:
						case states.INB3DLINE:
						case states.INB3DFACE:
						case states.INEATTDEF:
						case states.INETEXT:
						case states.INEMTEXT:
						case states.INEPOINT:					
						case states.INELINE:
						case states.INEMLINE:
						case states.INECIRCLE:
						case states.INEELLIPSE:
						case states.INEARC:
						case states.INETRACE:
						case states.INESOLID:
						case states.INESHAPE:
						case states.INEINSERT:
						case states.INEPOLYLINE:
						case states.INE3DLINE:
						case states.INE3DFACE:
						case states.INEVIEWPORT:
						case states.INBVIEWPORT:
						case states.INBLWPOLYLINE:
						case states.INELWPOLYLINE:
							curElement.strLineTypeName = buffer;
							break;
						case states.INDLAYER:
							curtable.Entry.Layer.strLineType = buffer;
							break;
						case states.INDDIMSTYLE:
							curtable.Entry.Dimstyle.strBemblk1 = buffer;
							break;
						case states.INBATTRIB://属性段
						case states.INEATTRIB:
							curAttrib.strLineTypeName = buffer;
							break;
						case states.INBVERTEX:
						case states.INEVERTEX:
							 curVertex.strLineTypeName = buffer;							
							break;
						case states.INENDBLK:
							break;
						case states.INMLINESTYLE:
							// Written only while bMlineStyleElementOffset is set; a group 6 value
							// that arrives before the flag is set is dropped.
							if(bMlineStyleElementOffset)
								curMlineStyleElement.strLineType = buffer;
							break;
						default:
							break;
					}
				}
					break;
				case 7:
				{
					// Group 7 goes to text, multiline text and attributes; for attribute
					// definitions it is read but not kept.
					switch(status)
					{
						case states.INHEADER://当前正处于变量节段
							curHeaderNode.Data.strName = buffer;
							break;
						case states.INBTEXT:
						case states.INETEXT:
							curElement.Data.Text.strTextStyle =  buffer;
							break;
						case states.INBMTEXT:
						case states.INEMTEXT:
							curElement.Data.MText.strTextStyle = buffer;
							break;
						case states.INBATTDEF://属性定义对象段
						case states.INEATTDEF:
							break;
						case states.INBATTRIB://属性段
						case states.INEATTRIB:
							curAttrib.strTextStyle = buffer;
							break;
						case states.INDDIMSTYLE:
							curtable.Entry.Dimstyle.strBemblk2 = buffer;
							break;
						default:
							break;
					}
				}
					break;
				case 8:
				{
					// Group 8 is stored as a layer name. The header keeps it as the node's string
					// value, and end-of-block and sequence-end states ignore it.
					switch(status)
					{
						case states.INHEADER://当前正处于变量节段
							curHeaderNode.Data.strName = buffer;
							break;
						case states.INENDBLK:
							break;
						case states.INBLOCK://当前正处于块节段
						case states.INBATTDEF:
						case states.INBTEXT:
						case states.INBMTEXT:
						case states.INBPOINT:					
						case states.INBLINE:
						case states.INBMLINE:
						case states.INBCIRCLE:
						case states.INBELLIPSE:
						case states.INBARC:
						case states.INBTRACE:
						case states.INBSOLID:
						case states.INBSHAPE:
						case states.INBINSERT:
						case states.INBPOLYLINE:
						case states.INB3DLINE:
						case states.INB3DFACE:
						case states.INEATTDEF:
						case states.INETEXT:
						case states.INEMTEXT:
						case states.INEPOINT:					
						case states.INELINE:
						case states.INEMLINE:
						case states.INECIRCLE:
						case states.INEELLIPSE:
						case states.INEARC:
						case states.INETRACE:
						case states.INESOLID:
						case states.INESHAPE:
						case states.INEINSERT:
						case states.INEPOLYLINE:
						case states.INE3DLINE:
						case states.INE3DFACE:
						case states.INEVIEWPORT:
						case states.INBVIEWPORT:
						case states.INBLWPOLYLINE:
						case states.INELWPOLYLINE:
							curElement.strLayerName = buffer;
							// SearchLayer writes colour values into the element through ref
							// arguments. bColorByLayer is then set to true whatever the lookup
							// found, replacing the COLORLAYER default given by the element
							// handlers.
							SearchLayer(curElement.strLayerName,
								ref curElement.iColorNumber, 
								ref curElement.iRgbColorNumber);
							curElement.bColorByLayer=true;
							break;
						case states.INBVERTEX:
						case states.INEVERTEX:
							curVertex.strLayername = buffer;							
							break;
						case states.INBATTRIB://属性段
						case states.INEATTRIB:
							curAttrib.strLayerName = buffer;
							// Attributes get the same layer lookup, written into their own colour
							// fields.
							SearchLayer(curAttrib.strLayerName,
								ref curAttrib.iColorNumber,
								ref curAttrib.iRgbColor);
							curAttrib.bColorByLayer=true;
							break;
						case states.INBSEQEND:
						case states.INESEQEND:
							break;
						default:
							break;
					}
				}
					break;
				case 9:
				{
					// Group 9 starts a new header variable. The variable read before it is stored
					// only at this point, and only if its name is not empty.
					if(status == states.INHEADER)
					{
						try
						{
							// The new node is created before the check, so tempHeaderNode is ready
							// even if reading curHeaderNode throws. The catch swallows that
							// exception, and the lines after the try block run in either case.
							tempHeaderNode = new DXFDataStructure.HeaderNode();
							if(curHeaderNode.strVarName != "")
							{
								listHeaderNodes.Add(curHeaderNode); 
							}
						}
						catch(Exception)
						{}
						// For example, after $ACADVER and its value, a group 9 $INSBASE first adds
						// the $ACADVER node to listHeaderNodes, then makes a fresh node named
						// $INSBASE with cleared value fields.
						tempHeaderNode.strVarName = buffer;//变量名
						tempHeaderNode.Data.iIntValue = 0;
						tempHeaderNode.Data.strName = "";
						curHeaderNode = tempHeaderNode;	//将当前新变量赋给curHeaderNode准备储存新变量
					}
					else if(status == states.INDLTYPE)//点画线描述字符串
						curtable.Entry.Ltype.strLineTextString = buffer; 
					else if(status ==states.INSECTION)
						ret =0;
				}
					break;
				default:	
					break;
			}
            return ret;
		}
		/// <summary>
		/// Routes a group 0 keyword to its handler using String.Compare, which is case-sensitive,
		/// and returns the handler's result. Keywords without a handler are counted in
		/// nonSupportedElements and passed to Temp_Fun. BLOCK_RECORD and CLASS go to Temp_Fun
		/// without being counted, and DIMENSION is both handled and counted.
		/// </summary>
		public  int IsToken(string buffer)//检验字符串buffer是否关键字该函数主要是用来检验组码为0的数据
		{
			int  ret =0;
			// Each test compares the whole string, so the order of the tests does not change which
			// handler runs. A new keyword only needs its own branch before the final else.
			if( String.Compare("SECTION",buffer) == 0)
				ret = Section_Fun(buffer);
			else if( String.Compare("ENDSEC",buffer) == 0)
				ret =Endsec_Fun(buffer);
			else if( String.Compare("TABLE",buffer) == 0)
				ret = Table_Fun(buffer);
			else if( String.Compare("ENDTAB",buffer) == 0)
				ret =	Endtab_Fun(buffer);
			else if( String.Compare("BLOCK",buffer) == 0)
				ret =Block_Fun(buffer);
			else if( String.Compare("ENDBLK",buffer) == 0)
				ret =Endblk_Fun(buffer);
			else if( String.Compare("VPORT",buffer) == 0)
				ret =VPort_Fun(buffer);                               
			else if( String.Compare("LTYPE",buffer) == 0)
				ret =Ltype_Fun(buffer);
			else if( String.Compare("LAYER",buffer) == 0)
				ret =Layer_Fun(buffer);
			else if( String.Compare("STYLE",buffer) == 0)
				ret =Style_Fun(buffer);
			else if( String.Compare("MLINESTYLE",buffer) == 0)  
				ret =Mlinestyle_Fun(buffer);
			else if( String.Compare("VIEW",buffer) == 0)
				ret =View_Fun(buffer);
			else if( String.Compare("UCS",buffer) == 0)
				ret =Ucs_Fun(buffer);
			else if( String.Compare("APPID",buffer) == 0)
				ret =Appid_Fun(buffer);
			else if( String.Compare("DIMSTYLE",buffer) == 0)
				ret =Dimstyle_Fun(buffer);
			else if( String.Compare("DWGMGR",buffer) == 0)
				ret =Dwgmgr_Fun(buffer);
			else if( String.Compare("ATTDEF",buffer) == 0)
				ret = Attdef_Fun(buffer);
			else if( String.Compare("ATTRIB",buffer) == 0)
				ret =Attrib_Fun(buffer);
			else if( String.Compare("INSERT",buffer) == 0)
				ret= Insert_Fun(buffer);
			else if( String.Compare("SEQEND",buffer) == 0)
				ret= Seqend_Fun(buffer);
			else if (String.Compare("3DLINE",buffer) == 0)
				ret = Dline3_Fun(buffer);
			else if (String.Compare("3DFACE",buffer) == 0)
				ret = Dface3_Fun(buffer);
			else if( String.Compare("TEXT",buffer) == 0)
				ret =Text_Fun(buffer);
			else if( String.Compare("MTEXT",buffer) == 0)
				ret =Mtext_Fun(buffer);
			else if( String.Compare("LINE",buffer) == 0)
				ret =Line_Fun(buffer);
			else if( String.Compare("MLINE",buffer) == 0)
				ret =Mline_Fun(buffer);
			else if( String.Compare("CIRCLE",buffer) == 0)
				ret =Circle_Fun(buffer);
			else if( String.Compare("ELLIPSE",buffer) == 0)
				ret =Ellipse_Fun(buffer);
			else if( String.Compare("ARC",buffer) == 0)
				ret =Arc_Fun(buffer);
			else if( String.Compare("POLYLINE",buffer) == 0)
				ret =Poly_Fun(buffer);
			else if( String.Compare("POINT",buffer) == 0)
				ret =Point_Fun(buffer);
			else if( String.Compare("TRACE",buffer) == 0)
				ret =Trace_Fun(buffer);
			else if( String.Compare("SOLID",buffer) == 0)
				ret =Solid_Fun(buffer);
			else if( String.Compare("SHAPE",buffer) == 0)
				ret =Shape_Fun(buffer);
			else if( String.Compare("VERTEX",buffer) == 0)
				ret =Vertex_Fun(buffer);

			else if( String.Compare("VIEWPORT",buffer) == 0)
				ret =ViewPort_Fun(buffer);
			else if( String.Compare("EOF",buffer) == 0)
				ret =Eof_Fun(buffer);
			else if( String.Compare("HEADER",buffer) == 0)
				ret = Header_Fun(buffer);
			else if( String.Compare("TABLES",buffer) == 0)
				ret =Tables_Fun(buffer);
			else if( String.Compare("ENTITIES",buffer) == 0)
				ret =Entities_Fun(buffer);
			else if( String.Compare("BLOCKS",buffer) == 0)
				ret =Blocks_Fun(buffer);
			else if(string.Compare("LWPOLYLINE",buffer)==0)
				ret = Lwpoly_Fun(buffer);			
			else if(string.Compare("BLOCK_RECORD",buffer)==0)
				ret = Temp_Fun(buffer);
			else if(string.Compare("CLASS",buffer)==0)
				ret = Temp_Fun(buffer);
			else if( String.Compare("DIMENSION",buffer) == 0)
			{
				// DIMENSION runs its handler but is still recorded in nonSupportedElements, so it
				// appears in the same tally as unknown keywords.
				ret = Dimension_Fun(buffer);
				if(nonSupportedElements.ContainsKey(buffer))
				{
					// The count is found by walking the enumerator to the matching key. The entry
					// is then replaced by removing it and adding it back with the count plus one.
					IDictionaryEnumerator myEnumerator =nonSupportedElements.GetEnumerator();
					while (myEnumerator.MoveNext())
						if(myEnumerator.Key.Equals(buffer))
						{
							int value = (int)myEnumerator.Value;
							nonSupportedElements.Remove(buffer);
							nonSupportedElements.Add(buffer,value+1);
							// The loop must end right after the dictionary is changed, because
							// advancing an enumerator over a modified standard collection throws.
							break;
						}
				
				}
				else
				{
					// A keyword enters the tally with count 1 on its first sighting, so a keyword
					// seen three times ends with the value 3.
					nonSupportedElements.Add( buffer , 1);
				}
			}
			else	//当不是以上标志字符时，记录为不支持的元素并交由Temp_Fun函数处理
			{
				// This is the same counting as for DIMENSION. The keyword is tallied before
				// Temp_Fun runs, whatever Temp_Fun then returns.
				if(nonSupportedElements.ContainsKey(buffer))
				{
					IDictionaryEnumerator myEnumerator =nonSupportedElements.GetEnumerator();
					while (myEnumerator.MoveNext())
						if(myEnumerator.Key.Equals(buffer))
						{
							int value = (int)myEnumerator.Value;
							nonSupportedElements.Remove(buffer);
							nonSupportedElements.Add(buffer,value+1);
							break;
						}
				
				}
				else
				{
					nonSupportedElements.Add( buffer , 1);
				}
				ret =Temp_Fun(buffer);
			}
            return ret;
		}
		/// <summary>
		/// Recognises the section and table keywords that can arrive as group 2 values and runs
		/// their handlers; any other string gives -1. The caller cannot tell this -1 apart from a
		/// handler that refused its transition.
		/// </summary>
		public  int IsToken2(string buffer)//检验字符串buffer是否关键字该函数主要是用来检验组码为2的数据
		{			
			int  ret = 0;
			if( String.Compare("HEADER",buffer) == 0)
				ret = Header_Fun(buffer);
			else if( String.Compare("TABLES",buffer) == 0)
				ret =Tables_Fun(buffer);
			else if( String.Compare("VPORT",buffer) == 0)
				ret =VPort_Fun(buffer);
			else if( String.Compare("LTYPE",buffer) == 0)
				ret =Ltype_Fun(buffer);
			else if( String.Compare("LAYER",buffer) == 0)
				ret =Layer_Fun(buffer);
			else if( String.Compare("STYLE",buffer) == 0)
				ret =Style_Fun(buffer);
			else if( String.Compare("VIEW",buffer) == 0)
				ret =View_Fun(buffer);
			else if( String.Compare("UCS",buffer) == 0)
				ret =Ucs_Fun(buffer);
			else if( String.Compare("APPID",buffer) == 0)
				ret =Appid_Fun(buffer);
			else if( String.Compare("DIMSTYLE",buffer) == 0)
				ret =Dimstyle_Fun(buffer);
			else if( String.Compare("DWGMGR",buffer) == 0)
				ret =Dwgmgr_Fun(buffer);
			else if( String.Compare("ENTITIES",buffer) == 0)
				ret =Entities_Fun(buffer);
			else if( String.Compare("BLOCKS",buffer) == 0)
				ret =Blocks_Fun(buffer);
			else
				ret = -1;//表明不是关键字
            return ret;
		}
		/// <summary>
		/// Opens a section only from OFFSECTION or INSECTION. Any other state returns -1 and leaves
		/// status unchanged, for example SECTION read while an entity is open.
		/// </summary>
		public  int Section_Fun(string buffer)
		{
			int		ret=0;
			if(status == states.OFFSECTION || status == states.INSECTION)
			{
				status = states.INSECTION;
			}
			else
			{
				ret = -1;
			}
            return ret;
		}
		/// <summary>
		/// Both branches set OFFSECTION, so the section closes from any state and the result is
		/// always 0.
		/// </summary>
		public  int Endsec_Fun(string buffer)
		{
			int		ret=0;
			if(status == states.INHEADER || status == states.INTABLES || 
				status == states.INENDBLK || status == states.INBLOCKS || IsINEALL())
			{
				status = states.OFFSECTION;
			}
			else
			{
				status = states.OFFSECTION;
			}
            return ret;
		}
		/// <summary>
		/// Moves INSECTION to INHEADER. Because IsToken and IsToken2 both call it, a HEADER string
		/// in any other state returns -1 with status unchanged.
		/// </summary>
		public  int Header_Fun(string buffer)
		{
			int		ret=0;
			if(status ==states.INSECTION)
			{
				status = states.INHEADER;
			}
			else
			{
				ret = -1;
			}
            return ret;
		}
		/// <summary>
		/// Moves INSECTION to INENTITIES; any other state returns -1.
		/// </summary>
		public  int Entities_Fun(string buffer)
		{
			int		ret=0;
			if(status == states.INSECTION)
			{
				status = states.INENTITIES;
			}
			else
			{
				ret = -1;
			}
            // curElement and curBlock are cleared on every call, even a refused one, so nothing
            // read earlier stays current once the entities section starts.
            curElement = null;
            curBlock = null;
            return ret;
		}
		/// <summary>
		/// Starts a LINE. If IsINBALL() holds, it switches to INBLINE and calls
		/// Append_Elem_In_Block(). Otherwise, if IsINEALL() holds, it switches to INELINE and calls
		/// Append_Elem_In_Entities(). In any other state it returns -1 and status is unchanged. The
		/// paired states let ReadString1 treat both placements alike.
		/// </summary>
		public  int Line_Fun(string buffer)
		{
			int		ret=0;
			if(IsINBALL())
			{
				status = states.INBLINE;
				ret = Append_Elem_In_Block();
			}
			else if( IsINEALL() )
			{
				status = states.INELINE;
				ret = Append_Elem_In_Entities();
			}
			else
			{
				ret = -1;
			}
			// Defaults are written only after an append that did not return -1. They are line type
			// BYLAYER, colour COLORLAYER with bColorByLayer, empty layer and handle, and zero
			// dErhebung, dObjectHeight, iModorpap and Hochzugrichtung. Later groups such as 6 and
			// 8 replace them through ReadString1.
			if(ret != -1)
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
            return ret;
		}
		/// <summary>
		/// Same pattern and defaults as Line_Fun, with the INBCIRCLE and INECIRCLE states.
		/// </summary>
		public  int Circle_Fun(string buffer)
		{
			int		ret=0;
			if(IsINBALL())
			{
				status = states.INBCIRCLE;
				ret = Append_Elem_In_Block();
			}
			else if( IsINEALL() )
			{
				status = states.INECIRCLE;
				ret = Append_Elem_In_Entities();
			}
			else
			{
				ret = -1;
			}
			if(ret != -1)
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
            return ret;
		}
		/// <summary>
		/// Same pattern and defaults as Line_Fun, with the INBELLIPSE and INEELLIPSE states.
		/// </summary>
		public  int Ellipse_Fun(string buffer)
		{
			int		ret=0;
			if(IsINBALL())
			{
				status = states.INBELLIPSE;
				ret = Append_Elem_In_Block();
			}
			else if( IsINEALL() )
			{
				status = states.INEELLIPSE;
				ret = Append_Elem_In_Entities();
			}
			else
			{
				ret = -1;
			}
			if(ret != -1)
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
            return ret;
		}
		/// <summary>
		/// Same pattern and defaults as Line_Fun, with the INBARC and INEARC states.
		/// </summary>
		public  int Arc_Fun(string buffer)
		{
			int		ret=0;
			if(IsINBALL())
			{
				status = states.INBARC;
				ret = Append_Elem_In_Block();
			}
			else	if( IsINEALL() )
			{
				status =states.INEARC;
				ret = Append_Elem_In_Entities();
			}
			else
			{
				ret = -1;
			}
			if(ret != -1)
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
            return ret;

		}

		/// <summary>
		/// Starts a POLYLINE with the same state choice as Line_Fun. Besides the shared defaults,
		/// it resets the polyline fields and gives the element a new empty VertexList, so vertices
		/// from an earlier polyline never carry over.
		/// </summary>
		public  int Poly_Fun(string buffer)
		{
			int		ret=0;
			if(IsINBALL())
			{
				status = states.INBPOLYLINE;
				ret = Append_Elem_In_Block();					
			}
			else if( IsINEALL() )
			{
				status =states.INEPOLYLINE;
				ret = Append_Elem_In_Entities();					
			}
			else
			{
				ret = -1;
			}
			if(ret != -1)
			{
				tempelement.strElemName = buffer;
				tempelement.strLineTypeName ="BYLAYER";
                tempelement.iColorNumber = COLORLAYER;
                tempelement.bColorByLayer = true;
				// Both widths start at -1, while the flag and the four mesh counts start at 0.
				tempelement.Data.Polyline.dStartWidth = -1;
				tempelement.Data.Polyline.dEndWidth = -1;
				tempelement.Data.Polyline.iPolylineflg = 0;
				tempelement.Data.Polyline.iM_scheitel = 0;
				tempelement.Data.Polyline.iN_scheitel = 0;
				tempelement.Data.Polyline.iM_dichte = 0;
				tempelement.Data.Polyline.iN_dichte = 0;
				tempelement.Data.Polyline.iOberfltype = 0;
				tempelement.Data.Polyline.VertexList = new ArrayList();

				// The layer name starts as a single NUL character, unlike the empty string the
				// other element handlers use, until a group 8 value replaces it.
				tempelement.strLayerName = "\0";
				tempelement.strHexref = "";
				tempelement.dErhebung = 0;
				tempelement.dObjectHeight = 0;
				tempelement.iModorpap = 0;
				tempelement.Hochzugrichtung.dxValue = 0;
				tempelement.Hochzugrichtung.dyValue = 0;
				tempelement.Hochzugrichtung.dZvalue = 0;
			}
            return ret;
		}

		/// <summary>
		/// Same pattern and defaults as Line_Fun for POINT, with the INBPOINT and INEPOINT states.
		/// </summary>
		public  int Point_Fun(string buffer)
		{
			int		ret=0;
			if(IsINBALL())
			{
				status = states.INBPOINT;
				ret = Append_Elem_In_Block();
			}
			else if( IsINEALL() )
			{
				status = states.INEPOINT;
				ret = Append_Elem_In_Entities();
			}
			else
			{
				ret = -1;
			}
			if(ret != -1)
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
            return ret;
		}
	}
}
