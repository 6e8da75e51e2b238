/*
 * Reads and writes a cell record that holds one double-precision number, with row, column and
 * XFIndex fields ahead of it.
 */
using System;
using System.IO;


namespace ExcelLibrary.BinaryFileFormat
{
    public class NUMBER : CellValue
    {
        public double Value;

        public NUMBER(Record record) : base(record) { }
        public NUMBER() 
        {
            this.Type = (ushort)RecordType.NUMBER;
        }
        /// <summary>
        /// BinaryReader reads little-endian: three 16-bit fields, then an 8-byte double, 14 bytes
        /// in all; a shorter Data array throws EndOfStreamException.
        /// </summary>
        public override void Decode()
        {
            MemoryStream stream = new MemoryStream(Data);
            BinaryReader reader = new BinaryReader(stream);
            RowIndex = reader.ReadUInt16();
            ColIndex = reader.ReadUInt16();
            XFIndex = reader.ReadUInt16();
            Value = reader.ReadDouble();
        }
        /// <summary>
        /// Writes the same 14 bytes in the same order as Decode, sets Size from them and only then
        /// runs base.Encode on the new Data.
        /// </summary>
        public override void Encode()
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            writer.Write(RowIndex);
            writer.Write(ColIndex);
            writer.Write(XFIndex);
            writer.Write(Value);
            Data = stream.ToArray();
            Size = (ushort)Data.Length;
            base.Encode();
        }
    }
}
