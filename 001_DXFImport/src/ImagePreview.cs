/*
 * Renders DXF entities into per-layer GDI+ paths and writes them out as JPEG previews and binary
 * path files. Each Draw method maps drawing coordinates to pixels with x' = (x - fMinX) *
 * dAcadToJpgFactorX + iOffSetX and y' = (fMaxY - y) * dAcadToJpgFactorY + iOffSetY. The y axis is
 * flipped because image rows grow downward. The result is appended to the layer's GraphicsPath,
 * found or created in GraphicsObjectList. Callers set the extent and factor fields before drawing.
 * SaveImagesinJPEG and SaveOrignalImage clone those paths for rendering, so they must run before
 * SaveAndSerializeGraphicsPath, which writes each path to disk and then nulls it.
 */
using System;
using System.IO;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;


namespace DXFImport
{
	/// <summary>
	/// Summary description for ImagePreview.
	/// </summary>
	public class ImagePreview
	{
		
		private DXFParser oDXFParser=new DXFParser();

		//graphics object fields
		public Pen				penObject;
		/// <summary>
		/// Scratch bitmap shared by the save methods; each save creates and disposes its own before
		/// returning.
		/// </summary>
		private Bitmap				currbmpImgObject;
		public Graphics				graphicsObject;
		public GraphicsPath			graphicsPathObject;
		/// <summary>
		/// Links a layer name to the JPEG file name written for it, so ReSaveImagesinJPEG can
		/// overwrite the same file later.
		/// </summary>
		public struct Imageinfo		{ public string strLayername; public string strFilename; };
		/// <summary>
		/// Reused buffer; because Imageinfo is a struct, each ImageInfoList.Add stores a copy, and
		/// reusing it does not change earlier entries.
		/// </summary>
		public Imageinfo			currImageList;
		/// <summary>
		/// Holds boxed LayerNameInfoList structs, one or more per layer name; lookups return the
		/// first entry whose name matches.
		/// </summary>
		public ArrayList			ImageInfoList;
		public ArrayList			GraphicsObjectList;
		/// <summary>
		/// File names of the per-layer JPEGs, in the order they were saved.
		/// </summary>
		public ArrayList			ImageList;
		/// <summary>
		/// Per-layer record; being a struct, any change to an entry taken from GraphicsObjectList
		/// must be written back with Insert and RemoveAt.
		/// </summary>
		public struct LayerNameInfoList		{ public string strLayername; public Graphics graphicsObject; public GraphicsPath graphicsPathObject; public Bitmap bmpImgObject; public Color colLayerColor; public int iImageWidth;public int iImageHeight;public string strPathDataFileName;public int iStatus;};
		/// <summary>
		/// Shared template filled by the Create methods; fields not set by a given Create call keep
		/// whatever the previous call left.
		/// </summary>
		private LayerNameInfoList	currLayerNameInfoObject;
		
		/// <summary>
		/// One-pixel shift added after scaling so drawing at the extent minimum does not sit on the
		/// bitmap edge.
		/// </summary>
		public int					iOffSetX				= 1;
		public int					iOffSetY				= 1;
		/// <summary>
		/// fMinX and fMaxY give the drawing-space origin of the image; fMinY and fMaxX are only
		/// initialised here.
		/// </summary>
		public float				fMinX;
		public float				fMinY;
		public float				fMaxX;
		public float				fMaxY;

		/// <summary>
		/// Drawing units to pixels per axis; for example, with a factor of 2, a 10-unit line
		/// becomes 20 pixels.
		/// </summary>
		public double				dAcadToJpgFactorX;
		public double				dAcadToJpgFactorY;
		/// <summary>
		/// Used only to scale font sizes in DrawString.
		/// </summary>
		public double				dAcadToJpgFactorCommon;
		/// <summary>
		/// Bitmap size comes from DXFDataStructure.oDXFSize and is copied into each path entry when
		/// it is created.
		/// </summary>
		public int					iImageWidth;
		public int					iImageHeight;

		public int					iPreviewXMaxSize;
		public int					iPreviewYMaxSize;

		public string				strTempJpgImgDir;

		public int					iFileid;

		public string				sOriginalFilename			= "";

		public float				fZoomValue					= 1;

		public string				strFullfilename				="";

		public bool					bControlFromBlockPreview;

		//this flag is used to consider as a control from block i.e, bubble up or block picture preview
		
		public static GraphicsPath	gp;
		//graphicspath for area calculations

		private int					iFileCount					= 0;

