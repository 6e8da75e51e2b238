/*
 * Checks that a NUMBER record keeps its row, column, format index and value through Encode and
 * Decode, and that a Picture's CellPos takes Left and Right from its top-left anchor's row and
 * column.
 */
using ExcelLibrary.BinaryFileFormat;
using ExcelLibrary.SpreadSheet;
using Xunit;

public class RecordTests
{
    [Fact]
    public void NumberRecordEncodesAndDecodesItsFields()
    {
        var number = new NUMBER { RowIndex = 7, ColIndex = 3, XFIndex = 15, Value = -12.625 };
        number.Encode();
        // Data and Size must agree at 14 bytes.
        Assert.Equal(14, number.Data.Length);
        Assert.Equal(14, number.Size);

        // The record read back is built from the encoded one, then decoded.
        var read = new NUMBER(number);
        read.Decode();
        Assert.Equal((ushort)RecordType.NUMBER, read.Type);
        Assert.Equal(7, read.RowIndex);
        Assert.Equal(3, read.ColIndex);
        Assert.Equal(15, read.XFIndex);
        Assert.Equal(-12.625, read.Value);
    }

    [Fact]
    public void PictureCellPosIsTheTopLeftAnchor()
    {
        var picture = new Picture
        {
            TopLeftCorner = new CellAnchor { RowIndex = 4, ColIndex = 9 },
            BottomRightCorner = new CellAnchor { RowIndex = 20, ColIndex = 30 },
        };
        Assert.Equal(4, picture.CellPos.Left);
        Assert.Equal(9, picture.CellPos.Right);
    }
}
