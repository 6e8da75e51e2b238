/*
 * Places an image on a sheet between two cell anchors; CellPos gives the top-left anchor's row and
 * column as a pair.
 */
using QiHe.CodeLib;

namespace ExcelLibrary.SpreadSheet
{
    public class Picture
    {
        public CellAnchor TopLeftCorner;
        public CellAnchor BottomRightCorner;
        public Image Image;

        /// <summary>
        /// Builds a new pair on each read, so TopLeftCorner must be set first.
        /// </summary>
        public Pair<int, int> CellPos
        {
            get
            {
                return new Pair<int,int>(TopLeftCorner.RowIndex, TopLeftCorner.ColIndex);
            }
        }
    }
}
