using System;
using System.Windows.Forms;

namespace RenraTro
{
    /// <summary>
    /// Details of any other form item: fixed data, initial value, prefix and suffix, partial
    /// reads, leading code check, comparison and accumulator. Edits go straight into the
    /// application's form item.
    /// </summary>
    public partial class frmMore : Form
    {
        private PageGrid grdItem;

        public frmMore(ZAC.ZACFile zacFile, int form, int item, string language)
        {
            grdItem = PageGrid.Dialog(this, language == "Português" ? "Mais" : "More");
            grdItem.AddItem(zacFile, form, item, "fix_data_enable", "fix_data_length", "aligns", "init_value_enable", "init_value",
                            "add_prefix_enable", "add_prefix_code", "add_suffix_enable", "add_suffix_code", "input_mask",
                            "read_partial_barcode", "start_position", "max_length", "check_leading_enable", "check_leading_code",
                            "cdv", "auto_enter", "Compare", "CompareMatchMessage", "CompareOperators", "CompareMin", "CompareMax",
                            "acc_base", "acc_number", "acc_save_field");
        }
    }
}
