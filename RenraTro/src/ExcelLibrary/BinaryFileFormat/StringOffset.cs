/*
 * Holds one string's absolute position, its relative position and an unused 16-bit field.
 */
namespace ExcelLibrary.BinaryFileFormat
{
    public class StringOffset
    {
        public uint AbsolutePosition;
        public ushort RelativePosition;
        public ushort NotUsed;
    }
}
