using System;
using ExcelLibrary.BinaryFileFormat;

// Encodes a NUMBER record, decodes its bytes again and prints what was read.
class Program
{
    static void Main()
    {
        var number = new NUMBER { RowIndex = 2, ColIndex = 5, XFIndex = 15, Value = 3.75 };
        number.Encode();
        Console.WriteLine("encoded: type 0x{0:X4}, {1} bytes: {2}", number.Type, number.Size, BitConverter.ToString(number.Data));

        var read = new NUMBER(number);
        read.Decode();
        Console.WriteLine("decoded: row {0}, column {1}, XF {2}, value {3}", read.RowIndex, read.ColIndex, read.XFIndex, read.Value);
    }
}
