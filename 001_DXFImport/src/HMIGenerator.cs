/*
 * Turns a DXF file into a preview image. StartExport opens the file and Generator runs the
 * inherited Parser. Generator then reads the drawing extents from the header variables, sizes a
 * new DrawingPreview from them, and has MakeDrawing walk every parsed element. DrawObject filters
 * each element by layer and dispatches on its entity name to a Make method, which resolves colour
 * and position and passes the shape to the DrawingPreview; after that the image is saved and the
 * preview is dropped. The Make methods take no element argument: they read the shared curElement
 * cursor, and the table lookups overwrite the shared tablescur and curtable fields as they search.
 */
using System;
using System.IO;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;

namespace DXFImport
{
	/// <summary>
	/// Renders the entities of a parsed DXF drawing into a preview image.
	/// </summary>
	public class HMIGenerator : DXFParser 
	{
		/// <summary>
		/// Scratch value reused by AddLayerHashTable. Because Layers is a struct, each
		/// ArrayList.Add boxes a separate copy, so refilling this field does not change entries
		/// already stored.
		/// </summary>
		public Layers oLayers;
		/// <summary>
		/// One Layers entry per distinct layer name, in the order the LAYER table lists them.
		/// </summary>
		public ArrayList alLayers = new ArrayList() ;
		/// <summary>
		/// Layer filter for DrawObject. Null draws every layer; otherwise only elements whose layer
		/// name equals one of these strings exactly, including case, are drawn.
		/// </summary>
		public string[] sLayers;
		/// <summary>
		/// Layer names in the same order as alLayers.
		/// </summary>
		public ArrayList alListOfLayers = new ArrayList();
		/// <summary>
		/// Requested output size, stored by StartExport and passed to Parser as height then width.
		/// </summary>
		private int iCustomWidth = 0;
		private int iCustomHeight = 0;
		/// <summary>
		/// Location argument handed to SaveOrignalImage together with the output image name.
		/// </summary>
		private string sLocation;
		private string m_strOutPutImageName; 
		/// <summary>
		/// Static, so every instance shares it. It maps layer name to RGB colour number, is
		/// replaced by a new table at each StartExport and is cleared when Generator finishes.
		/// </summary>
		public static Hashtable htLayer = new System.Collections.Hashtable();
		public static PointF m_objExtMinPointF;
		public static PointF m_objExtMaxPointF;
		/// <summary>
		/// Drawing limits from $LIMMIN/$LIMMAX. They also seed the extents when the header has no
		/// $EXTMIN/$EXTMAX.
		/// </summary>
		public double limxmin;
		public double limymin;
		public double limxmax;
		public double limymax;
		/// <summary>
		/// Drawing extents used to size the preview, taken from $EXTMIN/$EXTMAX or from the limits
		/// when those are absent.
		/// </summary>
		public double extxmin;
		public double extymin;
		public double extxmax;
		public double extymax;
		public double factor;
		public int fillmode;//Values, 
							//0 - means fill mode off(not filledsolid)
							//1 - means fill mode on(filledsolid)
		public int xoffset;
		public int yoffset;
		private DXFDataStructure.DXFElement tmpelement;
		/// <summary>
		/// Preview renderer for the current export. Generator creates it before any drawing and
		/// sets it to null after the image is saved, so every Make method and CreateLayerList must
		/// run in between.
		/// </summary>
		public DrawingPreview imgPrvw;
		/// <summary>
		/// Scratch value reused by CreateLayerList; each Add stores a boxed copy.
		/// </summary>
		public LayerListInfo layerinfo;
		/// <summary>
		/// Snapshot of one layer entry of the preview's GraphicsObjectList, plus a flag that
		/// CreateLayerList sets to true.
		/// </summary>
		public struct LayerListInfo
		{
			public string Layername;
			public System.Drawing.Graphics Graphicsobject;
			public System.Drawing.Drawing2D.GraphicsPath GraphicsPathobject;
			public System.Drawing.Bitmap BitmapObject;
			public System.Drawing.Color LayerColor;
			public bool status;
		} 
		public ArrayList LayerList;
		private double dMAXCOORD;
		public int fileid = 1;
		public string imgfilename;
		public System.Drawing.Pen mypen;
		public System.Drawing.Bitmap bp;
		public System.Drawing.Graphics graph;
		/// <summary>
		/// Extent width and height in drawing units (EXTMAX minus EXTMIN), used as the divisors for
		/// the preview scale factors.
		/// </summary>
		public double jpgxmax,jpgymax;
		/// <summary>
		/// Result code set by Generator: 0 after a saved image, 1 when parsing fails, 2 when the
		/// file yields no elements.
		/// </summary>
		public int ImportStatus = 0;
		/// <summary>
		/// Gates the draw calls in the Make methods. The constructor sets it to true, and
		/// MakeDrawing returns -1 without drawing when it is false.
		/// </summary>
		public bool bPreview;
		public int drawAreaWidth;
		public int drawAreaHeight;
		public int currRowNo;
		public int listindex;

		/// <summary>
		/// Layer record built by AddLayerHashTable, holding a 1-based ID, the name, the RGB colour
		/// number from the LAYER table, and a status that starts true.
		/// </summary>
		public struct Layers
		{
			public int iLayerID;
			public string sLayerName;
			public int iRGBColorNo;
			public bool bStatus;
		}
		/// <summary>
		/// Leaves imgPrvw null. Only Generator creates the preview, so the Make methods cannot be
		/// used straight after construction.
		/// </summary>
		public HMIGenerator()
		{
			dMAXCOORD = 1000; 
			tmpelement  = new DXFDataStructure.DXFElement();
			bPreview =true;
			drawAreaWidth = 0;
			drawAreaHeight = 0;
			LayerList = new System.Collections.ArrayList();
		}

		/// <summary>
		/// Appends one LayerListInfo per preview layer object without clearing LayerList first, so
		/// each call adds another full set. It needs imgPrvw to be set.
		/// </summary>
		public void  CreateLayerList()
		{
			int ObjectCount = imgPrvw.GraphicsObjectList.Count;
			
			for (int i =0 ; i < ObjectCount;i++)
			{
				// Each entry is cast to ImagePreview.LayerNameInfoList, so GraphicsObjectList must
				// hold only that type.
				layerinfo.Layername = ((ImagePreview.LayerNameInfoList)imgPrvw.GraphicsObjectList[i]).strLayername;
				layerinfo.Graphicsobject = ((ImagePreview.LayerNameInfoList)imgPrvw.GraphicsObjectList[i]).graphicsObject;
				layerinfo.BitmapObject = ((ImagePreview.LayerNameInfoList)imgPrvw.GraphicsObjectList[i]).bmpImgObject;
				layerinfo.GraphicsPathobject = ((ImagePreview.LayerNameInfoList)imgPrvw.GraphicsObjectList[i]).graphicsPathObject;
				layerinfo.LayerColor = ((ImagePreview.LayerNameInfoList)imgPrvw.GraphicsObjectList[i]).colLayerColor;
				layerinfo.status = true;
				LayerList.Add(layerinfo);
			}
		}

		// Get all the layer details from the file.
		// Layer name, and  the Layer color.
		public void AddLayerInfo()
		{
			// Only the first table named LAYER is read; the break after its entries ends the
			// search. AddLayerHashTable drops duplicate layer names.
			for(int j = 0; j<listTableNodes.Count  ; j++)
			{
				tablescur = (DXFDataStructure.TableNode) listTableNodes[j];
				if(tablescur.strTablename == "LAYER")
				{
					for(int i=0;i<tablescur.TableEntrySetList.Count ;i++)
					{
						curtable  = (DXFDataStructure.TableEntrySet)tablescur.TableEntrySetList[i];
						// Entries are keyed by their table name, and the value stored is the RGB
						// number, not the colour index.
						AddLayerHashTable (curtable.Entry.Layer.strTablename, curtable.Entry.Layer.iRgbColorNumber);
					}
					break;
				}	
			}
		}

		/// <summary>
		/// Registers a layer once. htLayer serves as the duplicate check, so a name already present
		/// is ignored even if its colour differs. IDs are alLayers.Count + 1: with two layers
		/// stored, the next one gets ID 3.
		/// </summary>
		private void AddLayerHashTable(string sLayerName , int iRGBColorNo)
		{
			if(!htLayer.ContainsKey(sLayerName))
			{
				htLayer.Add(sLayerName , iRGBColorNo);

				oLayers.iLayerID = alLayers.Count + 1;
				oLayers.sLayerName = sLayerName;
				oLayers.iRGBColorNo	= iRGBColorNo;
				oLayers.bStatus = true;
				alLayers.Add(oLayers);
				alListOfLayers.Add(sLayerName);
			}
		}

		public void UpdateElementCount()
		{			
			for(int j = 0; j<listTableNodes.Count  ; j++)
			{
				tablescur = (DXFDataStructure.TableNode) listTableNodes[j];
				if(tablescur.strTablename == "LAYER")
				{
					for(int i=0;i<tablescur.TableEntrySetList.Count ;i++)
					{
						curtable  = (DXFDataStructure.TableEntrySet)tablescur.TableEntrySetList[i];
					}
				}	
			}

		}

		// Counts the blocks that are valid drawing blocks.
		public void AddBlockInfo()
		{
			ArrayList listBlockElementsNodes;
			string sBlockName;
			int iCount = 1;

			for(int i=0; i<listBlockNodes.Count ;i++)
			{
				curBlock = (DXFDataStructure.BlockNode)listBlockNodes[i];
				listBlockElementsNodes = curBlock.ElementNodeList;	
				// Each block's first element node is read as its header because it carries the
				// block name, so a block with no element nodes makes this index throw.
				curElement = (DXFDataStructure.DXFElement)listBlockElementsNodes[0];
				sBlockName = curElement.Data.Block.strBlockName;
				// The preview decides which blocks are drawing blocks, so imgPrvw must already
				// exist; Generator calls this right after creating it.
				if(imgPrvw.IsValidDrawingBlock(sBlockName))
				{
					iCount = iCount +1;
				}
			}
		}

