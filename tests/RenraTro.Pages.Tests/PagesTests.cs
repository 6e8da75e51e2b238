/*
 * Drives frmMain's editing pages with its Load handler removed: the constructor shows the form,
 * calls Initialize, loads a blank application from resources, points it at a temporary file and
 * marks it changed. Each test selects a tvwMain node by its tag, edits through grids, combo boxes,
 * text boxes or detail dialogs, then SavedAndReopened checks the saved flag, saves with ZAC and
 * loads the file back so the assertions read what was stored. Private members of frmMain are
 * reached by name through reflection.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using RenraTro;
using Xunit;

namespace RenraTro.Pages.Tests
{
    // frmMain's editing pages and the form-item dialogs. Each test opens a page through tvwMain, edits through the
    // page's own control, then saves with ZAC.SaveZAC_ToFile and reads the file back with ZAC.LoadZAC_ToZAC.
    public class PagesTests : IDisposable
    {
        /// <summary>
        /// A Guid gives every test instance its own file.
        /// </summary>
        private readonly string file = Path.Combine(Path.GetTempPath(), "pages-" + Guid.NewGuid().ToString("N") + ".ZAC");
        private readonly frmMain main = new frmMain();
        private readonly ZAC zac = new ZAC();

        public PagesTests()
        {
            // frmMain_Load installs drivers and asks the update server; the pages need only what it does for them.
            main.Load -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), main, "frmMain_Load");
            main.Show();
            Call("Initialize");
            ZAC.ZACFile f = new ZAC.ZACFile();
            zac.LoadZAC_FromResource(ref f, ZAC.ENCODE_TYPE.ANSI, Path.GetTempPath(), ZAC.PROJ_NAME.NONE);
            f.fullname = file;
            Set("zacFile", f);
            Set("Setting", false);
            Get<Panel>("panMain").Enabled = true;
            // Marks the application changed; SavedAndReopened with its default expects
            // ZAC_SaveFile to be false after this.
            Call("ZAC_Chenged", true);
        }

        public void Dispose()
        {
            Set("ZAC_SaveFile", true);
            main.Dispose();
            File.Delete(file);
        }

        private static FieldInfo Member(string name)
        {
            // Finds static or instance fields of any access; an unknown name gives null, and Get
            // or Set then throws.
            return typeof(frmMain).GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
        }
        private T Get<T>(string name) { return (T)Member(name).GetValue(main); }
        private void Set(string name, object value) { Member(name).SetValue(main, value); }
        private object Call(string name, params object[] args)
        {
            return typeof(frmMain).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(main, args);
        }
        /// <summary>
        /// Read on each use, so it follows any application object the page puts into zacFile.
        /// </summary>
        private ZAC.ZACFile App { get { return Get<ZAC.ZACFile>("zacFile"); } }

        private void Open(string tag)
        {
            TreeView tvw = Get<TreeView>("tvwMain");
            // First throws when no node carries the tag; tags compare as strings.
            TreeNode node = Nodes(tvw.Nodes).First(n => (string)n.Tag == tag);
            tvw.SelectedNode = node;
        }
        private static System.Collections.Generic.IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            // Parents come before their children, depth first.
            foreach (TreeNode n in nodes)
            {
                yield return n;
                foreach (TreeNode c in Nodes(n.Nodes))
                    yield return c;
            }
        }

        // Types text into the value cell of the grid row named name, a key at a time, and leaves the cell.
        private static void Edit(DataGridView grid, string name, string text)
        {
            // Column 0 holds the setting's name and column 1 its value.
            DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[0].Value == name);
            grid.CurrentCell = row.Cells[1];
            Assert.True(grid.BeginEdit(true));
            // The editor gets growing prefixes, "1", "1.", "1.C" up to "1.Count", so checks on
            // each keystroke see partial input.
            for (int i = 1; i <= text.Length; i++)
                grid.EditingControl.Text = text.Substring(0, i);
            // EndEdit must commit the cell, or the edit fails here.
            Assert.True(grid.EndEdit());
        }
        private static string Value(DataGridView grid, string name)
        {
            return (string)grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[0].Value == name).Cells[1].Value;
        }

        private ZAC.ZACFile SavedAndReopened(bool marked = true)
        {
            // With marked true an edit must have left ZAC_SaveFile false; the dialog test passes
            // false and expects true.
            Assert.NotEqual(marked, Get<bool>("ZAC_SaveFile"));
            Assert.True(zac.SaveZAC_ToFile(App));
            ZAC.ZACFile back = new ZAC.ZACFile();
            Assert.True(zac.LoadZAC_ToZAC(file, ref back));
            return back;
        }

        private string Text(byte[] data)
        {
            // Decodes the prompt as frmMain's own PromptText does.
            return (string)Call("PromptText", data);
        }

        [Fact]
        public void StartUpPromptEditedInTheGridIsSaved()
        {
            Open("1");
            DataGridView grid = Get<DataGridView>("grdStartUp");
            // Grid names count from 1 while the arrays count from 0, so
            // "startup.prompt[1].data[1]" is stored in prompt[0].data[0].
            Assert.Equal("1.Collect", Value(grid, "startup.prompt[1].data[1]"));

            Edit(grid, "startup.prompt[1].data[1]", "1.Count");
            Edit(grid, "startup.start_form", "3");

            ZAC.ZACFile back = SavedAndReopened();
            Assert.Equal("1.Count", Text(back.startup.prompt[0].data[0]));
            Assert.Equal(3, back.startup.start_form);
        }

        [Fact]
        public void SettingsPageStoresInterfacesAndTheGridTabs()
        {
            Open("2");
            // Per the assertions below, index 0 in the download box and index 2 in the upload box
            // are both stored as 2.
            Get<ComboBox>("cbxInit_DnInterface").SelectedIndex = 0;
            Get<ComboBox>("cbxInit_UpInterface").SelectedIndex = 2;
            Get<TextBox>("txtInit_UpDialNumber").Text = "5551234";
            Get<TextBox>("txtInit_DnDialNumber").Text = "5559876";
            Edit(Get<DataGridView>("grdSecurity"), "security.Password10", "4321");
            Edit(Get<DataGridView>("grdInitial"), "initial.Backlight", "1");
            Edit(Get<DataGridView>("grdDataFile"), "data_file[2].filename", "STOCK");

            ZAC.ZACFile back = SavedAndReopened();
            Assert.Equal(2, back.initial.Upload_Interface);
            Assert.Equal(2, back.initial.Download_Interface);
            Assert.Equal("5551234", Text(back.initial.Upload_DialNumber));
            Assert.Equal("5559876", Text(back.initial.Download_DialNumber));
            Assert.Equal("4321", Text(back.security.Password10));
            Assert.Equal(1, back.initial.Backlight);
            Assert.Equal("STOCK", Text(back.data_file[1].filename));
        }

        [Fact]
        public void BarcodePageEditsLaserAnd2DSettings()
        {
            Open("201");
            DataGridView grid = Get<DataGridView>("grdCCD");
            string before = Value(grid, "symbology.Code39.Enable");
            // The value is flipped, so the edit changes it whatever it was before.
            Edit(grid, "symbology.Code39.Enable", before == "1" ? "0" : "1");
            Edit(grid, "ccd.Scan_Mode", "2");
            Edit(Get<DataGridView>("grd2D"), "_2d.QR.Enable.value", "1");

            ZAC.ZACFile back = SavedAndReopened();
            Assert.Equal(before == "1" ? 0 : 1, back.symbology.Code39.Enable);
            Assert.Equal(2, back.ccd.Scan_Mode);
            Assert.Equal(1, back._2d.QR.Enable.value);
        }

        [Fact]
        public void WrongValueIsPutBackAndNotStored()
        {
            Open("400");
            DataGridView grid = Get<DataGridView>("grdLookup");
            Edit(grid, "lookup[1].number_of_field", "3");
            // 300 is refused and the cell goes back to 3, the only value stored.
            Edit(grid, "lookup[1].number_of_field", "300");
            Edit(grid, "lookup[1].length", "abc");

            Assert.Equal("3", Value(grid, "lookup[1].number_of_field"));
            // "abc" is refused and the cell shows the stored length again.
            Assert.Equal(App.lookup[0].length.ToString(), Value(grid, "lookup[1].length"));
            Assert.Equal(3, SavedAndReopened().lookup[0].number_of_field);
        }

        [Fact]
        public void MenuPageEditsTheChosenMenu()
        {
            Open("302");
            Edit(Get<DataGridView>("grdMenu"), "menu[3].item[2].prompt", "2.Stock");
            Assert.Equal("2.Stock", Text(SavedAndReopened().menu[2].item[1].prompt));
        }

        // Clicks the cell of lvwForm at row, column as a user does: mouse press, then click.
        private void ClickCell(int row, int column)
        {
            ListView lvw = Get<ListView>("lvwForm");
            // x lands 5 pixels inside the column, after the widths of all columns to its left; y
            // lands 3 pixels below the item's top.
            int x = lvw.Columns.Cast<ColumnHeader>().Take(column).Sum(c => c.Width) + 5;
            int y = lvw.Items[row].Bounds.Top + 3;
            Call("lvwForm_MouseDown", lvw, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
            Call("lvwForm_Click", lvw, EventArgs.Empty);
        }

        [Fact]
        public void FormItemEditedThroughTheListEditors()
        {
            Open("501");
            ClickCell(0, 1);
            ComboBox type = Get<ComboBox>("cbxForm_DataType");
            // Clicking the type column must show the type combo box over the cell.
            Assert.True(type.Visible);
            type.SelectedItem = "Integer";
            ClickCell(0, 2);
            TextBox prompt = Get<TextBox>("txtForm_Prompt");
            prompt.Text = "QTY";
            // Enter commits the prompt text to the item.
            Call("txtForm_Prompt_KeyDown", prompt, new KeyEventArgs(Keys.Enter));
            ClickCell(0, 5);
            Get<ComboBox>("cbxForm_Max").SelectedItem = "12";

            ListViewItem shown = Get<ListView>("lvwForm").Items[0];
            Assert.Equal(new[] { "Integer", "QTY", "12" }, new[] { shown.SubItems[1].Text, shown.SubItems[2].Text, shown.SubItems[5].Text });
            ZAC.ZACFile back = SavedAndReopened();
            // "Integer" is stored as data type 2.
            Assert.Equal(2, back.form[1].item[0].data_type);
            Assert.Equal("QTY", Text(back.form[1].item[0].prompt));
            Assert.Equal(12, back.form[1].item[0].max);
        }

        [Fact]
        public void NilItemLeavesItsCellsAlone()
        {
            Open("501");
            App.form[1].item[7].data_type = 0;
            // Refreshes the list so row 7 shows the item with no data type.
            Call("LvwForm_Celltings", false, false);
            ClickCell(7, 2);
            Assert.False(Get<TextBox>("txtForm_Prompt").Visible);
            // Row 7's detail button is btnMore8, which stays disabled for an item of data type 0.
            Assert.False(Get<Button>("btnMore8").Enabled);
        }

        [Theory]
        [InlineData(2, "frmMore", "item[1].max_length", "9")]
        [InlineData(7, "frmLookup", "item[1].acc_base", "100")]
        [InlineData(16, "frmShowTime", "stamp.date_separator", "47")]
        public void DetailDialogOfTheItemTypeEditsTheItem(byte dataType, string dialog, string name, string value)
        {
            Open("500");
            App.form[0].item[0].data_type = dataType;
            Call("LvwForm_Celltings", false, false);
            string shown = null;
            // The timer ticks on the UI thread while the dialog runs, finds the dialog by its type
            // name, edits its first grid and closes it.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form dlg = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == dialog);
                // Keeps ticking every 50 ms until the dialog has opened.
                if (dlg == null)
                    return;
                timer.Stop();
                DataGridView grid = dlg.Controls.OfType<DataGridView>().First();
                Edit(grid, name, value);
                shown = Value(grid, name);
                dlg.Close();
            };
            timer.Start();
            // Returns after the tick has closed the dialog, so shown is set by the time it is
            // checked.
            Get<Button>("btnMore1").PerformClick();
            timer.Dispose();

            Assert.Equal(value, shown);
            // Passing false expects ZAC_SaveFile to be true after an edit made in the dialog.
            ZAC.ZACFile back = SavedAndReopened(false);
            ZAC.FORM_ITEM item = back.form[0].item[0];
            // Each dialog stores a different field: max_length for frmMore, acc_base for
            // frmLookup, and the form's stamp.date_separator for frmShowTime.
            Assert.Equal(value, dialog == "frmMore" ? item.max_length.ToString() : dialog == "frmLookup" ? item.acc_base.ToString() : back.form[0].stamp.date_separator.ToString());
        }
    }
}
