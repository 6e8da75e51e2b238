// Stand-in for the parts of the third-party ExcelLibrary (not served by NuGet) that the five
// ExcelLibrary files in RenraTro call: a BIFF record, its type codes, a cell anchor, an image
// and a pair. Only the members those files use.
namespace ExcelLibrary.BinaryFileFormat
{
    public class Record
    {
        public ushort Type;
        public ushort Size;
        public byte[] Data;

        public Record() { }

        public Record(Record record)
        {
            Type = record.Type;
            Size = record.Size;
            Data = record.Data;
        }

        public virtual void Decode() { }

        // Subclasses fill Data first; the record's size follows from it.
        public virtual void Encode()
        {
            Size = (ushort)(Data == null ? 0 : Data.Length);
        }
    }

    public enum RecordType : ushort
    {
        NUMBER = 0x0203,
        ARRAY = 0x0221,
    }
}

namespace ExcelLibrary.SpreadSheet
{
    public class CellAnchor
    {
        public int RowIndex;
        public int ColIndex;
    }

    public class Image { }
}

namespace QiHe.CodeLib
{
    public class Pair<TLeft, TRight>
    {
        public TLeft Left;
        public TRight Right;

        public Pair(TLeft left, TRight right)
        {
            Left = left;
            Right = right;
        }
    }
}
