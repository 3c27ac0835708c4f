using System;
using System.Collections;
using System.Collections.Generic;

namespace DXFImport
{
    /// <summary>
    /// Container for every record type the reader fills. Most are structs, so assigning one copies
    /// it, but any ArrayList or array inside is shared between the copies.
    /// </summary>
    public class DXFDataStructure
    {
        /// <summary>
        /// Static and shared by the whole process. It is a struct, so it is all zeros until
        /// assigned, and DrawingPreview reads it in its constructor.
        /// </summary>
        public static DXFSize oDXFSize;

        /// <summary>
        /// 3-dimensional coordinate structure (x,y,z)
        /// </summary>
        public struct Coordinate
        {
            //-------------------------------------------------------------------------
            // Attributes
            //-------------------------------------------------------------------------
            public double dxValue;	//(x)  
            /// <summary>
            /// Field order is x, y, z. Every point in this file reuses this struct, so adding a
            /// field here enlarges every element record.
            /// </summary>
            public double dyValue;	//(y)  
            public double dZvalue;	//(z)


            //-------------------------------------------------------------------------
            // Methods
            //-------------------------------------------------------------------------
            public override string ToString()
            {
                // Only x and y are written, so two points that differ only in z print the same.
                // Doubles are formatted with the current culture, so the decimal separator can be
                // a comma.
                return "(" + dxValue + "," + dyValue + ")";
            }
        }


        /// <summary>
        /// Size Structure 
        /// </summary>
        public struct DXFSize
        {
            /// <summary>
            /// Plain int pair. A default instance is 0 by 0, and nothing here stops negative
            /// values.
            /// </summary>
            public int iDXFHeight;
            public int iDXFWidth;
        }


        /// <summary>
        /// Header Section Tree
        /// </summary>
        public class HeaderNode
        {
            //-------------------------------------------------------------------------
            // Attributes
            //-------------------------------------------------------------------------	
            public string strVarName;
            //Variable Name of Header Section
            public DataUnion Data;
            //-------------------------------------------------------------------------
            // Methods
            //-------------------------------------------------------------------------
            public HeaderNode()
            {
                // Both start as empty strings rather than null, so a header node never read from a
                // file can still be compared or concatenated.
                strVarName = "";
                // Data is a field, not a property, so this writes into the node's own struct
                // instead of into a temporary copy.
                Data.strName = "";
            }	//Constructor

            /// <summary>
            /// Despite the name, this is an ordinary struct: every field has its own storage.
            /// Reading a field the header did not set gives 0, a zero coordinate or null, not a
            /// reinterpretation of another field.
            /// </summary>
            public struct DataUnion
            {
                public double dRealValue;
                public int iIntValue;
                public Coordinate Coordinates;
                public string strName;
            }	// Union containing Data
        }


        /// <summary>
        /// MlineStyle-Tabletabentry_Element
        /// </summary>
        public struct MlineStyleTableElement
        {
            //-------------------------------------------------------------------------
            // Attributes
            //-------------------------------------------------------------------------
            public string strStylename;	//style_name
            public string strDescription;	//Element_description
            public int iFlag;		//Flag bits
            /// <summary>
            /// 0 means no fill, so a real fill colour is never 0 here.
            /// </summary>
            public int iFillcolor;	//Fill color (0 if no fill)
            /// <summary>
            /// Up to 16 elements per style. Nothing in this struct enforces that limit.
            /// </summary>
            public int iElementCount;	//number of elements(max 16)	
            /// <summary>
            /// Null until assigned. Copies of this struct share the same list, so adding through
            /// one copy is visible through all of them.
            /// </summary>
            public ArrayList MlineStyleElementList;	//List of MlineStyle Elements
            public double dStartangle;	//Start angle
            public double dEndangle;	//End angle
            /// <summary>
            /// Holds a packed RGB value alongside the indexed iFillcolor. bColorByLayer marks
            /// whether the layer's colour applies instead.
            /// </summary>
            public int iFillRgbColor;
            public bool bColorByLayer;

        }

        /// <summary>
        /// MlineStyle-Tabletabentry_Element
        /// </summary>
        public class MlineStyleElement
        {
            /// <summary>
            /// Offset of this line from the multiline's centre line, in drawing units.
            /// </summary>
            public double dEleOffset;	//Element-Offset
            public int iEleColor;     //Element color
            public int iEleRgbColor;  //Element RGB Color
            public string strLineType;	//Linetype name
            /// <summary>
            /// Set when the element takes its colour from the layer rather than from iEleColor or
            /// iEleRgbColor.
            /// </summary>
            public bool bColorByLayer;
        }

