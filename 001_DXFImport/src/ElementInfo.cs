/*
 * Holds one drawing element as a flat record: its layer, type, up to three point pairs, colour,
 * bounds, rotation and line settings.
 */
namespace DXFImport
{
public class ElementInfo {
		public int elementID;
		public string layerName;
		public int elementTypeID;
		public float coordinate_x1;
		public float coordinate_y1;
		public float coordinate_x2;
		public float coordinate_y2;
		public float coordinate_x3;
		public float coordinate_y3;
		public int rbgColourNo;
		public int fileID;
		public float left;
		public float top;
		public float width;
		public float height;
		public int AttribParentId;
		/// <summary>
		/// blockID and parentID start at -1, not 0, and lineTypeName starts as the text "NULL", not
		/// a null reference.
		/// </summary>
		public int blockID = -1;                
		public int parentID = -1;
		public int ElementFlag = 0;
		public float rotationAngle = 0;
		public int lineWidth = 0;
		public string lineTypeName = "NULL";
	}
}
