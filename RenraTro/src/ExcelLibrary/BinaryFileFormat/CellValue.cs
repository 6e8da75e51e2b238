/*
 * Base record for cell entries, adding the row index, column index and XFIndex that each cell
 * carries.
 */
namespace ExcelLibrary.BinaryFileFormat
{
    public class CellValue : Record
    {
        public ushort RowIndex;
        public ushort ColIndex;
        public ushort XFIndex;

        public CellValue() : base() { }
        public CellValue(Record record) : base(record) { }
    }
}