        /// <summary>
        /// Dimensionsstl-TabelleTabelleneintrag_Element
        /// </summary>
        public struct DimStyleTableElement
        {
            //-------------------------------------------------------------------------
            // ATTRIBUTES
            //-------------------------------------------------------------------------
            //98 Gliederungswerte(*-9,**-98)			
            //3 Textterminzeichen (*-3)
            //4 Textalternative1(*-3)			
            //5 Blockname f䜨r Terminator1(*-3)	
            //6 Blockname f䜨r Terminator2(*-3)	
            //7 Blockname f䜨r erste Begrenzungslinie (*-3)
            //8 Blockname f䜨r zweite Begrenzungslinie (*-3)
            //40 Skalaufrunden(*-9)			
            //41 Aussenl䮧ge der Terminatoren(*-1)
            //42 Abstand der Felder f䜨r Bema鴩ung (*-1)
            //43 f䜨r die Masse hintattach limit line (nicht verwendet)(*-1)
            //44 Bema鴩ung unberer Grenzlinie (*-1)
            //45 Runden von Ma鴥in Berlem (*-2)	
            //46 Verschiebung der Textbewegung ausserhalb der Form
            //47 Hintergrund vorschieben um Form herum
            //48 Texth鰄e f䜨r Toleranzwerte
            //49 Alternativnachteiler(*-3)			
            //140 Texth鰄e 
            //141 Text䮧ge"Tip" 
            //142 Mabmblich Expansion des Textes 
            //143 Ausserdim-Skala freigestellt f䜨r All Strich im Mabmber (in Ausserdim-Einheiten)
            //144 Rotation von Seite des Drucks f䜨r Erstellung von allen Zeiten Eichmabm (nicht verwendet)
            //145 senkrechte Verschiebung von Text anwendend horisontalbehandelte Strich als Ausgangspunkt (*-8)
            //146 Rundung von Ma鴥in alternativen Einheiten
            //147 Knotenabstand von Text von Strich
            //170 Alternativeinheiten Skalruhe
            //171 Format der Toleranzwertausdruck		
            //172 Platzbestimmung der Toleranzwertdurchlauf
            //173 Farbe des Textherausderdrucks(*-2)	
            //174 Text-Farbe (*-2)			
            //175 Toleranzwertfarbe (*-2)			
            //176 Verwendente Farbe f䜨r Stricks, Markierungen u.端 (*-2)	
            //177 Breite der Strich-Farbe
            //178 Stremmeel 䜨nterdr⣫ung		
            //179 Namenselement der Dimensionierung f䜨r Inch (nicht verwendet)	
            //271 Einzelanzahl des Speerunsgrades (*-5)	
            //272 Alternativanzahl des Spurrunsgrades (*-7)
            //273 Alternativeinheiten Skalabrechnungsmodus
            //274 Alternativ"Tip" 
            //275 Reihenfolge der Toleranz
            //277 Schalterzucht der Displaysabteilung
            //278 Je tievle Wert ausgedr⣫te Stellspuf der Eichmabm
            //279 Textstel端ersteller
            //280 Auswahl der alternativen Einheiten
            //281 Text vormischden Prizefix in Dimensionsmassen 
            //282 Text nachdichten Suffix in Dimensionsmassen 
            //283 Alternativen Text vormischden Prizefix in Dimensionsmassen 
            //284 Alternativen Text nachdichten Suffix in Dimensionsmassen 
            //285 Dimensionsmasse: wahre Einheitenschaltung
            //286 Alternativen Dimensionsmasse: wahre Einheitenschaltung
            //287 Fittuep
            //288 Schalterweisegeschwindigkeit der Textesbeschreibung
            //289 Schalter der Behandlungdarbereitung (nicht verwendet)
            //290 Toleranzeinstellungsanwendungsdarstellung (nicht verwendet)
            //340 Schriftart bis Text (nocht verwendet)
            //371 Toleranzwertkolumnensetzung (*-4)
            //372 Alternativtoleranzwertkolumnensetzung

            public string strBemstylename;
            /// <summary>
            /// The DIMSTYLE group codes for these fields are listed in the notes above. The
            /// abbreviated names keep their original spelling and are not renamed.
            /// </summary>
            public string strBemnach;
            public string strBemanach;
            public string strBemblk;
            public string strBemblk1;
            public string strBemblk2;
            public double dBemfktr;
            public double dBemplg;
            public double dBemabh;
            public double dBemiml;
            public double dBemveh;
            public double dBemrnd;
            public double dBemvml;
            public double dBemtp;
            public double dBemtm;
            public double dBemabst;
            public int iBemfarm;
            public int iBemfarh;
            public int iBemfart;
            public int iBemtol;
            public int iBemgre;
            public int iBemtih;
            public int iBemtah;
            public int iBemh1u;
            public int iBemh2u;
            public int iBemtom;
            public int iBemnz;
            public int iFlagvalue;
            public int iBemazin;
            public double dBemtextheight;
            public double dBemcen;
            public double dBemtsz;
            public double dBemaltf;
            public double dBemlfac;
            public double dBemtvp;
            public double dBemtfac;
            public double dBemgap;
            public double dBemaltrnd;
            public int iBemalt;
            public int iBemaltd;
            public int iBemtofl;
            public int iBemsah;
            public int iBemtix;
            public int iBemsoxd;
            public int iBemclrd;
            public int iBemclre;
            public int iBemclrt;
            public int iBemadec;
            public int iBemunit;
            public int iBemdec;
            public int iBemtdec;
            public int iBemaltu;
            public int iBemalttd;
            public int iBemaunit;
            public int iBemfrac;
            public int iBemlunit;
            public int iBemdsep;
            public int iBemmove;
            public int iBemjust;
            public int iBemsd1;
            public int iBemsd2;
            public int iBemtolj;
            public int iBemtzin;
            public int iBemaltz;
            public int iBemalttz;
            public int iBemfit;
            public int iBemupt;
            public int iBematfit;
        }

        /// <summary>
        /// Tabletabentry-Element
        /// </summary>
        public struct TableEntryElement
        {
            //-------------------------------------------------------------------------
            // Attributes
            //-------------------------------------------------------------------------
            public VPortTableElement Vport;	//VPort 
            public LtypeTableElement Ltype;	//Linetype		
            public LayerTableElement Layer;	// Layer   
            public StyleTableElement Style;	// Font	
            public ViewTableElement View;	//View   
            public UcsTableElement Ucs;		//Ucs
            public AppidDxfTableElement Appid;	//Harmony with other applications
            /// <summary>
            /// Storing all nine kinds inline makes each copy of this struct large. Pass it through
            /// TableEntrySet to avoid repeated copying.
            /// </summary>
            public DimStyleTableElement Dimstyle;	//
            public MlineStyleTableElement Mlinestyle;	//
        }


