/*
 * Lets the user edit form item cells in place and sends Bluetooth settings to a reader over a USB
 * virtual COM port. A click in lvwForm works out the column from X_Axis, lays a combo box or text
 * box over that cell, and fills it with English or Portuguese choices. The editor's change and
 * leave handlers write the choice into zacFile.form[idxForm].item[idxFormItem] and call
 * LvwForm_Celltings to redraw. Setting is raised while the click handler fills the editors, so
 * their SelectedIndexChanged handlers skip the write. SendBT_settings finds the port through WMI,
 * then runs a write/read exchange through PortOpen, WritePort, ReadPort and memcmp on the shared
 * hComm port.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;

using System.IO.Ports;
using InTheHand.Net;
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;

using System.Threading;
using static RenraTro.ZAC;

using System.Management;//用于操作WMI

namespace RenraTro
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// SearchDevice_VCOM compares only VID and PID, each formatted as four hex digits, against
        /// the USB device IDs it finds; USB_NAME is not read in the code shown here.
        /// </summary>
        struct _HIDD
        {
            public UInt32 VID; // Vender ID of USB
            public UInt32 PID; // Product ID of USB
            public string USB_NAME;
        }

        /// <summary>
        /// Works out the clicked column by adding up column widths until X_Axis falls strictly
        /// inside one. It then shows the editor for that column over selectedItem's cell. Columns
        /// 1–6 have editors; any other column shows nothing. A cell whose sub-item text is gray is
        /// read-only and gets no editor.
        /// </summary>
        private void lvwForm_Click(object sender, EventArgs e)
        {
            // The first 15 entries follow the data_type order used by IndexOfDataType. Date and
            // Time come from Str_2 and are appended later, so their place in the combo differs
            // from their code, but IndexOfDataType maps them by name, not by position.
            string[] Str_1 = new string[15] { "Nil", "Text", "Integer", "Real", "Letter", "Auto [+/-]", "Boolean", "Lookup", "Fixed Data", "Prompt", "Counter", "Passdown", "Extension", "Pause", "Alphmeric" };
            string[] Str_2 = new string[2] { "Date", "Time" };
            string[] Str_3 = new string[1] { "Accumulator" };

            // These choices are used when the form has no lookup. The stored variable is the
            // item's position here: 0 is Nil, 1–8 are get, 9–16 are set and 17–24 are get&set.
            string[] Str_4 = new string[25]{"Nil", "get v1", "get v2", "get v3", "get v4", "get v5", "get v6", "get v7", "get v8", 
                                                      "set v1", "set v2", "set v3", "set v4", "set v5", "set v6", "set v7", "set v8",
                                                      "get&set v1", "get&set v2", "get&set v3", "get&set v4", "get&set v5", "get&set v6", "get&set v7", "get&set v8"};

            string[] Str_5 = new string[3] { "Reader", "Keypad", "Both" };

            // These choices are used when the form has a lookup. There are three blocks of eight:
            // plain fields start at 1, minus fields at 9 and plus fields at 17, so at most eight
            // fields per block can be offered.
            string[] Str_6 = new string[25]{"Nil", "Field1", "Field2", "Field3", "Field4", "Field5", "Field6", "Field7", "Field8",
                                            "-Field1", "-Field2", "-Field3", "-Field4", "-Field5", "-Field6", "-Field7", "-Field8", 
                                            "+Field1", "+Field2", "+Field3", "+Field4", "+Field5", "+Field6", "+Field7", "+Field8"};
            // x0 and x1 are the left and right edges of the column being tested, measured from the
            // list's left side. They start as the edges of column 0.
            ColumnHeader Col = lvwForm.Columns[0];
            int x1 = Col.Width;
            int x = X_Axis;
            bool tf = false;
            int i=0;
            int x0=0;

            // Only the PRIRIRO project in Portuguese gets translated lists. For Str_4 only the
            // "Nil" entry is replaced; the get/set names stay in English.
            if (proj_alias == PROJ_NAME.PRIRIRO && cbxLanguage.Text == "Português")
            {
                Str_1 = new string[15] { "Nada", "Texto", "Inteiro", "Real", "Letra", "Auto [+/-]", "Boolean", "Arq.Tab", "Dado fixo", "Prompt","Contador", "Passar adiante", "Extensão", "Pausa", "Alfanumérico" };
                Str_2 = new string[2] { "Data", "Hora" };
                Str_4[0] = "Nada";
                Str_5 = new string[3] { "Leitor", "Teclado", "Ambos" };
                Str_3 = new string[1] { "Acumulador" };

                Str_6 = new string[25]{"Nada", "Campo 1", "Campo 2", "Campo 3", "Campo 4", "Campo 5", "Campo 6", "Campo 7", "Campo 8",
                                            "-Campo 1", "-Campo 2", "-Campo 3", "-Campo 4", "-Campo 5", "-Campo 6", "-Campo 7", "-Campo 8", 
                                            "+Campo 1", "+Campo 2", "+Campo 3", "+Campo 4", "+Campo 5", "+Campo 6", "+Campo 7", "+Campo 8"};
            }

            // Overwrites the existing input-type entries in place instead of rebuilding the list.
            // This needs the combo to already hold at least three items, because the Items indexer
            // throws when the index is out of range.
            for (i = 0; i < Str_5.Length; i++)
            {
                cbxForm_InputType.Items[i] = Str_5[i];
            }

            i = 0;
            // Example: with column widths 100, 80 and 120 and X_Axis 150, i=0 fails (0..100), then
            // x0=100 and x1=180, and i=1 passes. The data-type editor then spans 80 pixels
            // starting at 100. If no column contains X strictly, the loop runs out and i stays at
            // the last column's index.
            for (; i < lvwForm.Columns.Count - 1; i++)
            {
                if (x > x0 && x < x1) break;
                x0 = x1;
                x1 += lvwForm.Columns[i + 1].Width;
            }
            if (i < 0) return;

            // Assigning Text to a combo can fire SelectedIndexChanged. With Setting true, those
            // handlers return before writing into zacFile.
            Setting = true;
            switch (i)
            {
                case 1:	//cbxForm_DataType
                    // The data-type list is rebuilt on every click. It holds the 15 base types,
                    // plus Date and Time only while rdoForm_Stamp_0 is checked, plus Accumulator
                    // only when the form is linked to a lookup (lookup > 0).
                    if (lvwForm.Items[idxFormItem].SubItems[1].ForeColor != Color.Gray)
                    {
                        cbxForm_DataType.Size = new Size(x1 - x0, selectedItem.Bounds.Bottom - selectedItem.Bounds.Top);
                        cbxForm_DataType.Location = new Point(x0 + selectedItem.Bounds.X, selectedItem.Bounds.Y);
                        cbxForm_DataType.Items.Clear();
                        for (int j = 0; j < Str_1.Length; j++)
                        {
                            cbxForm_DataType.Items.Add(Str_1[j]);
                        }

                        if (this.rdoForm_Stamp_0.Checked == true)
                        {
                            for (int j = 0; j < Str_2.Length; j++)
                            {
                                cbxForm_DataType.Items.Add(Str_2[j]);
                            }
                        }

                        if (zacFile.form[idxForm].lookup > 0)
                        {
                            for (int j = 0; j < Str_3.Length; j++)
                            {
                                cbxForm_DataType.Items.Add(Str_3[j]);
                            }
                        }

                        // Setting Text to the cell's current text selects the matching entry if
                        // the rebuilt list contains it.
                        cbxForm_DataType.Text = selectedItem.SubItems[i].Text;
                        cbxForm_DataType.Show();
                        cbxForm_DataType.Focus();
                    }
                    break;
                case 2:    //txtForm_Prompt
                    if (lvwForm.Items[idxFormItem].SubItems[2].ForeColor != Color.Gray)
                    {
                        // Prompts get right-to-left entry when the Hebrew encoding is active.
                        if (encode_type == ENCODE_TYPE.Hebrew)
                            txtForm_Prompt.RightToLeft = RightToLeft.Yes;
                        else
                            txtForm_Prompt.RightToLeft = RightToLeft.No;
                        txtForm_Prompt.Size = new Size(x1 - x0, selectedItem.Bounds.Bottom - selectedItem.Bounds.Top);
                        txtForm_Prompt.Location = new Point(x0 + selectedItem.Bounds.X, selectedItem.Bounds.Y);
                        txtForm_Prompt.Show();
                        // The prompt length depends on font size: font_size 0 allows 16
                        // characters, any other value allows 12.
                        if (zacFile.form[idxForm].font_size == 0)
                            txtForm_Prompt.MaxLength = 16;
                        else
                            txtForm_Prompt.MaxLength = 12;
                        txtForm_Prompt.Text = selectedItem.SubItems[i].Text;
                        // Selecting all the text means the first key typed replaces the old
                        // prompt.
                        txtForm_Prompt.SelectAll();
                        txtForm_Prompt.Focus();
                    }
                    break;
                case 3:    //cbxForm_InputType
                    if (lvwForm.Items[idxFormItem].SubItems[3].ForeColor != Color.Gray)
                    {
                        cbxForm_InputType.Size = new Size(x1 - x0, selectedItem.Bounds.Bottom - selectedItem.Bounds.Top);
                        cbxForm_InputType.Location = new Point(x0 + selectedItem.Bounds.X, selectedItem.Bounds.Y);
                        // The choices are the three Str_5 entries written above. Their position
                        // (0, 1, 2) is what cbxForm_InputType_SelectedIndexChanged stores.
                        cbxForm_InputType.Text = selectedItem.SubItems[i].Text;
                        cbxForm_InputType.Show();
                        cbxForm_InputType.Focus();
                    }
                    break;
                case 4:
                    if (lvwForm.Items[idxFormItem].SubItems[4].ForeColor != Color.Gray)
                    {
                        // The min and max lists are not filled here. Whatever text is chosen is
                        // later parsed with Byte.Parse.
                        cbxForm_Min.Size = new Size(x1 - x0, selectedItem.Bounds.Bottom - selectedItem.Bounds.Top);
                        cbxForm_Min.Location = new Point(x0 + selectedItem.Bounds.X, selectedItem.Bounds.Y);
                        cbxForm_Min.Text = selectedItem.SubItems[i].Text;
                        cbxForm_Min.Show();
                        cbxForm_Min.Focus();
                    }
                    break;
                case 5:
                    if (lvwForm.Items[idxFormItem].SubItems[5].ForeColor != Color.Gray)
                    {
                        cbxForm_Max.Size = new Size(x1 - x0, selectedItem.Bounds.Bottom - selectedItem.Bounds.Top);
                        cbxForm_Max.Location = new Point(x0 + selectedItem.Bounds.X, selectedItem.Bounds.Y);
                        cbxForm_Max.Text = selectedItem.SubItems[i].Text;
                        cbxForm_Max.Show();
                        cbxForm_Max.Focus();
                    }
                    break;
                case 6:
                    if (lvwForm.Items[idxFormItem].SubItems[6].ForeColor != Color.Gray)
                    {
                        // Without a lookup, all 25 Str_4 choices are offered. With a lookup, the
                        // lookup index is 1-based into zacFile.lookup and its number_of_field
                        // limits the list. Text-like types get Nil plus Field1..FieldN. Numeric
                        // types also get the -Field and +Field blocks. Example: a numeric item
                        // with 3 fields gets 10 entries: Nil, Field1–3, -Field1–3 and +Field1–3.
                        // Any other data type leaves tf false, and no editor appears.
                        cbxForm_Variables.Items.Clear();
                        tf = false;
                        if (zacFile.form[idxForm].lookup == 0)
                        {
                            for (int j = 0; j < Str_4.Length; j++)
                            {
                                cbxForm_Variables.Items.Add(Str_4[j]);
                            }
                            tf = true;
                        }
                        else
                        {
                            switch (zacFile.form[idxForm].item[idxFormItem].data_type)
                            {
                                case (int)tCIB_TYPE.TEXT:
                                case (int)tCIB_TYPE.LETTER:
                                case (int)tCIB_TYPE.BOOLEAN:
                                case (int)tCIB_TYPE.LOOKUP:
                                case (int)tCIB_TYPE.ALPHNUM:
                                case (int)tCIB_TYPE.MSQI:
                                case (int)tCIB_TYPE.DATE:
                                case (int)tCIB_TYPE.TIME:
                                case (int)tCIB_TYPE.ACC:
                                    cbxForm_Variables.Items.Add(Str_6[0]);
                                    for (int j = 0; j < zacFile.lookup[zacFile.form[idxForm].lookup - 1].number_of_field; j++)
                                    {
                                        cbxForm_Variables.Items.Add(Str_6[j + 1]);
                                    }
                                    tf = true;
                                    break; 
                                case (int)tCIB_TYPE.INTEGER:
                                case (int)tCIB_TYPE.REAL:
                                case (int)tCIB_TYPE.AUTOPM:
                                        cbxForm_Variables.Items.Add(Str_6[0]);
                                        for (int k = 0; k < zacFile.lookup[zacFile.form[idxForm].lookup - 1].number_of_field; k++)
                                        {
                                            cbxForm_Variables.Items.Add(Str_6[k + 1]);
                                        }
                                        // k+9 and k+17 take field k+1 from the minus and plus
                                        // blocks of Str_6.
                                        for (int k = 0; k < zacFile.lookup[zacFile.form[idxForm].lookup - 1].number_of_field; k++)
                                        {
                                            cbxForm_Variables.Items.Add(Str_6[k + 9]);
                                        }
                                        for (int k = 0; k < zacFile.lookup[zacFile.form[idxForm].lookup - 1].number_of_field; k++)
                                        {
                                            cbxForm_Variables.Items.Add(Str_6[k + 17]);
                                        }
                                        tf = true;
                                    break;
                            }
                        }
                        // tf is true only when a list was filled, so unsupported data types never
                        // show an empty editor.
                        if (tf)
                        {
                            cbxForm_Variables.Size = new Size(x1 - x0, selectedItem.Bounds.Bottom - selectedItem.Bounds.Top);
                            cbxForm_Variables.Location = new Point(x0 + selectedItem.Bounds.X, selectedItem.Bounds.Y);
                            cbxForm_Variables.Text = selectedItem.SubItems[i].Text;
                            cbxForm_Variables.Show();
                            cbxForm_Variables.Focus();
                        }
                    }
                    break;
            }
            // Lowered again only after every editor's Text has been set.
            Setting = false;
        }

        /// <summary>
        /// Turns a displayed data-type name into its code. A match in Str_1 gives its position
        /// (0–17). A match in Str_2 gives tCIB_TYPE.ACC plus its position. Anything else gives 0.
        /// Examples: "Integer" → 2, "Date" → 16, "Accumulator" → (int)tCIB_TYPE.ACC. Matching is
        /// exact and case-sensitive against the list for the current language only.
        /// </summary>
        private byte IndexOfDataType(string text)
        {
            string[] Str_1 = new string[18] { "Nil", "Text", "Integer", "Real", "Letter", "Auto [+/-]", "Boolean", "Lookup", "Fixed Data", "Prompt", "Counter", "Passdown", "Extension", "Pause", "Alphmeric", "MSQI", "Date", "Time" };
            string[] Str_2 = new string[1] { "Accumulator" };

            int nRet = -1;

            if (proj_alias == PROJ_NAME.PRIRIRO && cbxLanguage.Text == "Português")
            {
                Str_1 = new string[18] { "Nada", "Texto", "Inteiro", "Real", "Letra", "Auto [+/-]", "Boolean", "Arq.Tab", "Dado fixo", "Prompt", "Contador", "Passar adiante", "Extensão", "Pausa", "Alfanumérico", "MSQI", "Data", "Hora" };
                Str_2 = new string[1] { "Acumulador" };
            }

            for (int i = 0; i < Str_1.Length; i++)
            {
                if (text == Str_1[i])
                {
                    nRet = i;
                    break;
                }
            }
            if (nRet < 0)
            {
                for (int i = 0; i < Str_2.Length; i++)
                {
                    if (text == Str_2[i])
                    {
                        nRet = (int)tCIB_TYPE.ACC + i;
                        break;
                    }
                }
            }

            if (nRet < 0)
                nRet = 0;

            // The code is cast to byte because data_type is stored as a byte.
            return (byte)nRet;
        }

        /// <summary>
        /// ReleaseFocus runs before the Setting check, so it also runs while lvwForm_Click is
        /// filling the combo. The data type is written only for a real user change.
        /// </summary>
        private void cbxForm_DataType_SelectedIndexChanged(object sender, EventArgs e)
        {
            ReleaseFocus();

            if (Setting) return;

            if (selectedItem != null)
            {
                zacFile.form[idxForm].item[idxFormItem].data_type = IndexOfDataType(cbxForm_DataType.Text);
                LvwForm_Celltings(true, false);
            }
        }

        /// <summary>
        /// The editor hides on leave only while a row is selected; the value was already stored by
        /// SelectedIndexChanged.
        /// </summary>
        private void cbxForm_DataType_Leave(object sender, EventArgs e)
        {
            if (selectedItem != null)
                cbxForm_DataType.Hide();
        }

        private void txtForm_Prompt_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Both Enter and Escape commit the text through Encoder into the item's prompt bytes;
        /// Escape does not discard the edit. The editor is then hidden and the row redrawn.
        /// </summary>
        private void txtForm_Prompt_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
            {
                Encoder(txtForm_Prompt.Text, ref zacFile.form[idxForm].item[idxFormItem].prompt, true);
                txtForm_Prompt.Hide();
                ReleaseFocus();
                LvwForm_Celltings(true, false);
            }
        }

        /// <summary>
        /// Writes and redraws only when the text differs from the prompt cell (column 2). Leaving
        /// an unchanged prompt just hides the editor.
        /// </summary>
        private void txtForm_Prompt_Leave(object sender, EventArgs e)
        {
            if (selectedItem != null)
            {
                if (txtForm_Prompt.Text != lvwForm.Items[idxFormItem].SubItems[2].Text)
                {
                    Encoder(txtForm_Prompt.Text, ref zacFile.form[idxForm].item[idxFormItem].prompt, true);
                    LvwForm_Celltings(true, false);
                }
                txtForm_Prompt.Hide();
                ReleaseFocus();
            }
        }

        /// <summary>
        /// Before storing the new input type, resets fields tied to Date/Time. If the old
        /// input_type equals the DATE or TIME code, it sets auto_enter=1, read_partial_barcode=0
        /// and start_position=0. If the chosen text is "Date" or "Time", it sets 0, 1 and 1. The
        /// second check runs last, so it wins when both apply.
        /// </summary>
        private void cbxForm_InputType_SelectedIndexChanged(object sender, EventArgs e)
        {
            string str = "";
            byte nType = 0;

            ReleaseFocus();

            if (Setting) return;

            if (selectedItem != null)
            {
                nType = zacFile.form[idxForm].item[idxFormItem].input_type;
                str = cbxForm_InputType.Text;

                if (nType == (byte)tCIB_TYPE.DATE || nType == (byte)tCIB_TYPE.TIME)
                {
                    zacFile.form[idxForm].item[idxFormItem].auto_enter = 1;
                    zacFile.form[idxForm].item[idxFormItem].read_partial_barcode = 0;
                    zacFile.form[idxForm].item[idxFormItem].start_position = 0;
                }
                if (str == "Date" || str == "Time")
                {
                    zacFile.form[idxForm].item[idxFormItem].auto_enter = 0;
                    zacFile.form[idxForm].item[idxFormItem].read_partial_barcode = 1;
                    zacFile.form[idxForm].item[idxFormItem].start_position = 1;
                }
                // The stored value is the combo position, so 0, 1 and 2 follow the Str_5 order
                // (Reader, Keypad, Both).
                zacFile.form[idxForm].item[idxFormItem].input_type = (byte)cbxForm_InputType.SelectedIndex;
                LvwForm_Celltings(true, false);
            }
        }

        private void cbxForm_InputType_Leave(object sender, EventArgs e)
        {
            if (selectedItem != null)
                cbxForm_InputType.Hide();
        }

        private void cbxForm_Min_SelectedIndexChanged(object sender, EventArgs e)
        {
            ReleaseFocus();

            if (Setting) return;

            if (selectedItem != null)
            {
                // Byte.Parse accepts only whole numbers 0–255; any other text throws here.
                zacFile.form[idxForm].item[idxFormItem].min = Byte.Parse(cbxForm_Min.Text);
                LvwForm_Celltings(true, false);
            }
        }

        private void cbxForm_Min_Leave(object sender, EventArgs e)
        {
            if (selectedItem != null)
                cbxForm_Min.Hide();
        }

        private void cbxForm_Max_SelectedIndexChanged(object sender, EventArgs e)
        {
            ReleaseFocus();

            if (Setting) return;

            if (selectedItem != null)
            {
                // Same rule as min: the text must parse as a byte.
                zacFile.form[idxForm].item[idxFormItem].max = Byte.Parse(cbxForm_Max.Text);
                LvwForm_Celltings(true, false);
            }
        }

        private void cbxForm_Max_Leave(object sender, EventArgs e)
        {
            if (selectedItem != null)
                cbxForm_Max.Hide();
        }

        /// <summary>
        /// Stores the chosen variable as its position in Str_1 (no lookup) or Str_2 (lookup).
        /// Example: "-Field2" → 10. With a lookup and a non-Nil field, it then caps the item's max
        /// at that lookup field's length. For instance, "+Field3" picks field index 2; if that
        /// field is 10 long and max is 20, it warns, sets max to 10 and updates the max cell.
        /// </summary>
        private void cbxForm_Variables_SelectedIndexChanged(object sender, EventArgs e)
        {
            string[] Str_1 = new string[25] { "Nil", "get v1", "get v2", "get v3", "get v4", "get v5", "get v6", "get v7", "get v8", "set v1", "set v2", "set v3", "set v4", "set v5", "set v6", "set v7", "set v8", "get&set v1", "get&set v2", "get&set v3", "get&set v4", "get&set v5", "get&set v6", "get&set v7", "get&set v8" };
            string[] Str_2 = new string[25] { "Nil", "Field1", "Field2", "Field3", "Field4", "Field5", "Field6", "Field7", "Field8", "-Field1", "-Field2", "-Field3", "-Field4", "-Field5", "-Field6", "-Field7", "-Field8", "+Field1", "+Field2", "+Field3", "+Field4", "+Field5", "+Field6", "+Field7", "+Field8" };

			// These lists must match lvwForm_Click's lists word for word, because IndexOfArray
			// matches the chosen text against them.
			if ( proj_alias == PROJ_NAME.PRIRIRO && cbxLanguage.Text == "Português" )
			{
                Str_1[0] = "Nada";
                Str_2[0] = "Nada";
                Str_2 = new string[25] { "Nada", "Campo 1", "Campo 2", "Campo 3", "Campo 4", "Campo 5", "Campo 6", "Campo 7", "Campo 8", "-Campo 1", "-Campo 2", "-Campo 3", "-Campo 4", "-Campo 5", "-Campo 6", "-Campo 7", "-Campo 8", "+Campo 1", "+Campo 2", "+Campo 3", "+Campo 4", "+Campo 5", "+Campo 6", "+Campo 7", "+Campo 8" };
			}

            ReleaseFocus();

            if (Setting) return;

            if (selectedItem != null)
            {
                if (zacFile.form[idxForm].lookup == 0)
                {
                    zacFile.form[idxForm].item[idxFormItem].variable = (byte)this.IndexOfArray(Str_1, cbxForm_Variables.Text);
                }
                else
                {
                    zacFile.form[idxForm].item[idxFormItem].variable = (byte)this.IndexOfArray(Str_2,cbxForm_Variables.Text);
                }
                LvwForm_Celltings(true,false);
            }            
            // This check runs after the variable is stored, including when no row is selected.
            int temp = 0;
            int index = 0;//add 2014.06.17 va alert if more than field len
            if (zacFile.form[idxForm].lookup != 0)
            {
                if (this.IndexOfArray(Str_2, cbxForm_Variables.Text) != 0)
                {
                    // The field number is the last character of the name, since every field name
                    // ends in one digit 1–8. Subtracting 1 gives the index into the lookup's item
                    // array.
                    index = int.Parse(cbxForm_Variables.Text.Substring(cbxForm_Variables.Text.Length - 1, 1)) - 1;
                    temp = zacFile.lookup[zacFile.form[idxForm].lookup - 1].item[index].length;
                    if (zacFile.form[idxForm].item[idxFormItem].max > temp)
                    {
                        MessageBox.Show(Message[58], Message[0], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        zacFile.form[idxForm].item[idxFormItem].max = (byte)temp;
                        // Only the max cell's text is updated; there is no full LvwForm_Celltings
                        // redraw here.
                        lvwForm.Items[idxFormItem].SubItems[5].Text = (temp).ToString();
                    }
                }
            }
       }

        private void cbxForm_Variables_Leave(object sender, EventArgs e)
        {
            if (selectedItem != null)
                cbxForm_Variables.Hide();
        }

        /// <summary>
        /// Opens the detail dialog for the row that matches the button. The row index comes from
        /// the last character of the button's name (a name ending in "3" → item 2), so only
        /// single-digit suffixes work. start_position is raised from 0 to 1 before the dialog
        /// opens. The dialog type follows data_type: Lookup and Counter, Date and Time, or
        /// everything else. Each dialog gets zacFile and the indices and edits the item directly.
        /// </summary>
        private void btnMoreEdit_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            byte dt = 0;
            string name = "";
            int idx = 0;
            Form frmMore;

            name = btn.Name;
            idx = int.Parse(name.Substring(name.Length - 1, 1)) - 1;

            dt = zacFile.form[idxForm].item[idx].data_type;

            lvwForm.Items[idx].Selected = true;
            ReleaseFocus();
            if (zacFile.form[idxForm].item[idx].start_position == 0)
            {
                zacFile.form[idxForm].item[idx].start_position = 1;                    
            }
            if (dt == (byte)tCIB_TYPE.LOOKUP || dt == (byte)tCIB_TYPE.COUNTER)
            {
                frmMore = new frmLookup(zacFile, idxForm, idx, cbxLanguage.Text);
            }
            else if (dt == (byte)tCIB_TYPE.DATE || dt == (byte)tCIB_TYPE.TIME)
            {
                frmMore = new frmShowTime(zacFile, idxForm, idx, cbxLanguage.Text);
            }
            else
            {
                frmMore = new frmMore(zacFile, idxForm, idx, cbxLanguage.Text);
            }
            
            // Forms shown with ShowDialog are hidden on close, not disposed, so Dispose is called
            // explicitly.
            frmMore.ShowDialog();
            frmMore.Dispose();
            frmMore = null;
            // The change mark is applied only when ZAC_SaveFile is false.
            if (!ZAC_SaveFile)
            {
                ZAC_Chenged(false);
            }
        }

        //제조사 Hex값을 출력하기 위해 사용.(2014.05.22 추가)
        public static string ToHexString(byte[] bytes)
        {
            // Writes each byte as two uppercase hex digits with no separator, e.g. {0x0A, 0xFF} →
            // "0AFF". A null array gives an empty string.
            string hexString = string.Empty;
            if (bytes != null)
            {
                StringBuilder strB = new StringBuilder();

                for (int i = 0; i < bytes.Length; i++)
                {
                    strB.Append(bytes[i].ToString("X2"));
                }
                hexString = strB.ToString();
            }
            return hexString;
        }

        //BT Hex값을 출력하기 위해 사용.(2014.05.22 추가)
        public static string ToHexString(byte[] bytes, Boolean Colon)
        {
            // With Colon true, bytes are joined by " : ", e.g. "0A : FF". The last byte is indexed
            // directly, so that mode needs at least one byte.
            string hexString = string.Empty;
            if (bytes != null)
            {
                StringBuilder strB = new StringBuilder();

                if (Colon)
                {
                    for (int i = 0; i < bytes.Length - 1; i++)
                    {
                        strB.Append(bytes[i].ToString("X2") + " : ");
                    }
                    strB.Append(bytes[bytes.Length - 1].ToString("X2"));
                }
                else
                {
                    for (int i = 0; i < bytes.Length; i++)
                    {
                        strB.Append(bytes[i].ToString("X2"));
                    }

                }
                hexString = strB.ToString();
            }
            return hexString;
        }

        //무선 리더기 BT Configuration 데이터.(2014.05.22 추가)
        private byte[] stringHextoByte(string Hex)
        {
            //b1 b2 b3 b4 b5 b6   b7 b8 b9 b10 b11 b12
            byte[] bytes = new byte[6];
            // Reads the string two hex digits at a time into a fixed 6-byte array, e.g.
            // "0123456789AB" → 01 23 45 67 89 AB. It expects 12 hex digits: shorter input leaves
            // the trailing bytes zero, and more than 12 digits overruns the array.
            string[] sb = new string[6];
            int j = 0;
            for (int i = 0; i < Hex.Length; i += 2)
            {

                sb[j] = "0x" + Hex.Substring(i, 2);//將16进制字符串转换成带“0x”的字符串
                bytes[j] = (byte)System.Convert.ToInt32(sb[j], 16);
                j++;

            }

            return bytes;

        }

        //본 프로그램을 COM Port로 전환. USB COM포트를 오픈.(2014.05.22 추가)
        public bool PortOpen(String Port, Int32 BaudRate, Parity Parity, Int32 DataBits, StopBits StopBits, Boolean RtsEnable, Boolean DtrEnable)
        {

            // Closes any open port before changing its settings, since PortName cannot be changed
            // while open. A failure while setting values clears IsOpen, but Open is still tried,
            // and IsOpen follows that result. ReceivedBytesThreshold 1 fires DataReceived for
            // every byte.
            if (hComm.IsOpen) hComm.Close();
            try
            {
                hComm.PortName = Port;
                hComm.BaudRate = BaudRate;
                hComm.Parity = Parity;
                hComm.DataBits = DataBits;
                hComm.StopBits = StopBits;
                hComm.RtsEnable = RtsEnable;
                hComm.DtrEnable = DtrEnable;
                hComm.Handshake = Handshake.None;
                hComm.ReceivedBytesThreshold = 1;
            }
            catch
            {
                IsOpen = false;
            }
            try
            {
                hComm.Open();
                IsOpen = true;
                Thread.Sleep(1);
            }
            catch
            {
                IsOpen = false;
            }
            return IsOpen;
        }

        //COM데이터 쓰기.(2014.05.22 추가)
        public bool WritePort(byte[] SendArray, int Offset, int Count)
        {
            // Pending input is dropped before writing, so the next ReadPort sees only bytes that
            // arrive after this packet. A closed port returns false without writing.
            if (!hComm.IsOpen) return false;
            bool Flag = false;
            try
            {
                hComm.DiscardInBuffer();
                hComm.Write(SendArray, Offset, Count);
                Flag = true;
            }
            catch
            {
                Flag = false;
            }

            return Flag;
        }

        //COM데이터 읽기.(2014.05.22 추가)
        public void ReadPort(ref byte[] RecvBty, int recTimeOut, int Count)
        {
            // Polls hComm without sleeping until Count bytes are collected or recTimeOut
            // milliseconds pass. Whatever arrived goes into RecvBty, so callers must check its
            // length. Example: Count 5, timeout 5000, and only 3 bytes arrive → after about 5 s
            // RecvBty has 3 bytes. On a closed port RecvBty is left as it was.
            if (!hComm.IsOpen) return;
            List<byte> lstTemp = new List<byte>();
            int count;
            Stopwatch sw;
            count = Count;

            sw = new Stopwatch();
            sw.Reset();
            sw.Start();
            do
            {
                if (sw.ElapsedMilliseconds > recTimeOut) break;
                if (hComm.BytesToRead > 0)
                {
                    lstTemp.Add((byte)hComm.ReadByte());
                }

            } while (lstTemp.Count != count);
            sw.Stop();
            RecvBty = lstTemp.ToArray();
        }
        /// <summary>
        /// Returns true when length bytes match from the two offsets, stopping at the first
        /// mismatch. A length of 0 returns true. Both arrays must hold offset+length bytes.
        /// </summary>
        public bool memcmp(byte[] source, int source_offset, byte[] target, int target_offset, int length)
        {
            bool flag = true;
            for (int i = 0; i < length; i++)
            {
                if (source[source_offset + i] != target[target_offset + i])
                    flag = false;
                if (flag == false)
                    break;
            }
            return flag;

        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Draws straight onto the group box through CreateGraphics. Nothing is kept, so the
            // next repaint of gbxInit_Keypad erases the line.
            Pen pen = new Pen(Color.Black, 1);
            Point start = new Point(10, 50);
            Point end = new Point(100, 50);
            Graphics g = this.gbxInit_Keypad.CreateGraphics();
            g.DrawLine(pen, start, end);
            g.Dispose();
            pen.Dispose();



        }

        private void btnSendBTsettings_Click(object sender, EventArgs e)
        {
            SendBT_settings();
        }

        /// <summary>
        /// The index is stored even while Setting is true. A nonzero choice is copied to the
        /// download combo, whose handler copies it back. That stops there, because setting
        /// SelectedIndex to its current value raises no event.
        /// </summary>
        private void cbxInit_UpInterface_SelectedIndexChanged(object sender, EventArgs e)
        {
            zacFile.initial.Upload_Interface = (byte)cbxInit_UpInterface.SelectedIndex;
            if( cbxInit_UpInterface.SelectedIndex != 0)
            {
                cbxInit_DnInterface.SelectedIndex = cbxInit_UpInterface.SelectedIndex;
            }

            if (Setting) return;
            ZAC_Chenged(false);
        }

        private void cbxInit_DnInterface_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Mirrors the upload handler: a nonzero download interface is copied to the upload
            // combo.
            zacFile.initial.Download_Interface = (byte)cbxInit_DnInterface.SelectedIndex;
            if (cbxInit_DnInterface.SelectedIndex != 0)
            {
                cbxInit_UpInterface.SelectedIndex = cbxInit_DnInterface.SelectedIndex;
            }

            if (Setting) return;
            ZAC_Chenged(false);
        }

        private void txtInit_UpDialNumber_TextChanged(object sender, EventArgs e)
        {
            // A zeroed 20-byte buffer is filled from the text, and all 20 bytes are copied, so
            // Upload_DialNumber must hold at least 20 bytes and unused positions end up zero.
            byte[] buf = new byte[20];
            if (Setting) return;

            memset(ref buf, 0, 0, buf.Length);
            StrToByteArray(txtInit_UpDialNumber.Text, ref buf);
            Array.Copy(buf, 0, zacFile.initial.Upload_DialNumber, 0, buf.Length);

            ZAC_Chenged(false);

        }

        private void txtInit_DnDialNumber_TextChanged(object sender, EventArgs e)
        {
            // Same as the upload dial number, writing 20 bytes into Download_DialNumber.
            byte[] buf = new byte[20];
            if (Setting) return;
            memset(ref buf, 0, 0, buf.Length);
            StrToByteArray(txtInit_DnDialNumber.Text, ref buf);
            Array.Copy(buf, 0, zacFile.initial.Download_DialNumber, 0, buf.Length);
            ZAC_Chenged(false);

        }

        //MSR에서는 사용하지 않지만, BT는 모두 사용하고 있으므로 추가.(2014.04.14)
        public void SendBT_settings()
        {

            // Runs a fixed exchange with the reader. It puts this PC's Bluetooth address into
            // send_BT_Mac at offset 5 and the PIN text into send_BT_Pin at offset 5. It opens the
            // found COM port at 115200 8N1, sends send_BT_param and waits up to 5 s for a 5-byte
            // ACK. A 15-byte reply starting with Read_MBT_Pin is answered with the MAC packet, and
            // the reply's PIN is shown. A 13-byte reply starting with Read_SBT_Mac is answered
            // with the PIN packet, and the reply's address is shown. The port is closed on every
            // exit.
            string COM = "";
            //데이터에 Mac주소 적용.
            System.Array.Copy(stringHextoByte(Get_Localinformation()), 0, send_BT_Mac, 5, 6);
            //데이터에 PIN코드 적용.
            byte[] g_cPinArray_Byte = System.Text.Encoding.ASCII.GetBytes(txtInit_BT_PIN.Text);
            // Copies exactly 8 bytes, so the PIN text must be at least 8 ASCII characters.
            System.Array.Copy(g_cPinArray_Byte, 0, send_BT_Pin, 5, 8);

            // One-entry ID table; 9450 and 768 are formatted by SearchDevice_VCOM as 24EA and
            // 0300.
            _HIDD[] d2 = new _HIDD[1];
            d2[0].VID = 9450;
            d2[0].PID = 768;

            if (SearchDevice_VCOM(d2, ref COM))
            {
                if (PortOpen(COM, 115200, Parity.None, 8, StopBits.One, false, false))
                {
                    WritePort(send_BT_param, 0, send_BT_param.Length);
                    ReadPort(ref g_cReceBuf, 5000, 5);
                    if (g_cReceBuf.Length > 0)
                    {
                        // The comparison covers only the bytes actually received, up to the 5
                        // requested.
                        if (memcmp(g_cReceBuf, 0, ACK, 0, g_cReceBuf.Length) == false)
                        {
                            MessageBox.Show(Message[59], Message[0], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            hComm.Close();
                            return;
                        }
                        // The reply length, not its first byte, picks the branch. Lengths other
                        // than 15 or 13 skip straight to the final read.
                        ReadPort(ref g_cReceBuf, 500, 15);
                        if (g_cReceBuf.Length == 15)
                        {
                            if (memcmp(g_cReceBuf, 0, Read_MBT_Pin, 0, 6) == false)
                            {
                                MessageBox.Show(Message[60], Message[0], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                hComm.Close();
                                return;
                            }
                            WritePort(send_BT_Mac, 0, send_BT_Mac.Length);

                            byte[] PIN = new byte[8];
                            // Bytes 6–13 of the 15-byte reply are the 8 PIN characters.
                            System.Array.Copy(g_cReceBuf, 6, PIN, 0, 8);
                            txtInit_BT_PIN.Text = System.Text.Encoding.ASCII.GetString(PIN);

                            // Setting the index fires cbxInit_UpInterface_SelectedIndexChanged,
                            // which stores it and mirrors it to the download combo.
                            cbxInit_UpInterface.SelectedIndex = 1;

                        }
                        else if (g_cReceBuf.Length == 13)
                        {
                            if (memcmp(g_cReceBuf, 0, Read_SBT_Mac, 0, 6) == false)
                            {
                                MessageBox.Show(Message[60], Message[0], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                hComm.Close();
                                return;
                            }
                            WritePort(send_BT_Pin, 0, send_BT_Pin.Length);

                            byte[] LAP = new byte[6];
                            // Bytes 6–11 of the 13-byte reply are shown as colon-separated hex.
                            System.Array.Copy(g_cReceBuf, 6, LAP, 0, 6);
                            txtInit_set_BT_MAC.Text = ToHexString(LAP, true);

                            cbxInit_UpInterface.SelectedIndex = 2;
                        }
                        // Waits up to 500 ms for a 5-byte closing reply; its content is not
                        // checked.
                        ReadPort(ref g_cReceBuf, 500, 5);

                    }

                    else
                    {
                        MessageBox.Show("No Data", Message[0], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                }

            }
            else
            {
                // Shown when no COM port matched the ID table. A failed PortOpen shows no message.
                MessageBox.Show(Message[9], Message[0], MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            hComm.Close();

        }

        /// <summary>
        /// Lists USB controller/device associations through WMI and looks each dependent device up
        /// in Win32_PnPEntity. It returns the first whose ID has the form USB\…\… and whose middle
        /// part contains a table entry's VID and PID as hex, and whose caption contains "(COM". COM
        /// gets the text inside the caption's first parentheses. It returns false and leaves COM
        /// unchanged if nothing matches.
        /// </summary>
        private bool SearchDevice_VCOM(_HIDD[] ID, ref string COM)
        {


            ManagementObjectSearcher MOS = new ManagementObjectSearcher("SELECT * FROM Win32_USBControllerDevice");
            bool bFind = false;

            foreach (ManagementObject MO in MOS.Get())
            {

                string Dependent = MO["Dependent"].ToString();

                // Takes the text after the first '=' in the Dependent path. Double quotes become
                // single quotes so the value can sit in the WQL string comparison.
                String m_sDeviceID = Dependent.Split('=')[1];
                m_sDeviceID = m_sDeviceID.Replace('"', '\'');

                ManagementObjectSearcher D_MOS = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity Where DeviceID = " + m_sDeviceID);

                //장치검색 과정에서 USB가 아닌 CDC/VCOM일 때 문제 발생하기 때문에 VID일 경우 라고 체크(2014.05.08 추가)
                if (m_sDeviceID.IndexOf("PID") > 0 && m_sDeviceID.IndexOf("VID") > 0)
                {
                    foreach (ManagementObject MOR in D_MOS.Get())
                    {

                        String[] arrDeviceID = MOR["DeviceID"].ToString().Split('\\', '\\');

                        if (arrDeviceID.Length == 3)                         //USB
                            if (arrDeviceID[0].ToUpper() == "USB")       //USB
                                if (arrDeviceID[1].ToUpper().IndexOf("PID") >= 0)
                                    if (arrDeviceID[1].ToUpper().IndexOf("VID") >= 0)
                                    {


                                        bool isCollect = false;
                                        for (int i = 0; i < ID.Length; i++)
                                        {
                                            // ToString("x4") is lowercase, so it is upper-cased to
                                            // match the upper-cased ID, e.g. 9450 → "24EA".
                                            if ((arrDeviceID[1].ToUpper().IndexOf(ID[i].PID.ToString("x4").ToUpper()) >= 0) && (arrDeviceID[1].ToUpper().IndexOf(ID[i].VID.ToString("x4").ToUpper()) >= 0))
                                            {
                                                isCollect = true;
                                                break;
                                            }
                                        }



                                        if (isCollect)
                                        {
                                            String sDeviceCaption = MOR["Caption"].ToString().Trim();
                                            if (sDeviceCaption.IndexOf("(COM") >= 0)
                                            {
                                                int a, b;
                                                a = sDeviceCaption.IndexOf("(");
                                                b = sDeviceCaption.IndexOf(")");
                                                // Example: caption "USB Serial Device (COM7)" → a
                                                // and b bracket "COM7".
                                                COM = sDeviceCaption.Substring(a + 1, b - a - 1);
                                                bFind = true;
                                                break;
                                            }
                                        }


                                    }

                    }
                }
                // The inner searcher is created for every association and disposed here even when
                // it was not queried.
                D_MOS.Dispose();
                if (bFind)
                {
                    break;
                }

            }
            MOS.Dispose();
            MOS = null;

            return bFind;

        }



        /// <summary>
        /// Returns the primary Bluetooth radio's address as text for stringHextoByte to parse.
        /// Without Bluetooth support it warns and returns an empty string. A powered-off radio is
        /// switched to Discoverable first.
        /// </summary>
        public static string Get_Localinformation()
        {
            String DAdress = "";
            if (!BluetoothRadio.IsSupported)
            {
                MessageBox.Show(Message[62], Message[0], MessageBoxButtons.OK, MessageBoxIcon.Warning); 
                return DAdress;
            }

            if (BluetoothRadio.PrimaryRadio.Mode == RadioMode.PowerOff)
            {
                BluetoothRadio.PrimaryRadio.Mode = RadioMode.Discoverable;
            }

            DAdress = (BluetoothRadio.PrimaryRadio.LocalAddress).ToString();


            return DAdress;
        }

        private void btnGoto_StartUp_Click(object sender, EventArgs e)
        {
            // Jumps to the first child of the first root node, so the tree must already have both.
            tvwMain.SelectedNode = tvwMain.Nodes[0].Nodes[0];
            tvwMain.Focus();
        }

        /// <summary>
        /// Each transfer dialog is shown modally with this form as owner and disposed when it
        /// closes; only the send dialog receives zacFile.
        /// </summary>
        private void tsmTransfer_SendApplication_Click(object sender, EventArgs e)
        {
            frmSendApplication frmSend = new frmSendApplication(zacFile);
            frmSend.ShowDialog(this);
            frmSend.Dispose();
        }

        private void tspMain_SendLookup_Click(object sender, EventArgs e)
        {
            frmSendLookup frmSend = new frmSendLookup();
            frmSend.ShowDialog(this);
            frmSend.Dispose();
        }

        private void tsmTransfer_UploadApplication_Click(object sender, EventArgs e)
        {
            frmUploadZAC frmUpload = new frmUploadZAC();
            frmUpload.ShowDialog(this);
            frmUpload.Dispose();
        }

        private void tsmTransfer_DataTransfer_Click(object sender, EventArgs e)
        {
            // The data-transfer dialog is given the current language text.
            frmDataTransfer frmData = new frmDataTransfer(cbxLanguage.Text);
            frmData.ShowDialog(this);
            frmData.Dispose();
        }
    }
}