		/// <summary>
		/// Exports every layer. sLayers is reset to null so that DrawObject applies no filter.
		/// Returns false only when Generator reports -1, and ImportStatus then tells why.
		/// </summary>
		public bool StartExport(string strFileName, string sLocation , string strOutPutImageName, int Width , int Height)
		{
			bool bRetVal = true;
			this.sLayers = null;
			this.sLocation = sLocation;
			m_strOutPutImageName = strOutPutImageName;
			// Reset before every parse.
			DXFDataStructure.oDXFSize.iDXFHeight=0;
			DXFDataStructure.oDXFSize.iDXFWidth=0;
			iCustomHeight = Height;
			iCustomWidth = Width;
			htLayer = new Hashtable();	
			// The stream is opened for reading and shares read access only. Generator reads it
			// through the inherited dxf_fp field, and the finally block closes it even when
			// Generator throws.
			dxf_fp = new System.IO.FileStream(strFileName,FileMode.Open,FileAccess.Read,FileShare.Read);
			try
			{
				// Generator's -1 is the only failure signal; any other return code counts as
				// success.
				if (Generator()==-1)	bRetVal=false;
			}
			finally
			{
				dxf_fp.Close();
			}
			return bRetVal;
		}		
		/// <summary>
		/// Same as the overload above, but only elements on the listed layers are drawn, and names
		/// must match exactly.
		/// </summary>
		public bool StartExport(string strFileName, string sLocation , string strOutPutImageName, int Width , int Height, string[] sLayers)
		{
			bool bRetVal = true;
			this.sLayers = sLayers;
			m_strOutPutImageName = strOutPutImageName;
			this.sLocation = sLocation;
			DXFDataStructure.oDXFSize.iDXFHeight=0;
			DXFDataStructure.oDXFSize.iDXFWidth=0;
			iCustomHeight = Height;
			iCustomWidth = Width;
			htLayer = new Hashtable();	
			dxf_fp = new System.IO.FileStream(strFileName,FileMode.Open,FileAccess.Read,FileShare.Read);
			try
			{
				if (Generator()==-1)	bRetVal=false;
			}
			finally
			{
				dxf_fp.Close();
			}
			return bRetVal;
		}		
		/// <summary>
		/// Runs one export over the open dxf_fp: parse, read extents, configure the preview, draw,
		/// save. Returns -1 on failure with ImportStatus set to 1 or 2; otherwise returns Parser's
		/// result, which is 1 on this path.
		/// </summary>
		public int Generator()
		{
			int iRetCode =0;
			bool bExtMax = false;
			bool bExtMin = false;
			//parse the dxf file to fill the structures
			if ((iRetCode= Parser(dxf_fp, iCustomHeight, iCustomWidth))== 1 && listElementNodes.Count!=0)
			{
				//go through the headers to find out the limmax,limmin, extmax extmin
				try
				{
					int i = 0;
					// Reading index 0 throws on an empty header list. The catch below swallows
					// that, and the limits and extents keep whatever values they held.
					curHeaderNode = (DXFDataStructure.HeaderNode) listHeaderNodes[i];
					while(i!=listHeaderNodes.Count)
					{
						// The bExtMin/bExtMax flags make the order of header variables irrelevant.
						// A limit fills the extent only while the matching $EXT variable has not
						// been seen, and an $EXT value always overwrites it.
						if (string.Compare(curHeaderNode.strVarName,"$LIMMIN")==0)//limmin
						{
							limxmin = curHeaderNode.Data.Coordinates.dxValue;
							limymin = curHeaderNode.Data.Coordinates.dyValue;
							if (bExtMin==false)
							{
								extxmin = curHeaderNode.Data.Coordinates.dxValue;
								extymin = curHeaderNode.Data.Coordinates.dyValue;
							}
						}
						else if (string.Compare(curHeaderNode.strVarName,"$LIMMAX")==0)//limmax
						{
							limxmax = curHeaderNode.Data.Coordinates.dxValue;
							limymax = curHeaderNode.Data.Coordinates.dyValue;
							if (bExtMax==false)
							{
								extxmax = curHeaderNode.Data.Coordinates.dxValue;
								extymax = curHeaderNode.Data.Coordinates.dyValue;
							}
						}
						else if (string.Compare(curHeaderNode.strVarName,"$EXTMIN")==0)//extmin
						{
							bExtMin = true;
							extxmin = curHeaderNode.Data.Coordinates.dxValue;
							extymin = curHeaderNode.Data.Coordinates.dyValue;
						}
						else if (string.Compare(curHeaderNode.strVarName,"$EXTMAX")==0)//extmax
						{
							bExtMax = true;
							extxmax = curHeaderNode.Data.Coordinates.dxValue;
							extymax = curHeaderNode.Data.Coordinates.dyValue;
						}
						else if (string.Compare(curHeaderNode.strVarName,"$FILLMODE")==0)//fillmode
						{
							fillmode = curHeaderNode.Data.iIntValue;
						}
						i++;
						// The walk stops after the last header node without reading past the list.
						if(i==listHeaderNodes.Count) 
							break;
						curHeaderNode = (DXFDataStructure.HeaderNode) listHeaderNodes[i];
					}
				}
						//problems to set  values to limmax limmin exmax exmin
				catch(Exception) {}
				
				// A new DrawingPreview is created per export; its starting conversion factors and
				// offsets are what the four bounds below use.
				imgPrvw = new DrawingPreview();
				// Header nodes are not read after this point.
				listHeaderNodes.Clear();
				// These bounds use the factors a new DrawingPreview starts with, because the
				// factors are recomputed from the extents only afterwards.
				imgPrvw.fMaxX = (float)(extxmax * imgPrvw.dAcadToJpgFactorX) +imgPrvw.iOffSetX;
				imgPrvw.fMaxY = (float)(extymax * imgPrvw.dAcadToJpgFactorY) + imgPrvw.iOffSetY;
				imgPrvw.fMinX = (float)(extxmin * imgPrvw.dAcadToJpgFactorX) + imgPrvw.iOffSetX;
				imgPrvw.fMinY = (float)(extymin * imgPrvw.dAcadToJpgFactorY) + imgPrvw.iOffSetY;				
				// Extent size in drawing units; for example, EXTMIN (10,20) and EXTMAX (210,120)
				// give 200 by 100.
				jpgxmax = extxmax - extxmin;
				jpgymax = extymax - extymin;
				// Per-axis factors map drawing units to preview units. With a 200 by 100 extent
				// and a preview maximum of 800 by 600, X is 4 and Y is 6. The division is done in
				// double, so a zero extent gives an infinite factor instead of an exception.
				imgPrvw.dAcadToJpgFactorX = imgPrvw.iPreviewXMaxSize / jpgxmax;
				imgPrvw.dAcadToJpgFactorY = imgPrvw.iPreviewYMaxSize / jpgymax;
				// The common factor follows the longer side of the extent: for 200 by 100 it is
				// 800 / 200 = 4, the X factor.
				if (jpgxmax > jpgymax) 
				{
					imgPrvw.dAcadToJpgFactorCommon = imgPrvw.iPreviewXMaxSize / jpgxmax;
				}
				else
				{
					imgPrvw.dAcadToJpgFactorCommon = imgPrvw.iPreviewYMaxSize / jpgymax;
				}
				imgPrvw.iImageWidth = imgPrvw.iPreviewXMaxSize;
				imgPrvw.iImageHeight = imgPrvw.iPreviewYMaxSize;				
				// Block and layer information is gathered after imgPrvw exists and before
				// MakeDrawing, which draws through it.
				AddBlockInfo();
				// bImagePreviewSection is raised only for the drawing pass.
				imgPrvw.bImagePreviewSection = true;			
				AddLayerInfo();			
				// The element count MakeDrawing returns is discarded here.
				MakeDrawing(-1);
				UpdateElementCount();
				imgPrvw.bImagePreviewSection = false;	
				// Saved before dxf_fp is closed, because the input file name is read from the open
				// stream.
				imgPrvw.SaveOrignalImage(dxf_fp.Name, sLocation, m_strOutPutImageName);
				// Once the preview is released, the Make methods cannot run again until the next
				// Generator call.
				imgPrvw = null;
				htLayer.Clear();
				ImportStatus =0;
			}
			else
			{
				// The element count is tested first, so a failed parse that left no elements
				// reports 2, not 1.
				if(listElementNodes.Count == 0)
				{//No Elements are in DXF File. Not Listed.
					ImportStatus =2;
					return -1;
				}
				// Other Exception--File might be corrupted.
				ImportStatus =1;
				return -1;
			}			
			return iRetCode;
		}

		/// <summary>
		/// Draws every parsed element in order through DrawObject and returns how many calls
		/// returned 0. Returns -1 when bPreview is false or the thread is aborted. Element 0 is
		/// read before the loop, so at least one element is required; Generator checks this.
		/// </summary>
		public int MakeDrawing(int fileid)
		{
			string strObjName = "";
			int i = 0;
			int iElementCount =0;
			try
			{
				if(bPreview)
				{
					// curElement is the shared cursor every Make method reads, so it must be set
					// before each DrawObject call.
					curElement = (DXFDataStructure.DXFElement) listElementNodes[i++];
					// i is one ahead of the element being drawn, hence the Count + 1 bound; the
					// break after the last element ends the loop. With 3 elements: draw 0 (i=1),
					// draw 1 (i=2), draw 2 (i=3), then break.
					while(i != listElementNodes.Count+1)
					{
						// A Make method that returns -1 is not counted; this covers empty text,
						// unknown entity names and a polyline without vertices. A result of 0 is
						// counted, which includes elements on filtered-out layers and swallowed
						// exceptions.
						if (DrawObject(ref strObjName, 0,1,1,"",0,0) == 0)
						{
							iElementCount++;
						}
						if(i == listElementNodes.Count) break;
						curElement = (DXFDataStructure.DXFElement) listElementNodes[i++];
					}
				}
				if(bPreview) return iElementCount;
			}
			catch (System.Threading.ThreadAbortException)
			{
			}
			return -1;
		}
		