        /// <summary>
        /// Tabletabentry-Element
        /// </summary>
        /// 

        public class TableEntrySet
        {
            public TableEntryElement Entry;

        }

        /// <summary>
        /// Table-Tree
        /// </summary>
        public class TableNode
        {
            public string strTablename;	//table name
            public int iTableflags;	//table flags
            public ArrayList TableEntrySetList;	//List of TableEntrySets

            public TableNode()
            {
                strTablename = "";
                iTableflags = 0;
                // Created here, so the list is never null and an empty table has zero entries
                // instead of a null list.
                TableEntrySetList = new ArrayList();
            }	//Constructor
        }

        public struct AppidDxfTableElement
        {
            public string strApplicname;	//Application_name
            /// <summary>
            /// The note records flag value 64 for group 70 in application ID entries.
            /// </summary>
            public int iFlagvalue;	//tabentry-Flag-value(70=64)
        }

        public struct UcsTableElement
        {
            /// <summary>
            /// Origin, X axis and Y axis of a user coordinate system, all given in world
            /// coordinates.
            /// </summary>
            public Coordinate Ursprung;	//70 Ursprung(Origin) in WCS(0;0)
            public Coordinate X_direction;	//10 X-Richtung(X-direction) in WCS
            public Coordinate Y_direction;	//20 Y-Richtung(Y-direction) in WCS
            public string strTablename; //2 tablename
            public int iTabentryflgs; //70 tabentry-flags	
        }

        /// <summary>
        /// viewport
        /// </summary>
        public struct VPortTableElement
        {
            /// <summary>
            /// Lower-left and upper-right corners of the viewport, group codes 10 and 11.
            /// </summary>
            public Coordinate Ecke_li_u;	//10	Ecke left bottome(lower left)
            public Coordinate Ecke_re_o;	//11	Ecke right top (upper right)
            public Coordinate Viewcenter;	//12	Schnittpunkt der Ansichtsebene mit der Blickachse in DCS (xy)
            public Coordinate Fangbasepnt;	//13	Fangbasispunkt
            public Coordinate Fangdistance;	//14	Fangabstand in x- u. y-Richtung
            public Coordinate Rasterdistance;	//15	Rasterabstand in x- u. y-Richtung
            public Coordinate Ansichtsricht;	//16	Ansichtsrichtung
            public Coordinate Ansichtsziel_pkt;	//17	Ansichtsziel-Punkt
            /// <summary>
            /// Together with dAspektverh, the view height fixes the visible width, which is the
            /// height times the aspect ratio. For example, a height of 10 and a ratio of 1.5 show a
            /// width of 15.
            /// </summary>
            public double dViewheight;	//40	Ansichtshoehe -->(SCREEN-ASPEKT * ANSICHTSHOEHE) <=> (CHARACTER WIDTH * Screen wideth)
            public double dAspektverh;	//41	Seitenverhaeltnis   
            public double dLinsenlaenge;	//42	Brennweite
            public double dSchnitt_vo;	//43	Schnittflaeche vorne
            public double dSchnitt_hi;	//44	Schnittflaeche hinten
            public double dFangturnangle;	//50	f\[fc]r snap isometric grid rotate angle in respect to x-axis of WCS (WCS)
            public double dViewturnangle;	//51	Zelldrehwinkel in Grad
            public int iViewmode;	//71	Ansichtsart 
            /// <summary>
            /// Zoom percent for arc resolution, with an expected range of 1 to 100.
            /// </summary>
            public int iKreiszoomprozent;	//72	Aufloesung von Kreisboegen (1-100)
            public int iFastzoom;	//73	Fast-Zoom-Bits
            public int iUcs_symbol;	//74	UCSICON
            /// <summary>
            /// Snap and grid switches, where 1 is on and 0 is off.
            /// </summary>
            public int iFang_on_off;	//75	Fangeinstellung EIN=1 AUS=0
            public int iRaster_on_off;	//76	Rastereinstellung EIN=1 AUS=0 
            /// <summary>
            /// 1 means standard snap and 0 means isometric snap.
            /// </summary>
            public int iFangisopair;	//77	Fang-Typ (1=STANDART;0=ISOPAIR)
            public int iFangstil;	//78	Ecken der isometrisch-ausgerichteten Fang-Raster
            public string strTablename;	//2	table-name
            public int iTabentryflgs;	//70	tabentry-Flags
            public int iStatusfield;	//90	Statusbytes 
            public int id;	//69	IDs 
        }

        /// <summary>
        /// View
        /// </summary>
        public struct ViewTableElement
        {
            /// <summary>
            /// Named view: centre, direction, target, clipping planes and size.
            /// </summary>
            public Coordinate Sectioncenter;	//view center point
            public Coordinate Ansicht_ziel;	//view direction
            public Coordinate Zielpunkt;	//target point
            public double dLinsenlaenge;	//lens length
            public double dSchnittfl_vorne;	//front clipping plane
            public double dSchnittfl_hinten;	//back clipping plane
            public double dTurnangle;	//twist angle
            /// <summary>
            /// dSectionheight and dSectionwidth together give the visible extent of the named view.
            /// </summary>
            public double dSectionheight;	//view height
            public double dSectionwidth;	//view width
            public int iViewmode;	//view mode
            public int iTabentryflgs;	//tabentry-flags
            public string strTablename;	//table-name
        }

