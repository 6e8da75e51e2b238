using System;
using System.Windows.Forms;

namespace RenraTro
{
    /// <summary>
    /// Details of a date or time item: whether it shows on the display, and the form's date and
    /// time format. Edits go straight into the application's form.
    /// </summary>
    public partial class frmShowTime : Form
    {
        private PageGrid grdItem;

        public frmShowTime(ZAC.ZACFile zacFile, int form, int item, string language)
        {
            ZAC.FORM[] forms = zacFile.form;
            grdItem = PageGrid.Dialog(this, language == "Português" ? "Data / Hora" : "Date / Time");
            grdItem.AddItem(zacFile, form, item, "show_time_on_display", "auto_enter");
            grdItem.Add("stamp", typeof(ZAC.FORM_STAMP), () => forms[form].stamp, v => forms[form].stamp = (ZAC.FORM_STAMP)v, null);
        }
    }
}