		public void SetDocumentProperties()
		{
		}
		/// <summary>
		/// Draws curElement by dispatching on its entity name. Returns the Make method's result, -1
		/// for an unrecognised name, or 0 when the layer is filtered out or a Make method throws.
		/// </summary>
		public int DrawObject(ref string strObjName,int lInBlock, double xScale, double yScale, string layername, float lInsertX, float lInsertY)
		{
			int iRetCode = 0;
			int i=0;
			try
			{
				// The caller's layername is replaced, so the filter and every Make method below
				// use the element's own layer.
				layername = curElement.strLayerName;
				bool bfound;
				if(sLayers ==  null)
					bfound = true;
				else
				{
					bfound =false;
					for(i=0;i<sLayers.Length;i++)
					{
						if(layername == sLayers[i])
						{
							bfound = true;
							break;
						}
						else
							bfound = false;
					}
				}
				// An element on a filtered-out layer falls through to return 0, the same value as
				// a successful draw.
				if(bfound)
				{
					// Entity names are compared exactly with string.Compare, so case must match
					// the parsed name.
					if (string.Compare(curElement.strElemName,"LINE")==0)   return MakeLine(ref strObjName, lInBlock,xScale,yScale,layername);
					else if (string.Compare(curElement.strElemName,"CIRCLE")==0)return MakeCircle(ref strObjName, lInBlock,xScale,yScale,layername);
					else if (string.Compare(curElement.strElemName,"ELLIPSE")==0)return MakeEllipse(ref strObjName, lInBlock,xScale,yScale,layername);
					else if (string.Compare(curElement.strElemName,"ARC")==0)return MakeArc(ref strObjName, lInBlock, xScale,yScale,layername);
					else if (string.Compare(curElement.strElemName,"POINT")==0) return MakePoint(ref strObjName, lInBlock,xScale,yScale,layername);
					else if (string.Compare(curElement.strElemName,"TRACE")==0) return MakeTrace(ref strObjName, lInBlock,xScale,yScale,layername);
					else if (string.Compare(curElement.strElemName,"SOLID")==0) return MakeSolid(ref strObjName, lInBlock,xScale,yScale,layername);
                    else if (string.Compare(curElement.strElemName, "TEXT") == 0) return MakeVecText(ref strObjName, lInBlock, xScale, yScale, layername);
					else if (string.Compare(curElement.strElemName,"MTEXT")==0)	return MakeMultiLineVecText(ref strObjName, lInBlock,xScale,yScale,layername);
					else if (string.Compare(curElement.strElemName,"POLYLINE")==0) return MakePline(ref strObjName, lInBlock,xScale,yScale,layername);
					else if (string.Compare(curElement.strElemName,"3DLINE")==0) return Make3dLine(ref strObjName, lInBlock,xScale,yScale,layername);
					else if (string.Compare(curElement.strElemName,"3DFACE")==0) return Make3dFace(ref strObjName, lInBlock,xScale,yScale,layername);
					else if (string.Compare(curElement.strElemName,"ATTDEF")==0) 
					{	
						// ATTDEF clears strObjName before drawing, unlike the other entity types.
						strObjName = "";
						return MakeAttdef(ref strObjName, lInBlock, xScale, yScale, layername );
					}
					else if (string.Compare(curElement.strElemName,"DIMENSION")==0) return iRetCode;
					else if (string.Compare(curElement.strElemName,"VIEWPORT")==0) return iRetCode;
					else if (string.Compare(curElement.strElemName,"SHAPE")==0) return iRetCode;
                    else if (string.Compare(curElement.strElemName, "INSERT") == 0)
					{
						// Block references are expanded by the preview itself through
						// MakeSymbolForPreview rather than by recursing into DrawObject.
						layername = curElement.strLayerName;
                        return MakeSymbolForPreview(ref strObjName, lInBlock, xScale, yScale, layername, curElement.iRgbColorNumber);
					}
					else if (string.Compare(curElement.strElemName,"LWPOLYLINE")==0) 
					{			
						// LWPOLYLINE uses the same vertex walk as POLYLINE, so both rely on
						// Data.Polyline being filled in by the parser.
						return MakePline(ref strObjName, lInBlock,xScale,yScale,layername);
					}    
					else if (string.Compare(curElement.strElemName,"MLINE")==0) return MakeMline(ref strObjName, lInBlock,xScale,yScale,layername);
					// Unrecognised entity names return -1 so that MakeDrawing does not count them.
					return -1;
				}
			}
			catch (Exception){}
			// Any exception from a Make method is swallowed by the catch above and reported as 0.
			return iRetCode;
		}
		/// <summary>
		/// Draws a LINE. Colour follows the rule shared by the Make methods. Inside a block, an
		/// explicit colour keeps the element's RGB, while BYLAYER or BYBLOCK takes the RGB of the
		/// element's layer from the LAYER table. At top level (lInBlock 0, as MakeDrawing calls it)
		/// the element's own RGB is always used.
		/// </summary>
		public int MakeLine(ref string strObjName, int lInBlock,double xScale,double yScale, string layername)
		{
			int iRetCode = 0;
			int rgbColor = 0;
			string strLineType ="CONTINUOUS";
			int iOrthoFlag = 0;
			if (lInBlock>0 && curElement.iColorNumber != COLORLAYER && curElement.iColorNumber != COLORBLOCK) rgbColor = curElement.iRgbColorNumber;
			else if (lInBlock>0 && (curElement.iColorNumber == COLORLAYER || curElement.iColorNumber == COLORBLOCK)) rgbColor = GetColor(COLORLAYER,layername);
			else rgbColor = curElement.iRgbColorNumber;
			strLineType = curElement.strLineTypeName;
			layername = curElement.strLayerName;
			// A BYLAYER line type is resolved from the LAYER table; GetLineType also overwrites
			// tablescur and curtable.
			if (strLineType.Equals("BYLAYER"))
			{
				strLineType = GetLineType(layername);
			}
			if(bPreview)
			{
				// Coordinates reach the preview in drawing units plus the preview offset, with no
				// scale factor on this path. For example, a start of (5,3) with offsets (10,10)
				// becomes (15,13).
				imgPrvw.DrawLine(layername,(float)curElement.Data.Line.StartPoint.dxValue + imgPrvw.iOffSetX,
					(float)curElement.Data.Line.StartPoint.dyValue + imgPrvw.iOffSetY,
					(float)curElement.Data.Line.EndPoint.dxValue + imgPrvw.iOffSetX,
					(float)curElement.Data.Line.EndPoint.dyValue + imgPrvw.iOffSetY,
					rgbColor);
			}
			return iRetCode;
		}
		/// <summary>
		/// Draws a CIRCLE as its centre plus the preview offset, with the radius unscaled.
		/// </summary>
		public int MakeCircle(ref string strObjName, int lInBlock, double xScale, double yScale,string layername)
		{
			int iRetCode = 0;
			int iColorNum = 0;
			string strLinetype;

			if (lInBlock>0 && curElement.iColorNumber != COLORLAYER && curElement.iColorNumber != COLORBLOCK) iColorNum = curElement.iRgbColorNumber;
			else if (lInBlock>0 && (curElement.iColorNumber == COLORLAYER || curElement.iColorNumber == COLORBLOCK)) iColorNum = GetColor(COLORLAYER,layername);
			else iColorNum = curElement.iRgbColorNumber;
			strLinetype = curElement.strLineTypeName;
			layername = curElement.strLayerName;

			if (strLinetype.Equals("BYLAYER"))
			{
				strLinetype = GetLineType(layername);
			}
			if(bPreview)
			{
				imgPrvw.DrawCircle(layername,(float)curElement.Data.Circle.Center.dxValue + imgPrvw.iOffSetX,(float)curElement.Data.Circle.Center.dyValue + imgPrvw.iOffSetY,
					(float)curElement.Data.Circle.dRadius,iColorNum);
			}
			return iRetCode;
		}
		/// <summary>
		/// Draws an ELLIPSE. Size comes from the major-axis vector and the minor-to-major ratio,
		/// rotation from the direction of that vector, and start and sweep from the start and end
		/// parameters.
		/// </summary>
		public int MakeEllipse(ref string strObjName, int lInBlock,double xScale, double yScale, string layername)
		{
			int iRetCode = 0;
			int iColor = 0;
			string strLineType;
			float width =0;
			float height=0;
			float angle =0;
			float startAngle=0;
			float sweepAngle=0;
			if (lInBlock>0 && curElement.iColorNumber != COLORLAYER && curElement.iColorNumber != COLORBLOCK) 
				iColor = curElement.iRgbColorNumber;
			else if (lInBlock>0 && (curElement.iColorNumber == COLORLAYER || curElement.iColorNumber == COLORBLOCK))
				iColor = GetColor(COLORLAYER,layername);
			else
				iColor = curElement.iRgbColorNumber;
			strLineType = curElement.strLineTypeName;
			layername = curElement.strLayerName;
			if (strLineType.Equals("BYLAYER"))
			{
				strLineType = GetLineType(layername);
			}
			if(bPreview)
			{
				// Width is the full major axis, twice the length of the major-axis endpoint
				// vector. (3,4) has length 5, so width is 10, and a ratio of 0.5 then gives height
				// 5.
				width = (float)(2 * Math.Pow((Math.Pow(curElement.Data.Ellipse.MajorAxisEndPoint.dxValue, 2) + Math.Pow(curElement.Data.Ellipse.MajorAxisEndPoint.dyValue,2)),0.5));
				height = (float)(width * curElement.Data.Ellipse.dRatioMinorToMajor);
				// Atan of dy/dx only spans -90 to 90 degrees and is rounded to whole degrees; the
				// branches below add 180 when dx is negative. For (-1,1), atan(-1) is -45, plus
				// 180 gives 135. With dx equal to 0, dy/dx is infinite and the angle stays at 90
				// or -90.
				angle = (float)Math.Round(Math.Atan(curElement.Data.Ellipse.MajorAxisEndPoint.dyValue / curElement.Data.Ellipse.MajorAxisEndPoint.dxValue) *  180 / Math.PI);
				if((curElement.Data.Ellipse.MajorAxisEndPoint.dyValue> 0)&&(curElement.Data.Ellipse.MajorAxisEndPoint.dxValue> 0))
				{
				}
				else if((curElement.Data.Ellipse.MajorAxisEndPoint.dyValue< 0)&&(curElement.Data.Ellipse.MajorAxisEndPoint.dxValue> 0))
				{
				}
				else if((curElement.Data.Ellipse.MajorAxisEndPoint.dyValue> 0)&&(curElement.Data.Ellipse.MajorAxisEndPoint.dxValue< 0))
				{
					angle = angle + 180;
				}
				else if((curElement.Data.Ellipse.MajorAxisEndPoint.dyValue<= 0)&&(curElement.Data.Ellipse.MajorAxisEndPoint.dxValue< 0))
				{
					angle = angle + 180;
				}
				// Full-ellipse defaults, which the mappings of the start and end parameters below
				// replace.
				startAngle = 0;
				sweepAngle = 360;

				// The parameter is mapped through atan(ratio * tan(t)) in whole degrees, then
				// shifted by quadrant. For t = pi/4 and ratio 0.5, sine and cosine are both about
				// 0.707 and atan(0.5) is about 26.57, rounded to 27; the first branch gives 207.
				// The 0.0001 bands catch sine or cosine values near zero: t = 0 lands in the
				// startAngle = 180 branch.
				float stheta = (float)Math.Sin(curElement.Data.Ellipse.dStartParameter);
				float ctheta = (float)Math.Cos(curElement.Data.Ellipse.dStartParameter);
				float x=0;
				float x1=0;
				x =  (float)Math.Round(Math.Atan(curElement.Data.Ellipse.dRatioMinorToMajor*stheta/ctheta) * 180 / Math.PI);
                if(stheta > 0 && ctheta > 0) 
				{
					startAngle = 180+x;
				} 
				else if(stheta > 0 && ctheta < 0 && ctheta < -0.0001) 
				{
					startAngle = 360+x;
				} 
				else if(stheta < 0 && stheta<-0.0001 && ctheta < 0 && ctheta < -0.0001) 
				{
					startAngle = x;
				} 
				else if(stheta < 0 && stheta<-0.0001 && ctheta > 0) 
				{
					startAngle = 180+x;
				} 
				else if(stheta <= 0 && stheta >= -0.0001) 
				{
					startAngle = 180;
				} 
				else if(ctheta <= 0 && ctheta >= -0.0001) 
				{
					startAngle = 90;
				} 
				else if(stheta>=0 && stheta <=0.0001) 
				{
					startAngle = 0;
				} 
				else if(ctheta>=0 && ctheta <=0.0001) 
				{
					startAngle = 270;
				}
				// The end parameter goes through the same mapping, and its result is passed as
				// sweepAngle. An end parameter of 2*pi falls in the near-zero sine band and gives
				// 180.
				stheta = (float)Math.Sin(curElement.Data.Ellipse.dEndParameter);
				ctheta = (float)Math.Cos(curElement.Data.Ellipse.dEndParameter);
						
				x1 = (float)Math.Round(Math.Atan(curElement.Data.Ellipse.dRatioMinorToMajor*stheta/ctheta) * 180 / Math.PI);
					
			    if(stheta > 0 && ctheta > 0) 
				{
					sweepAngle = 180+x1;
				} 
				else if(stheta > 0 && ctheta < 0 && ctheta < -0.0001) 
				{
					sweepAngle = 360+x1;
				} 
				else if(stheta < 0 && stheta<-0.0001 && ctheta < 0 && ctheta < -0.0001) 
				{
					sweepAngle = x1;
				} 
				else if(stheta < 0 && stheta<-0.0001 && ctheta > 0) 
				{
					sweepAngle = 180+x1;
				} 
				else if(stheta <= 0 && stheta >= -0.0001) 
				{
					sweepAngle = 180;
				} 
				else if(ctheta <= 0 && ctheta >= -0.0001) 
				{
					sweepAngle = 90;
				} 
				else if(stheta>=0 && stheta <=0.0001) 
				{
					sweepAngle = 0;
				} 
				else if(ctheta>=0 && ctheta <=0.0001) 
				{
					sweepAngle = 270;
				}

				// The centre gets the preview offset; width and height are passed unscaled.
				imgPrvw.DrawEllipse(layername, (float)curElement.Data.Ellipse.Center.dxValue + imgPrvw.iOffSetX,
					(float)curElement.Data.Ellipse.Center.dyValue + imgPrvw.iOffSetY, width , height,angle,startAngle,sweepAngle, iColor);
			}
			return iRetCode;
		}
		/// <summary>
		/// Draws a POINT as a circle of radius 0.000001.
		/// </summary>
		public int MakePoint(ref string strObjName, int lInBlock,double xScale, double yScale, string layername)
		{
			int iRetCode = 0;
			int iRgbColorNum = 0;
			float inPointX, inPointY;
			if (lInBlock>0 && curElement.iColorNumber != COLORLAYER && curElement.iColorNumber != COLORBLOCK) 
				iRgbColorNum = curElement.iRgbColorNumber;
			else if (lInBlock>0 && (curElement.iColorNumber == COLORLAYER || curElement.iColorNumber == COLORBLOCK)) 
				iRgbColorNum = GetColor(COLORLAYER,layername);
			else
				iRgbColorNum = curElement.iRgbColorNumber;
			// Unlike LINE and CIRCLE, the point is multiplied by the scales before the offset is
			// added; at top level both scales are 1.
			inPointX= (float)(curElement.Data.Point.Point.dxValue * xScale) + imgPrvw.iOffSetX;
			inPointY= (float)(curElement.Data.Point.Point.dyValue * yScale) + imgPrvw.iOffSetY;
			float inInsertX=1;
			float inInsertY=1;
			layername = curElement.strLayerName;
			if(bPreview)
			{
				imgPrvw.DrawCircle(layername, inPointX, inPointY, 0.000001f, iRgbColorNum);
			}
			return iRetCode;					
		}
		/// <summary>
		/// Builds a closed five-point outline from the four corners and fills it through DrawSolid.
		/// Corners are taken in the order first, second, fourth, third, then first again. So
		/// corners (0,0),(1,0),(0,1),(1,1) become (0,0),(1,0),(1,1),(0,1),(0,0), an outline that
		/// does not cross itself.
		/// </summary>
		public int MakeSolid(ref string strObjName, int lInBlock, double xScale, double yScale,string layername)
		{
			int iRetCode = 0;
			System.Collections.ArrayList alPolygonInitX = new ArrayList();
			System.Collections.ArrayList alPolygonInitY = new ArrayList();
			System.Collections.ArrayList alPolygonFinalX = new ArrayList();
			System.Collections.ArrayList alPolygonFinalY = new ArrayList();
			float inEdgex =0;
			float inEdgey =0;
			int iRgbColor = 0;
			if (lInBlock>0 && curElement.iColorNumber != COLORLAYER && curElement.iColorNumber != COLORBLOCK) 
				iRgbColor = curElement.iRgbColorNumber;
			else if (lInBlock>0 && (curElement.iColorNumber == COLORLAYER || curElement.iColorNumber == COLORBLOCK)) 
				iRgbColor = GetColor(COLORLAYER,layername);
			else
				iRgbColor = curElement.iRgbColorNumber;
			// Each corner is scaled and then offset, as in MakePoint.
			inEdgex = (float)(curElement.Data.Solid.FirstEdge.dxValue * xScale) + imgPrvw.iOffSetX;
			inEdgey = (float)(curElement.Data.Solid.FirstEdge.dyValue * yScale) + imgPrvw.iOffSetY;
			alPolygonInitX.Add(inEdgex);
			alPolygonInitY.Add(inEdgey);
			alPolygonFinalX.Add(inEdgex);
			alPolygonFinalY.Add(inEdgey);
			inEdgex = (float)(curElement.Data.Solid.SecondEdge.dxValue * xScale) +imgPrvw.iOffSetX;
			inEdgey = (float)(curElement.Data.Solid.SecondEdge.dyValue* yScale) + imgPrvw.iOffSetY;
			alPolygonInitX.Add(inEdgex);
			alPolygonInitY.Add(inEdgey);
			alPolygonFinalX.Add(inEdgex);
			alPolygonFinalY.Add(inEdgey);	
			inEdgex = (float)(curElement.Data.Solid.FourthEdge.dxValue * xScale) +imgPrvw.iOffSetX;
			inEdgey = (float)(curElement.Data.Solid.FourthEdge.dyValue * yScale) +imgPrvw.iOffSetY;
			alPolygonInitX.Add(inEdgex);
			alPolygonInitY.Add(inEdgey);
			alPolygonFinalX.Add(inEdgex);
			alPolygonFinalY.Add(inEdgey);
			inEdgex = (float)(curElement.Data.Solid.ThirdEdge.dxValue * xScale) +imgPrvw.iOffSetX;
			inEdgey = (float)(curElement.Data.Solid.ThirdEdge.dyValue * yScale )+imgPrvw.iOffSetY;
			alPolygonInitX.Add(inEdgex);
			alPolygonInitY.Add(inEdgey);
			alPolygonFinalX.Add(inEdgex);
			alPolygonFinalY.Add(inEdgey);
			// Repeating the first corner closes the outline.
			inEdgex = (float)(curElement.Data.Solid.FirstEdge.dxValue * xScale) +imgPrvw.iOffSetX;
			inEdgey = (float)(curElement.Data.Solid.FirstEdge.dyValue * yScale) +imgPrvw.iOffSetY;
			alPolygonInitX.Add(inEdgex);
			alPolygonInitY.Add(inEdgey);
			alPolygonFinalX.Add(inEdgex);
			alPolygonFinalY.Add(inEdgey);
			layername = curElement.strLayerName;
			string strLinetype = curElement.strLineTypeName;
			if (strLinetype.Equals("BYLAYER")) 
			{
				strLinetype = GetLineType(layername);
			}
			if(bPreview)
			{
				imgPrvw.DrawSolid(layername,alPolygonInitX,alPolygonInitY,iRgbColor);
			}
			return iRetCode;
		}
		