        /// <summary>
        /// Style
        /// </summary>
        public struct StyleTableElement
        {
            //-------------------------------------------------------------------------
            // ATTRIBUTES
            //-------------------------------------------------------------------------		
            public string strTablename;	//name
            public string strFontset;	//font filename
            /// <summary>
            /// Holds " " (one space), not an empty string, when no big font is used.
            /// </summary>
            public string strBigfont;	//file-name of a big font, " " if not used
            /// <summary>
            /// 0 means the style has no fixed height, so each text supplies its own height.
            /// </summary>
            public double dTextHeight;	//fixed text height(character height) if 0,you may change it at any time
            public double dWidthFactor;	//width factor
            /// <summary>
            /// 0 gives upright characters.
            /// </summary>
            public double dSlantAngle;	//oblique angle of 0 is the same as the "upright"-characterset
            public double dLastHeight;	//last value used
            public int iTextGenerateFlags;	//text generation flags
            public int iTabEntryFlgs;	//table_entry_flags
        }


        /// <summary>
        /// Layer
        /// </summary>
        public struct LayerTableElement
        {
            //-------------------------------------------------------------------------
            // ATTRIBUTES
            //-------------------------------------------------------------------------
            public string strTablename;	// name
            /// <summary>
            /// Layer name, default line type and colours. Elements marked "colour by layer" take
            /// iColorNumber or iRgbColorNumber from here.
            /// </summary>
            public string strLineType;	// line type for this layer
            public int iColorNumber;	// color number for this layer
            public int iTabentryFlgs;	// table_entry_flags
            /// <summary>
            /// Packed RGB value kept next to the indexed colour number.
            /// </summary>
            public int iRgbColorNumber;	// RGB color number for this layer	
        }


        /// <summary>
        /// Linetype
        /// </summary>
        public struct LtypeTableElement
        {
            //-------------------------------------------------------------------------
            // ATTRIBUTES
            //-------------------------------------------------------------------------
            public string strTableName;	// table_name
            /// <summary>
            /// Sum of the absolute dash and gap lengths, in drawing units.
            /// </summary>
            public double dTotalpatternlen;	// total pattern length (with x.y) 
            public string strLineType;	// formatted line type (contained in layer-table)
            /// <summary>
            /// 0 means no adjustment. Other values are described in the note.
            /// </summary>
            public int iAdjustCode;	// 0 = no adjustment,     1 = adjust between strokwa
            /// <summary>
            /// Number of dash and gap lengths actually used in dStrokelem.
            /// </summary>
            public int iNumbofstroke_elem;	//  number of line pattern elements
            /// <summary>
            /// Null until assigned. In the usual convention positive values draw, negative values
            /// are gaps and 0 is a dot. For example, {0.5, -0.25} repeats every 0.75 units.
            /// </summary>
            public double[] dStrokelem;	// stroke(pen) down/up/down/up.. in drawunits x.y pattern format
            public string strLineTextString;	// array of 65 bytes...to hold the formatted line
            public int iTabentryFlgs;	// table_entry_flags
        }



        /// <summary>
        /// Line
        /// </summary>
        public struct LineElement
        {
            //-------------------------------------------------------------------------
            // ATTRIBUTES
            //-------------------------------------------------------------------------
            public Coordinate StartPoint;	//10 Koordinaten des Startpunktes
            /// <summary>
            /// Start and end of a straight line, group codes 10 and 11.
            /// </summary>
            public Coordinate EndPoint;	//11 Koordinaten des Endpunktes
        }

        /// <summary>
        /// Pointline
        /// </summary>
        public struct PointElement
        {
            public Coordinate Point;	//10,20,30 Koordinaten des Punktes
            /// <summary>
            /// Angle of the point's X axis, used when the point is displayed.
            /// </summary>
            public double dXachsisangle;	//50	Winkel zur X-Achse
        }

        /// <summary>
        /// Circle
        /// </summary>
        public struct CircleElement
        {
            public Coordinate Center;	//10, 20, 30	Coordinates of the center point
            /// <summary>
            /// Radius in drawing units. Nothing here forces it to be positive.
            /// </summary>
            public double dRadius;	//40	circle radius
        }

        /// <summary>
        /// Ellipse
        /// </summary>
        public struct EllipseElement
        {
            //-------------------------------------------------------------------------
            // ATTRIBUTES
            //-------------------------------------------------------------------------
            public Coordinate Center;	//10,20,30	Mittelpunktkoordinaten 
            /// <summary>
            /// Given relative to Center, not as an absolute point. The minor axis length is this
            /// vector's length times dRatioMinorToMajor.
            /// </summary>
            public Coordinate MajorAxisEndPoint;	//11, 21, 31	Hauptachse Endpunktkoordinaten (XYZ) (Relative zu Mittelpunkten)
            /// <summary>
            /// The ratio lies between 0 and 1. For example, a major axis length of 4 and a ratio of
            /// 0.5 give a minor axis length of 2.
            /// </summary>
            public double dRatioMinorToMajor;	//40	acessenstreben-Ratio 1-d (0<r<1)
            /// <summary>
            /// Parameters are in radians. A start of 0 and an end of 2π describe a full ellipse.
            /// </summary>
            public double dStartParameter;	//41	Eingangsparameter (0.0 for full closed lity.)
            public double dEndParameter;	//42	Ausgangsparameter (0.0+ 2.0+ PI is closed)
        }


        /// <summary>
        /// Arcline
        /// </summary>
        public struct ArcElement
        {
            public Coordinate Center;	//10,20,30 Koordinaten des Mittelpunktes
            public double dRadius;	//40 Arcradius
            /// <summary>
            /// Angles in degrees, measured counterclockwise from start to end. An end smaller than
            /// the start wraps past 360; for example, 300 to 30 covers 90 degrees.
            /// </summary>
            public double dStartAngle;	//50 Start-Winkel des Arcsegments
            public double dEndAngle;	//51 End-Winkel des Arcsegments
        }


