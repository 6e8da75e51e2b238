using System;
using System.Windows.Forms;

namespace RenraTro
{
    /// <summary>
    /// Details of a lookup or counter item: how its value is read and where a counter starts and
    /// steps. Edits go straight into the application's form item.
    /// </summary>
    public partial class frmLookup : Form
    {
        private PageGrid grdItem;

        public frmLookup(ZAC.ZACFile zacFile, int form, int item, string language)
        {
            grdItem = PageGrid.Dialog(this, language == "Português" ? "Arq.Tab / Contador" : "Lookup / Counter");
            grdItem.AddItem(zacFile, form, item, "auto_enter", "read_partial_barcode", "start_position", "max_length",
                            "check_leading_enable", "check_leading_code", "acc_base", "acc_number", "acc_save_field");
        }
    }
}