		public ImagePreview()
		{
			GraphicsObjectList	=	new ArrayList();
			ImageList			=	new ArrayList();
			ImageInfoList		=	new ArrayList();
			
			dAcadToJpgFactorX	=	1;
			dAcadToJpgFactorY	=	1;
			dAcadToJpgFactorCommon	=	1;
			fMinX				=	0;
			fMinY				=	0;
			fMaxX				=	0;
			fMaxY				=	0;

			// Image and preview limits start equal to the DXF size held in DXFDataStructure.
			iImageWidth			=	DXFDataStructure.oDXFSize.iDXFWidth;
			iImageHeight		=	DXFDataStructure.oDXFSize.iDXFHeight;

			iPreviewXMaxSize	=	iImageWidth; 
			iPreviewYMaxSize	=	iImageHeight; 
			
			bControlFromBlockPreview = false;

			// gp is static, so constructing any ImagePreview replaces the area path shared by all
			// instances.
			gp	=	new GraphicsPath();

		}

		/// <summary>
		/// Makes a pixel-unit Graphics on a new full-size bitmap and records it under the layer
		/// name. The entry copies the template, so its width, height and path are left from the
		/// last CreateGraphicsPathObject call, or zero and null if there was none.
		/// </summary>
		public Graphics CreateGraphicsObject(string layername)
		{
			// Each call allocates a new bitmap even if the layer already has an entry.
			currLayerNameInfoObject.bmpImgObject	=	new Bitmap(iImageWidth, iImageHeight);
			Graphics graphicsObject =	Graphics.FromImage(currLayerNameInfoObject.bmpImgObject);
			currLayerNameInfoObject.strLayername	=	layername;
			currLayerNameInfoObject.graphicsObject	=	graphicsObject;
			graphicsObject.PageUnit					=	GraphicsUnit.Pixel;
			GraphicsObjectList.Add(currLayerNameInfoObject);
			return graphicsObject;
		}
			
		/// <summary>
		/// Linear search by layer name; when the loop runs to the end with no match, a new entry is
		/// created.
		/// </summary>
		public Graphics GetGraphicsObject(string layername)
		{
			Graphics graphicsObject=null;
			int i = 0;
			while(i!=GraphicsObjectList.Count)
			{
				if(((LayerNameInfoList) GraphicsObjectList[i]).strLayername==layername)
				{
					graphicsObject	=	((LayerNameInfoList) GraphicsObjectList[i]).graphicsObject;
					break;
				}
				i++;
			}
			// The index reaches Count only when no match was found, because a match exits early
			// with break.
			if(i==GraphicsObjectList.Count)
				graphicsObject=CreateGraphicsObject(layername);
			return graphicsObject;
		}


		/// <summary>
		/// Creates an empty path entry sized to the current image and coloured from
		/// HMIGenerator.htLayer.
		/// </summary>
		public GraphicsPath CreateGraphicsPathObject(string layername)
		{
			GraphicsPath graphicsPathObject	=	new GraphicsPath();
			currLayerNameInfoObject.strLayername	=	layername;
			currLayerNameInfoObject.iImageWidth		=	iImageWidth;
			currLayerNameInfoObject.iImageHeight	=	iImageHeight;
			currLayerNameInfoObject.graphicsPathObject	=	graphicsPathObject;

			int iColorValue = 0;
			// The table value is parsed as an integer ARGB, for example -65536 becomes opaque red;
			// a layer name missing from the table throws here.
			iColorValue = System.Convert.ToInt32(HMIGenerator.htLayer[layername].ToString());
			// Block previews ignore the layer colour and draw in white.
			if(!bControlFromBlockPreview)
				currLayerNameInfoObject.colLayerColor =	Color.FromArgb(iColorValue);
			else
				currLayerNameInfoObject.colLayerColor =	Color.White;
			GraphicsObjectList.Add(currLayerNameInfoObject);
			return graphicsPathObject;
		}
		/// <summary>
		/// Same lookup as GetGraphicsObject, but creates a path entry on a miss; all Draw methods
		/// reach their layer path through here.
		/// </summary>
		public GraphicsPath GetGraphicsPathObject(string layername)
		{
			GraphicsPath graphicsPathObject=null;
			int i = 0;
			while(i!=GraphicsObjectList.Count)
			{
				if(((LayerNameInfoList) GraphicsObjectList[i]).strLayername==layername)
				{
					graphicsPathObject	=	((LayerNameInfoList) GraphicsObjectList[i]).graphicsPathObject;
					break;
				}
				i++;
			}
			if(i==GraphicsObjectList.Count)
				graphicsPathObject=CreateGraphicsPathObject(layername);
			return graphicsPathObject;
		}