        /// <summary>
        /// Traceline
        /// </summary>
        public struct TraceElement
        {
            //-------------------------------------------------------------------------
            // ATTRIBUTES
            //-------------------------------------------------------------------------
            public Coordinate FirstEdge;	//(10,20,30) first edge
            /// <summary>
            /// Four corner points of a trace, in the order read from the file.
            /// </summary>
            public Coordinate SecondEdge;	//(11,21,31) second edge
            public Coordinate ThirdEdge;	//(12,22,32) third edge
            public Coordinate FourthEdge;	//(13,23,33) fourth edge
        }


        /// <summary>
        /// SolidLine
        /// </summary>
        public struct SolidElement
        {
            //-------------------------------------------------------------------------
            // ATTRIBUTES
            //-------------------------------------------------------------------------
            public Coordinate FirstEdge;	//10,20,30 Koordinaten der ersten Ecke
            /// <summary>
            /// Four corners of a filled solid. A triangle repeats the third corner as the fourth.
            /// </summary>
            public Coordinate SecondEdge;	//11,21,31 Koordinaten der zweiten Ecke
            public Coordinate ThirdEdge;	//12,22,32 Koordinaten der dritten Ecke
            public Coordinate FourthEdge;	//13,23,33 Koordinaten der vierten Ecke
        }


        /// <summary>
        /// Textline
        /// </summary>
        public struct TextElement
        {
            //-------------------------------------------------------------------------
            // ATTRIBUTES
            //-------------------------------------------------------------------------
            public Coordinate InputPoint;	//10,20,30 Koordinaten des Eingabepunktes
            /// <summary>
            /// Text height in drawing units.
            /// </summary>
            public double dHeight;	//40 Texth鰄e
            public string strText;	//1 Text
            public double dTurnangle;	//50 Texttwende winkle
            /// <summary>
            /// Taken as 1.0 when the file does not give it.
            /// </summary>
            public double dRelXFactor;  // x-scale factor - if not given, 1.0 relativ XFaktor um den berdurchlauf
            public double dSlantAngle;	//51 relativ Gradalen um berlust
            public string strTextStyle;	//7 Stellname
            public int iGenerateFlg;	//71 Stellgenerflag
            /// <summary>
            /// Group 72 is the horizontal alignment and iAdjustTypeVert is the vertical one.
            /// Ausrichtpunkt (11,21,31) is used as the alignment point together with these.
            /// </summary>
            public int iAdjusttyp;  //72 Betriff Terminal
            public Coordinate Ausrichtpunkt;	//11,21,31 Ausrichtpunktansicht(Koordinaten)

            public int iAdjustTypeVert;
        }


        /// <summary>
        /// Shapeline
        /// </summary>
        public struct ShapeElement
        {
            //-------------------------------------------------------------------------
            // ATTRIBUTES
            //-------------------------------------------------------------------------
            public Coordinate InputPoint;	//10,20,30 Koordinaten des Eingabepunktes
            /// <summary>
            /// Shape size, relative scale and slant, in the same units as text.
            /// </summary>
            public double dSize;	//40 H鰊ekrit向 Gestalt
            public string strSymbolName;	//2 Name des Formsymbol
            public double dTurnAngle;	//50 Drehwinkel Gestalt
            public double dRelSizeFactor;	//41 relativ Gr鯤enfaktor
            public double dSlantAngle;	//51 relativ Gradalen um berlust
        }


        /// <summary>
        /// Polyline
        /// </summary>
        public struct PolylineElement
        {
            //-------------------------------------------------------------------------
            // ATTRIBUTES
            //-------------------------------------------------------------------------
            public Coordinate PolyCoord;	//VEX-coordinates array
            /// <summary>
            /// Group 40 appears for both dGlobalWidth and dStartWidth. Which one receives it
            /// depends on the reader.
            /// </summary>
            public double dGlobalWidth;	//40 overall vertex width(optional)
            public double dStartWidth;	//40 polyline starting width(optional)
            public double dEndWidth;	//41 polyline ending width(optional)
            public int iOberfltype;	//70 areatype (*-6)
            /// <summary>
            /// Declared vertex count. VertexList holds the vertices actually read, and the two can
            /// differ.
            /// </summary>
            public int iScheitelpkte;	//81 number of vertices
            public int iPolylineflg;	//70 polyline-flag(*-210)
            /// <summary>
            /// M and N counts and densities apply only to polygon meshes and surfaces.
            /// </summary>
            public int iM_scheitel;	//71 n of vertices in the M direction(optional) (*-10)
            public int iN_scheitel;	//72 n of vertices in the N direction(optional) (*-11)
            public int iM_dichte;	//73 vertex density vmdiensity if N<0 (optional) (*-12)
            public int iN_dichte;	//74 vertex density vndensity if N<0 (optional) (*-13)
            /// <summary>
            /// Null until assigned. Copies of the struct share this list.
            /// </summary>
            public ArrayList VertexList;	//array of vertices List of Vertex-nodes
        }


        /// <summary>
        /// Block
        /// </summary>
        public struct BlockElement
        {
            //-------------------------------------------------------------------------
            // ATTRIBUTES
            //-------------------------------------------------------------------------
            public Coordinate BlockBasePoint;	//10,20,30 Block-base-point in WCS
            /// <summary>
            /// Block definition: base point, name, flags, external file reference and extent.
            /// </summary>
            public string strBlockName;	//2 block name +num 3 xref-name
            /// <summary>
            /// Bit flags. 1 marks an external reference, 2 an overlay reference and 4 an externally
            /// dependent block.
            /// </summary>
            public int iBlockflags;	//70 block flags (1=xref|2=xref-overlay|4=externally dependent)
            public string strFilename;	//4 file-name
            public string strFilepath;	//1 path-name
            /// <summary>
            /// Extent of the block in world coordinates. All four are 0 until computed.
            /// </summary>
            public double dMinX;    //Min-Point des Blocks in WCS X
            public double dMaxX;    //Max-Point des Blocks in WCS X
            public double dMinY;    //Min-Point des Blocks in WCS Y
            public double dMaxY;    //Max-Point des Blocks in WCS Y
        }


