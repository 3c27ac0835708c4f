/*
 * Sets up a preview with unit scale factors, zero bounds and zero image size, taking its maximum
 * size from the shared static DXFDataStructure.oDXFSize.
 */
namespace DXFImport
{
    public class DrawingPreview:BlockPreview
    {
        public DrawingPreview() 
            : base() 
        {  
            dAcadToJpgFactorX = 1.0;
            dAcadToJpgFactorY = 1.0;
            dAcadToJpgFactorCommon = 1.0;
            fMinX = 0F;
            fMinY = 0F; 
            fMaxX = 0F;
            fMaxY = 0F;
            iImageWidth = 0;
            iImageHeight = 0;
            // The size is copied when the preview is built, so oDXFSize must be set first.
            iPreviewXMaxSize = DXFDataStructure.oDXFSize.iDXFWidth; 
            iPreviewYMaxSize = DXFDataStructure.oDXFSize.iDXFHeight;
        }
    }
}