		/// <summary>
		/// Adds a circle as an ellipse bounded by the centre plus or minus the radius. The color
		/// argument is not read; colour comes from the layer entry.
		/// </summary>
		public void DrawCircle(string layername, float iCenterX, float iCenterY, float iRadius, int color)
		{
			graphicsPathObject	=	GetGraphicsPathObject(layername);
			float topX;
			float topY;
			float iWidth;
			float iHeight;
			
			// Centre relative to the drawing origin, with y flipped; for fMinX=10, fMaxY=100 and
			// centre (15,40), this gives (5,60).
			float iLeftPoint	=	iCenterX	-	fMinX;
			float iTopPoint	=	fMaxY		-	iCenterY;

			topX = iLeftPoint	-	iRadius;
			topY = iTopPoint	-	iRadius;

			iWidth	 = 2*iRadius;
			iHeight	 = 2*iRadius;
		
			GraphicsPath tempPath	=	new	GraphicsPath();
			// A scaled diameter under one pixel truncates to 0, for example radius 0.2 at factor 1
			// gives a width of 0.4; a 1x1 dot is drawn instead so the entity stays visible.
			if(((int)(iWidth*dAcadToJpgFactorX)==0)||((int)(iHeight*dAcadToJpgFactorY)==0))
			{
				tempPath.AddEllipse((float)((topX	*	dAcadToJpgFactorX	) + iOffSetX),(float)( (topY	*	dAcadToJpgFactorY)	+	iOffSetY),
				1,1);
				// Geometry on layer "WA" is also collected into the static gp path.
				if(layername == "WA")
				gp.AddEllipse((float)((topX	*	dAcadToJpgFactorX	) + iOffSetX),(float)( (topY	*	dAcadToJpgFactorY)	+	iOffSetY),1,1);
			}
			else
			{	tempPath.AddEllipse((float)((topX	*	dAcadToJpgFactorX	) + iOffSetX),
				(float)( (topY	*	dAcadToJpgFactorY)	+	iOffSetY),
				(float)((iWidth		*	dAcadToJpgFactorX	)),
				(float)((iHeight	*	dAcadToJpgFactorY	)));
				if(layername == "WA")
				gp.AddEllipse((float)((topX	*	dAcadToJpgFactorX	) + iOffSetX),
				(float)( (topY	*	dAcadToJpgFactorY)	+	iOffSetY),
				(float)((iWidth		*	dAcadToJpgFactorX	)),
				(float)((iHeight	*	dAcadToJpgFactorY	)));
				}
			if(tempPath.PointCount != 0)
				graphicsPathObject.AddPath(tempPath,false);
		}

		/// <summary>
		/// Builds an axis-aligned ellipse or arc around the centre, then rotates it about the
		/// centre before applying the pixel offset.
		/// </summary>
		public void DrawEllipse(string layername, float iCenterX, float iCenterY, float iMajorAxisLength, float iMinorAxisLength, float Rotationangle, float startangle, float endangle, int color)
		{	
			graphicsPathObject	=	GetGraphicsPathObject(layername);
			float topX;
			float topY;
			float iWidth;
			float iHeight;
			
			float iLeftPoint	=	iCenterX - fMinX;
			float iTopPoint	=	fMaxY		-	iCenterY;

			// The major axis is laid along x and the minor axis along y; the rotation below turns
			// the ellipse into place.
			topX	=	iLeftPoint - (iMajorAxisLength/2);
			topY	=	iTopPoint - (iMinorAxisLength/2);

			iWidth	=	iMajorAxisLength;
			iHeight	=	iMinorAxisLength;

			GraphicsPath tempPath	=	new	GraphicsPath();
			if(((int)(iWidth*dAcadToJpgFactorX)==0)||((int)(iHeight*dAcadToJpgFactorY)==0))
			
				tempPath.AddEllipse((float)((topX	*	dAcadToJpgFactorX)+ iOffSetX),
					(float)((topY	*	dAcadToJpgFactorY)+iOffSetY),
					1,1);
			else			
			{
				GraphicsPath ellipticalPath = new GraphicsPath();
				// Start 0 to end 360, or equal angles, mean a closed ellipse. Otherwise angles are
				// negated because GDI+ measures clockwise with y down: the arc starts at -end and
				// sweeps end-start, plus 360 when negative. For example, start 300 and end 30
				// gives a sweep of 90 from -30 to -300.
				if((startangle==0 && endangle == 360 )||(startangle==endangle))
				 {
					 ellipticalPath.AddEllipse((float)((topX)*dAcadToJpgFactorX),
					(float)((topY)*dAcadToJpgFactorY),
					(float)((iWidth)*dAcadToJpgFactorX),
					(float)((iHeight)*dAcadToJpgFactorY));
				 }

				else	
					ellipticalPath.AddArc((float)((topX)*dAcadToJpgFactorX),
						(float)((topY)*dAcadToJpgFactorY),
						(float)((iWidth)*dAcadToJpgFactorX),
						(float)((iHeight)*dAcadToJpgFactorY),
				        -endangle,
						(((endangle-startangle)<0)?( 360 +(endangle-startangle)):(endangle-startangle))			
						);
// Translate to center of the object to be transformed
				Matrix matTransform = new Matrix();
				// The offset is left out until the end so the rotation pivots on the scaled
				// centre.
				matTransform.Translate(-(float) (iLeftPoint*dAcadToJpgFactorX),-(float) (iTopPoint*dAcadToJpgFactorY));
				ellipticalPath.Transform(matTransform);



// Rotate
				matTransform.Reset();
				// An extra 180 degrees is added whenever end minus start is not exactly 360,
				// including the closed case of equal angles.
				if((endangle-startangle==360))
				matTransform.Rotate(-Rotationangle);
				else
				matTransform.Rotate(-Rotationangle+180);
				
				ellipticalPath.Transform(matTransform);

// Translate back to original location
				matTransform.Reset();
				matTransform.Translate((float)(iLeftPoint*dAcadToJpgFactorX),(float)(iTopPoint*dAcadToJpgFactorY));
				ellipticalPath.Transform(matTransform);

				
// Do offsetting after transformation
				matTransform.Reset();
				// The pixel offset is applied last, after the rotation, so it is not rotated with
				// the shape.
				matTransform.Translate(iOffSetX,iOffSetY);
				ellipticalPath.Transform(matTransform);



				tempPath.AddPath(ellipticalPath,false);
				ellipticalPath.Dispose();

			}
			if(tempPath.PointCount != 0)
				graphicsPathObject.AddPath(tempPath,false);
		}