        /// <summary>
        /// Attribut
        /// </summary>
        public class Attrib
        {
            //-------------------------------------------------------------------------
            // ATTRIBUTES	
            //-------------------------------------------------------------------------		   
            public double dThickness;	//39 stroke thickness
            public double dHeight;	//40 Texth鰄e (Character-height)
            public double dRelXFactor;	//41 X-scale factor (if omitted, 1.0) (*-8)
            /// <summary>
            /// Oblique angle in degrees, expected between -85 and +85.
            /// </summary>
            public double dObliqueAngle;	//51 Oblique-angle schief-Winkel -85<a<+85 in degrees
            public double dRotationAngle;	//50 inclined angle => Drehwinkel 

            public double dErhebung;	//Elevation
            /// <summary>
            /// iAttribFlag and iFieldLength both cite group 73. Which one holds the value depends
            /// on the reader.
            /// </summary>
            public int iAttribFlag;	//73 field length of the attribute - it allows the attribute to be 
                                    //changed using standart editing in the attribute editor. (*-22)
            public int iFieldLength;	//73 *-22 field length of the attribute not used(preub 00). 
            /// <summary>
            /// Text flags: 2 mirrors the text horizontally and 4 flips it upside down.
            /// </summary>
            public int iTextFlag;	//71 text-flags =8 (Backwords - relative to the line direction) (*-31) 
                                    //=2 ( Text is upsidedown - horizontal flip) 									
            public int iHorizontalJustification;	//72 horizontal justifications(*-7)
            public int iVerticalJustification;	//74 vertical Justification(*-29)	

            public Coordinate Position;	//10,20 coordinates of the eingab punkts
            public string strDefaultValue;	//1 Standardwert
            public string strAttribTag;	//2 ATTRIBUT Tag
            public string strTextStyle;	// Stellenname (wenn nicht gegeben, Standartwert ist STANDARD)
            /// <summary>
            /// Alignment point, used only when the justification is not the default.
            /// </summary>
            public Coordinate AlternatePosition;	//11,21 Alternateritions-Position of attributes text (with respect to the insertion point of the block) 
            public Vector ExtrusionDirection;	//210,220,230	(*-SubStrich)		

            public string strElemName;	//5	AcDbEntity (DXFENTITYNAME) 
            public string strLayerName;	//8	layer name
            public string strHexref;
            public string strLineTypeName;	//6	line-type
            public int iColorNumber;	//62	color-number

            public int iRgbColor;

            public int iModorpap;	//67	Paper/model-space

            public bool bColorByLayer;

            /// <summary>
            /// The defaults match the usual meaning of missing group codes: scale 1, no rotation or
            /// slant, style STANDARD, and extrusion along +Z.
            /// </summary>
            public Attrib()
            {
                dThickness = 0;
                dRotationAngle = 0;
                dRelXFactor = 1.0;
                dObliqueAngle = 0;
                strTextStyle = "STANDARD";
                iTextFlag = 0;
                iHorizontalJustification = 0;
                iVerticalJustification = 0;
                // An extrusion of (0,0,1) means the attribute lies in the world XY plane. A zero
                // vector would have no defined plane.
                ExtrusionDirection.dxValue = 0;
                ExtrusionDirection.dyValue = 0;
                ExtrusionDirection.dZvalue = 1;
            }	//Constructor
        }

        /// <summary>
        /// Insert
        /// </summary>
        public struct InsertElement
        {
            //-------------------------------------------------------------------------
            // ATTRIBUTES
            //-------------------------------------------------------------------------
            public Coordinate InputPoint;	//10,20,30	insert point (in OCS)
            /// <summary>
            /// Scale factors are taken as 1.0 when missing. An all-zero struct has zero scale, so
            /// set them explicitly when building an insert by hand.
            /// </summary>
            public double dXSizeFactor;	//41	X-scale factor (if omitted, 1.0) (*-8)
            public double dYSizeFactor;	//42	Y-scale factor (if omitted, 1.0) (*-13)
            public double dZSizeFactor;	//43	Z-scale factor (if omitted, 1.0) (*-18)
            public double dTurnAngle;	//50	rotation angle
            /// <summary>
            /// Column and row spacing apply only when the counts are greater than 1. Copy k of a
            /// column sits k times dColDistance along the insert's X axis.
            /// </summary>
            public double dColDistance;	//44	column-spacing (if omitted, 0.0) (*-48)
            public double dRowDistance;	//45	row-spacing (if omitted, 0.0) (*-49)
            public string strBlockName;	//2	Block name
            /// <summary>
            /// Column and row counts. The default value of 0 and a value of 1 both mean a single
            /// insert.
            /// </summary>
            public int iCntColons;	//70	column-count (optional;multiple inserts) (*-46)
            public int iCntRows;	//71	row-count    (optional;multiple inserts) (*-47)
            /// <summary>
            /// 1 means attribute entities follow the insert in the file.
            /// </summary>
            public int iAttributesFollow;	//66	attributes follow flag
            /// <summary>
            /// DXFElement creates this list. Struct copies of the insert share it.
            /// </summary>
            public ArrayList Attriblist;	//Array of contained attributes
        }


