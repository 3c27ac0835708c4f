/*
 * Stores one numeric DXF group value into whatever object the parser is currently building.
 * ReadFloat1 parses the text with the invariant culture. An outer switch on the group code decides
 * which quantity is meant: an X, Y or Z of some point, an elevation, a thickness, a size or
 * factor, or an angle. An inner switch on the shared status field then picks the target: the
 * header node, curElement, curVertex, curAttrib, the current mline vertex or element, the current
 * mline style element, or the current table entry. Positions read in INB-prefixed states are
 * shifted by the base point captured under INBLOCK, while INE-prefixed and table states keep
 * values as read. Some codes also append sub-objects, advance shared counters or call Vertex_Fun,
 * so status and the current objects must be set before each call.
 */
using System;
using System.Drawing;

namespace DXFImport
{
    public partial class DXFParser
    {
        /// <summary>
        /// When a number value is carried in the buffer, it needs to be given to the current element according to the current state
        /// </summary>
        /// <param name="group">group code</param>
        /// <param name="buffer">text line</param>
        /// <returns>0, or -1 if the buffer holds no number</returns>
        public int ReadFloat1(int group, string buffer)
        {
            // Only read after the parse below succeeds, so its starting value of 0.0 is never
            // stored in any field.
            double typeValue = 0.0;
            // Nothing below changes this, so every call that gets past the parse returns 0,
            // whether or not the group code and status matched a target. The return value only
            // tells the caller whether the text was a number, not whether the number was used.
            int retValue = 0;
            try
            {
                // DXF numbers always use a decimal point, whatever the culture. Any failure, including
                // null, empty or out-of-range text, is caught and turns into -1 before anything is
                // stored, so a bad line never changes the header, the element, a vertex or a table
                // entry.
                typeValue = double.Parse(buffer, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                // Returning here leaves status, curBlockBaseX/Y/Z, curparamcount,
                // curareaparamcount and iStrokeIndex as they were, and skips the append calls. For
                // example, the text "abc" under group 11 in an mline state does not start a new
                // mline vertex.
                return -1;
            }

            // The group code picks the quantity: 10 to 17 are X values of different points or
            // vectors, 20 to 27 the matching Y, and 30 to 37 the matching Z. Code 38 is elevation,
            // 39 thickness, 40 to 49 sizes, widths, factors and list items, and 50 to 52 angles. A
            // code outside 10 to 59 matches no case, and the call still returns 0 with nothing
            // stored. This double.Parse overload accepts leading and trailing white space, so
            // padded value lines such as "  12.5" parse normally.
            switch (group)
            {
                // X of the first point. In every INB state the value is reduced by curBlockBaseX,
                // and in the matching INE state it is stored as read, so the same text gives
                // different stored numbers depending on status. Example: after a block with base X
                // 100, the text "150.5" becomes 50.5 for a line in INBLINE but stays 150.5 in
                // INELINE. States not listed here, such as the mline ones, ignore group 10.
                case 10: // X of start or primary point
                     switch (status)            //Standard begins
                      {
                          // A header variable that holds a point is built across three calls:
                          // groups 10, 20 and 30 write X, Y and Z into the same curHeaderNode. The
                          // node must therefore stay current until all three values have been
                          // read.
                          case states.INHEADER:
                              curHeaderNode.Data.Coordinates.dxValue = typeValue;
                              break;
                          // The block's own base point is stored as 0, while the real X goes to
                          // curBlockBaseX. Later INB-state X values subtract it, so content read
                          // in those states is kept relative to the base point, and a stored base
                          // of 0 fits that shifted frame. Example: base X 100 and a circle centre
                          // X of 130 in INBCIRCLE give a stored centre X of 30. Nothing in this
                          // method resets curBlockBaseX, so the value holds until the next INBLOCK
                          // group 10 replaces it.
                          case states.INBLOCK:
                              curElement.Data.Block.BlockBasePoint.dxValue = 0;
                              curBlockBaseX = typeValue;
                              break;
                          case states.INBLINE:// line
                              curElement.Data.Line.StartPoint.dxValue = (typeValue - curBlockBaseX);
                              break;
                          case states.INELINE:// line
                              curElement.Data.Line.StartPoint.dxValue = typeValue;
                              break;
                          case states.INBPOINT:// Point
                              curElement.Data.Point.Point.dxValue = (typeValue - curBlockBaseX);
                              break;
                          case states.INEPOINT:// Point
                              curElement.Data.Point.Point.dxValue = typeValue;
                              break;
                          case states.INBCIRCLE:// Round
                              curElement.Data.Circle.Center.dxValue = (typeValue - curBlockBaseX);
                              break;
                          case states.INECIRCLE:// Round
                              curElement.Data.Circle.Center.dxValue = typeValue;
                              break;
                          case states.INBELLIPSE:// Ellipse
                              curElement.Data.Ellipse.Center.dxValue = (typeValue - curBlockBaseX);
                              break;
                          case states.INEELLIPSE:// Ellipse
                              curElement.Data.Ellipse.Center.dxValue = typeValue;
                              break;
                          case states.INBARC:
                              curElement.Data.Arc.Center.dxValue = (typeValue - curBlockBaseX);
                              break;
                          case states.INEARC:
                              curElement.Data.Arc.Center.dxValue = typeValue;
                              break;
                          // Trace, solid and 3D face share one layout: groups 10, 11, 12 and 13
                          // give the X of their first to fourth corner. Each corner is shifted by
                          // the block base in INB states, just like a single point.
                          case states.INBTRACE:
                              curElement.Data.Trace.FirstEdge.dxValue = (typeValue - curBlockBaseX);
                              break;
                          case states.INETRACE:
                              curElement.Data.Trace.FirstEdge.dxValue = typeValue;
                              break;
                          case states.INBSOLID:
                              curElement.Data.Solid.FirstEdge.dxValue = (typeValue - curBlockBaseX);
                              break;
                          case states.INESOLID:
                              curElement.Data.Solid.FirstEdge.dxValue = typeValue;
                              break;
                          case states.INBTEXT:
                              // Text, mtext, shape, attribute definition and attribute all take
                              // their insertion point from group 10 and are shifted like any other
                              // position. The text-like alignment or alternate points come
                              // separately through group 11.
                              curElement.Data.Text.InputPoint.dxValue = (typeValue - curBlockBaseX);
                              break;
                          case states.INETEXT:
                              curElement.Data.Text.InputPoint.dxValue = typeValue;
                              break;
                          case states.INBMTEXT:
                              curElement.Data.MText.InputPoint.dxValue = (typeValue - curBlockBaseX);
                              break;
                          case states.INEMTEXT:
                              curElement.Data.MText.InputPoint.dxValue = (typeValue);
                              break;
                          case states.INBSHAPE:
                              curElement.Data.Shape.InputPoint.dxValue = (typeValue - curBlockBaseX);
                              break;
                          case states.INESHAPE:
                              curElement.Data.Shape.InputPoint.dxValue = typeValue;
                              break;
                          // A polyline vertex gets only its X here. The Y under group 20 is the
                          // step that calls Vertex_Fun, so the X must already be in
                          // curVertex.Location by then, which the usual order of 10 before 20
                          // provides.
                          case states.INBVERTEX:
                              curVertex.Location.dxValue = (typeValue - curBlockBaseX);
                              break;
                          case states.INEVERTEX:
                              curVertex.Location.dxValue = typeValue;
                              break;
                          // An insertion point read under INBINSERT is shifted in the same way as
                          // other positions, so it is kept relative to the base point captured by
                          // the last INBLOCK.
                          case states.INBINSERT:
                              curElement.Data.Insert.InputPoint.dxValue = (typeValue - curBlockBaseX);
                              break;
                          case states.INEINSERT:
                              curElement.Data.Insert.InputPoint.dxValue = (typeValue);
                              break;
                          case states.INBATTDEF:
                              curElement.Data.Attdef.Position.dxValue = (typeValue - curBlockBaseX);
                              break;
                          case states.INEATTDEF:
                              curElement.Data.Attdef.Position.dxValue = (typeValue);
                              break;
                          // Attribute states write to curAttrib rather than curElement, so the
                          // attribute object must be current. The owning element's fields are not
                          // touched by this group in these states.
                          case states.INBATTRIB:
                              curAttrib.Position.dxValue = (typeValue - curBlockBaseX);
                              break;
                          case states.INEATTRIB:
                              curAttrib.Position.dxValue = (typeValue);
                              break;
                          case states.INB3DLINE:
                              curElement.Data.Dline3.StartPoint.dxValue = (typeValue - curBlockBaseX);
                              break;
                          case states.INE3DLINE:
                              curElement.Data.Dline3.StartPoint.dxValue = typeValue;
                              break;
                          case states.INB3DFACE:
                              curElement.Data.Dface3.FirstEdge.dxValue = (typeValue - curBlockBaseX);
                              break;
                          case states.INE3DFACE:
                              curElement.Data.Dface3.FirstEdge.dxValue = typeValue;
                              break;
                          // Table entries for view, viewport and UCS are never shifted, even if a
                          // base from an earlier INBLOCK is still held; only INB states use
                          // curBlockBaseX.
                          case states.INDVIEW:
                              curtable.Entry.View.Sectioncenter.dxValue = (typeValue);
                              break;
                          case states.INDVPORT:
                              curtable.Entry.Vport.Ecke_li_u.dxValue = (typeValue);
                              break;
                          case states.INDUCS:
                              curtable.Entry.Ucs.Ursprung.dxValue = (typeValue);
                              break;
                          // Dimension states, like the viewport states just below, are listed for
                          // many group codes in this method with empty bodies. The value is parsed
                          // and then dropped, which has the same effect as leaving the state out
                          // entirely.
                          case states.INBDIMENSION://Dimensioning
                          case states.INEDIMENSION:
                              break;
                          // The polyline element's own point goes to PolyCoord. It is kept apart
                          // from vertex coordinates, which vertex states write through curVertex.
                          case states.INBPOLYLINE: //polyline
                              curElement.Data.Polyline.PolyCoord.dxValue = (typeValue - curBlockBaseX);
                              break;
                          case states.INEPOLYLINE:
                              curElement.Data.Polyline.PolyCoord.dxValue = typeValue;
                              break;
                          case states.INEVIEWPORT://viewport
                          case states.INBVIEWPORT:
                               break;
                        // Lightweight polyline states write the X straight into curVertex.Location
                        // rather than into the polyline element, so each coordinate pair updates
                        // the shared vertex object. The Y under group 20 is followed by a call, as
                        // explained there.
                        case states.INBLWPOLYLINE: //Lightweight polyline added 2007-04-11
                            curVertex.Location.dxValue = (typeValue - curBlockBaseX);
                              break;
                        case states.INELWPOLYLINE://Lightweight polyline added 2007-04-11
                            curVertex.Location.dxValue = typeValue;
                              break;
                      }//Standard ends
                      break;
                // Second point: the end of a line or 3D line, the alignment point of text and
                // mtext, the alternate position of attributes, and the second corner of a trace,
                // solid or 3D face, plus the table vectors. Positions are shifted in INB states as
                // for group 10; table values are not.
                case 11: // X of 1st other point
                      switch (status)
                      {
                          case states.INBELLIPSE:
                              // The major-axis endpoint is relative to the centre, so unlike a
                              // position it is not shifted by the base point.
                          case states.INEELLIPSE:
                              curElement.Data.Ellipse.MajorAxisEndPoint.dxValue = typeValue;
                              break;
                          case states.INBLINE:// line
                              curElement.Data.Line.EndPoint.dxValue = (typeValue - curBlockBaseX);
                              break;
                          case states.INELINE:// line
                              curElement.Data.Line.EndPoint.dxValue = typeValue;
                              break;
                          // Group 11 is the only code that calls
                          // Append_Mlinevertex_In_Mlineentity; groups 21 and 31, 12 to 32 and 13
                          // to 33 only write to curMlineVertex. Every mline vertex therefore has
                          // to begin with its group 11, and the append runs before the X is
                          // written to curMlineVertex.
                          case states.INBMLINE: //mline
                              Append_Mlinevertex_In_Mlineentity();
                              curMlineVertex.Vertex.dxValue = (typeValue - curBlockBaseX);
                              break;
                          case states.INEMLINE://mline
                              Append_Mlinevertex_In_Mlineentity();
                              curMlineVertex.Vertex.dxValue = typeValue;
                              break;
                          case states.INBTRACE:
                              curElement.Data.Trace.SecondEdge.dxValue = (typeValue - curBlockBaseX);
                              break;
                          case states.INETRACE:
                              curElement.Data.Trace.SecondEdge.dxValue = typeValue;
                              break;
                          case states.INBSOLID:
                              curElement.Data.Solid.SecondEdge.dxValue = (typeValue - curBlockBaseX);
                              break;
                          case states.INESOLID:
                              curElement.Data.Solid.SecondEdge.dxValue = (typeValue);
                              break;
                          case states.INBTEXT:
                              curElement.Data.Text.Ausrichtpunkt.dxValue = (typeValue - curBlockBaseX);
                              break;
                          case states.INETEXT:
                              curElement.Data.Text.Ausrichtpunkt.dxValue = typeValue;
                              break;
                          case states.INBMTEXT:
                              curElement.Data.MText.Ausrichtpunkt.dxValue = (typeValue - curBlockBaseX);
                              break;
                          case states.INEMTEXT:
                              curElement.Data.MText.Ausrichtpunkt.dxValue = (typeValue);
                              break;
                          case states.INBATTDEF:
                              curElement.Data.Attdef.AlternatePosition.dxValue = (typeValue - curBlockBaseX);
                              break;
                          case states.INEATTDEF:
                              curElement.Data.Attdef.AlternatePosition.dxValue = (typeValue);
                              break;
                          case states.INBATTRIB:
                              curAttrib.AlternatePosition.dxValue = (typeValue - curBlockBaseX);
                              break;
                          case states.INEATTRIB:
                              curAttrib.AlternatePosition.dxValue = (typeValue);
                              break;
                          case states.INB3DLINE:
                              curElement.Data.Dline3.EndPoint.dxValue = (typeValue - curBlockBaseX);
                              break;
                          case states.INE3DLINE:
                              curElement.Data.Dline3.EndPoint.dxValue = typeValue;
                              break;
                          case states.INB3DFACE:
                              curElement.Data.Dface3.SecondEdge.dxValue = (typeValue - curBlockBaseX);
                              break;
                          case states.INE3DFACE:
                              curElement.Data.Dface3.SecondEdge.dxValue = typeValue;
                              break;
                          case states.INBDIMENSION://Dimensioning
                          case states.INEDIMENSION:
                              break;
                          // View target, viewport upper corner and UCS X axis are plain values
                          // with no block shift. Groups 21 and 31 fill their Y and Z, except that
                          // the viewport corner has no group 31 case, so it only gets X and Y.
                          case states.INDVIEW:
                              curtable.Entry.View.Ansicht_ziel.dxValue = (typeValue);
                              break;
                          case states.INDVPORT:
                              curtable.Entry.Vport.Ecke_re_o.dxValue = (typeValue);
                              break;
                          case states.INDUCS:
                              curtable.Entry.Ucs.X_direction.dxValue = (typeValue);
                              break;
                      }
                      break;
                // Third corner or a direction vector. Only trace, solid, 3D face, the two mline
                // states and the view, viewport and UCS tables react; a line, circle or text state
                // ignores group 12.
                case 12: // X for other points
                      switch (status)
                      {
                          // INB corners are shifted by the block base, while the INE versions
                          // further down store the same corner unshifted. The two states of an
                          // entity therefore give the same stored corner only when the base is 0.
                          case states.INB3DFACE:
                              curElement.Data.Dface3.ThirdEdge.dxValue = typeValue - curBlockBaseX;
                              break;
                          case states.INBTRACE:
                              curElement.Data.Trace.ThirdEdge.dxValue = typeValue - curBlockBaseX;
                              break;
                          case states.INBSOLID:
                              curElement.Data.Solid.ThirdEdge.dxValue = typeValue - curBlockBaseX;
                              break;
                          case states.INBMLINE:
                              // The mline edge direction vector, like the miter direction
                              // (13/23/33), is a direction, so the base point is not subtracted.
                          case states.INEMLINE:
                              curMlineVertex.EdgeDirectionVector.dxValue = typeValue;
                              break;
                          case states.INE3DFACE:
                              curElement.Data.Dface3.ThirdEdge.dxValue = typeValue;
                              break;
                          case states.INETRACE:
                              curElement.Data.Trace.ThirdEdge.dxValue = typeValue;
                              break;
                          case states.INESOLID:
                              curElement.Data.Solid.ThirdEdge.dxValue = typeValue;
                              break;
                          // View target point, viewport centre and UCS Y axis are taken unshifted.
                          // The viewport centre has no group 32 case, so only its X and Y are ever
                          // set.
                          case states.INDVIEW:
                              curtable.Entry.View.Zielpunkt.dxValue = (typeValue);
                              break;
                          case states.INDVPORT:
                              curtable.Entry.Vport.Viewcenter.dxValue = (typeValue);
                              break;
                          case states.INDUCS:
                              curtable.Entry.Ucs.Y_direction.dxValue = (typeValue);
                              break;
                          case states.INBDIMENSION:
                          case states.INEDIMENSION:

                              break;
                      }
                      break;
                // Fourth corner of trace, solid and 3D face, the mline miter direction, and the
                // viewport snap base point. View and UCS entries have no case for this group.
                case 13: // X for other points
                      switch (status)
                      {
                          case states.INB3DFACE:
                              curElement.Data.Dface3.FourthEdge.dxValue = typeValue - curBlockBaseX;
                              break;
                          case states.INBTRACE:
                              curElement.Data.Trace.FourthEdge.dxValue = typeValue - curBlockBaseX;
                              break;
                          case states.INBSOLID:
                              curElement.Data.Solid.FourthEdge.dxValue = typeValue - curBlockBaseX;
                              break;
                          case states.INBMLINE:
                          case states.INEMLINE:
                              curMlineVertex.MiterDirectionVector.dxValue = typeValue;
                              break;
                          case states.INE3DFACE:
                              curElement.Data.Dface3.FourthEdge.dxValue = typeValue;
                              break;
                          case states.INETRACE:
                              curElement.Data.Trace.FourthEdge.dxValue = typeValue;
                              break;
                          case states.INESOLID:
                              curElement.Data.Solid.FourthEdge.dxValue = typeValue;
                              break;
                          // The snap base point gets X and Y through groups 13 and 23. Group 33
                          // has no viewport case, so no Z is stored for it.
                          case states.INDVPORT:
                              curtable.Entry.Vport.Fangbasepnt.dxValue = (typeValue);
                              break;
                          case states.INBDIMENSION://Dimensioning
                          case states.INEDIMENSION://Dimensioning
                              break;
                      }
                      break;
                // Groups 14 to 17 are read only for viewport table entries; every other status,
                // dimensions included, leaves the value unused.
                case 14://X of snap spacing
                      switch (status)
                      {
                          case states.INDVPORT:
                              curtable.Entry.Vport.Fangdistance.dxValue = (typeValue);
                              break;
                          case states.INBDIMENSION:
                          case states.INEDIMENSION:
                              break;
                      }
                      break;
                // Grid spacing: X here and Y through group 25, both stored as read.
                case 15://X of grid spacing
                      switch (status)
                      {
                          case states.INDVPORT:
                              curtable.Entry.Vport.Rasterdistance.dxValue = (typeValue);
                              break;
                          case states.INBDIMENSION://Dimensioning
                          case states.INEDIMENSION://Dimensioning
                              break;
                      }
                      break;
                // View direction vector: X here, Y through 26 and Z through 36, all three only in
                // INDVPORT.
                case 16://X component of view orientation vector
                      switch (status)
                      {
                          case states.INDVPORT:
                              curtable.Entry.Vport.Ansichtsricht.dxValue = (typeValue);
                              break;
                          case states.INBDIMENSION://Dimensioning
                          case states.INEDIMENSION://Dimensioning
                              break;
                      }
                      break;
                // View target point: X here, Y through 27 and Z through 37. No dimension case is
                // listed, which changes nothing because unlisted states store nothing anyway.
                case 17://X component of view target point
                      switch (status)
                      {
                          case states.INDVPORT:
                              curtable.Entry.Vport.Ansichtsziel_pkt.dxValue = (typeValue);
                              break;
                      }
                      break;
                // Codes 18, 19, 28, 29 and 53 to 59 are listed with no action; their values are
                // parsed and dropped like any unknown code.
                case 18:
                case 19:
                      break;//Unexisted
                // Y of the first point, the mirror of group 10 with curBlockBaseY in place of
                // curBlockBaseX. Each state writes the same target object as under group 10.
                // Example: with a base Y of -20, a point Y of 5 in INBPOINT is stored as 25.
                case 20: // Y of start or primary point
                      switch (status)         //Standard begins
                      {
                          case states.INHEADER:
                              curHeaderNode.Data.Coordinates.dyValue = typeValue;
                              break;
                          // Y of the block base, kept in curBlockBaseY while the stored base point
                          // Y is set to 0, exactly as for X.
                          case states.INBLOCK:
                              curElement.Data.Block.BlockBasePoint.dyValue = 0;
                              curBlockBaseY = typeValue;
                              break;
                          case states.INBLINE:// line
                              curElement.Data.Line.StartPoint.dyValue = (typeValue - curBlockBaseY);
                              break;
                          case states.INELINE:// line
                              curElement.Data.Line.StartPoint.dyValue = typeValue;
                              break;
                          case states.INBPOINT:// Point
                              curElement.Data.Point.Point.dyValue = (typeValue - curBlockBaseY);
                              break;
                          case states.INEPOINT:// Point
                              curElement.Data.Point.Point.dyValue = typeValue;
                              break;
                          case states.INBCIRCLE:// Round
                              curElement.Data.Circle.Center.dyValue = (typeValue - curBlockBaseY);
                              break;
                          case states.INECIRCLE:// Round
                              curElement.Data.Circle.Center.dyValue = typeValue;
                              break;
                          case states.INBELLIPSE:// Ellipse
                              curElement.Data.Ellipse.Center.dyValue = (typeValue - curBlockBaseY);
                              break;
                          case states.INEELLIPSE:// Ellipse
                              curElement.Data.Ellipse.Center.dyValue = typeValue;
                              break;
                          case states.INBARC:
                              curElement.Data.Arc.Center.dyValue = (typeValue - curBlockBaseY);
                              break;
                          case states.INEARC:
                              curElement.Data.Arc.Center.dyValue = typeValue;
                              break;
                          case states.INBTRACE:
                              curElement.Data.Trace.FirstEdge.dyValue = (typeValue - curBlockBaseY);
                              break;
                          case states.INETRACE:
                              curElement.Data.Trace.FirstEdge.dyValue = typeValue;
                              break;
                          case states.INBSOLID:
                              curElement.Data.Solid.FirstEdge.dyValue = (typeValue - curBlockBaseY);
                              break;
                          case states.INESOLID:
                              curElement.Data.Solid.FirstEdge.dyValue = typeValue;
                              break;
                          case states.INBTEXT:
                              curElement.Data.Text.InputPoint.dyValue = (typeValue - curBlockBaseY);
                              break;
                          case states.INETEXT:
                              curElement.Data.Text.InputPoint.dyValue = typeValue;
                              break;
                          case states.INBMTEXT:
                              curElement.Data.MText.InputPoint.dyValue = (typeValue - curBlockBaseY);
                              break;
                          case states.INEMTEXT:
                              curElement.Data.MText.InputPoint.dyValue = (typeValue);
                              break;
                          case states.INBSHAPE:
                              curElement.Data.Shape.InputPoint.dyValue = (typeValue - curBlockBaseY);
                              break;
                          case states.INESHAPE:
                              curElement.Data.Shape.InputPoint.dyValue = typeValue;
                              break;
                          // Unlike X and Z, the Y write is followed by Vertex_Fun(buffer), so for
                          // a vertex it is the Y group that triggers that step. The X from group
                          // 10 must already be in curVertex.Location, while a group 30 that
                          // follows in the file is stored only after the call has run.
                          case states.INBVERTEX:
                              curVertex.Location.dyValue = (typeValue - curBlockBaseY);
                              Vertex_Fun(buffer);
                              break;
                          case states.INEVERTEX:
                              curVertex.Location.dyValue = typeValue;
                              Vertex_Fun(buffer);
                              break;
                          case states.INBINSERT:
                              curElement.Data.Insert.InputPoint.dyValue = (typeValue - curBlockBaseY);
                              break;
                          case states.INEINSERT:
                              curElement.Data.Insert.InputPoint.dyValue = (typeValue);
                              break;
                          case states.INBATTDEF:
                              curElement.Data.Attdef.Position.dyValue = (typeValue - curBlockBaseY);
                              break;
                          case states.INEATTDEF:
                              curElement.Data.Attdef.Position.dyValue = (typeValue);
                              break;
                          case states.INBATTRIB:
                              curAttrib.Position.dyValue = (typeValue - curBlockBaseY);
                              break;
                          case states.INEATTRIB:
                              curAttrib.Position.dyValue = (typeValue);
                              break;
                          case states.INB3DLINE:
                              curElement.Data.Dline3.StartPoint.dyValue = (typeValue - curBlockBaseY);
                              break;
                          case states.INE3DLINE:
                              curElement.Data.Dline3.StartPoint.dyValue = typeValue;
                              break;
                          case states.INB3DFACE:
                              curElement.Data.Dface3.FirstEdge.dyValue = (typeValue - curBlockBaseY);
                              break;
                          case states.INE3DFACE:
                              curElement.Data.Dface3.FirstEdge.dyValue = typeValue;
                              break;
                          case states.INDVIEW:
                              curtable.Entry.View.Sectioncenter.dyValue = (typeValue);
                              break;
                          case states.INDVPORT:
                              curtable.Entry.Vport.Ecke_li_u.dyValue = (typeValue);
                              break;
                          case states.INDUCS:
                              curtable.Entry.Ucs.Ursprung.dyValue = (typeValue);
                              break;
                          case states.INBDIMENSION://Dimensioning
                          case states.INEDIMENSION:
                              break;
                          case states.INBPOLYLINE: //polyline
                              curElement.Data.Polyline.PolyCoord.dyValue = (typeValue - curBlockBaseY);
                              break;
                          case states.INEPOLYLINE:
                              curElement.Data.Polyline.PolyCoord.dyValue = typeValue;
                              break;
                          case states.INEVIEWPORT://viewport
                          case states.INBVIEWPORT:
                              break;
                        // Lightweight polyline states have no group 30 case, and their height
                        // arrives through group 38 on curElement. Vertex_Fun runs here after the
                        // Y, and again under group 42 when a bulge value follows, so one vertex
                        // can pass through it twice.
                        case states.INBLWPOLYLINE:
                              curVertex.Location.dyValue = (typeValue - curBlockBaseY);
                              Vertex_Fun(buffer);
                              break;
                        case states.INELWPOLYLINE:
                              curVertex.Location.dyValue = typeValue;
                              Vertex_Fun(buffer);
                              break;
                      }//Standard ends
                      break;
                // Y of the second point. Each target matches group 11, with curBlockBaseY as the
                // shift, and the ellipse axis endpoint stays unshifted.
                case 21: // Y of 1st other point
                      switch (status)
                      {
                          case states.INBELLIPSE:
                          case states.INEELLIPSE:
                              curElement.Data.Ellipse.MajorAxisEndPoint.dyValue = typeValue;
                              break;
                          case states.INBLINE:// line
                              curElement.Data.Line.EndPoint.dyValue = (typeValue - curBlockBaseY);
                              break;
                          case states.INELINE:// line
                              curElement.Data.Line.EndPoint.dyValue = typeValue;
                              break;
                          // No append here: the Y goes into the mline vertex started by the last
                          // group 11, so the vertex keeps the order 11, then 21, then 31.
                          case states.INBMLINE:
                              curMlineVertex.Vertex.dyValue = (typeValue - curBlockBaseY);
                              break;
                          case states.INEMLINE:
                              curMlineVertex.Vertex.dyValue = typeValue;
                              break;
                          case states.INBTRACE:
                              curElement.Data.Trace.SecondEdge.dyValue = (typeValue - curBlockBaseY);
                              break;
                          case states.INETRACE:
                              curElement.Data.Trace.SecondEdge.dyValue = typeValue;
                              break;
                          case states.INBSOLID:
                              curElement.Data.Solid.SecondEdge.dyValue = (typeValue - curBlockBaseY);
                              break;
                          case states.INESOLID:
                              curElement.Data.Solid.SecondEdge.dyValue = (typeValue);
                              break;
                          case states.INBTEXT:
                              curElement.Data.Text.Ausrichtpunkt.dyValue = (typeValue - curBlockBaseY);
                              break;
                          case states.INETEXT:
                              curElement.Data.Text.Ausrichtpunkt.dyValue = typeValue;
                              break;
                          case states.INBMTEXT:
                              curElement.Data.MText.Ausrichtpunkt.dyValue = (typeValue - curBlockBaseY);
                              break;
                          case states.INEMTEXT:
                              curElement.Data.MText.Ausrichtpunkt.dyValue = (typeValue);
                              break;
                          case states.INBATTDEF:
                              curElement.Data.Attdef.AlternatePosition.dyValue = (typeValue - curBlockBaseY);
                              break;
                          case states.INEATTDEF:
                              curElement.Data.Attdef.AlternatePosition.dyValue = (typeValue);
                              break;
                          case states.INBATTRIB:
                              curAttrib.AlternatePosition.dyValue = (typeValue - curBlockBaseY);
                              break;
                          case states.INEATTRIB:
                              curAttrib.AlternatePosition.dyValue = (typeValue);
                              break;
                          case states.INB3DLINE:
                              curElement.Data.Dline3.EndPoint.dyValue = (typeValue - curBlockBaseY);
                              break;
                          case states.INE3DLINE:
                              curElement.Data.Dline3.EndPoint.dyValue = (typeValue);
                              break;
                          case states.INB3DFACE:
                              curElement.Data.Dface3.SecondEdge.dyValue = (typeValue - curBlockBaseY);
                              break;
                          case states.INE3DFACE:
                              curElement.Data.Dface3.SecondEdge.dyValue = typeValue;
                              break;
                          case states.INDVIEW:
                              curtable.Entry.View.Ansicht_ziel.dyValue = (typeValue);
                              break;
                          case states.INDVPORT:
                              curtable.Entry.Vport.Ecke_re_o.dyValue = (typeValue);
                              break;
                          case states.INDUCS:
                              curtable.Entry.Ucs.X_direction.dyValue = (typeValue);
                              break;
                          case states.INBDIMENSION://Dimensioning
                          case states.INEDIMENSION:
                              break;
                      }
                      break;
                // Y of the third corner or the edge direction; the targets match group 12.
                case 22: // Y for other points
                      switch (status)
                      {
                          case states.INB3DFACE:
                              curElement.Data.Dface3.ThirdEdge.dyValue = typeValue - curBlockBaseY;
                              break;
                          case states.INBTRACE:
                              curElement.Data.Trace.ThirdEdge.dyValue = typeValue - curBlockBaseY;
                              break;
                          case states.INBSOLID:
                              curElement.Data.Solid.ThirdEdge.dyValue = typeValue - curBlockBaseY;
                              break;
                          case states.INBMLINE:
                          case states.INEMLINE:
                              curMlineVertex.EdgeDirectionVector.dyValue = typeValue;
                              break;
                          case states.INE3DFACE:
                              curElement.Data.Dface3.ThirdEdge.dyValue = typeValue;
                              break;
                          case states.INETRACE:
                              curElement.Data.Trace.ThirdEdge.dyValue = typeValue;
                              break;
                          case states.INESOLID:
                              curElement.Data.Solid.ThirdEdge.dyValue = typeValue;
                              break;
                          case states.INDVIEW:
                              curtable.Entry.View.Zielpunkt.dyValue = (typeValue);
                              break;
                          case states.INDVPORT:
                              curtable.Entry.Vport.Viewcenter.dyValue = (typeValue);
                              break;
                          case states.INDUCS:
                              curtable.Entry.Ucs.Y_direction.dyValue = (typeValue);
                              break;
                          case states.INBDIMENSION:
                          case states.INEDIMENSION:

                              break;
                      }
                      break;
                // Y of the fourth corner, the miter direction or the snap base point; the targets
                // match group 13.
                case 23: // Y for other points
                      switch (status)
                      {
                          case states.INB3DFACE:
                              curElement.Data.Dface3.FourthEdge.dyValue = typeValue - curBlockBaseY;
                              break;
                          case states.INBTRACE:
                              curElement.Data.Trace.FourthEdge.dyValue = typeValue - curBlockBaseY;
                              break;
                          case states.INBSOLID:
                              curElement.Data.Solid.FourthEdge.dyValue = typeValue - curBlockBaseY;
                              break;
                          case states.INBMLINE:
                          case states.INEMLINE:
                              curMlineVertex.MiterDirectionVector.dyValue = typeValue;
                              break;
                          case states.INE3DFACE:
                              curElement.Data.Dface3.FourthEdge.dyValue = typeValue;
                              break;
                          case states.INETRACE:
                              curElement.Data.Trace.FourthEdge.dyValue = typeValue;
                              break;
                          case states.INESOLID:
                              curElement.Data.Solid.FourthEdge.dyValue = typeValue;
                              break;
                          case states.INDVPORT:
                              curtable.Entry.Vport.Fangbasepnt.dyValue = (typeValue);
                              break;
                          case states.INBDIMENSION://Dimensioning
                          case states.INEDIMENSION:
                              break;
                      }
                      break;
                // Y of the snap spacing, read only for viewport entries.
                case 24://Y of snap spacing
                      switch (status)
                      {
                          case states.INDVPORT:
                              curtable.Entry.Vport.Fangdistance.dyValue = (typeValue);
                              break;
                          case states.INBDIMENSION:
                          case states.INEDIMENSION:
                              break;
                      }
                      break;
                // Y of the grid spacing, read only for viewport entries.
                case 25://Y of grid spacing
                      switch (status)
                      {
                          case states.INDVPORT:
                              curtable.Entry.Vport.Rasterdistance.dyValue = (typeValue);
                              break;
                          case states.INBDIMENSION://Dimensioning
                          case states.INEDIMENSION:
                              break;
                      }
                      break;
                // Y of the viewport view direction vector.
                case 26://Y component of view orientation vector
                      switch (status)
                      {
                          case states.INDVPORT:
                              curtable.Entry.Vport.Ansichtsricht.dyValue = (typeValue);
                              break;
                          case states.INBDIMENSION://Dimensioning
                          case states.INEDIMENSION:
                              break;
                      }
                      break;
                // Y of the viewport view target point.
                case 27:	//Y component of view target point
                      switch (status)
                      {
                          case states.INDVPORT:
                              curtable.Entry.Vport.Ansichtsziel_pkt.dyValue = (typeValue);
                              break;
                      }
                      break;
                case 28:
                case 29:
                      break;//Unexisted
                // Z of the first point, shifted by curBlockBaseZ in INB states. Fewer table states
                // take part: only the UCS origin has a Z here, so a view or viewport group 30 is
                // dropped. Lightweight polyline states have no case either.
                case 30:
                      switch (status)
                      {
                          case states.INHEADER:
                              curHeaderNode.Data.Coordinates.dZvalue = typeValue;
                              break;
                          case states.INBLINE:// line
                              curElement.Data.Line.StartPoint.dZvalue = (typeValue - curBlockBaseZ);
                              break;
                          case states.INELINE:// line
                              curElement.Data.Line.StartPoint.dZvalue = typeValue;
                              break;
                          case states.INBPOINT:// Point
                              curElement.Data.Point.Point.dZvalue = (typeValue - curBlockBaseZ);
                              break;
                          case states.INEPOINT:// Point
                              curElement.Data.Point.Point.dZvalue = typeValue;
                              break;
                          case states.INBCIRCLE:// Round
                              curElement.Data.Circle.Center.dZvalue = (typeValue - curBlockBaseZ);
                              break;
                          case states.INECIRCLE:// Round
                              curElement.Data.Circle.Center.dZvalue = typeValue;
                              break;
                          case states.INBELLIPSE:// Ellipse
                              curElement.Data.Ellipse.Center.dZvalue = (typeValue - curBlockBaseZ);
                              break;
                          case states.INEELLIPSE:// Ellipse
                              curElement.Data.Ellipse.Center.dZvalue = typeValue;
                              break;
                          case states.INBARC:
                              curElement.Data.Arc.Center.dZvalue = (typeValue - curBlockBaseZ);
                              break;
                          case states.INEARC:
                              curElement.Data.Arc.Center.dZvalue = typeValue;
                              break;
                          case states.INBTRACE:
                              curElement.Data.Trace.FirstEdge.dZvalue = (typeValue - curBlockBaseZ);
                              break;
                          case states.INETRACE:
                              curElement.Data.Trace.FirstEdge.dZvalue = typeValue;
                              break;
                          case states.INBSOLID:
                              curElement.Data.Solid.FirstEdge.dZvalue = (typeValue - curBlockBaseZ);
                              break;
                          case states.INESOLID:
                              curElement.Data.Solid.FirstEdge.dZvalue = typeValue;
                              break;
                          case states.INBTEXT:
                              curElement.Data.Text.InputPoint.dZvalue = (typeValue - curBlockBaseZ);
                              break;
                          case states.INETEXT:
                              curElement.Data.Text.InputPoint.dZvalue = typeValue;
                              break;
                          case states.INBMTEXT:
                              curElement.Data.MText.InputPoint.dZvalue = (typeValue - curBlockBaseZ);
                              break;
                          case states.INEMTEXT:
                              curElement.Data.MText.InputPoint.dZvalue = (typeValue);
                              break;
                          case states.INBSHAPE:
                              curElement.Data.Shape.InputPoint.dZvalue = (typeValue - curBlockBaseZ);
                              break;
                          case states.INESHAPE:
                              curElement.Data.Shape.InputPoint.dZvalue = typeValue;
                              break;
                          case states.INBVERTEX:
                              curVertex.Location.dZvalue = (typeValue - curBlockBaseZ);
                              break;
                          case states.INEVERTEX:
                              curVertex.Location.dZvalue = typeValue;
                              break;
                          case states.INBINSERT:
                              curElement.Data.Insert.InputPoint.dZvalue = (typeValue - curBlockBaseZ);
                              break;
                          case states.INEINSERT:
                              curElement.Data.Insert.InputPoint.dZvalue = (typeValue);
                              break;
                          case states.INBATTDEF:
                              curElement.Data.Attdef.Position.dZvalue = (typeValue - curBlockBaseZ);
                              break;
                          case states.INEATTDEF:
                              curElement.Data.Attdef.Position.dZvalue = (typeValue);
                              break;
                          case states.INBATTRIB:
                              curAttrib.Position.dZvalue = (typeValue - curBlockBaseZ);
                              break;
                          case states.INEATTRIB:
                              curAttrib.Position.dZvalue = (typeValue);
                              break;
                          case states.INB3DLINE:
                              curElement.Data.Dline3.StartPoint.dZvalue = (typeValue - curBlockBaseZ);
                              break;
                          case states.INE3DLINE:
                              curElement.Data.Dline3.StartPoint.dZvalue = typeValue;
                              break;
                          case states.INB3DFACE:
                              curElement.Data.Dface3.FirstEdge.dZvalue = (typeValue - curBlockBaseZ);
                              break;
                          case states.INE3DFACE:
                              curElement.Data.Dface3.FirstEdge.dZvalue = typeValue;
                              break;
                          case states.INBDIMENSION://Dimensioning
                          case states.INEDIMENSION:
                              break;
                          case states.INBPOLYLINE:	//polyline
                              curElement.Data.Polyline.PolyCoord.dZvalue = (typeValue - curBlockBaseZ);
                              break;
                          case states.INEPOLYLINE:
                              curElement.Data.Polyline.PolyCoord.dZvalue = typeValue;
                              break;
                          // The base Z is captured here, after the entity cases. Case order inside
                          // a switch has no effect, so this works like the X and Y base. Example:
                          // with a base Z of 10, a line start Z of 10 in INBLINE is stored as 0.
                          case states.INBLOCK:
                              curElement.Data.Block.BlockBasePoint.dZvalue = 0;
                              curBlockBaseZ = typeValue;
                              break;
                          // The UCS origin is the only table point with a Z under group 30, stored
                          // unshifted.
                          case states.INDUCS:
                              curtable.Entry.Ucs.Ursprung.dZvalue = (typeValue);
                              break;
                          case states.INEVIEWPORT://viewport
                          case states.INBVIEWPORT:
                              break;
                      }
                      break;
                // Z of the second point. The targets match group 11, except that the viewport
                // upper corner has no case here.
                case 31:
                      switch (status)
                      {
                          case states.INBELLIPSE:
                          case states.INEELLIPSE:
                              curElement.Data.Ellipse.MajorAxisEndPoint.dZvalue = typeValue;
                              break;
                          case states.INBLINE:// line
                              curElement.Data.Line.EndPoint.dZvalue = (typeValue - curBlockBaseZ);
                              break;
                          case states.INELINE:// line
                              curElement.Data.Line.EndPoint.dZvalue = typeValue;
                              break;
                          // Z of the mline vertex, shifted by curBlockBaseZ in the INB state just
                          // as its X and Y are.
                          case states.INBMLINE:
                              curMlineVertex.Vertex.dZvalue = (typeValue - curBlockBaseZ);
                              break;
                          case states.INEMLINE:
                              curMlineVertex.Vertex.dZvalue = typeValue;
                              break;
                          case states.INBTRACE:
                              curElement.Data.Trace.SecondEdge.dZvalue = (typeValue - curBlockBaseZ);
                              break;
                          case states.INETRACE:
                              curElement.Data.Trace.SecondEdge.dZvalue = typeValue;
                              break;
                          case states.INBSOLID:
                              curElement.Data.Solid.SecondEdge.dZvalue = (typeValue - curBlockBaseZ);
                              break;
                          case states.INESOLID:
                              curElement.Data.Solid.SecondEdge.dZvalue = (typeValue);
                              break;
                          case states.INBTEXT:
                              curElement.Data.Text.Ausrichtpunkt.dZvalue = (typeValue - curBlockBaseZ);
                              break;
                          case states.INETEXT:
                              curElement.Data.Text.Ausrichtpunkt.dZvalue = typeValue;
                              break;
                          case states.INBMTEXT:
                              curElement.Data.MText.Ausrichtpunkt.dZvalue = (typeValue - curBlockBaseZ);
                              break;
                          case states.INEMTEXT:
                              curElement.Data.MText.Ausrichtpunkt.dZvalue = (typeValue);
                              break;
                          case states.INBATTDEF:
                              curElement.Data.Attdef.AlternatePosition.dZvalue = (typeValue - curBlockBaseZ);
                              break;
                          case states.INEATTDEF:
                              curElement.Data.Attdef.AlternatePosition.dZvalue = (typeValue);
                              break;
                          case states.INBATTRIB:
                              curAttrib.AlternatePosition.dZvalue = (typeValue - curBlockBaseZ);
                              break;
                          case states.INEATTRIB:
                              curAttrib.AlternatePosition.dZvalue = (typeValue);
                              break;
                          case states.INB3DLINE:
                              curElement.Data.Dline3.EndPoint.dZvalue = (typeValue - curBlockBaseZ);
                              break;
                          case states.INE3DLINE:
                              curElement.Data.Dline3.EndPoint.dZvalue = (typeValue);
                              break;
                          case states.INB3DFACE:
                              curElement.Data.Dface3.SecondEdge.dZvalue = (typeValue - curBlockBaseZ);
                              break;
                          case states.INE3DFACE:
                              curElement.Data.Dface3.SecondEdge.dZvalue = typeValue;
                              break;
                          case states.INBDIMENSION:
                          case states.INEDIMENSION:
                              break;
                          case states.INDVIEW:
                              curtable.Entry.View.Ansicht_ziel.dZvalue = (typeValue);
                              break;
                          case states.INDUCS:
                              curtable.Entry.Ucs.X_direction.dZvalue = (typeValue);
                              break;
                      }
                      break;
                // Z of the third corner or the edge direction. The view target and UCS Y axis take
                // part; the viewport centre does not.
                case 32:
                      switch (status)
                      {
                          case states.INB3DFACE:
                              curElement.Data.Dface3.ThirdEdge.dZvalue = typeValue - curBlockBaseZ;
                              break;
                          case states.INBTRACE:
                              curElement.Data.Trace.ThirdEdge.dZvalue = typeValue - curBlockBaseZ;
                              break;
                          case states.INBSOLID:
                              curElement.Data.Solid.ThirdEdge.dZvalue = typeValue - curBlockBaseZ;
                              break;
                          case states.INBMLINE:
                          case states.INEMLINE:
                              curMlineVertex.EdgeDirectionVector.dZvalue = typeValue;
                              break;
                          case states.INE3DFACE:
                              curElement.Data.Dface3.ThirdEdge.dZvalue = typeValue;
                              break;
                          case states.INETRACE:
                              curElement.Data.Trace.ThirdEdge.dZvalue = typeValue;
                              break;
                          case states.INESOLID:
                              curElement.Data.Solid.ThirdEdge.dZvalue = typeValue;
                              break;
                          case states.INDVIEW:
                              curtable.Entry.View.Zielpunkt.dZvalue = (typeValue);
                              break;
                          case states.INDUCS:
                              curtable.Entry.Ucs.Y_direction.dZvalue = (typeValue);
                              break;
                          case states.INBDIMENSION:
                          case states.INEDIMENSION:

                              break;
                      }
                      break;
                // Z of the fourth corner or the miter direction. The two mline states are written
                // as separate cases, but both store the same unshifted value.
                case 33:
                      switch (status)
                      {
                          case states.INBMLINE:
                              curMlineVertex.MiterDirectionVector.dZvalue = typeValue;
                              break;
                          case states.INBTRACE:
                              curElement.Data.Trace.FourthEdge.dZvalue = typeValue - curBlockBaseZ;
                              break;
                          case states.INBSOLID:
                              curElement.Data.Solid.FourthEdge.dZvalue = typeValue - curBlockBaseZ;
                              break;
                          case states.INBDIMENSION://Dimensioning
                          case states.INEDIMENSION://Dimensioning
                              break;
                          case states.INEMLINE:
                              curMlineVertex.MiterDirectionVector.dZvalue = typeValue;
                              break;
                          case states.INB3DFACE:
                              curElement.Data.Dface3.FourthEdge.dZvalue = typeValue - curBlockBaseZ;
                              break;
                          case states.INE3DFACE:
                              curElement.Data.Dface3.FourthEdge.dZvalue = typeValue;
                              break;
                          case states.INETRACE:
                              curElement.Data.Trace.FourthEdge.dZvalue = typeValue;
                              break;
                          case states.INESOLID:
                              curElement.Data.Solid.FourthEdge.dZvalue = typeValue;
                              break;
                      }
                      break;
                // Groups 34 and 35 only list the dimension states, with no action, so they never
                // change anything.
                case 34:
                      switch (status)
                      {
                          case states.INBDIMENSION://Dimensioning
                          case states.INEDIMENSION://Dimensioning
                              break;
                      }
                      break;
                case 35:
                      switch (status)
                      {
                          case states.INBDIMENSION://Dimensioning
                          case states.INEDIMENSION://Dimensioning
                              break;
                      }
                      break;
                // Z of the viewport view direction, completing the vector from groups 16 and 26.
                case 36:
                      switch (status)
                      {
                          case states.INDVPORT:
                              curtable.Entry.Vport.Ansichtsricht.dZvalue = (typeValue);
                              break;
                          case states.INBDIMENSION:
                          case states.INEDIMENSION:
                              break;
                      }
                      break;
                // Z of the viewport view target point, completing groups 17 and 27.
                case 37:	//Z component of view target point
                      switch (status)
                      {
                          case states.INDVPORT:
                              curtable.Entry.Vport.Ansichtsziel_pkt.dZvalue = (typeValue);
                              break;
                      }
                      break;
                // Elevation is stored as read and is never shifted by curBlockBaseZ, even in INB
                // states. Most entity states write curElement.dErhebung, while attributes and
                // vertices have their own holders. INBLOCK is also in the list, so a group 38 read
                // while a block header is current lands on curElement as well. The sequence-end
                // and end-block states list this group with no action.
                case 38://elevation
                      switch (status)
                      {
                          case states.INBLOCK:// insert
                          case states.INBATTDEF:
                          case states.INBTEXT:
                          case states.INBMTEXT:// mtext is here
                          case states.INBPOINT:// point
                          case states.INBLINE: // Straight line
                          case states.INBMLINE:
                          case states.INBCIRCLE://circle
                          case states.INBELLIPSE: // Ellipse
                          case states.INBARC:
                          case states.INBTRACE:
                          case states.INBSOLID:
                          case states.INBSHAPE:
                          case states.INBINSERT:
                          case states.INBPOLYLINE: // Polyline
                          case states.INB3DLINE:
                          case states.INB3DFACE:
                          // Attribute definitions are in this list, so their elevation goes to
                          // curElement.dErhebung and not to Data.Attdef.
                          case states.INEATTDEF:
                          case states.INETEXT:
                          case states.INEMTEXT:
                          case states.INEPOINT:// Point
                          case states.INELINE: // Straight line
                          case states.INEMLINE:
                          case states.INECIRCLE://circle
                          case states.INEELLIPSE: // Ellipse
                          case states.INEARC:
                          case states.INETRACE:
                          case states.INESOLID:
                          case states.INESHAPE:
                          case states.INEINSERT:
                          case states.INEPOLYLINE: // Polyline
                          case states.INE3DLINE:
                          case states.INE3DFACE:
                          case states.INEVIEWPORT://viewport
                          case states.INBVIEWPORT:
                          case states.INBLWPOLYLINE:
                          case states.INELWPOLYLINE://Lightweight polyline added 2007-04-11
                              curElement.dErhebung = typeValue;
                              break;
                          // Attributes keep their own elevation on curAttrib and vertices keep
                          // theirs on curVertex, so curElement is not touched in those states.
                          case states.INBATTRIB:
                          case states.INEATTRIB:
                              curAttrib.dErhebung = typeValue;
                              break;
                          case states.INBVERTEX:
                          case states.INEVERTEX:
                              curVertex.dErhebung = typeValue;
                              break;
                          case states.INBSEQEND:
                          case states.INESEQEND:
                          case states.INENDBLK:
                              break;
                      }
                      break;
                // Thickness. Most entity states store it in curElement.dObjectHeight, again
                // without any block shift. INBLOCK is included here too, so a thickness read while
                // a block header is current also goes to curElement.
                case 39:		//Height 
                      switch (status)
                      {
                          case states.INBLOCK:// insert
                          case states.INBTEXT:
                          case states.INBMTEXT:// mtext is here
                          case states.INBPOINT:// point
                          case states.INBLINE: // Straight line
                          case states.INBMLINE:
                          case states.INBCIRCLE://circle
                          case states.INBELLIPSE: // Ellipse
                          case states.INBARC:
                          case states.INBTRACE:
                          case states.INBSOLID:
                          case states.INBSHAPE:
                          case states.INBINSERT:
                          case states.INBPOLYLINE: // Polyline
                          case states.INB3DLINE:
                          case states.INB3DFACE:
                          case states.INETEXT:
                          case states.INEMTEXT:
                          case states.INEPOINT:// Point
                          case states.INELINE: // Straight line
                          case states.INEMLINE:
                          case states.INECIRCLE://circle
                          case states.INEELLIPSE: // Ellipse
                          case states.INEARC:
                          case states.INETRACE:
                          case states.INESOLID:
                          case states.INESHAPE:
                          case states.INEINSERT:
                          case states.INEPOLYLINE://Polyline
                          case states.INE3DLINE:
                          case states.INE3DFACE:
                          case states.INEVIEWPORT://viewport
                          case states.INBVIEWPORT:
                          case states.INBLWPOLYLINE:
                          case states.INELWPOLYLINE://Lightweight polyline added 2007-04-11
                              curElement.dObjectHeight = typeValue;
                              break;
                          // Attribute definitions store thickness in Data.Attdef.dThickness rather
                          // than dObjectHeight, unlike their elevation under group 38, which goes
                          // to curElement.
                          case states.INBATTDEF:
                          case states.INEATTDEF:
                              curElement.Data.Attdef.dThickness = typeValue;
                              break;
                          case states.INBATTRIB:
                          case states.INEATTRIB:
                              curAttrib.dThickness = typeValue;
                              break;
                          // Vertices keep thickness on curVertex.dObjectHeight, alongside their
                          // own elevation.
                          case states.INBVERTEX:
                          case states.INEVERTEX:
                              curVertex.dObjectHeight = typeValue;
                              break;
                          case states.INBSEQEND:
                          case states.INESEQEND:
                          case states.INENDBLK:
                              break;
                      }
                      break;
                // Group 40 means something different in each state: radius, axis ratio, height,
                // size, width, scale or pattern length. A header node stores it in dRealValue,
                // which group 50 also writes, so if both appear for the same node the later one is
                // what remains.
                case 40:
                    switch (status)
                    {
                        case states.INHEADER:
                        curHeaderNode.Data.dRealValue = typeValue;
                        break;
                    case states.INBCIRCLE: // circle
                    case states.INECIRCLE: // circle
                        curElement.Data.Circle.dRadius = typeValue;
                        break;
                    // For an ellipse, group 40 is the ratio of the minor to the major axis, not a
                    // radius. The length of the major axis comes from the endpoint in groups 11,
                    // 21 and 31.
                    case states.INBELLIPSE: // Ellipse
                    case states.INEELLIPSE: // Ellipse
                        curElement.Data.Ellipse.dRatioMinorToMajor = typeValue;
                        break;
                    case states.INBARC:
                    case states.INEARC:
                        curElement.Data.Arc.dRadius = typeValue;
                        break;
                    case states.INBTEXT: //text
                    case states.INETEXT: //text
                        curElement.Data.Text.dHeight = typeValue;
                        break;
                    case states.INBMTEXT: //mtext
                    case states.INEMTEXT: //mtext
                        curElement.Data.MText.dHeight = typeValue;
                        break;
                    case states.INBSHAPE:
                    case states.INESHAPE:
                        curElement.Data.Shape.dSize = typeValue;
                        break;
                    // A vertex uses group 40 for its start width, 41 for its end width and 42 for
                    // dAusbuchtung, all stored on curVertex.
                    case states.INBVERTEX:
                    case states.INEVERTEX:
                        curVertex.dStartWidth = typeValue;
                        break;
                    case states.INBATTDEF:
                    case states.INEATTDEF:
                        curElement.Data.Attdef.dHeight = typeValue;
                        break;
                    case states.INBATTRIB:
                    case states.INEATTRIB:
                        curAttrib.dHeight = typeValue;
                        break;
                    // The mline scale factor is stored on the element, even though mline
                    // coordinates are written to curMlineVertex.
                    case states.INBMLINE:
                    case states.INEMLINE:
                        curElement.Data.MLine.dScaleFactor = typeValue;
                        break;
                    // Polyline start width on the element. Per-vertex widths are handled by the
                    // vertex states above.
                    case states.INBPOLYLINE:
                    case states.INEPOLYLINE:				//Polyline starts width
                        curElement.Data.Polyline.dStartWidth = typeValue;
                        break;
                    case states.INBDIMENSION://Dimensioning
                    case states.INEDIMENSION:
                        break;
                    case states.INEVIEWPORT://viewport
                    case states.INBVIEWPORT:
                        break;
                    // Line type total pattern length. The individual dash lengths come through
                    // group 49 into dStrokelem.
                    case states.INDLTYPE:	// Ltype
                        curtable.Entry.Ltype.dTotalpatternlen = typeValue;
                        break;
                    case states.INDSTYLE:		// style
                        curtable.Entry.Style.dTextHeight = typeValue;
                        break;
                    case states.INDVIEW:	//View
                        curtable.Entry.View.dSectionheight = typeValue;
                        break;
                    case states.INDVPORT:	//    Viewport
                        curtable.Entry.Vport.dViewheight = typeValue;
                        break;
                    // Dimension style values for groups 40 to 49 each land in a separate dimstyle
                    // field, one field per group code.
                    case states.INDDIMSTYLE:	// Dimstyle
                        curtable.Entry.Dimstyle.dBemfktr = typeValue;
                        break;
                    // This case and the listed cases below store nothing, including OFFSECTION and
                    // the application-id states. They behave exactly like an unlisted state, so
                    // changing one of them affects only that state.
                    case states.INDLAYER:
                        break;
                    case states.INDUCS:
                        break;
                    case states.INDDWGMGR:
                        break;
                    case states.INBPOINT: //Point
                    case states.INEPOINT:
                        break;
                    case states.INBLINE: // Straight line
                    case states.INELINE:
                        break;
                    case states.INBTRACE:
                    case states.INETRACE:
                        break;
                    case states.INBSOLID:
                    case states.INESOLID:
                        break;
                    case states.INBINSERT:
                    case states.INEINSERT:
                    case states.INBSEQEND:
                    case states.INESEQEND:
                        break;
                    case states.INB3DLINE:
                    case states.INE3DLINE:
                    case states.INB3DFACE:
                    case states.INE3DFACE:
                        break;
                    case states.OFFSECTION:
                        break;
                    case states.INENDBLK:
                        break;
                    case states.INAPPID:
                        break;
                    case states.INDIMSTYLE:
                        break;
                    case states.INDAPPID:
                        break;
                }
                    break;
                // Group 41 again depends on status: ellipse start parameter, mline list item, text
                // and attribute X factor, mtext reference width, shape size factor, vertex end
                // width, insert X scale and polyline end width, plus style, view, viewport and
                // dimstyle values.
                case 41:
                      switch (status)
                      {
                          case states.INBELLIPSE://Ellipse
                          case states.INEELLIPSE:
                              curElement.Data.Ellipse.dStartParameter = typeValue;
                              break;
                          // Each group 41 in an mline fills the next slot of
                          // curMlineElement.dParameter and advances curparamcount, so the
                          // parameters keep their file order; three 41 lines fill slots n, n+1 and
                          // n+2 from wherever the counter stood. The counter is not reset in this
                          // method. An index past the array end throws out of ReadFloat1, because
                          // the try block only covers the parse.
                          case states.INBMLINE: //mline
                          case states.INEMLINE:
                              curMlineElement.dParameter[curparamcount++] = typeValue;
                              break;
                          case states.INBTEXT: //text
                          case states.INETEXT:
                              curElement.Data.Text.dRelXFactor = typeValue;
                              break;
                          case states.INBMTEXT: //mtext
                          case states.INEMTEXT:
                              curElement.Data.MText.dRefRectWidth = typeValue;
                              break;
                          case states.INBSHAPE:
                          case states.INESHAPE:
                              curElement.Data.Shape.dRelSizeFactor = typeValue;
                              break;
                          case states.INBVERTEX:
                          case states.INEVERTEX:
                              curVertex.dEndWidth = typeValue;
                              break;
                          // Insert scales come as X under 41, Y under 42 and Z under 43, each
                          // stored as read. If a group is absent, the field keeps whatever value
                          // it already held.
                          case states.INBINSERT:
                          case states.INEINSERT:
                              curElement.Data.Insert.dXSizeFactor = typeValue;
                              break;
                          case states.INBATTDEF:
                          case states.INEATTDEF:
                              curElement.Data.Attdef.dRelXFactor = typeValue;
                              break;
                          case states.INBATTRIB:
                          case states.INEATTRIB:
                              curAttrib.dRelXFactor = typeValue;
                              break;
                          case states.INBPOLYLINE:
                          case states.INEPOLYLINE:	//Polyline ends width
                              curElement.Data.Polyline.dEndWidth = typeValue;
                              break;
                          case states.INEVIEWPORT://viewport
                          case states.INBVIEWPORT:
                              break;
                          // The style width factor shares group 41 with the text dRelXFactor, so
                          // style entries and text entities both take this factor from the same
                          // code.
                          case states.INDSTYLE:	// Style
                              curtable.Entry.Style.dWidthFactor = typeValue;
                              break;
                          case states.INDVIEW:	//View
                              curtable.Entry.View.dSectionwidth = typeValue;
                              break;
                          // For a viewport entry, group 41 holds dAspektverh, stored as read.
                          case states.INDVPORT:	//Viewport
                              curtable.Entry.Vport.dAspektverh = typeValue;
                              break;
                          case states.INDDIMSTYLE:	// Dimstyle
                              curtable.Entry.Dimstyle.dBemplg = typeValue;
                              break;
                          case states.INDLAYER:
                              break;
                          case states.INDLTYPE:
                              break;
                          case states.INDUCS:
                              break;
                          case states.INDDWGMGR:
                              break;
                          case states.INBPOINT:
                          case states.INEPOINT:
                              break;
                          case states.INBLINE:
                          case states.INELINE: // Straight line
                              break;
                          case states.INBCIRCLE:
                          case states.INECIRCLE: // circle
                              break;
                          case states.INBARC:
                          case states.INEARC:
                              break;
                          case states.INBTRACE:
                          case states.INETRACE:
                              break;
                          case states.INBSOLID:
                          case states.INESOLID:
                              break;
                          case states.INBSEQEND:
                          case states.INESEQEND:
                              break;
                          case states.INB3DLINE:
                          case states.INE3DLINE:
                              break;
                          case states.INB3DFACE:
                          case states.INE3DFACE:
                              break;
                          case states.INBDIMENSION://Dimensioning
                          case states.INEDIMENSION://Dimensioning
                              break;
                      }
                      break;
                // Group 42 covers the ellipse end parameter, the mline area list, the bulge of
                // vertices and lightweight polylines, the insert Y scale, mtext width, and style,
                // view, viewport and dimstyle values.
                case 42:
                      switch (status)
                      {
                          case states.INBELLIPSE: // Ellipse
                          case states.INEELLIPSE: // Ellipse
                              curElement.Data.Ellipse.dEndParameter = typeValue;
                              break;
                          // Works like the group 41 list above, but with its own counter,
                          // curareaparamcount, and its own array, dAreaParameter. The two counters
                          // advance independently, so each list has its own bound.
                          case states.INBMLINE:
                          case states.INEMLINE:
                              curMlineElement.dAreaParameter[curareaparamcount++] = typeValue;
                              break;
                          // The vertex dAusbuchtung is only stored here; unlike the lightweight
                          // polyline case below, no Vertex_Fun call follows it.
                          case states.INBVERTEX:
                          case states.INEVERTEX:
                              curVertex.dAusbuchtung = typeValue;
                              break;
                          case states.INBINSERT:
                          case states.INEINSERT:
                              curElement.Data.Insert.dYSizeFactor = typeValue;
                              break;
                          // Style dLastHeight; unlike group 40 under INDSTYLE, this does not set
                          // dTextHeight.
                          case states.INDSTYLE:	// Style
                              curtable.Entry.Style.dLastHeight = typeValue;
                              break;
                          case states.INDVIEW:	//View
                              curtable.Entry.View.dLinsenlaenge = typeValue;
                              break;
                          case states.INDVPORT:	//Viewport
                              curtable.Entry.Vport.dLinsenlaenge = typeValue;
                              break;
                          // The mtext width from group 42 goes to dHorzWidth, separate from the
                          // reference width that group 41 sets.
                          case states.INBMTEXT:
                          case states.INEMTEXT: // mtext ends symbol string width
                              curElement.Data.MText.dHorzWidth = typeValue;
                              break;
                          // For a lightweight polyline, the dAusbuchtung of the current vertex is
                          // stored and then Vertex_Fun runs again. A vertex whose group 42 follows
                          // its 20 therefore goes through Vertex_Fun twice, with the bulge set
                          // only on the second pass.
                          case states.INBLWPOLYLINE:
                          case states.INELWPOLYLINE://Lightweight polyline added 2007-04-11
                              curVertex.dAusbuchtung = typeValue;
                              Vertex_Fun(buffer);
                              break;
                          case states.INEVIEWPORT://viewport
                          case states.INBVIEWPORT:
                              break;
                          case states.INDDIMSTYLE://Dimstyle
                              curtable.Entry.Dimstyle.dBemabh = typeValue;
                              break;
                      }
                      break;
                // Group 43 covers the insert Z scale, the view and viewport front values, the
                // mtext dVertHieght, the lightweight polyline global width and a dimstyle value.
                case 43:
                      switch (status)
                      {
                          case states.INBINSERT: // insert
                          case states.INEINSERT:
                              curElement.Data.Insert.dZSizeFactor = typeValue;
                              break;
                          case states.INDVIEW:	//View
                              curtable.Entry.View.dSchnittfl_vorne = typeValue;
                              break;
                          case states.INDVPORT:	//Viewport
                              curtable.Entry.Vport.dSchnitt_vo = typeValue;
                              break;
                          case states.INBMTEXT:
                          case states.INEMTEXT: // mtext Text's symbol string height
                              curElement.Data.MText.dVertHieght = typeValue;
                              break;
                          // In lightweight polyline states the global width goes to
                          // curElement.Data.Polyline, the same holder that ordinary polylines use,
                          // rather than to curVertex.
                          case states.INBLWPOLYLINE:
                          case states.INELWPOLYLINE://Lightweight polyline added 2007-04-11
                              curElement.Data.Polyline.dGlobalWidth = typeValue;
                              break;
                          case states.INEVIEWPORT://viewport
                          case states.INBVIEWPORT:
                              break;
                          case states.INDDIMSTYLE://Dimstyle
                              curtable.Entry.Dimstyle.dBemiml = typeValue;
                              break;
                      }
                      break;
                // Insert column distance, stored as read, plus the view and viewport back values
                // and a dimstyle value.
                case 44:
                      switch (status)
                      {
                          case states.INBINSERT: // insert
                          case states.INEINSERT:
                              curElement.Data.Insert.dColDistance = typeValue;
                              break;
                          case states.INDVIEW:	//View
                              curtable.Entry.View.dSchnittfl_hinten = typeValue;
                              break;
                          case states.INDVPORT:	//Viewport
                              curtable.Entry.Vport.dSchnitt_hi = typeValue;
                              break;
                          case states.INDDIMSTYLE:	// Dimstyle
                              curtable.Entry.Dimstyle.dBemveh = typeValue;
                              break;
                      }
                      break;
                // Insert row distance and a dimstyle value; every other state ignores group 45.
                case 45:
                      switch (status)
                      {
                          case states.INBINSERT: // insert
                          case states.INEINSERT:
                              curElement.Data.Insert.dRowDistance = typeValue;
                              break;
                          case states.INDDIMSTYLE:	// Dimstyle
                              curtable.Entry.Dimstyle.dBemrnd = typeValue;
                              break;
                      }
                      break;
                // Groups 46 to 48 are read only for dimension style entries, each into its own
                // field.
                case 46:
                      switch (status)
                      {
                          case states.INDDIMSTYLE:	// Dimstyle
                              curtable.Entry.Dimstyle.dBemvml = typeValue;
                              break;
                      }
                      break;
                case 47:
                      switch (status)
                      {
                          case states.INDDIMSTYLE: // Dimstyle
                              curtable.Entry.Dimstyle.dBemtp = typeValue;
                              break;
                      }
                      break;
                case 48:
                      switch (status)
                      {
                          case states.INDDIMSTYLE: // Dimstyle
                              curtable.Entry.Dimstyle.dBemtm = typeValue;
                      break;
                      }
                      break;
                // Group 49 has three targets that behave differently: line type dashes fill an
                // array, a dimstyle has one field that each 49 overwrites, and an mline style adds
                // a new element for each value.
                case 49:
                      switch (status)
                      {
                          // Each dash length goes into the next slot and advances the shared
                          // counter iStrokeIndex. The counter must be reset before a new line type
                          // entry, and the array must hold as many elements as the file lists, or
                          // this throws.
                          case states.INDLTYPE: // Ltype
                              curtable.Entry.Ltype.dStrokelem[iStrokeIndex] = typeValue;
                              iStrokeIndex++;
                              break;
                          case states.INDDIMSTYLE:	// Dimstyle
                              curtable.Entry.Dimstyle.dBemabst = typeValue;
                              break;
                          // Each group 49 in an mline style first calls
                          // Append_Mlinestyleelement_In_Mlinestyle, then sets
                          // bMlineStyleElementOffset and stores the offset in
                          // curMlineStyleElement. Two 49 lines, for example 0.5 and -0.5,
                          // therefore make two append calls, each followed by one offset.
                          case states.INMLINESTYLE://Mlinestyle
                              Append_Mlinestyleelement_In_Mlinestyle();
                              bMlineStyleElementOffset = true;
                              curMlineStyleElement.dEleOffset = typeValue;
                      break;
                      }
                      break;
                // Angles, stored exactly as read with no unit conversion. Targets include the arc
                // start angle, the rotation of text, mtext, shape, insert and attributes, the
                // vertex curve tangent, the style slant, the view twist and the viewport snap
                // angle.
                case 50:
                      switch (status)
                      {
                      // The header writes the same dRealValue that group 40 uses, so a header node
                      // keeps only the last of the two.
                      case states.INHEADER:
                           curHeaderNode.Data.dRealValue = typeValue;
                          break;
                      case states.INBPOINT:
                      case states.INEPOINT: // Point
                              curElement.Data.Point.dXachsisangle = typeValue;
                              break;
                          case states.INBARC:
                          case states.INEARC: // arc
                              curElement.Data.Arc.dStartAngle = typeValue;
                              break;
                          case states.INBTEXT:
                          case states.INETEXT: //text
                              curElement.Data.Text.dTurnangle = typeValue;
                              break;
                          case states.INBMTEXT:
                          case states.INEMTEXT: // mtext
                              curElement.Data.MText.dTurnAngle = typeValue;
                              break;
                          case states.INBSHAPE:
                          case states.INESHAPE:
                              curElement.Data.Shape.dTurnAngle = typeValue;
                              break;
                          // The vertex curve tangent is stored on curVertex, next to its widths
                          // and bulge.
                          case states.INBVERTEX:
                          case states.INEVERTEX:
                              curVertex.dCurveTan = typeValue;
                              break;
                          case states.INBINSERT:
                          case states.INEINSERT:
                              curElement.Data.Insert.dTurnAngle = typeValue;
                              break;
                          case states.INBATTDEF:
                          case states.INEATTDEF:
                              curElement.Data.Attdef.dRotationAngle = typeValue;
                              break;
                          case states.INBATTRIB:
                          case states.INEATTRIB:
                              curAttrib.dRotationAngle = typeValue;
                              break;
                          case states.INDSTYLE:	// Style
                              curtable.Entry.Style.dSlantAngle = typeValue;
                              break;
                          case states.INDVIEW:	//View
                              curtable.Entry.View.dTurnangle = typeValue;
                              break;
                          // For a viewport, group 50 is the snap angle dFangturnangle; the view
                          // turn angle comes under group 51.
                          case states.INDVPORT:	//Viewport
                              curtable.Entry.Vport.dFangturnangle = typeValue;
                              break;
                          case states.INBDIMENSION://Dimensioning
                          case states.INEDIMENSION://Dimensioning
                              break;
                          case states.INDLAYER:
                              break;
                          case states.INDLTYPE:
                              break;
                          case states.INDUCS:
                              break;
                          case states.INDDWGMGR:
                              break;
                          // These entity states read group 50 and drop it, the same as an unlisted
                          // state.
                          case states.INBLINE: // Straight line
                          case states.INBMLINE:
                          case states.INBCIRCLE: // circle
                          case states.INBELLIPSE: // Ellipse
                          case states.INBTRACE:
                          case states.INBSOLID:
                          case states.INBPOLYLINE:
                          case states.INBSEQEND:
                          case states.INB3DLINE:
                          case states.INB3DFACE:
                          case states.INELINE: // Straight line
                          case states.INEMLINE:
                          case states.INECIRCLE: // circle
                          case states.INEELLIPSE: // Ellipse
                          case states.INETRACE:
                          case states.INESOLID:
                          case states.INEPOLYLINE:
                              break;
                      }
                      break;
                // Group 51 holds slant or oblique angles for text, mtext, shape and attributes,
                // the arc end angle, the viewport view turn angle and the mline style start angle.
                case 51:
                      switch (status)
                      {
                          case states.INBTEXT:
                          case states.INETEXT: //text
                              curElement.Data.Text.dSlantAngle = typeValue;
                              break;
                          case states.INBMTEXT:
                          case states.INEMTEXT: // mtext
                              curElement.Data.MText.dSlantAngle = typeValue;
                              break;
                          // The arc end angle pairs with the start angle from group 50; both are
                          // stored as read, with no check on their order.
                          case states.INBARC:
                          case states.INEARC:
                              curElement.Data.Arc.dEndAngle = typeValue;
                              break;
                          case states.INBSHAPE:
                          case states.INESHAPE:
                              curElement.Data.Shape.dSlantAngle = typeValue;
                              break;
                          case states.INBATTDEF:
                          case states.INEATTDEF:
                              curElement.Data.Attdef.dObliqueAngle = typeValue;
                              break;
                          case states.INBATTRIB:
                          case states.INEATTRIB:
                              curAttrib.dObliqueAngle = typeValue;
                              break;
                          case states.INDVPORT:
                              curtable.Entry.Vport.dViewturnangle = typeValue;
                              break;
                          case states.INBDIMENSION://Dimensioning
                          case states.INEDIMENSION:
                              break;
                          case states.INBINSERT:
                          case states.INEINSERT:
                              break;
                          // The mline style start angle is on the table entry itself, not on the
                          // per-element objects that group 49 appends.
                          case states.INMLINESTYLE://Mlinestyle
                              curtable.Entry.Mlinestyle.dStartangle = typeValue;
                              break;
                      }
                      break;
                // Group 52 only has a target in the mline style state. The explicit default makes
                // every other state a no-op, the same as the missing defaults elsewhere.
                case 52:
                      switch (status)
                      {
                          case states.INMLINESTYLE://Mlinestyle
                              curtable.Entry.Mlinestyle.dEndangle = typeValue;
                              break;
                          default:
                              break;
                      }
                      break;
                case 53:
                break;// unexisted
                case 54:
                break;// unexisted
                case 55:
                break;// unexisted
                case 56:
                break;// unexisted
                case 57:
                break;// unexisted
                case 58:
                break;// unexisted
                case 59:
                break;// unexisted
            }
            // Always 0 here; -1 can only come from the parse failure above.
            return retValue;
        }
	}
}