		/// <summary>
		/// Maps each vertex to pixels; iFlag 1 closes the outline as a polygon, and any other value
		/// draws open connected lines.
		/// </summary>
		public void DrawPolyLine(string layername, ArrayList oXCoord, ArrayList oYcoord, int iFlag, int color )
		{
			graphicsPathObject	=	GetGraphicsPathObject(layername);
			int i=0;
			PointF[] Point			=	new PointF[oXCoord.Count];
			while(i!=oXCoord.Count)
			{	
				// Coordinates are stored as objects and go through ToString and float.Parse, so
				// each entry must print as a number.
				Point[i].X	=	(float)((float.Parse(oXCoord[i].ToString())- fMinX)*dAcadToJpgFactorX)	+ iOffSetX;
				Point[i].Y	=	(float)(((fMaxY - float.Parse(oYcoord[i].ToString()))*dAcadToJpgFactorY))	+ iOffSetY;
				i++;
			}

			GraphicsPath tempPath	=	new	GraphicsPath();
			if(iFlag==1)
			{
				tempPath.AddPolygon(Point);
			}
			else
			{	tempPath.AddLines(Point);
				// Only open polylines feed the "WA" area path; closed ones are not added to gp.
				if(layername == "WA")
				gp.AddLines(Point);
			}
			if(tempPath.PointCount != 0)
				graphicsPathObject.AddPath(tempPath,false);
		}

		//To draw	a LINE
		//Draw a line from TopX, TopY to BottomX, BottomY
		public void DrawLine(string layername, float iTopX, float iTopY, float iBottomX, float iBottomY, int color)
		{
			// The parameters are reused to hold origin-relative, y-flipped values before scaling.
			graphicsPathObject	=	GetGraphicsPathObject(layername);
			iTopX	-=	fMinX;
			iTopY	=	fMaxY-iTopY;
			iBottomX	-=	fMinX;
			iBottomY	=	fMaxY-iBottomY;

			GraphicsPath tempPath	=	new	GraphicsPath();
			tempPath.AddLine((float)(iTopX*dAcadToJpgFactorX)+ iOffSetX,
				(float)(iTopY*dAcadToJpgFactorY)+iOffSetY,
				(float)(iBottomX*dAcadToJpgFactorX)	+iOffSetX,
				(float)(iBottomY*dAcadToJpgFactorY)	+iOffSetY);
				if(layername == "WA")
			gp.AddLine((float)(iTopX*dAcadToJpgFactorX)+ iOffSetX,
				(float)(iTopY*dAcadToJpgFactorY)+iOffSetY,
				(float)(iBottomX*dAcadToJpgFactorX)	+iOffSetX,
				(float)(iBottomY*dAcadToJpgFactorY)	+iOffSetY);

			if(tempPath.PointCount != 0)
				graphicsPathObject.AddPath(tempPath,false);
		}