        /// <summary>
        /// Attdefline
        /// </summary>
        public struct Attdef
        {
            //-------------------------------------------------------------------------
            // ATTRIBUTES
            //-------------------------------------------------------------------------
            public double dThickness;	//39 stroke-thickness
            public double dHeight;	//40 Texth鰄e (Character-height)
            public double dRotationAngle;	//50	rotation angle
            /// <summary>
            /// Taken as 1.0 when missing.
            /// </summary>
            public double dRelXFactor;	//41 relative X-scale factor - if not given, 1.0 (*-8)
            public double dObliqueAngle;	//51 skew-angle: -85<α<+85 (degrees)
            public int iTextFlag;	//71 text-flags =8 (Backwords - relative to the line direction) (*-31) 
                                    //=2 ( Text is upsidedown - horizontal flip)
            public int iHorizontalJustification;	//72 horizontal justification (*-7)
            public int iAttribFlag;	//73 field length of the attribute - it allows the attribute to be changed 
                                    //using standart editing in the attribute editor. (*-22)
            public int iFieldLength;	//	iff b0=1 -->(73) field length of the attribute 

            public int iVerticalJustification;	//74 vertical justification (*-29)
            public string strDefaultvalue;	//1	default value
            public string strTextStyle;	//7 Stellenname (wenn nicht gegeben, Standartwert ist STANDARD)
            public string strPromptString;	//3	prompt string for attribute input
            public string strTagString;	//2	ATTIBUTE-Tag	
            public Coordinate Position;	//10,20	insertion point in OCS
            public Coordinate AlternatePosition;	//11,21 Alternateritions-Position of attributes text (rel to insert point of block)
            public Vector ExtrusionDirection;	//210,220,230 (*-SubStrich)	
        }

        /// <summary>
        /// multiline
        /// </summary>
        public struct MultiLineText
        {
            //-------------------------------------------------------------------------
            // ATTRIBUTES
            //-------------------------------------------------------------------------
            public Coordinate InputPoint;	//Insertion-point (Coordinates)
            public double dHeight;			//Text height
            public double dTurnAngle;		//Rotation angle in degrees
            public double dRelXFactor;		//relative X-scale factor - if not given, 1.0
            public double dSlantAngle;		//Oblique-angle in degrees
            /// <summary>
            /// Attachment point code, telling which corner or edge of the text box sits at
            /// InputPoint.
            /// </summary>
            public int iGenerateFlg;		//attachment point (*-152)
            public int iAdjusttyp;			//Justification type
            public Coordinate Ausrichtpunkt;	//direction vector
            public string strTextStyle;		//Styles-Name
            /// <summary>
            /// Text wraps at this width. Its use when 0 depends on the renderer.
            /// </summary>
            public double dRefRectWidth;		//reference rectangle width
            public double dHorzWidth;		//horizontal width of drawing
            public double dVertHieght;		//vertical height of drawing
            public int iAdjusttypeVert;      //Additional Vertical Justification
            /// <summary>
            /// Null until assigned. Concatenating its entries in order gives the full text.
            /// </summary>
            public ArrayList MTextValues;	//List of MtextValues

        }

        /// <summary>
        /// MtextValue
        /// </summary>
        public class MTextValue
        {
            public string strText;			//Text
            public MTextValue()
            {
                strText = "";
            }
        }

        /// <summary>
        /// MTextLine
        /// </summary>

        public class MultiLine
        {
            public string strStylename;
            /// <summary>
            /// Scale starts at 1.0, so element offsets apply unscaled by default.
            /// </summary>
            public double dScaleFactor;
            public int iJustification;
            public int iFlag;
            public int iVerticesCount;
            public int iElementCount;
            public ArrayList MultiLineVertexList;

            public MultiLine()
            {
                strStylename = "";
                dScaleFactor = 1.0;
                iJustification = 0;
                iFlag = 0;
                iVerticesCount = 0;
                iElementCount = 0;
            }
        }

        /// <summary>
        /// Multlinex,y,updown
        /// </summary>
        public class MultiLineVertex
        {
            public Coordinate Vertex;
            public Vector EdgeDirectionVector;
            public Vector MiterDirectionVector;

            public MultiLineVertex()
            {
                Vertex.dxValue=0;
                Vertex.dyValue=0;
                Vertex.dZvalue=0;

                EdgeDirectionVector.dxValue = 0;
                EdgeDirectionVector.dyValue=0;
                EdgeDirectionVector.dZvalue=0;

                MiterDirectionVector.dxValue=0;
                MiterDirectionVector.dyValue=0;
                MiterDirectionVector.dZvalue=0;

                // Created here so that every vertex can take element data straight away.
                MultiLineElementList = new ArrayList();
            }


            public ArrayList MultiLineElementList;
        }
        /// <summary>
        /// Parameters of one multiline element at a vertex. Only the first iParameterCount and
        /// iAreaParameterCount entries are used.
        /// </summary>
        public class MultiLineElement
        {
            public int iParameterCount;
            public int iAreaParameterCount;
            public double[] dParameter;
            public double[] dAreaParameter;

            public MultiLineElement()
            {
                iParameterCount = 0;
                iAreaParameterCount = 0;
                // Fixed capacity of 256. Storing a 257th value throws IndexOutOfRangeException, so
                // readers must keep the counts at 256 or below.
                dParameter = new double[256];
                dAreaParameter = new double[256];

            }
        }