		/// <summary>
		/// Uses the same corner order and closure as MakeSolid, but draws through DrawTrace.
		/// </summary>
		public int MakeTrace(ref string strObjName, int lInBlock, double xScale, double yScale,string layername)
        {
            int iRetCode = 0;
            ArrayList alPolygonInitX = new ArrayList();
            ArrayList alPolygonInitY = new ArrayList();
            ArrayList alPolygonFinalX = new ArrayList();
            ArrayList alPolygonFinalY = new ArrayList();
            int i = 0;
            int j = 0;
            float inEdgex = 0;
            float inEdgey = 0;
            int iRgbColor = 0;
            if (lInBlock > 0 && curElement.iColorNumber != COLORLAYER && curElement.iColorNumber != COLORBLOCK) iRgbColor = curElement.iRgbColorNumber;
            else if (lInBlock > 0 && (curElement.iColorNumber == COLORLAYER || curElement.iColorNumber == COLORBLOCK)) iRgbColor = GetColor(COLORLAYER, layername);
            else iRgbColor = curElement.iRgbColorNumber;

            inEdgex = (float)(curElement.Data.Trace.FirstEdge.dxValue * xScale) + imgPrvw.iOffSetX;
            inEdgey = (float)(curElement.Data.Trace.FirstEdge.dyValue * yScale) + imgPrvw.iOffSetY;
            alPolygonInitX.Add(inEdgex);
            alPolygonInitY.Add(inEdgey);
            alPolygonFinalX.Add(inEdgex);
            alPolygonFinalY.Add(inEdgey);
            inEdgex = (float)(curElement.Data.Trace.SecondEdge.dxValue * xScale) + imgPrvw.iOffSetX;
            inEdgey = (float)(curElement.Data.Trace.SecondEdge.dyValue * yScale) + imgPrvw.iOffSetY;
            alPolygonInitX.Add(inEdgex);
            alPolygonInitY.Add(inEdgey);
            alPolygonFinalX.Add(inEdgex);
            alPolygonFinalY.Add(inEdgey);
            inEdgex = (float)(curElement.Data.Trace.FourthEdge.dxValue * xScale) + imgPrvw.iOffSetX;
            inEdgey = (float)(curElement.Data.Trace.FourthEdge.dyValue * yScale) + imgPrvw.iOffSetY;
            alPolygonInitX.Add(inEdgex);
            alPolygonInitY.Add(inEdgey);
            alPolygonFinalX.Add(inEdgex);
            alPolygonFinalY.Add(inEdgey);
            inEdgex = (float)(curElement.Data.Trace.ThirdEdge.dxValue * xScale) + imgPrvw.iOffSetX;
            inEdgey = (float)(curElement.Data.Trace.ThirdEdge.dyValue * yScale) + imgPrvw.iOffSetY;
            alPolygonInitX.Add(inEdgex);
            alPolygonInitY.Add(inEdgey);
            alPolygonFinalX.Add(inEdgex);
            alPolygonFinalY.Add(inEdgey);
            inEdgex = (float)(curElement.Data.Trace.FirstEdge.dxValue * xScale) + imgPrvw.iOffSetX;
            inEdgey = (float)(curElement.Data.Trace.FirstEdge.dyValue * yScale) + imgPrvw.iOffSetY;
            alPolygonInitX.Add(inEdgex);
            alPolygonInitY.Add(inEdgey);
            alPolygonFinalX.Add(inEdgex);
            alPolygonFinalY.Add(inEdgey);
            layername = curElement.strLayerName;
            string strLinetype = curElement.strLineTypeName;
            if (strLinetype.Equals("BYLAYER"))
            {
                strLinetype = GetLineType(layername);
            }
            if (bPreview)
            {
                imgPrvw.DrawTrace(layername, alPolygonInitX, alPolygonInitY ,iRgbColor);
            }
			return iRetCode;
		}
		/// <summary>
		/// Corners are taken in stored order, first to fourth, and closed back to the first. They
		/// are scaled but get no preview offset, and the face's flags go to Draw3DFace unchanged.
		/// </summary>
		public int Make3dFace(ref string strObjName, int lInBlock, double xScale, double yScale, string layername)
		{
			int iRetCode = 0;
			System.Collections.ArrayList alPolygonInitX = new ArrayList();
			System.Collections.ArrayList alPolygonInitY = new ArrayList();
			System.Collections.ArrayList alPolygonFinalX = new ArrayList();
			System.Collections.ArrayList alPolygonFinalY = new ArrayList();
			float inEdgex=0,inEdgey=0;
			int iRgbColor = 0;
			string strLinetype;
			if (lInBlock>0 && curElement.iColorNumber != COLORLAYER && curElement.iColorNumber != COLORBLOCK) 
				iRgbColor = curElement.iRgbColorNumber;
			else if (lInBlock>0 && (curElement.iColorNumber == COLORLAYER || curElement.iColorNumber == COLORBLOCK)) 
				iRgbColor = GetColor(COLORLAYER,layername);
			else
				iRgbColor = curElement.iRgbColorNumber;
			int iFlags;
			iFlags = curElement.Data.Dface3.iFlags;
			inEdgex = (float)(curElement.Data.Dface3.FirstEdge.dxValue * xScale);
			inEdgey = (float)(curElement.Data.Dface3.FirstEdge.dyValue * yScale);
			alPolygonInitX.Add(inEdgex);
			alPolygonInitY.Add(inEdgey);
			alPolygonFinalX.Add(inEdgex);
			alPolygonFinalY.Add(inEdgey);
			inEdgex = (float)(curElement.Data.Dface3.SecondEdge.dxValue * xScale);
			inEdgey = (float)(curElement.Data.Dface3.SecondEdge.dyValue * yScale);
			alPolygonInitX.Add(inEdgex);
			alPolygonInitY.Add(inEdgey);
			alPolygonFinalX.Add(inEdgex);
			alPolygonFinalY.Add(inEdgey);
			inEdgex = (float)(curElement.Data.Dface3.ThirdEdge.dxValue * xScale);
			inEdgey = (float)(curElement.Data.Dface3.ThirdEdge.dyValue * yScale);
			alPolygonInitX.Add(inEdgex);
			alPolygonInitY.Add(inEdgey);
			alPolygonFinalX.Add(inEdgex);
			alPolygonFinalY.Add(inEdgey);
			inEdgex = (float)(curElement.Data.Dface3.FourthEdge.dxValue * xScale);
			inEdgey = (float)(curElement.Data.Dface3.FourthEdge.dyValue * yScale);
			alPolygonInitX.Add(inEdgex);
			alPolygonInitY.Add(inEdgey);
			alPolygonFinalX.Add(inEdgex);
			alPolygonFinalY.Add(inEdgey);
			inEdgex = (float)(curElement.Data.Dface3.FirstEdge.dxValue * xScale);
			inEdgey = (float)(curElement.Data.Dface3.FirstEdge.dyValue * yScale);
			alPolygonInitX.Add(inEdgex);
			alPolygonInitY.Add(inEdgey);
			alPolygonFinalX.Add(inEdgex);
			alPolygonFinalY.Add(inEdgey);
			layername = curElement.strLayerName;
			strLinetype = curElement.strLineTypeName;
			if (strLinetype.Equals("BYLAYER")) strLinetype = GetLineType(layername);
			if(bPreview)
			{
				imgPrvw.Draw3DFace(layername, alPolygonInitX, alPolygonInitY, iFlags, iRgbColor);
			}
			return iRetCode;
		}
		/// <summary>
		/// Draws a single-line TEXT. GetStyleAttribute must run first: it loads the style's width
		/// factor, which GetTextAttribute then multiplies by the element's relative X factor. A
		/// width factor of 1.0 and a relative factor of 0.8 give 0.8; with no matching style the
		/// width stays 0.0, so the product is 0.
		/// </summary>
		public int MakeVecText(ref string strObjName, int lInBlock, double xScale, double yScale,string layername)
		{
            int iRetcode = 0;
            double dRotAngle = 1.0;
            double dHeight = 1.0;
            double dTextSlant = 1.0;
            double dTextWidth = 0.0;
            string strTextString = "";
            string strstyle = "";
            string strfontname = "";
            int itextgenflag = 0;
            float inX, inY;
            int iColor = 0;
            int iRgbColor = 0;
            strstyle = curElement.Data.Text.strTextStyle;
            this.GetStyleAttribute(ref dTextWidth, ref dTextSlant, ref itextgenflag, ref strfontname, strstyle);
            this.GetTextAttribute(ref iColor, ref dRotAngle, ref dHeight, ref dTextWidth, ref dTextSlant);
            if (lInBlock > 0 && curElement.iColorNumber != COLORLAYER && curElement.iColorNumber != COLORBLOCK)
                iRgbColor = curElement.iRgbColorNumber;
            else if (lInBlock > 0 && (curElement.iColorNumber == COLORLAYER || curElement.iColorNumber == COLORBLOCK))
                iRgbColor = this.GetColor(COLORLAYER, layername);
            else
                iRgbColor = curElement.iRgbColorNumber;
            strTextString = curElement.Data.Text.strText;
            layername = curElement.strLayerName;
           
            // Empty text returns -1, so MakeDrawing does not count it.
            if (strTextString == "")
                return -1;
			inX = (float)curElement.Data.Text.InputPoint.dxValue;
			inY = (float)curElement.Data.Text.InputPoint.dyValue;
			// The insertion point is moved up by one text height before drawing: y 10 with height
			// 2.5 becomes 12.5.
			inY = (float)(inY + 1*dHeight);
			if(bPreview)
			{
                imgPrvw.DrawString(layername, inX + imgPrvw.iOffSetX, inY + imgPrvw.iOffSetY, (float)dTextWidth, (float)dHeight, (float)dHeight, iRgbColor, strTextString, (float)dRotAngle, strfontname);
            }
			return iRetcode;
		}
		