		/// <summary>
		/// Adds a filled-style polygon for a SOLID entity. Every render in this file uses DrawPath,
		/// so only the outline is drawn.
		/// </summary>
		public void DrawSolid(string layername, ArrayList oXCoord, ArrayList oYCoord, int color) 
		{
			graphicsPathObject	=	GetGraphicsPathObject(layername);
			int i=0;
			PointF[] Point = new PointF [oXCoord.Count];

			while(i!=oXCoord.Count)
			{
				Point[i].X=(float)(((float)(double.Parse( oXCoord[i].ToString() ))-fMinX)*dAcadToJpgFactorX)+ iOffSetX;
				Point[i].Y=(float)(( fMaxY - (float)(double.Parse(oYCoord[i].ToString()) ) ) * dAcadToJpgFactorY)+iOffSetY;
				i++;
			}
			GraphicsPath tempPath	=	new	GraphicsPath();
			//used to fill the polygon
			tempPath.FillMode		=	FillMode.Winding;
			tempPath.AddPolygon(Point);
			if(tempPath.PointCount != 0)
				graphicsPathObject.AddPath(tempPath,false);	
		}
		/// <summary>
		/// Same mapping as DrawSolid; here FillMode is set after the polygon is added.
		/// </summary>
		public void DrawTrace(string layername, ArrayList oXCoord, ArrayList oYCoord, int color) 
		{
			graphicsPathObject	=	GetGraphicsPathObject(layername);
			int i=0;
			PointF[] Point			=	new PointF[oXCoord.Count];
			while(i!=oXCoord.Count)
			{
				Point[i].X			=	(float)(((float)(double.Parse( oXCoord[i].ToString() ))-fMinX)*dAcadToJpgFactorX)+ iOffSetX;
				Point[i].Y			=	(float)(( fMaxY - (float)(double.Parse(oYCoord[i].ToString()) ) ) * dAcadToJpgFactorY)+iOffSetY;
				i++;
			}
		
			GraphicsPath tempPath	=	new	GraphicsPath();
			tempPath.AddPolygon(Point);
			//used to fill the polygon
			tempPath.FillMode = FillMode.Winding;
			if(tempPath.PointCount != 0)
				graphicsPathObject.AddPath(tempPath,false);		
		}

		/// <summary>
		/// Needs at least four x and y entries, or indexing throws. Each corner is shifted by the
		/// offsets and passed to DrawLine, which applies the full mapping.
		/// </summary>
		public void Draw3DFace(string layername, ArrayList oXCoord, ArrayList oYCoord, int iFlag, int color)
		{
			float x1			=	System.Convert.ToSingle(oXCoord[0].ToString()) ;
			float y1			=	System.Convert.ToSingle(oYCoord[0].ToString()) ;
			float x2			=	System.Convert.ToSingle(oXCoord[1].ToString()) ;
			float y2			=	System.Convert.ToSingle(oYCoord[1].ToString()) ;
			float x3			=	System.Convert.ToSingle(oXCoord[2].ToString()) ;
			float y3			=	System.Convert.ToSingle(oYCoord[2].ToString()) ;
			float x4			=	System.Convert.ToSingle(oXCoord[3].ToString()) ;
			float y4			=	System.Convert.ToSingle(oYCoord[3].ToString()) ;

			// Bit n of iFlag hides edge n; for example, iFlag=5 hides edges 1-2 and 3-4 and draws
			// only 2-3 and 4-1.
			if(!((iFlag&0x1)==1))
			{
				DrawLine(layername, x1+iOffSetX, y1+iOffSetY, x2+iOffSetX, y2+iOffSetY, color);
			}
			if(!((iFlag&0x2)==2))
			{
				DrawLine(layername, x2+iOffSetX, y2+iOffSetY, x3+iOffSetX, y3+iOffSetY, color);
			}
			if(!((iFlag&0x4)==4))
			{
				DrawLine(layername, x3+iOffSetX, y3+iOffSetY, x4+iOffSetX, y4+iOffSetY, color);
			}
			if(!((iFlag&0x8)==8))
			{
				DrawLine(layername, x4+iOffSetX, y4+iOffSetY, x1+iOffSetX, y1+iOffSetY, color);
			}
		}

		/// <summary>
		/// Adds a circular arc with the same angle handling as DrawEllipse but with no rotation.
		/// </summary>
		public void DrawArc(string layername, float lCenterX, float lCenterY, float lRadius, float lBeginAngle, float lEndAngle, int color)
		{
			graphicsPathObject	=	GetGraphicsPathObject(layername);
			float topX;
			float topY;
			float iWidth;
			float iHeight;
			float iLeftPoint	=	lCenterX - fMinX;
			float iTopPoint	=	fMaxY	-lCenterY;		
			// A zero radius becomes 1 drawing unit so the bounding box has size.
			if(lRadius==0)
				lRadius=1;

			topX	=	iLeftPoint - lRadius;
			topY	=	iTopPoint - lRadius;
	
			iWidth	=	2*lRadius;
			iHeight	=	2*lRadius;
	
			GraphicsPath tempPath	=	new	GraphicsPath();
					
			// Below one pixel, a 1x1 dot replaces the arc.
			if(((int)(iWidth*dAcadToJpgFactorX)==0)||((int)(iHeight*dAcadToJpgFactorY)==0))
			
				tempPath.AddEllipse((float)((topX	*	dAcadToJpgFactorX)+ iOffSetX),
				(float)((topY	*	dAcadToJpgFactorY)+iOffSetY),
				1,1);
			else			
			{
				tempPath.AddArc((float)((topX	* dAcadToJpgFactorX)		+	iOffSetX),
					(float)(topY	*	dAcadToJpgFactorY	+	iOffSetY),
					(float)(iWidth	*	dAcadToJpgFactorX),
					(float)(iHeight	*	dAcadToJpgFactorY),
					-lEndAngle,
					((lEndAngle-lBeginAngle<0)?(lEndAngle-lBeginAngle + 360):(lEndAngle-lBeginAngle))
					);
			}
			if(tempPath.PointCount != 0)
				graphicsPathObject.AddPath(tempPath,false);
		}
		