        /// <summary>
        /// Vertex-Element
        /// </summary>
        public struct Vertex
        {
            public string strElemname;	//5	AcDbEntity (DXFENTITYNAME)
            public string strLayername;	//8	layer name
            public string strHexref;
            public string strLineTypeName;	//6	line-type
            public double dErhebung;	//38	elevation
            public double dObjectHeight;	//39	object thickness 
            public int iColorNumber;	//62	color-number(*-2)
            /// <summary>
            /// Vertex flag bits, group 70.
            /// </summary>
            public int iScheitelflg;	//70	vertex-flag (*-277)
            public int iModorpap;	//67	paper/model-space
            public Coordinate Hochzugrichtung;	//210,220,230	extrusion direction vector
            public Coordinate Location;	//10,20	x,y-coordinates
            public double dStartWidth;	//40	starting width(See POLYLINE comments)
            public double dEndWidth;	//41	ending width(See POLYLINE comments)
            /// <summary>
            /// Bulge is the tangent of a quarter of the included arc angle. 0 gives a straight
            /// segment and 1 a half circle; the sign gives the direction.
            /// </summary>
            public double dAusbuchtung;	//bulge 42 bulge (optional)
            public double dCurveTan;	//50 tangentendirection in the vertex (optional for spline)
            public bool bColorByLayer;
            public int iRgbColor;

        }

        /// <summary>
        /// Vektor
        /// </summary>
        public struct Vector
        {
            public double dxValue;
            public double dyValue;
            public double dZvalue;
        }

        /// <summary>
        /// Line3d
        /// </summary>
        public struct Dline3Element
        {
            public Coordinate StartPoint;	//10,20,30	x,y,z of start-vertices
            public Coordinate EndPoint;	//11,21,31	x,y,z of other vertices		
        }

        /// <summary>
        /// Face3d
        /// </summary>
        public struct Dface3Element
        {
            /// <summary>
            /// The fourth point of a 3D face may repeat the third, which gives a triangle.
            /// </summary>
            public Coordinate FirstEdge;	//10,20,30 Vertices(3*x,y,z)
            public Coordinate SecondEdge;	//11,21,31 Vertices(3*x,y,z)
            public Coordinate ThirdEdge;	//12,22,32 Vertices(3*x,y,z)
            public Coordinate FourthEdge;	//13,23,33 Vertices(3*x,y,z) (possible)		
            /// <summary>
            /// Flag bits that mark edges as invisible.
            /// </summary>
            public int iFlags;	//70	flags(*-99)
        }

        /// <summary>
        /// Colortable
        /// </summary>
        public struct ColorTable_str
        {
            public int iRedno;	// red part
            public int iGreenno;	// green part
            public int iBlueno;	// blue part
            public int iColnumber;	// corresponding color number (AutoCAD system)
            public int iNegcolnumber;	// corresponding colornumber of negative color

            // default constructor
            public ColorTable_str(int r, int g, int b, int col, int negc)
            {
                iRedno = r;
                iGreenno = g;
                iBlueno = b;
                iColnumber = col;
                iNegcolnumber = negc;
            }
        }

        /// <summary>
        /// Block-Tree
        /// </summary>

        public class BlockNode
        {
            //-------------------------------------------------------------------------
            // ATTRIBUTES
            //-------------------------------------------------------------------------
            public ArrayList ElementNodeList;	//List containing ElementNodes

            //-------------------------------------------------------------------------
            // METHODS
            //-------------------------------------------------------------------------
            public BlockNode()
            {
                // Always created, so an empty block has an empty list, never a null one.
                ElementNodeList = new ArrayList();
            }	//Constructor
        }


        /// <summary>
        /// DXFElement
        /// </summary>
        public class DXFElement
        {
            //-------------------------------------------------------------------------
            // ATTRIBUTES
            //-------------------------------------------------------------------------	
            public string strElemName;	// DXFENTITYNAME 
            public string strLayerName;	// layer name
            public string strHexref;
            public string strLineTypeName;	// line-type name
            public double dErhebung;	// Hoehe
            public double dObjectHeight;	// object thickness
            public int iColorNumber;	// color number
            public int iModorpap;	//67	Paper/Model-space
            /// <summary>
            /// Used instead of iColorNumber where the file gives a true colour, unless
            /// bColorByLayer is set.
            /// </summary>
            public int iRgbColorNumber;	// rgb color number
            public Coordinate Hochzugrichtung;	// Extrusionrichtung

            public bool bColorByLayer;

            /// <summary>
            /// A field, not a property, so Data.X.Y assignments change this element directly.
            /// </summary>
            public ElementUnion Data;	// union containing all possible elements

                                        //-------------------------------------------------------------------------
                                        // METHODS
                                        //-------------------------------------------------------------------------
            public DXFElement()
            {
                // Names start empty, never null.
                strElemName = "";
                strLayerName = "";
                // Only MLine and Insert.Attriblist are created here. All other reference fields
                // inside Data stay null until the reader fills them.
                Data.MLine = new MultiLine();
                // Data.Insert is a nested struct reached through fields, so this writes the list
                // into this element's own copy.
                Data.Insert.Attriblist = new ArrayList();
            }//Constructor

            /// <summary>
            /// ElementUnion
            /// </summary>
            public struct ElementUnion
            {
                public LineElement Line;
                public MultiLine MLine;
                public PointElement Point;
                public CircleElement Circle;
                public EllipseElement Ellipse;
                public ArcElement Arc;
                public TraceElement Trace;
                public SolidElement Solid;
                public TextElement Text;
                public MultiLineText MText;
                public ShapeElement Shape;
                public InsertElement Insert;
                public Attdef Attdef;
                public PolylineElement Polyline;
                public Dline3Element Dline3;
                public Dface3Element Dface3;
                public BlockElement Block;
            }// Union for all DXF-Elements

        }// end class

    }

}