		//for the MTEXT contro code replacement instead of TEXT

		public int MakeMultiLineVecText(ref string strObjName, int lInBlock,double xScale,double yScale, string layername)
		{
			int iRetcode = 0;
			double textheight =0.0;
			double dTextWidth =0.0;
			double dTextSlant = 0.00;
			double dRotAngle = 0.00;
			double dInitialHeight = 0.0;
			string strTextString = "";
			string strstyle = "";
			string strfontname = "";
			string controlcodevalue = "";
			string controlstring = "";
			string strFactor = "";
			int itextgenflag = 0;
			float inX = 0, inY = 0, inXtemp = 0, inYtemp = 0;
			int iColor = 0;
			int iRgbColor = 0;
			string controlcode = "";
			string controlchar = "";
			bool bHeightChanged = false;
			int icount = 0;
			bool bUnderline = false;
			bool bItalic = false;
			bool bBold = false;
			// Colour index into c_table. 7 is the starting value and the value that \C0; and a
			// closing brace fall back to.
			int iColorIndex = 7;
			bool bNewLine = false;
			float fHeightFactor = 1f;
			// Font tag used for runs until an \F code replaces it; a closing brace restores txt.
			string strFontTag = "txt";
			bool bFirstLine = true;
			float fLineSpacing = 0f;
			float fPrevHeight = 0f;
			float fPrevWidth = 0f;
			ArrayList MultiTextElementAttributes = new ArrayList() ;
			strstyle = curElement.Data.MText.strTextStyle;
			this.GetStyleAttribute(ref dTextWidth, ref dTextSlant, ref itextgenflag, ref strfontname,strstyle);
			this.GetMultilineTextAttribute(ref iColor, ref dRotAngle, ref textheight, ref dTextWidth, ref dTextSlant);
			// Kept so that a closing brace can restore the height \H changed.
			dInitialHeight = textheight;
			if (lInBlock>0 && curElement.iColorNumber != COLORLAYER && curElement.iColorNumber != COLORBLOCK) iRgbColor = curElement.iRgbColorNumber;
			else if (lInBlock>0 && (curElement.iColorNumber == COLORLAYER || curElement.iColorNumber == COLORBLOCK)) iRgbColor = this.GetColor(COLORLAYER,layername);
			else iRgbColor = curElement.iRgbColorNumber;
			inX = (float)curElement.Data.MText.InputPoint.dxValue;
			inY = (float)curElement.Data.MText.InputPoint.dyValue;
			inXtemp = inX;
			inYtemp = inY;
			// When the first string is empty, nothing is drawn and 0 is returned.
			if(curElement.Data.MText.MTextValues.Count>0 && ((DXFDataStructure.MTextValue)curElement.Data.MText.MTextValues[0]).strText == "") return iRetcode;
			foreach(DXFDataStructure.MTextValue entity in curElement.Data.MText.MTextValues)
			{
				icount = 0;
				int iRunCount = 0;
				strTextString = entity.strText;
				// The code handlers advance icount themselves as they consume arguments, so the
				// loop condition relies on them stopping exactly at the string end. A backslash as
				// the last character makes Substring throw, which DrawObject swallows.
				while(icount != strTextString.Length)
				{
					controlcode = strTextString.Substring(icount++,1);
					// A code character ends the pending run first, so the text before it is drawn
					// with the attributes that were in force before the code changes them.
					if((controlcode == "\\" || controlcode == "{" || controlcode == "}") && controlstring.Length != 0)
					{
						// A pending \H factor is applied once, to both width and height. Height
						// 2.5 with \H2x; becomes 5.0, and a later \H multiplies the already scaled
						// value.
						if(bHeightChanged)
						{
							dTextWidth = dTextWidth * fHeightFactor;
							textheight = textheight * fHeightFactor;
							bHeightChanged = false;
						}
						// The font name keeps the tag up to and including its first dot, or the
						// whole tag if there is none: arial.ttf gives arial. with the dot.
						int iDotPos = strFontTag.IndexOf(".");
						if(iDotPos == -1) iDotPos = strFontTag.Length;
						else iDotPos++;
						strfontname = strFontTag.Substring(0, iDotPos);
						// After \P the run starts at the original x, one previous height lower.
						// Otherwise, after the first run, x moves right by the previous run's
						// height times its character count, and y moves by the line spacing minus
						// that height. Run Hello at height 2 with scale 1 moves x by 10 and y by 2
						// + 2/4.3 - 2, about +0.47.
						if(bNewLine)
						{
							inX = inXtemp;
							inY = inY - (float)(fPrevHeight/yScale);
							bNewLine = false;
						}
						else if(!bFirstLine)
						{
							inX = inX + (float)(fPrevWidth/xScale);
							fLineSpacing = (float)(textheight*yScale) + (float)(textheight*yScale/4.3);
							inY = inY - (float)(fPrevHeight/yScale) + (float)(fLineSpacing/yScale);
						}
						// The run colour always comes from c_table at iColorIndex, replacing the
						// element colour resolved above.
						iRgbColor = Color.FromArgb(c_table[iColorIndex].iRedno, c_table[iColorIndex].iGreenno, c_table[iColorIndex].iBlueno).ToArgb();
						iRunCount = iRunCount + 1;
						if(bPreview)
						{
							imgPrvw.DrawString(layername, inX + imgPrvw.iOffSetX, inY + imgPrvw.iOffSetY, (float)dTextWidth,(float)textheight, (float)textheight, iRgbColor, controlstring, (float)dRotAngle,strfontname);
							// A run's width is estimated as height times character count and is
							// used only to place the next run.
							fPrevHeight = (float)textheight;
							fPrevWidth = (float)(textheight*controlstring.Length);
						}
						controlstring = "";
						MultiTextElementAttributes.Add(strObjName);
						bFirstLine = false;
					}
					switch(controlcode)
					{
						case "\\":
							// The character after a backslash selects the code and is consumed
							// here.
							controlchar = strTextString.Substring(icount++,1);
							switch(controlchar)
							{
								case "p":
								case "P":
									bNewLine = true;
									break;
								case "h":
								case "H":
									// \H reads up to the next semicolon, drops any x, and parses
									// the rest with invariant culture, so \H1.5x; gives 1.5. A
									// value with no semicolon makes IndexOf return -1 and
									// Substring throw.
									controlcodevalue = strTextString.Substring(icount);
									strFactor = controlcodevalue.Substring(0,controlcodevalue.IndexOf(";"));
									strFactor = strFactor.Replace("x","");
									fHeightFactor = (float)Double.Parse(strFactor, System.Globalization.CultureInfo.InvariantCulture);
									bHeightChanged = true;
									// controlchar still holds H here, so this loop consumes
									// characters up to and including the semicolon.
									while(controlchar != ";")
										controlchar = strTextString.Substring(icount++,1);
									break;
								case "c":
								case "C":
									controlcodevalue = strTextString.Substring(icount);
									// \C reads the index up to the semicolon: \C3; gives 3, and 0
									// is mapped to 7. A non-numeric value throws, and DrawObject
									// swallows the exception.
									iColorIndex = int.Parse(controlcodevalue.Substring(0,controlcodevalue.IndexOf(";")));
									if(iColorIndex == 0) iColorIndex = 7;
									while(controlchar != ";")
										controlchar = strTextString.Substring(icount++,1);
									break;
								case "l":
								case "L":
									bUnderline = true;
									break;
								case "f":
								case "F":
									bBold = false;
									bItalic = false;
									iColorIndex = 7;
									// \F resets bold, italic and colour, then collects the font
									// tag up to the semicolon. A bar introduces an option letter
									// with its value, so \Farial|c2; gives tag arial and colour
									// index 2.
									strFontTag = "";
									while(controlchar != ";")
									{
										controlchar = strTextString.Substring(icount++, 1);
										if (controlchar != ";")
										{
											if (controlchar == "|")
											{
												controlchar = strTextString.Substring(icount++, 1);
												switch (controlchar)
												{
													case "b":
													case "B":
														bBold = System.Char.GetNumericValue(strTextString.Substring(icount++, 1), 0) - 48 == 1;
														break;
													case "i":
													case "I":
														bItalic = System.Char.GetNumericValue(strTextString.Substring(icount++, 1), 0) - 48 == 1;
														break;
													case "c":
													case "C":
														controlcodevalue = strTextString.Substring(icount);
														try
														{
															// The colour value ends at a semicolon or bar. A
															// parse failure is caught here and leaves the index
															// as it was.
															iColorIndex = int.Parse(controlcodevalue.Substring(0, controlcodevalue.IndexOfAny(new char[] { ';', '|' })));
															if (iColorIndex == 0) iColorIndex = 7;
															while (controlchar != ";")
																controlchar = strTextString.Substring(icount++, 1);
														}
														catch (System.Exception)
														{
														}
														break;
													default:
														break;
												}
											}
											else
											{
												// Characters outside option pairs build the font
												// tag.
												strFontTag = strFontTag + controlchar;
											}
										}
									}
									break;
								default:
									break;
							}
							break;
						// An opening brace has no effect beyond ending the pending run.
						case "{":
							break;
						// A closing brace restores the defaults: no underline, italic or bold,
						// colour index 7, factor 1, tag txt and the initial height. dTextWidth is
						// not restored.
						case "}":
							bUnderline = false;
							bItalic = false;
							bBold = false;
							iColorIndex = 7;
							fHeightFactor = 1f;
							strFontTag = "txt";
							textheight = dInitialHeight;
							break;
						default:
							// Any other character, including a space, is added to the pending run.
							controlstring = controlstring + controlcode;
							break;
					}
				}
				// Text left after the last code is drawn here. Unlike the mid-string flush, the
				// font name is the whole tag, not cut at the dot.
				if(controlstring.Length != 0)
				{
					if(bHeightChanged)
					{
						dTextWidth = dTextWidth * fHeightFactor;
						textheight = textheight * fHeightFactor;
						bHeightChanged = false;
					}
					strfontname = strFontTag;
					if(bNewLine)
					{
						inX = inXtemp;
						inY = inY - (float)(fPrevHeight/yScale);
						bNewLine = false;
					}
					else if(!bFirstLine)
					{
						inX = inX + (float)(fPrevWidth/xScale);
						fLineSpacing = (float)(textheight*yScale) + (float)(textheight*yScale/4.3);
						inY = inY - (float)(fPrevHeight/yScale) + (float)(fLineSpacing/yScale);
					}
					iRgbColor = Color.FromArgb(c_table[iColorIndex].iRedno, c_table[iColorIndex].iGreenno, c_table[iColorIndex].iBlueno).ToArgb();
					iRunCount = iRunCount + 1;
					if(bPreview)
					{
						imgPrvw.DrawString(layername, inX + imgPrvw.iOffSetX, inY + imgPrvw.iOffSetY, (float)dTextWidth,(float)textheight, (float)textheight, iRgbColor, controlstring, (float)dRotAngle,strfontname);
						fPrevHeight = (float)textheight;
						fPrevWidth = (float)(textheight*controlstring.Length);
					}
					controlstring = "";
					MultiTextElementAttributes.Add(strObjName);
				}
			}
			return iRetcode;
		}
		/// <summary>
		/// Walks the polyline's vertices, collecting straight segments into point lists and drawing
		/// any segment with a non-zero dAusbuchtung as an arc. Flags 0, 1, 5 and 128 are handled,
		/// with 5 treated as 1 (closed). Any other flag draws nothing and returns 0, and an empty
		/// vertex list returns -1.
		/// </summary>
		public int MakePline(ref string strObjName, int lInBlock,double xScale, double yScale, string layername)
		{
			int iRetcode = 0;
			ArrayList alPolygonInitX = new ArrayList();
			ArrayList alPolygonInitY = new ArrayList();
			ArrayList alPolygonFinalX = new ArrayList();
			ArrayList alPolygonFinalY = new ArrayList();
			int i=0;
			float inPointX =0;
			float inPointY=0;
			DXFDataStructure.Vertex curVertex1;
			DXFDataStructure.Vertex curVertex2;
			float initialx1 = 0;
			float initialy1 = 0;
			float startpx=0;
			float startpy=0;
			float cptX=0;
			float cptY=0;
			float cX = 0;
			float cY = 0;
			float rad =0;
			float start = 0;
			float end =0;
			DXFDataStructure.Vector halfchord = new DXFDataStructure.Vector();
			DXFDataStructure.Vector bulgeoffset = new DXFDataStructure.Vector();
			int iPlineflg = 0;
			double dPlinewidth = 0;
			double dPlinewidth2 = 0;
			string strLinetype ;
			int iColor = 0;
			int iRgbColor = 0;

			if (lInBlock>0 && curElement.iColorNumber != COLORLAYER && curElement.iColorNumber != COLORBLOCK) iRgbColor = curElement.iRgbColorNumber;
			else if (lInBlock>0 && (curElement.iColorNumber == COLORLAYER || curElement.iColorNumber == COLORBLOCK)) iRgbColor = GetColor(COLORLAYER,layername);
			else iRgbColor = curElement.iRgbColorNumber;
			
			iPlineflg = curElement.Data.Polyline.iPolylineflg;
			dPlinewidth = curElement.Data.Polyline.dGlobalWidth;
			dPlinewidth2 = curElement.Data.Polyline.dGlobalWidth;
			strLinetype = curElement.strLineTypeName;
			if(dPlinewidth != -1)
			{
				dPlinewidth = dPlinewidth * xScale;
			}
			else
			{
				dPlinewidth = 1;
				dPlinewidth2 = 1;
			}
			layername = curElement.strLayerName;
			if (strLinetype.Equals("BYLAYER")) 
			{
				strLinetype = GetLineType(layername);
			}

			switch (iPlineflg)
			{
				case 0:
				case 1:
				case 5:
				case 128:
				{
					if (iPlineflg == 5) 
						iPlineflg = 1;
					try
					{
						// For a closed polyline the first vertex is appended to the element's own
						// VertexList, so the walk below reaches it again as its final vertex. This
						// changes the parsed data in place.
						curVertex = (DXFDataStructure.Vertex) curElement.Data.Polyline.VertexList[i];
						if (iPlineflg == 1)
						{
							DXFDataStructure.Vertex closingPoint;
							closingPoint = curVertex;
							curElement.Data.Polyline.VertexList.Add(closingPoint);
						}
					}
					catch (Exception)
					{ return -1; }

					// The first point is kept so that a closed outline can be ended where it
					// began.
					inPointX = (float)(curVertex.Location.dxValue * xScale) + imgPrvw.iOffSetX;
					inPointY= (float)(curVertex.Location.dyValue * yScale) + imgPrvw.iOffSetY;
					initialx1 = inPointX;
					initialy1 = inPointY;
					startpx=inPointX;
					startpy=inPointY;
					try
					{
						// curVertex1 and curVertex2 bracket the segment at curVertex. With fewer
						// than two vertices, reading index 1 throws; the catch below ends the walk
						// and nothing is drawn.
						curVertex1 = (DXFDataStructure.Vertex) curElement.Data.Polyline.VertexList[i];
						curVertex = (DXFDataStructure.Vertex) curElement.Data.Polyline.VertexList[i];
						curVertex2 = (DXFDataStructure.Vertex) curElement.Data.Polyline.VertexList[i+1];
						// Create a polyline continuosly from all the vertexes. 
						i++;
						// i points at the vertex after curVertex, so the loop runs until i reaches
						// Count + 1, which lets the last vertex be added. With three vertices,
						// vertices 0, 1 and 2 are added while i goes 1, 2, 3.
						while(i != curElement.Data.Polyline.VertexList.Count+1)
						{
							// Create Bulged line Points. 
							if(curVertex.dAusbuchtung != 0)
							{
								iPlineflg=0;
								if(bPreview)
								{
									if(alPolygonInitX.Count > 1)
									{
										imgPrvw.DrawPolyLine(layername,alPolygonInitX, alPolygonInitY,iPlineflg,iRgbColor);
									}
								}
								alPolygonInitX.Clear();
								alPolygonInitY.Clear();
								alPolygonFinalX.Clear();
								alPolygonFinalY.Clear();
								// The arc's middle point is the chord midpoint pushed sideways by
								// the half chord turned a quarter turn clockwise, times
								// dAusbuchtung. Chord (0,0) to (2,0) with value 1 gives midpoint
								// (1,0), half chord (1,0), bulge offset (0,-1) and middle point
								// (1,-1).
								cX =(float)((curVertex1.Location.dxValue + curVertex2.Location.dxValue)/2);
								cY =(float)((curVertex1.Location.dyValue + curVertex2.Location.dyValue)/2);
								halfchord.dxValue = curVertex2.Location.dxValue - cX;
								halfchord.dyValue = curVertex2.Location.dyValue - cY;
								bulgeoffset.dxValue = halfchord.dyValue;
								bulgeoffset.dyValue =  - halfchord.dxValue;
								bulgeoffset.dxValue =bulgeoffset.dxValue *  curVertex.dAusbuchtung;
								bulgeoffset.dyValue =bulgeoffset.dyValue *  curVertex.dAusbuchtung;
								cX =cX +  (float)bulgeoffset.dxValue;
								cY =cY +  (float)bulgeoffset.dyValue;
								float tmpA=0;
								float tmpb =0;
								float tmpc = 0;
								float x1=0;
								float y1=0;
								float x2=0;
								float y2=0;
								float x3=0;
								float y3=0;
								x1 =(float)curVertex1.Location.dxValue;
								y1 =(float)curVertex1.Location.dyValue;
								x2 =cX;
								y2 =cY;
								x3 =(float)curVertex2.Location.dxValue;
								y3 =(float)curVertex2.Location.dyValue;
								// The centre is that of the circle through the three points, and
								// tmpc is twice the signed triangle area. Zero means the points
								// lie in a line and no arc is drawn. For (0,0),(1,-1),(2,0): tmpc
								// is 2, tmpA 4, tmpb 0, so the centre is (1,0) and the radius 1.
								tmpc = (x2 -x1)*(y3-y1) - (y2-y1) *(x3-x1);
								if(tmpc != 0)
								{
									tmpA = (x2*x2+y2*y2-(x1*x1+y1*y1))*(y3-y1) - (x3*x3+y3*y3-(x1*x1+y1*y1))*(y2-y1);
									tmpb = (x2-x1)*(x3*x3+y3*y3-(x1*x1+y1*y1))-(x3-x1)*(x2*x2+y2*y2-(x1*x1+y1*y1));
									//Center point
									cptX =tmpA/(2*tmpc);
									cptY =tmpb/(2*tmpc);
									rad = (float)Math.Pow((((cptX-cX)*(cptX-cX))+((cptY-cY)*(cptY-cY))),0.5);
									// Angles of the end points around the centre are measured from
									// the +X direction by CalculateAngle and negated. In the
									// example, start (0,0) gives -180 and end (2,0) gives 0. A
									// negative dAusbuchtung swaps them when drawing.
									start = -(CalculateAngle(x1,y1,cptX,cptY,(cptX+rad),cptY));
									end = -(CalculateAngle(x3,y3,cptX,cptY,(cptX+rad),cptY));
									if(bPreview)
									{
                                        if (curVertex.dAusbuchtung < 0)
                                        {
											imgPrvw.DrawArc(layername, cptX + imgPrvw.iOffSetX, cptY + imgPrvw.iOffSetY, rad, end,start,iRgbColor);
                                        }
                                        else
                                        {
                                            imgPrvw.DrawArc(layername, cptX + imgPrvw.iOffSetX, cptY + imgPrvw.iOffSetY, rad,start,end,iRgbColor);
                                        }

									}
								}//if(tmpc !=0)

								// After the arc the walk steps on. Reading VertexList[i+1] here
								// throws when i is the last index; the empty catch then ends the
								// walk with the arc already drawn.
								curVertex1 = (DXFDataStructure.Vertex) curElement.Data.Polyline.VertexList[i];
								curVertex = (DXFDataStructure.Vertex) curElement.Data.Polyline.VertexList[i];
								curVertex2 = (DXFDataStructure.Vertex) curElement.Data.Polyline.VertexList[i+1];
								i++;
							}
							//Another set of coordinates in a continuos polyline
							inPointX = (float)(curVertex.Location.dxValue * xScale) + imgPrvw.iOffSetX;
							inPointY= (float)(curVertex.Location.dyValue * yScale) + imgPrvw.iOffSetY;
							alPolygonInitX.Add(inPointX);
							alPolygonInitY.Add(inPointY);
                            alPolygonFinalX.Add(inPointX);
							alPolygonFinalY.Add(inPointY);
							// Unlike the step after an arc, this lookahead is guarded, so the
							// plain walk ends normally at the last vertex.
							if (i < curElement.Data.Polyline.VertexList.Count)
							{
								curVertex1 = (DXFDataStructure.Vertex) curElement.Data.Polyline.VertexList[i-1];
								curVertex = (DXFDataStructure.Vertex) curElement.Data.Polyline.VertexList[i];
								if (i<curElement.Data.Polyline.VertexList.Count-1) 
								{
									curVertex2 = (DXFDataStructure.Vertex) curElement.Data.Polyline.VertexList[i+1];
								}
							}
							//goto next vertex
							i++;
						}
					} // inner  try
					catch(Exception)
					{ 
					}
					//over for creating polyline continuosly.
						
					if (iPlineflg == 1)
					{
						alPolygonInitX.Add(startpx);
						alPolygonInitY.Add(startpy);
						alPolygonFinalX.Add(initialx1);
						alPolygonFinalY.Add(initialy1);
					}
                    if(bPreview)
                    {
                        // A run with a single point is not drawn.
                        if(alPolygonInitX.Count > 1)
                        {
                            imgPrvw.DrawPolyLine(layername, alPolygonInitX, alPolygonInitY,iPlineflg,iRgbColor);
                        }
                    }
				} // iPlineflg
				break;
			} // end switch
			return iRetcode;
		}
		/// <summary>
		/// Returns the signed angle at b from ba to bc, in degrees, from -180 to 180. The magnitude
		/// is atan of cross over dot, moved to the second quadrant when dot is negative, and the
		/// sign follows the cross product. For a (0,1), b (0,0), c (1,0), dot 0 gives 90 and cross
		/// -1 makes it -90. A dot product within 0.0001 of zero counts as exactly 90 degrees.
		/// </summary>
		public float CalculateAngle(float ax, float ay, float bx, float by, float cx, float cy)
		{
			float angle;
			// Get the vectors' coordinates.
			float BAx = ax - bx;
			float BAy = ay - by;
			float BCx = cx - bx;
			float BCy = cy - by;

			// Calculate the dot product as
			// dot_product = Ax * Bx + Ay * By.
			float dot_product = BAx * BCx + BAy * BCy;

			// Calculate the cross product as
			// cross_product = Ax * By - Ay * Bx.
			float cross_product = BAx * BCy - BAy * BCx;

			// Calculate the angle.
			if (Math.Abs(dot_product)<0.0001) angle =(float) (Math.PI/2);
			else angle =(float) (Math.Abs(Math.Atan(cross_product / dot_product)));
			if (dot_product < 0) angle = (float)(Math.PI - angle);
			if(cross_product<0) angle = -angle;
			angle = angle *180/ (float)Math.PI;
			return (angle);
		}
		/// <summary>
		/// Builds one point list per MLINE element line, optionally fills the area between the
		/// first and last element lines with the style's fill colour, then draws each element line.
		/// Nothing is drawn unless flag bit 0x01 or 0x02 is set. Bit 0x02 also closes every element
		/// line by repeating its first point.
		/// </summary>
		public int MakeMline(ref string strObjName, int lInBlock, double xScale, double yScale, string layername)
		{
			int iRetcode = 0;
			int lineCount = curElement.Data.MLine.iElementCount;
			// lineCount comes from the element, and each array slot gets its own lists in the loop
			// below.
			ArrayList[] AlPolygonInitsX = new ArrayList[lineCount];
			ArrayList[] AlPolygonInitsY = new ArrayList[lineCount];
			ArrayList[] AlPolygonFinalsX = new ArrayList[lineCount];
			ArrayList[] AlPolygonFinalsY = new ArrayList[lineCount];
			ArrayList alPolygonInitX = new ArrayList();
			ArrayList alPolygonInitY = new ArrayList();
			ArrayList alPolygonFinalX = new ArrayList();
			ArrayList alPolygonFinalY = new ArrayList();
			ArrayList fillPoly = new ArrayList();

			float x,y,finalX,finaly;

			string mlinestylename;
			double dPlinewidth = 1;
			int iRgbColor = 0;
			int i=0;
			int j=0;

			ArrayList mlineElementStyleList=new ArrayList() ;
			mlinestylename = curElement.Data.MLine.strStylename;
            if (lInBlock > 0 && curElement.iColorNumber != COLORLAYER && curElement.iColorNumber != COLORBLOCK)
                iRgbColor = curElement.iRgbColorNumber;
            else if (lInBlock > 0 && (curElement.iColorNumber == COLORLAYER || curElement.iColorNumber == COLORBLOCK))
                iRgbColor = GetColor(COLORLAYER, layername);
            else
                iRgbColor = curElement.iRgbColorNumber;

			int iFlag;
			iFlag = curElement.Data.MLine.iFlag;
			for (i=0;i<lineCount;i++) 
			{
				AlPolygonInitsX[i] = new System.Collections.ArrayList();
				AlPolygonInitsY[i] = new System.Collections.ArrayList();
				AlPolygonFinalsX[i] = new System.Collections.ArrayList();
				AlPolygonFinalsY[i] = new System.Collections.ArrayList();
			}
			if (((iFlag & 0x01)==0x01) || ((iFlag & 0x02)==0x02)) {			//calculate points	
				for (i=0;i<curElement.Data.MLine.iVerticesCount;i++) 
				{
					curMlineVertex = (DXFDataStructure.MultiLineVertex)curElement.Data.MLine.MultiLineVertexList[i];
					x = (float)curMlineVertex.Vertex.dxValue;
					y = (float)curMlineVertex.Vertex.dyValue;
					DXFDataStructure.Vector vector = curMlineVertex.MiterDirectionVector;
					for (j=0;j<lineCount;j++) 
					{
                        curMlineElement = (DXFDataStructure.MultiLineElement)curMlineVertex.MultiLineElementList[j];
                        // Each element line is placed at the vertex plus the offset, moved along
                        // the miter direction by dParameter[0], plus dParameter[1], then scaled.
                        // This needs at least two parameters per element and lineCount entries
                        // per vertex.
                        float xCalculation = (float)((x + imgPrvw.iOffSetX + (vector.dxValue * curMlineElement.dParameter[0] + curMlineElement.dParameter[1])) * xScale);
                        float yCalculation = (float)((y + imgPrvw.iOffSetY + (vector.dyValue * curMlineElement.dParameter[0] + curMlineElement.dParameter[1])) * yScale);
                        AlPolygonInitsX[j].Add(xCalculation);
                        AlPolygonInitsY[j].Add(yCalculation);
                        AlPolygonFinalsX[j].Add(xCalculation);
                        AlPolygonFinalsY[j].Add(yCalculation);
					}
				}
				if ((iFlag & 0x02)==0x02) {
					for (j=0;j<lineCount;j++) 
					{
						// Closing reuses the first point already computed for each element line.
						float finalxCalcValue = (float)AlPolygonInitsX[j][0];
						float finalyCalcValue = (float)AlPolygonInitsY[j][0];
						AlPolygonInitsX[j].Add(finalxCalcValue);
						AlPolygonInitsY[j].Add(finalyCalcValue);
						finalxCalcValue = (float)AlPolygonFinalsX[j][0];
						finalyCalcValue = (float)AlPolygonFinalsY[j][0];
						AlPolygonFinalsX[j].Add(finalxCalcValue);
						AlPolygonFinalsY[j].Add(finalyCalcValue);
					}
				}
				//draw polygons;
				int backcolor = iRgbColor;
				string strLinetype = "";
				// tempcolor keeps the element colour for element lines whose style colour is
				// BYLAYER.
				int tempcolor = iRgbColor;
				j=0; 
				strLinetype = curElement.strLineTypeName;
				if (strLinetype.Equals("BYLAYER")) strLinetype = GetLineType(curElement.strLayerName);
				// The fill outline runs forward along element 0 and back along the last element,
				// then returns to its first point. This needs lineCount of at least 1 and at least
				// one vertex, or the indexing throws.
				x = (float)AlPolygonInitsX[0][j];
				y = (float)AlPolygonInitsY[0][j];
				finalX = (float)AlPolygonFinalsX[0][j];
				finaly = (float)AlPolygonFinalsY[0][j];
				float tempx,tempy,tempfx,tempfy;
				tempx = x;
				tempy = y;
				tempfx=finalX;
				tempfy=finaly;
				// Forward pass over element 0. Two element lines A and B over three vertices give
				// A0, A1, A2; the backward pass then adds B2, B1, B0, and the closing step repeats
				// A0.
				while(j != AlPolygonInitsX[0].Count)
				{
					alPolygonInitX.Add(tempx);
					alPolygonInitY.Add(tempy);
					alPolygonFinalX.Add(tempfx);
					alPolygonFinalY.Add(tempfy);
					j++;
					if(j != AlPolygonInitsX[0].Count)
					{
						tempx = (float)AlPolygonInitsX[0][j]; 
						tempy = (float)AlPolygonInitsY[0][j];
						tempfx = (float)AlPolygonFinalsX[0][j];
						tempfy = (float)AlPolygonFinalsY[0][j];
					}
					else break;
				}
				// j starts one past the last vertex, so the first decrement lands on the last
				// point of the last element line.
				while(true)
				{
					j--;
					tempx = (float)AlPolygonInitsX[lineCount-1][j];
					tempy = (float)AlPolygonInitsY[lineCount-1][j];
					tempfx = (float)AlPolygonFinalsX[lineCount-1][j];
					tempfy = (float)AlPolygonFinalsY[lineCount-1][j];
					alPolygonInitX.Add(tempx);
					alPolygonInitY.Add(tempy);
					alPolygonFinalX.Add(tempfx);
					alPolygonFinalY.Add(tempfy);
					if(j == 0) break;
				}
				alPolygonInitX.Add(x);
				alPolygonInitY.Add(y);
				alPolygonFinalX.Add(finalX);
				alPolygonFinalY.Add(finaly);
				// The style list is filled even when the style has no fill. Its entries are
				// indexed by element below, so the style must define at least lineCount elements.
				if (MlineStyleFill(mlinestylename,ref backcolor,ref mlineElementStyleList)) 
				{
					//draw filled rectangle
					if(!bPreview)
					{
						fillPoly.Add(strObjName);
					}
					else
					{
						imgPrvw.DrawSolid(layername,alPolygonInitX,alPolygonInitY,backcolor);
					}
				}
				// curtable here is whatever entry was last assigned to the shared field. After
				// MlineStyleFill, that is the matching MLINESTYLE entry when it had a fill,
				// otherwise the last entry it scanned. Both branches draw each element line as an
				// open polyline (flag 0) in its style colour, or in the element colour when the
				// style colour is BYLAYER.
				if (curtable.Entry.Mlinestyle.iFlag == 1)
				{
					for (i=0;i<lineCount;i++) 
					{
						if (((DXFDataStructure.MlineStyleElement)mlineElementStyleList[i]).iEleColor!=COLORLAYER) iRgbColor = ((DXFDataStructure.MlineStyleElement)mlineElementStyleList[i]).iEleRgbColor;
						else iRgbColor = tempcolor;
						strLinetype = ((DXFDataStructure.MlineStyleElement)mlineElementStyleList[i]).strLineType;
						if (strLinetype.Equals("BYLAYER"))
						{
							strLinetype = GetLineType(curElement.strLayerName);
						}
						imgPrvw.DrawPolyLine(layername, AlPolygonInitsX[i], AlPolygonInitsY[i], 0,iRgbColor);
					}
				}
				else {
					for (i=0;i<lineCount;i++) 
					{
						if (((DXFDataStructure.MlineStyleElement)mlineElementStyleList[i]).iEleColor!=COLORLAYER) iRgbColor = ((DXFDataStructure.MlineStyleElement)mlineElementStyleList[i]).iEleRgbColor;
						else iRgbColor = tempcolor;
						strLinetype = ((DXFDataStructure.MlineStyleElement)mlineElementStyleList[i]).strLineType;
						if (strLinetype.Equals("BYLAYER"))
						{
							strLinetype = GetLineType(curElement.strLayerName);
						}
						imgPrvw.DrawPolyLine(layername, AlPolygonInitsX[i], AlPolygonInitsY[i], 0,iRgbColor);
					}
				}
			}

			return iRetcode;
		}
		/// <summary>
		/// Searches the first MLINESTYLE table for entries named mlinestylename and appends each
		/// match's element styles to MlineElementStyleList. It stops at the first match with bit
		/// 0x01 set and returns that entry's fill RGB colour and true. A match without that bit
		/// does not stop the scan, so a later entry with the same name appends its elements too.
		/// With no fill found, the colour argument is unchanged and false is returned.
		/// </summary>
		public bool MlineStyleFill(string mlinestylename, ref int lfillrgbcolor, ref ArrayList MlineElementStyleList )
		{
			bool isfill = false;
			for(int j=0; j<listTableNodes.Count;j++)
			{
				tablescur = (DXFDataStructure.TableNode) listTableNodes[j];
				if(tablescur.strTablename == "MLINESTYLE")
				{
					int i=0;
					while(i != tablescur.TableEntrySetList.Count)
					{
						curtable  = (DXFDataStructure.TableEntrySet)tablescur.TableEntrySetList[i++];
						if(curtable.Entry.Mlinestyle.strStylename == mlinestylename)
						{
							MlineElementStyleList.AddRange(curtable.Entry.Mlinestyle.MlineStyleElementList);
							if ((curtable.Entry.Mlinestyle.iFlag & 0x01)==0x01) 
							{
								lfillrgbcolor = curtable.Entry.Mlinestyle.iFillRgbColor;
								isfill=true;
								break;
							}
						}
					}
					break;
				}
			}
			return isfill;
		}
		public int Make3dLine(ref string strObjName, int lInBlock,double xScale,double yScale, string layername)
		{
			int iRetCode = 0;
			return iRetCode;
		}
		/// <summary>
		/// Draws a block reference by replaying the block's elements through DrawObject. The block
		/// is found by comparing the INSERT's block name with the name on each block's first
		/// element. Drawing starts at the block's second element, with the scales multiplied by the
		/// absolute size factors: scale 1 and factor -2 give 2. lInBlock is raised by one so the
		/// Make methods use the in-block colour rule.
		/// </summary>
		public int MakeSymbol(ref string strObjName, int lInBlock, double xScale, double yScale, string layername)
		{
			int iRetCode = 0;
			float inInsertX,inInsertY;
			float angle;
			string layerName = "";
			System.Collections.ArrayList idListTemp = new ArrayList();
			double dXsizeFactor,dYsizeFactor,newxScale,newyScale;
			string strBlockName = "";
			DXFDataStructure.DXFElement tempelement = curElement;
			inInsertX = (float)curElement.Data.Insert.InputPoint.dxValue;
			inInsertY = (float)curElement.Data.Insert.InputPoint.dyValue;
			angle = (float)curElement.Data.Insert.dTurnAngle;
			dXsizeFactor = curElement.Data.Insert.dXSizeFactor;
			dYsizeFactor = curElement.Data.Insert.dYSizeFactor;
			strBlockName = curElement.Data.Insert.strBlockName;
			// Blocks that the preview does not accept as drawing blocks are skipped with result 0.
			if(!imgPrvw.IsValidDrawingBlock(strBlockName)) return iRetCode;
			int absindex = 0;
			int index = 0;
			// At least one block node with at least one element is required. A name that matches
			// no block returns -1 with curElement restored.
			curBlock = (DXFDataStructure.BlockNode)listBlockNodes[absindex];
			curElement= (DXFDataStructure.DXFElement)curBlock.ElementNodeList[index];
			while(absindex != listBlockNodes.Count && strBlockName != curElement.Data.Block.strBlockName)
			{
				absindex++;
				if(absindex == listBlockNodes.Count)
				{
					curElement = tempelement;
					break;
				}
				curBlock = (DXFDataStructure.BlockNode)listBlockNodes[absindex];
				if(absindex !=  listBlockNodes.Count) 
					curElement = (DXFDataStructure.DXFElement)curBlock.ElementNodeList[index];
			}
			if(absindex == listBlockNodes.Count)
			{
				curElement = tempelement;
				return -1;
			}
			layerName = layername;
            float inBasePointX = (float)curElement.Data.Block.BlockBasePoint.dxValue;
			float inBasePointY = (float)curElement.Data.Block.BlockBasePoint.dyValue;
			newxScale = xScale * Math.Abs(dXsizeFactor);
			newyScale = yScale  * Math.Abs(dYsizeFactor);
			index++;
			// Reading index 1 assumes the block holds at least one element after its header.
			curElement = (DXFDataStructure.DXFElement)curBlock.ElementNodeList[index];
			if(lInBlock == 0)
			{
                    idListTemp.Clear();
                    strObjName ="";
            }
			lInBlock++;
			while(index != curBlock.ElementNodeList.Count)
			{
				// Nested INSERT elements reached here go through DrawObject, which sends them to
				// MakeSymbolForPreview rather than back to this method.
				int retvalue = DrawObject(ref strObjName,lInBlock, newxScale, newyScale, layerName, inInsertX, inInsertY);
				if(retvalue == 0 && strObjName != "")
				{
					idListTemp.Add(strObjName);
				}
				index++;
				if(index >= curBlock.ElementNodeList.Count) break;
				curElement = (DXFDataStructure.DXFElement)curBlock.ElementNodeList[index];
			}//while block count
			lInBlock = lInBlock -1 ;
			curElement = tempelement; //if "INSERT" leave intially old value is given for further looping.
			return iRetCode;
		}
		/// <summary>
		/// Hands a block reference to the preview's own MakeSymbol, together with the current
		/// element and the block and table lists. The call uses scales 1 and 1 and a matrix
		/// carrying the INSERT's RGB colour. Blocks that are not valid drawing blocks are skipped
		/// with result 0.
		/// </summary>
		public int MakeSymbolForPreview(ref string strObjName, int lInBlock, double xScale, double yScale, string layername,int rgbcol)
		{
			int iRetCode = 0;
			float inInsertX,inInsertY;
			float angle;
			double dXsizeFactor,dYsizeFactor;
			string strBlockName = "";
			int iInstCount=0;
			inInsertX = (float)curElement.Data.Insert.InputPoint.dxValue;
			inInsertY = (float)curElement.Data.Insert.InputPoint.dyValue;
			angle = (float)curElement.Data.Insert.dTurnAngle;
			dXsizeFactor = curElement.Data.Insert.dXSizeFactor;
			dYsizeFactor = curElement.Data.Insert.dYSizeFactor;
			strBlockName = curElement.Data.Insert.strBlockName;
			//BLOCKNAME
			if(!imgPrvw.IsValidDrawingBlock(strBlockName)) return iRetCode;
			if(curElement.iColorNumber != COLORBLOCK) rgbcol = curElement.iRgbColorNumber;
			imgPrvw.curElement = curElement;
			imgPrvw.listBlockNodes = listBlockNodes;
			imgPrvw.listTableNodes = listTableNodes;
			BlockPreview.MatrixStructure oMatrix = new BlockPreview.MatrixStructure();
			oMatrix.iRgbColorNumber = curElement.iRgbColorNumber;
			imgPrvw.MakeSymbol(oMatrix,lInBlock,1,1,layername,ref iInstCount);
			// Attribute data gathered for this insert is discarded, so the next insert starts
			// without it.
			if(imgPrvw.bAttribpresent)
			{	
				imgPrvw.attribList.Clear();
				imgPrvw.bAttribpresent = false;
			}			
			return iRetCode;
		}
		/// <summary>
		/// Draws an ARC from its centre plus the preview offset, with the radius and the start and
		/// end angles passed unscaled as read from the element. The layer name comes from
		/// curElement rather than the argument.
		/// </summary>
		public int MakeArc(ref string strObjName, int lInBlock,double xScale,double yScale, string layername)
		{
			int iRetCode = 0;
			float inCenterX,inCenterY;
			float inStartAngle,inEndAngle,inRadius;
			string strLinetype;
			int iArcColor = 0;
            if (lInBlock > 0 && curElement.iColorNumber != COLORLAYER && curElement.iColorNumber != COLORBLOCK) iArcColor = curElement.iRgbColorNumber;
            else if (lInBlock > 0 && (curElement.iColorNumber == COLORLAYER || curElement.iColorNumber == COLORBLOCK)) iArcColor = GetColor(COLORLAYER, layername);
            else iArcColor = curElement.iRgbColorNumber;
            inCenterX = (float)curElement.Data.Arc.Center.dxValue;
			inCenterY = (float)curElement.Data.Arc.Center.dyValue;
			inRadius = (float)curElement.Data.Arc.dRadius;
			inStartAngle = (float)curElement.Data.Arc.dStartAngle;
			inEndAngle = (float)curElement.Data.Arc.dEndAngle;
			strLinetype = curElement.strLineTypeName;
			if (strLinetype.Equals("BYLAYER"))
			{
				strLinetype = GetLineType(curElement.strLayerName);
			}
			if(bPreview)
			{
				imgPrvw.DrawArc(curElement.strLayerName,inCenterX + imgPrvw.iOffSetX, inCenterY + imgPrvw.iOffSetY,
						inRadius, inStartAngle,inEndAngle,iArcColor);
			}
			return iRetCode;
		}
		/// <summary>
		/// Fills the width factor, slant, flags and font of the STYLE entry whose name matches
		/// textstyle, ignoring case, using the first STYLE table. When no table or entry matches,
		/// the ref arguments keep the caller's values. Always returns 0.
		/// </summary>
		public int GetStyleAttribute(ref double textwidth,ref double textslant, ref int direction, ref string fontset, string textstyle)
		{
			bool bfound = false;
			for(int i=0; i<listTableNodes.Count;i++)
			{
				tablescur = (DXFDataStructure.TableNode) listTableNodes[i];
				if(tablescur.strTablename == "STYLE")
				{
					bfound = true;
					break;
				}
			}
			if(bfound)
			{
				for(int i=0; i<tablescur.TableEntrySetList.Count;i++)
				{
					curtable  = (DXFDataStructure.TableEntrySet)tablescur.TableEntrySetList[i];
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
		/// <summary>
		/// Copies TEXT attributes from curElement. textwidth is multiplied rather than replaced, so
		/// it must already hold the style width factor.
		/// </summary>
		public int GetTextAttribute(ref int color, ref double textangle, ref double textheight,ref double textwidth, ref double textslant)
		{
			color = curElement.iRgbColorNumber;
			textangle = curElement.Data.Text.dTurnangle;
			textheight = curElement.Data.Text.dHeight;
			textwidth = textwidth * curElement.Data.Text.dRelXFactor;
			textslant  = curElement.Data.Text.dSlantAngle; 
			return 0;
		}
        /// <summary>
        /// MTEXT variant: the style width factor is multiplied by the reference rectangle width, so
        /// factor 1 and width 40 give 40.
        /// </summary>
        public int GetMultilineTextAttribute(ref int color, ref double textangle, ref double textheight, ref double textwidth, ref double textslant)
        {
            color = curElement.iRgbColorNumber;
            textangle = curElement.Data.MText.dTurnAngle;
            textheight = curElement.Data.MText.dHeight;
            textwidth = textwidth * curElement.Data.MText.dRefRectWidth;
            textslant = curElement.Data.MText.dSlantAngle;
            return 0;
        }
		/// <summary>
		/// Returns an RGB colour for a BYLAYER or BYBLOCK request, or 0 when nothing is found or
		/// any other number is passed. BYLAYER searches the first LAYER table for curElement's
		/// layer and ignores the layername argument. BYBLOCK uses the first element of curBlock, so
		/// a block must already be selected.
		/// </summary>
		public int GetColor(int colnumber,string layername)
		{
			if(colnumber == COLORLAYER)
			{
				bool bfound = false;
				for(int i=0; i<listTableNodes.Count;i++)
				{
					tablescur = (DXFDataStructure.TableNode) listTableNodes[i];
					if(tablescur.strTablename == "LAYER")
					{
						bfound = true;
						break;
					}
				}
				if(bfound)
				{
					for(int i=0; i<tablescur.TableEntrySetList.Count;i++)
					{
						curtable  = (DXFDataStructure.TableEntrySet)tablescur.TableEntrySetList[i];
						if(curtable.Entry.Layer.strTablename == curElement.strLayerName)
						{
							colnumber = curtable.Entry.Layer.iColorNumber;
							return curtable.Entry.Layer.iRgbColorNumber;
						}
					}
				}
			}
			else if(colnumber == COLORBLOCK)
			{
					colnumber = ((DXFDataStructure.DXFElement)curBlock.ElementNodeList[0]).iColorNumber;
					return((DXFDataStructure.DXFElement)curBlock.ElementNodeList[0]).iRgbColorNumber;
			}
			return 0;
		}
		/// <summary>
		/// Draws an ATTDEF as text showing its tag string, sized and placed like TEXT: style width
		/// times relative X factor, and the position moved up by one height. An empty tag returns
		/// -1.
		/// </summary>
		public int MakeAttdef(ref string strObjName, int lInBlock, double xScale, double yScale, string layername)
		{
			int iRetCode = 0;
			double dRotAngle = 1.0;
			double dHeight = 1.0;
			double dTextSlant = 1.0;
			double dTextWidth = 0.0;
			string strTextString = "";
			string strstyle ="";
			string strfontname ="";
			int itextgenflag =0;
			float inX,inY;
			int iColor = 0;
			int iRgbColor = 0;
			strstyle = curElement.Data.Attdef.strTextStyle;
			this.GetStyleAttribute(ref dTextWidth,ref dTextSlant, ref itextgenflag, ref strfontname, strstyle);
			iColor = curElement.iRgbColorNumber;
			dRotAngle = curElement.Data.Attdef.dRotationAngle;
			dHeight = curElement.Data.Attdef.dHeight;
			dTextWidth = dTextWidth * curElement.Data.Attdef.dRelXFactor;
			// dTextWidth carries the style width times the attribute X factor. dTextSlant is
			// overwritten with the oblique angle and is not passed on to DrawString.
			dTextSlant = curElement.Data.Attdef.dObliqueAngle;
            if (lInBlock > 0 && curElement.iColorNumber != COLORLAYER && curElement.iColorNumber != COLORBLOCK) iRgbColor = curElement.iRgbColorNumber;
            else if (lInBlock > 0 && (curElement.iColorNumber == COLORLAYER || curElement.iColorNumber == COLORBLOCK)) iRgbColor = this.GetColor(COLORLAYER, layername);
            else iRgbColor = curElement.iRgbColorNumber;
            strTextString = curElement.Data.Attdef.strTagString;
			layername = curElement.strLayerName;
			if (strTextString == "") return -1;
			inX = (float)curElement.Data.Attdef.Position.dxValue;
			inY = (float)curElement.Data.Attdef.Position.dyValue;
			inY = (float)(inY + 1*dHeight);
			if(bPreview)
			{
                imgPrvw.DrawString(layername, inX + imgPrvw.iOffSetX, inY + imgPrvw.iOffSetY, (float)dTextWidth, (float)dHeight, (float)dHeight, iRgbColor, strTextString, (float)dRotAngle, strfontname);
			}
			return iRetCode;
		}
		/// <summary>
		/// Returns the line type of curElement's layer from the first LAYER table, or an empty
		/// string when none is found; the layername argument is not used for the match. It writes
		/// the shared tablescur and curtable fields while searching.
		/// </summary>
		public string GetLineType(string layername)
		{
			bool bfound = false;
			for(int i=0; i<listTableNodes.Count;i++)
			{
				tablescur = (DXFDataStructure.TableNode) listTableNodes[i];
				if(tablescur.strTablename == "LAYER")
				{
					bfound = true;
					break;
				}
			}
			if(bfound)
			{
				for(int i=0; i<tablescur.TableEntrySetList.Count;i++)
				{
					curtable  = (DXFDataStructure.TableEntrySet)tablescur.TableEntrySetList[i];
					if(curtable.Entry.Layer.strTablename == curElement.strLayerName)
					{
						return curtable.Entry.Layer.strLineType;
					}
				}
			}
			return "";
		}
	}
}