		/// <summary>
		/// Adds the text outline as path glyphs placed at the insertion point and rotated by
		/// textangle about that point.
		/// </summary>
		public void DrawString(string layername, float lPosX, float lPosY,float textwidth,float textheight, float fontsize, int color, string textstring, float textangle, string fontset)
		{
			graphicsPathObject					=	GetGraphicsPathObject(layername);
			System.Drawing.RectangleF textrect	;
			textrect								=	new RectangleF();
			// An empty font name falls back to Arial.
			if(fontset == "")
				fontset = "Arial";
			Font font;
			if(fontsize != 0)
			{
				// The size is scaled by the common factor; a zero or sub-1 result falls back to
				// size 1 below.
				font = new Font(fontset, (float)(fontsize*dAcadToJpgFactorCommon));
			}
			else
			{
				font = new Font(fontset, 1);
			}
			
			if(textheight==0)
				textheight=1;
			if(textwidth==0)
				textwidth=1;
			// For example, fontsize 0.3 at factor 2 gives 0.6, which truncates to 0, so a size-1
			// font is used.
			if((int)font.Size==0)
				font	=	new Font(fontset, 1);
			
			// The rectangle's top-left is the mapped insertion point; rotation below pivots on it.
			textrect.X		=	(float)(((lPosX	 - fMinX) * dAcadToJpgFactorX) + iOffSetX);
			textrect.Y		=	(float)((fMaxY - lPosY) * dAcadToJpgFactorY	+iOffSetY);
			textrect.Height	=	(float)(textheight * dAcadToJpgFactorY)	;
			// The width estimates each character as wide as the text height, for example 5
			// characters at height 2 and factor 1 give 10 pixels.
			textrect.Width	=	(float)(textstring.Length * textheight * dAcadToJpgFactorX);	

			GraphicsPath tempPath	=	new	GraphicsPath();
			// Style 0 is the regular style.
			tempPath.AddString(textstring, font.FontFamily, 0, font.Size, textrect, StringFormat.GenericDefault );
			// Translate to the origin, rotate by -textangle (counter-clockwise on screen), then
			// translate back.
			Matrix matTransform = new Matrix();
			matTransform.Translate(-textrect.X,-textrect.Y);
			tempPath.Transform(matTransform);
			matTransform.Reset();
			matTransform.Rotate(-textangle);
			tempPath.Transform(matTransform);
			matTransform.Reset();
			matTransform.Translate(textrect.X,textrect.Y);
			tempPath.Transform(matTransform);
			tempPath.FillMode = FillMode.Winding ;
			if(tempPath.PointCount != 0)
				graphicsPathObject.AddPath(tempPath,false);		
			
			tempPath.Dispose();
			font.Dispose();
		}

		//save the non zero images as a jpeg files
		public void SaveImagesinJPEG(string fullfilename, string blockname)
		{

			// Keeps only the file name without directory or extension, for example "plans/a.b.dxf"
			// becomes "a.b".
			int ret				=	fullfilename.LastIndexOf(Path.DirectorySeparatorChar);
			strFullfilename		=	fullfilename;
			string filename		=	fullfilename.Remove(0,ret+1);
			ret					=	filename.LastIndexOf(".");
			if(ret!=-1)
			filename			=	filename.Remove(ret,filename.Length-ret);

			// One zoom matrix is shared by all layers and applied to clones, so stored paths stay
			// unzoomed.
			Matrix matTransform =	new Matrix();
			matTransform.Scale(fZoomValue,fZoomValue);
			
			foreach(LayerNameInfoList info in GraphicsObjectList)
			{
				currImageList.strLayername	=	info.strLayername;

				// Entries created only by CreateGraphicsObject before any path entry have zero
				// size and are skipped.
				if(info.iImageWidth<=0||info.iImageHeight <=0)
				{
					//this image has no data, not valid one 
				}
				else
				{
					// The bitmap is zoomed too; for example, 800x600 at zoom 1.5 gives 1200x900.
					currbmpImgObject		=	new Bitmap((int)(info.iImageWidth *fZoomValue),(int)(info.iImageHeight *fZoomValue));
					graphicsObject			=	Graphics.FromImage(currbmpImgObject);
					penObject				=	new Pen(info.colLayerColor);


					// Clone throws if the path was already nulled by SaveAndSerializeGraphicsPath.
					GraphicsPath gPath	 = (GraphicsPath)	info.graphicsPathObject.Clone();

					gPath.Transform(matTransform);

					graphicsObject.DrawPath(penObject,gPath);
						
					currbmpImgObject.Save(filename+"-"+info.strLayername+".jpg");
					ImageList.Add(filename+"-"+info.strLayername+".jpg");
					currImageList.strFilename	=	filename+"-"+info.strLayername+".jpg";
					ImageInfoList.Add(currImageList);
					gPath.Dispose();
					penObject.Dispose();
					graphicsObject.Dispose();
					currbmpImgObject.Dispose();
				}
			}
		}

