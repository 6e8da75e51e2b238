/*
 * Marks a Record as type ARRAY, or wraps an existing record.
 */
using System;

namespace ExcelLibrary.BinaryFileFormat
{
    public class ARRAY : Record
    {
        public ARRAY(Record record) : base(record) { }

        public ARRAY()
        {
            this.Type = (ushort)RecordType.ARRAY;
        }
    }
}