		//save all layers together as a jpeg file
		public void SaveOrignalImage(string fullfilename, string sLocation, string strOutPutImageName)
		{
		
			int ret				=	fullfilename.LastIndexOf(Path.DirectorySeparatorChar);
			string filename		=	fullfilename.Remove(0,ret+1);
			ret					=	filename.LastIndexOf(".");
			if(ret!=-1)
				filename			=	filename.Remove(ret,filename.Length-ret);
			
			// All layers are drawn unzoomed onto one full-size bitmap, with no size check.
			currbmpImgObject	=	new Bitmap(iImageWidth,iImageHeight);
			graphicsObject		=	Graphics.FromImage(currbmpImgObject);
		
			// Each entry's path must still exist; run this before SaveAndSerializeGraphicsPath.
			foreach(LayerNameInfoList info in GraphicsObjectList)
			{
				penObject			=	new Pen(info.colLayerColor);

				GraphicsPath gPath	 = (GraphicsPath)	info.graphicsPathObject.Clone();
				graphicsObject.DrawPath(penObject,gPath);
				gPath.Dispose();
				penObject.Dispose();
			}
			// The target is deleted first because File.Copy without overwrite throws if the
			// destination exists.
			if( File.Exists(sLocation + Path.DirectorySeparatorChar + strOutPutImageName + ".jpg"))
			{
				File.Delete (sLocation + Path.DirectorySeparatorChar + strOutPutImageName + ".jpg");
			}
			// The image is saved under a temporary "_" name, copied to the final name, and the
			// temporary file is then removed.
			sOriginalFilename = sLocation + Path.DirectorySeparatorChar + strOutPutImageName + @"_.jpg";
			currbmpImgObject.Save(sOriginalFilename);

			File.Copy(sOriginalFilename,sLocation + Path.DirectorySeparatorChar + strOutPutImageName + ".jpg");
			if( File.Exists(sOriginalFilename))
			{
				File.Delete (sOriginalFilename);
			}
			
			// The thumbnail is a tenth of the size plus 50 pixels, for example 800x600 gives
			// 130x110, saved with the "_BV" suffix.
			using(Image thumbnail = currbmpImgObject.GetThumbnailImage(currbmpImgObject.Width/10 + 50,currbmpImgObject.Height/10 + 50,new Image.GetThumbnailImageAbort( tnCallbackMethod ), new IntPtr( )))
				thumbnail.Save(sLocation + Path.DirectorySeparatorChar + strOutPutImageName + "_BV.jpg");
			graphicsObject.Dispose();
			currbmpImgObject.Dispose();

		}

		/// <summary>
		/// Returning false tells GetThumbnailImage not to abort.
		/// </summary>
		public bool tnCallbackMethod( )
		{
			return false;
		}

		//Resave file
        public void ReSaveImagesinJPEG(string layername, int oldcolorvalue, int newcolorvalue)
		{
			// Redraws one layer with a new colour and overwrites its existing JPEG; nothing
			// happens when the colours are equal or no valid entry matches.
			int nIndex = - 1;
			if(oldcolorvalue == newcolorvalue)
			{
				return;
			}

			LayerNameInfoList oInfo = new LayerNameInfoList();

			// The zoom is the one current at this call, which may differ from the zoom used when
			// the file was first saved.
			Matrix matTransform =	new Matrix();
			matTransform.Scale(fZoomValue,fZoomValue);

			for(int j=0;j<GraphicsObjectList.Count;j++)
			{
				oInfo = (LayerNameInfoList) GraphicsObjectList[j];

				if(oInfo.iImageWidth<=0||oInfo.iImageHeight <=0)
				{
					//this image has no data, not valid one 
				}

				else if(oInfo.strLayername == layername)
				{                                                       
					// The entry is a copy, so the new colour is written back to the list at the
					// end.
					oInfo.colLayerColor		=	Color.FromArgb(newcolorvalue);
					currbmpImgObject		=	new Bitmap((int)(oInfo.iImageWidth *fZoomValue),(int)(oInfo.iImageHeight *fZoomValue));
					graphicsObject			=	Graphics.FromImage(currbmpImgObject);
					penObject				=	new Pen(oInfo.colLayerColor);
					GraphicsPath gPath	 = (GraphicsPath)	oInfo.graphicsPathObject.Clone();
					gPath.Transform(matTransform);
					graphicsObject.DrawPath(penObject,gPath);
					
					string strFilename = "";
					// Without a recorded file name, the image is rendered but not saved.
					foreach(Imageinfo imageinfo in ImageInfoList)
					{
						if(imageinfo.strLayername ==layername)
						{
							strFilename = imageinfo.strFilename;
							break;
						}
					}

					if(strFilename != "")
					{
						currbmpImgObject.Save(strFilename);
					}
					gPath.Dispose();
					penObject.Dispose();
					graphicsObject.Dispose();
					currbmpImgObject.Dispose();

					nIndex = j;
					break;
				}
			}
			if(nIndex == -1)
				return;
			// Inserting at nIndex pushes the old entry to nIndex+1, which is then removed; for
			// example, index 2 is replaced in place.
			GraphicsObjectList.Insert(nIndex,oInfo);
			GraphicsObjectList.RemoveAt(nIndex + 1);
		}
		/// <summary>
		/// Only stores the factor; it applies on the next save.
		/// </summary>
		public void ZoomImage(float factor)
		{
			fZoomValue	=	factor;
		}

		public void SaveAndSerializeGraphicsPath(string fullfilename)
		{
			int ret				=	fullfilename.LastIndexOf(Path.DirectorySeparatorChar);
			strFullfilename		=	fullfilename;
			string filename		=	fullfilename.Remove(0,ret+1);
			ret					=	filename.LastIndexOf(".");
			if(ret!=-1)
				filename			=	filename.Remove(ret,filename.Length-ret);


			// Insert followed by RemoveAt leaves Count unchanged, so the index loop visits each
			// entry once.
			for(int i=0;i<GraphicsObjectList.Count;i++)
			{
				
				LayerNameInfoList info	=	(LayerNameInfoList)	GraphicsObjectList[i];
				// Empty paths get no file and an empty name; a second call would throw here,
				// because the paths are then null.
				if(info.graphicsPathObject.PointCount==0)
				{	info.graphicsPathObject	=	null;
					info.strPathDataFileName="";
					GraphicsObjectList.Insert(i,info);
					GraphicsObjectList.RemoveAt(i+1);
					continue;
				}
				LayerGraphicsData graphicsPathObjectData = new LayerGraphicsData();
				graphicsPathObjectData.pathPoints		=	info.graphicsPathObject.PathPoints;
				graphicsPathObjectData.pathTypes		=	info.graphicsPathObject.PathTypes;
				// The ".dat" extension is added by SerializeNow.
				info.strPathDataFileName=strTempJpgImgDir +Path.DirectorySeparatorChar + filename + "-" +info.strLayername;
				SerializeNow(info.strPathDataFileName, graphicsPathObjectData);
				// After this, rendering methods that clone the path will throw for this entry.
				info.graphicsPathObject	=	null;			
				GraphicsObjectList.Insert(i,info);
				GraphicsObjectList.RemoveAt(i+1);

			}
		}

		/// <summary>
		/// Layout: bool present; if true, int point count, then X and Y as floats for each point,
		/// then int type count and the type bytes. Null arrays are written with a count of zero.
		/// </summary>
		public void SerializeNow(string filename,LayerGraphicsData pathData)
		{
			Stream stream	=	File.Open(filename+".dat",FileMode.Create);
			BinaryWriter writer	=	new BinaryWriter(stream);
			// The flag lets DeSerializeNow return null for a null argument.
			writer.Write(pathData != null);
			if(pathData != null)
			{
				PointF[] points	=	pathData.pathPoints ?? new PointF[0];
				byte[] types	=	pathData.pathTypes ?? new byte[0];
				writer.Write(points.Length);
				foreach(PointF point in points)
				{
					writer.Write(point.X);
					writer.Write(point.Y);
				}
				writer.Write(types.Length);
				writer.Write(types);
			}
			writer.Flush();
			stream.Close();
		}

		/// <summary>
		/// Reads the layout written by SerializeNow in the same order; the file name is given
		/// without ".dat".
		/// </summary>
		public LayerGraphicsData DeSerializeNow(string filename)
		{
			LayerGraphicsData storedPathObjectData	=	null;
			Stream stream	=	File.Open(filename+".dat", FileMode.Open);
			BinaryReader reader	=	new BinaryReader(stream);
			// False means a null object was stored, and null is returned.
			if(reader.ReadBoolean())
			{
				storedPathObjectData	=	new LayerGraphicsData();
				int pointCount	=	reader.ReadInt32();
				PointF[] points	=	new PointF[pointCount];
				for(int i=0;i<pointCount;i++)
				{
					points[i].X	=	reader.ReadSingle();
					points[i].Y	=	reader.ReadSingle();
				}
				storedPathObjectData.pathPoints	=	points;
				int typeCount	=	reader.ReadInt32();
				// ReadBytes returns fewer bytes if the file ends early.
				storedPathObjectData.pathTypes	=	reader.ReadBytes(typeCount);
			}
			stream.Close();
			return storedPathObjectData;
		}
	}
}
