/*
 * Builds the main window's editing pages and defines PageGrid, the name/value grid that most of
 * them use. InitializePages creates the controls once. The *_Initialize methods then attach each
 * grid's Edited event to a handler that marks the file as changed. Each Load method clears a grid
 * and adds rows whose getter and setter lambdas reach into a part of zacFile. PageGrid walks that
 * part's arrays and structures by reflection down to single values, writes every edit straight
 * back through those lambdas and raises Edited. The form page instead shows its eight items in
 * lvwForm, which LvwForm_Celltings redraws after each change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using static RenraTro.ZAC;

namespace RenraTro
{
    public partial class frmMain : Form
    {
        #region page controls
        private ListView lvwForm;
        private ComboBox cbxForm_DataType;
        private ComboBox cbxForm_InputType;
        private ComboBox cbxForm_Min;
        private ComboBox cbxForm_Max;
        private ComboBox cbxForm_Variables;
        private TextBox txtForm_Prompt;
        private RadioButton rdoForm_Stamp_0;
        private RadioButton rdoForm_Stamp_1;
        private Panel panFormItems;
        private Panel panFormMore;
        private Button btnMore1;
        private Button btnMore2;
        private Button btnMore3;
        private Button btnMore4;
        private Button btnMore5;
        private Button btnMore6;
        private Button btnMore7;
        private Button btnMore8;
        /// <summary>
        /// Holds the current form's own values; its items and stamp are left to lvwForm and the two
        /// radio buttons.
        /// </summary>
        private PageGrid grdForm;
        private PageGrid grdStartUp;
        private Panel panInit;
        private ComboBox cbxInit_UpInterface;
        private ComboBox cbxInit_DnInterface;
        private TextBox txtInit_UpDialNumber;
        private TextBox txtInit_DnDialNumber;
        private TextBox txtInit_BT_MAC;
        private TextBox txtInit_BT_PIN;
        private TextBox txtInit_set_BT_MAC;
        private Button btnSendBTsettings;
        private TabControl tbcSetting;
        private PageGrid grdInitial;
        private GroupBox gbxInit_Keypad;
        private PageGrid grdFuncKey;
        private PageGrid grdSecurity;
        private PageGrid grdDataFile;
        private TabControl tbcSymbology;
        private PageGrid grdCCD;
        private PageGrid grd2D;
        private PageGrid grdMenu;
        private PageGrid grdLookup;
        private PageGrid grdMenus;
        private PageGrid grdLookups;
        private PageGrid grdForms;
        private int X_Axis = 0;                     //x of the last mouse press in lvwForm
        private ListViewItem selectedItem = null;   //row of lvwForm that press hit
        #endregion

        /// <summary>
        /// Builds the controls that sit on the editing pages and puts them into the page panels.
        /// Every page other than the form page is a name/value grid over its part of zacFile.
        /// </summary>
        private void InitializePages()
        {
            // Form page: the item list with its in-place editors, the detail buttons beside it,
            // the stamp choice above it and the form's own values below it. The editors lie over
            // the list as its siblings; lvwForm sits at 0,0, so the list's coordinates place them.
            lvwForm = new ListView();
            lvwForm.View = View.Details;
            lvwForm.FullRowSelect = true;
            lvwForm.GridLines = true;
            lvwForm.HideSelection = false;
            lvwForm.MultiSelect = false;
            lvwForm.Dock = DockStyle.Fill;
            lvwForm.SmallImageList = new ImageList();
            // The row height of a details ListView follows its small image height, so this
            // 1-pixel-wide image makes every row 28 pixels high, the same height as the More
            // buttons.
            lvwForm.SmallImageList.ImageSize = new Size(1, 28);
            lvwForm.Columns.Add("No.", 40);
            lvwForm.Columns.Add("Data Type", 120);
            lvwForm.Columns.Add("Prompt", 170);
            lvwForm.Columns.Add("Input", 80);
            lvwForm.Columns.Add("Min", 50);
            lvwForm.Columns.Add("Max", 50);
            lvwForm.Columns.Add("Variable", 110);
            lvwForm.Name = "lvwForm";
            // MouseDown fires before Click, so lvwForm_MouseDown has already stored the press
            // position and row when lvwForm_Click runs.
            lvwForm.MouseDown += new MouseEventHandler(lvwForm_MouseDown);
            lvwForm.Click += new EventHandler(lvwForm_Click);
            panFormItems = new Panel();
            panFormItems.Dock = DockStyle.Top;
            panFormItems.Height = 250;
            panFormItems.Controls.Add(lvwForm);

            // NewEditor adds each editor to panFormItems, so panFormItems must exist before these
            // calls. The editors start hidden and are brought in front of the list, which was
            // added first.
            cbxForm_DataType = NewEditor("cbxForm_DataType", cbxForm_DataType_SelectedIndexChanged, cbxForm_DataType_Leave);
            cbxForm_InputType = NewEditor("cbxForm_InputType", cbxForm_InputType_SelectedIndexChanged, cbxForm_InputType_Leave);
            cbxForm_Min = NewEditor("cbxForm_Min", cbxForm_Min_SelectedIndexChanged, cbxForm_Min_Leave);
            cbxForm_Max = NewEditor("cbxForm_Max", cbxForm_Max_SelectedIndexChanged, cbxForm_Max_Leave);
            cbxForm_Variables = NewEditor("cbxForm_Variables", cbxForm_Variables_SelectedIndexChanged, cbxForm_Variables_Leave);
            txtForm_Prompt = new TextBox();
            txtForm_Prompt.Name = "txtForm_Prompt";
            txtForm_Prompt.Visible = false;
            txtForm_Prompt.TextChanged += new EventHandler(txtForm_Prompt_TextChanged);
            txtForm_Prompt.KeyDown += new KeyEventHandler(txtForm_Prompt_KeyDown);
            txtForm_Prompt.Leave += new EventHandler(txtForm_Prompt_Leave);
            panFormItems.Controls.Add(txtForm_Prompt);
            // Without BringToFront the prompt box would sit behind lvwForm, which was added
            // earlier and fills the panel.
            txtForm_Prompt.BringToFront();

            // panFormMore must be created before NewMoreButton, which adds each button to it.
            panFormMore = new Panel();
            panFormMore.Dock = DockStyle.Right;
            panFormMore.Width = 90;
            // All eight buttons start at the same place. LvwForm_Celltings moves each one beside
            // its row, and Form_Initialize gathers them into btnMore in this order.
            btnMore1 = NewMoreButton(1);
            btnMore2 = NewMoreButton(2);
            btnMore3 = NewMoreButton(3);
            btnMore4 = NewMoreButton(4);
            btnMore5 = NewMoreButton(5);
            btnMore6 = NewMoreButton(6);
            btnMore7 = NewMoreButton(7);
            btnMore8 = NewMoreButton(8);
            // WinForms lays out docked controls from the last one added back to the first, so this
            // Right panel takes its strip first and lvwForm fills what remains. lvwForm therefore
            // stays at 0,0.
            panFormItems.Controls.Add(panFormMore);

            rdoForm_Stamp_0 = new RadioButton();
            rdoForm_Stamp_0.Name = "rdoForm_Stamp_0";
            rdoForm_Stamp_0.Text = "No time stamp";
            rdoForm_Stamp_0.Location = new Point(8, 4);
            rdoForm_Stamp_0.AutoSize = true;
            rdoForm_Stamp_0.CheckedChanged += new EventHandler(rdoForm_Stamp_CheckedChanged);
            rdoForm_Stamp_1 = new RadioButton();
            rdoForm_Stamp_1.Name = "rdoForm_Stamp_1";
            rdoForm_Stamp_1.Text = "Time stamp on each record";
            rdoForm_Stamp_1.Location = new Point(200, 4);
            rdoForm_Stamp_1.AutoSize = true;
            rdoForm_Stamp_1.CheckedChanged += new EventHandler(rdoForm_Stamp_CheckedChanged);
            Panel panStamp = new Panel();
            panStamp.Dock = DockStyle.Top;
            panStamp.Height = 30;
            panStamp.Controls.Add(rdoForm_Stamp_0);
            panStamp.Controls.Add(rdoForm_Stamp_1);

            // Because docking is laid out from the last control added, panStamp takes the top
            // edge, panFormItems goes below it and grdForm fills the rest. Adding them in another
            // order would change the stacking.
            grdForm = new PageGrid();
            panFormEdit.Controls.Add(grdForm);
            panFormEdit.Controls.Add(panFormItems);
            panFormEdit.Controls.Add(panStamp);

            // Start-up page.
            grdStartUp = new PageGrid();
            panStartup.Controls.Add(grdStartUp);

            // Settings page: the interface and Bluetooth controls on top, the rest of the
            // settings in tabs below.
            cbxInit_UpInterface = new ComboBox();
            cbxInit_DnInterface = new ComboBox();
            txtInit_UpDialNumber = new TextBox();
            txtInit_DnDialNumber = new TextBox();
            txtInit_BT_MAC = new TextBox();
            txtInit_BT_PIN = new TextBox();
            txtInit_set_BT_MAC = new TextBox();
            btnSendBTsettings = new Button();
            panInit = new Panel();
            panInit.Dock = DockStyle.Top;
            panInit.Height = 140;
            // AddLabeled puts each label at x and its control 170 pixels to the right. The dial
            // number boxes at x 400 therefore start at 570, which is where btnSendBTsettings is
            // placed.
            AddLabeled(panInit, "Upload interface", cbxInit_UpInterface, "cbxInit_UpInterface", 8, 8, 200);
            AddLabeled(panInit, "Dial number", txtInit_UpDialNumber, "txtInit_UpDialNumber", 400, 8, 180);
            AddLabeled(panInit, "Download interface", cbxInit_DnInterface, "cbxInit_DnInterface", 8, 40, 200);
            AddLabeled(panInit, "Dial number", txtInit_DnDialNumber, "txtInit_DnDialNumber", 400, 40, 180);
            AddLabeled(panInit, "PC MAC", txtInit_BT_MAC, "txtInit_BT_MAC", 8, 72, 200);
            AddLabeled(panInit, "PIN", txtInit_BT_PIN, "txtInit_BT_PIN", 400, 72, 180);
            AddLabeled(panInit, "Reader MAC", txtInit_set_BT_MAC, "txtInit_set_BT_MAC", 8, 104, 200);
            cbxInit_UpInterface.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxInit_DnInterface.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxInit_UpInterface.SelectedIndexChanged += new EventHandler(cbxInit_UpInterface_SelectedIndexChanged);
            cbxInit_DnInterface.SelectedIndexChanged += new EventHandler(cbxInit_DnInterface_SelectedIndexChanged);
            txtInit_UpDialNumber.TextChanged += new EventHandler(txtInit_UpDialNumber_TextChanged);
            txtInit_DnDialNumber.TextChanged += new EventHandler(txtInit_DnDialNumber_TextChanged);
            // Shown only, never typed into.
            txtInit_set_BT_MAC.ReadOnly = true;
            btnSendBTsettings.Name = "btnSendBTsettings";
            btnSendBTsettings.Text = "Send BT settings";
            btnSendBTsettings.Location = new Point(570, 102);
            btnSendBTsettings.Size = new Size(180, 28);
            // Starts disabled; nothing in this method turns it on.
            btnSendBTsettings.Enabled = false;
            btnSendBTsettings.Click += new EventHandler(btnSendBTsettings_Click);
            panInit.Controls.Add(btnSendBTsettings);

            grdInitial = new PageGrid();
            grdFuncKey = new PageGrid();
            gbxInit_Keypad = new GroupBox();
            gbxInit_Keypad.Name = "gbxInit_Keypad";
            gbxInit_Keypad.Text = "Function keys";
            gbxInit_Keypad.Dock = DockStyle.Fill;
            gbxInit_Keypad.Controls.Add(grdFuncKey);
            grdSecurity = new PageGrid();
            grdDataFile = new PageGrid();
            tbcSetting = new TabControl();
            tbcSetting.Dock = DockStyle.Fill;
            tbcSetting.TabPages.Add(NewTab("Initial", grdInitial));
            tbcSetting.TabPages.Add(NewTab("Keypad", gbxInit_Keypad));
            tbcSetting.TabPages.Add(NewTab("Security", grdSecurity));
            tbcSetting.TabPages.Add(NewTab("Data file", grdDataFile));
            panSettings.Controls.Add(tbcSetting);
            // panInit is added after the Fill tab control so that it is docked first and keeps its
            // 140 pixels at the top.
            panSettings.Controls.Add(panInit);

            // Barcode page: CCD/laser symbologies on the first tab, the 2-D reader on the second.
            grdCCD = new PageGrid();
            grd2D = new PageGrid();
            tbcSymbology = new TabControl();
            tbcSymbology.Name = "tbcSymbology";
            tbcSymbology.Dock = DockStyle.Fill;
            tbcSymbology.TabPages.Add(NewTab("CCD / Laser", grdCCD));
            tbcSymbology.TabPages.Add(NewTab("2-D reader", grd2D));
            panSymbology.Controls.Add(tbcSymbology);

            // Menu and lookup pages, and the lists of menus, lookups and forms.
            grdMenu = new PageGrid();
            panMenuEdit.Controls.Add(grdMenu);
            grdLookup = new PageGrid();
            panLookupEdit.Controls.Add(grdLookup);
            grdMenus = new PageGrid();
            panBack_Menu.Controls.Add(grdMenus);
            // One handler serves all three list panels and uses the sender to tell them apart.
            panBack_Menu.VisibleChanged += new EventHandler(panBack_VisibleChanged);
            grdLookups = new PageGrid();
            panBack_LookUp.Controls.Add(grdLookups);
            panBack_LookUp.VisibleChanged += new EventHandler(panBack_VisibleChanged);
            grdForms = new PageGrid();
            panBack_Form.Controls.Add(grdForms);
            panBack_Form.VisibleChanged += new EventHandler(panBack_VisibleChanged);

            // These are static, so every PageGrid, including the detail dialogs, shows and stores
            // byte strings with the window's prompt encoding. They must be set before any grid
            // shows a byte string.
            PageGrid.ToText = PromptText;
            PageGrid.ToBytes = (text, data) => Encoder(text, ref data, false);
        }

        /// <summary>
        /// Creates a hidden drop-down-only editor inside panFormItems, in front of lvwForm, with
        /// its selection and leave handlers attached.
        /// </summary>
        private ComboBox NewEditor(string name, EventHandler changed, EventHandler leave)
        {
            ComboBox cbx = new ComboBox();
            cbx.Name = name;
            cbx.DropDownStyle = ComboBoxStyle.DropDownList;
            cbx.Visible = false;
            cbx.SelectedIndexChanged += changed;
            cbx.Leave += leave;
            panFormItems.Controls.Add(cbx);
            cbx.BringToFront();
            return cbx;
        }

        /// <summary>
        /// row is used only in the button's name. Every button starts disabled at the panel's top,
        /// and all of them share btnMoreEdit_Click.
        /// </summary>
        private Button NewMoreButton(int row)
        {
            Button btn = new Button();
            btn.Name = "btnMore" + row;
            btn.Text = "More...";
            btn.Location = new Point(4, 0);
            btn.Size = new Size(82, 28);
            btn.Enabled = false;
            btn.Click += new EventHandler(btnMoreEdit_Click);
            panFormMore.Controls.Add(btn);
            return btn;
        }

        /// <summary>
        /// Places a label 4 pixels below y so it lines up with the text of its control, which goes
        /// 170 pixels to the right of x. For example, x 8 and y 40 put the label at 8,44 and the
        /// control at 178,40.
        /// </summary>
        private void AddLabeled(Control parent, string text, Control ctl, string name, int x, int y, int width)
        {
            Label lbl = new Label();
            lbl.Text = text;
            lbl.AutoSize = true;
            lbl.Location = new Point(x, y + 4);
            ctl.Name = name;
            ctl.Location = new Point(x + 170, y);
            ctl.Width = width;
            parent.Controls.Add(lbl);
            parent.Controls.Add(ctl);
        }

        /// <summary>
        /// Wraps one control in a new tab page captioned text; the control's own Dock decides how
        /// it fills the page.
        /// </summary>
        private TabPage NewTab(string text, Control ctl)
        {
            TabPage tab = new TabPage(text);
            tab.Controls.Add(ctl);
            return tab;
        }

        #region page initialize
        /// <summary>
        /// Like the other *_Initialize methods, this needs InitializePages to have run first,
        /// because the grid it hooks is created there.
        /// </summary>
        private void StartUp_Initialize()
        {
            grdStartUp.Edited += new EventHandler(Page_Edited);
        }

        private void Initial_Initialize()
        {
            // A list position equals the stored interface code, so SelectedIndex and
            // Upload_Interface or Download_Interface can be swapped directly. The same array fills
            // both boxes.
            string[] items = new string[3] { "0 - Serial", "1 - Bluetooth master", "2 - Bluetooth slave" };
            cbxInit_UpInterface.Items.AddRange(items);
            cbxInit_DnInterface.Items.AddRange(items);
            grdInitial.Edited += new EventHandler(Page_Edited);
        }

        private void FuncKey_Initialize()
        {
            grdFuncKey.Edited += new EventHandler(Page_Edited);
        }

        private void Security_Initialize()
        {
            grdSecurity.Edited += new EventHandler(Page_Edited);
        }

        private void DataFile_Initialize()
        {
            grdDataFile.Edited += new EventHandler(Page_Edited);
        }

        private void CCD_Initialize()
        {
            grdCCD.Edited += new EventHandler(Page_Edited);
        }

        private void Reader2D_Initialize()
        {
            grd2D.Edited += new EventHandler(Page_Edited);
        }

        private void Menu_Initialize()
        {
            grdMenu.Edited += new EventHandler(Page_Edited);
            grdMenus.Edited += new EventHandler(Page_Edited);
        }

        private void Lookup_Initialize()
        {
            grdLookup.Edited += new EventHandler(Page_Edited);
            grdLookups.Edited += new EventHandler(Page_Edited);
        }

        /// <summary>
        /// Fills the lists of the form editors that lvwForm_Click does not fill itself. The input
        /// type list needs its three entries, because lvwForm_Click renames them in place.
        /// </summary>
        private void Form_Initialize()
        {
            // LvwForm_Celltings indexes btnMore by row, so this must run before the first form is
            // loaded.
            btnMore[0] = btnMore1;
            btnMore[1] = btnMore2;
            btnMore[2] = btnMore3;
            btnMore[3] = btnMore4;
            btnMore[4] = btnMore5;
            btnMore[5] = btnMore6;
            btnMore[6] = btnMore7;
            btnMore[7] = btnMore8;
            // Their order matches the input_type codes 0, 1 and 2.
            cbxForm_InputType.Items.AddRange(new object[3] { "Reader", "Keypad", "Both" });
            // Entry i holds the text of i, so in both lists the index of an entry equals the value
            // 0 to 99 it shows.
            for (int i = 0; i < 100; i++)
            {
                cbxForm_Min.Items.Add(i.ToString());
                cbxForm_Max.Items.Add(i.ToString());
            }
            // grdForm gets its own handler because an edited form value can change how lvwForm
            // must be drawn.
            grdForm.Edited += new EventHandler(grdForm_Edited);
            grdForms.Edited += new EventHandler(Page_Edited);
        }
        #endregion

        #region page load
        private void LoadStartUp()
        {
            grdStartUp.Clear();
            // Produces one row per field, named like "startup.fieldname"; no filter is applied.
            grdStartUp.Add("startup", typeof(STARTUP), () => zacFile.startup, v => zacFile.startup = (STARTUP)v, null);
        }

        /// <summary>
        /// The interface boxes are set download side first: the upload box mirrors a nonzero
        /// choice to the download side, so the upload value is the one that wins.
        /// </summary>
        private void LoadSetting()
        {
            // A code beyond the list leaves the box's current selection as it is, rather than
            // throwing.
            if (zacFile.initial.Download_Interface < cbxInit_DnInterface.Items.Count)
                cbxInit_DnInterface.SelectedIndex = zacFile.initial.Download_Interface;
            if (zacFile.initial.Upload_Interface < cbxInit_UpInterface.Items.Count)
                cbxInit_UpInterface.SelectedIndex = zacFile.initial.Upload_Interface;
            // The dial number is stored as fixed-length ASCII bytes padded with NULs; only the
            // text before the first NUL is shown.
            txtInit_UpDialNumber.Text = Encoding.ASCII.GetString(zacFile.initial.Upload_DialNumber).Split('\0')[0];
            txtInit_DnDialNumber.Text = Encoding.ASCII.GetString(zacFile.initial.Download_DialNumber).Split('\0')[0];

            grdInitial.Clear();
            // The interface codes and dial numbers already have their own controls above the tabs,
            // so the grid leaves them out.
            grdInitial.Add("initial", typeof(INITIAL), () => zacFile.initial, v => zacFile.initial = (INITIAL)v, n => !n.EndsWith("_Interface") && !n.EndsWith("_DialNumber"));
            grdFuncKey.Clear();
            grdFuncKey.Add("function_key", typeof(FUNCTION_KEY), () => zacFile.function_key, v => zacFile.function_key = (FUNCTION_KEY)v, null);
            grdSecurity.Clear();
            grdSecurity.Add("security", typeof(SECURITY), () => zacFile.security, v => zacFile.security = (SECURITY)v, null);
            grdDataFile.Clear();
            grdDataFile.Add("save_collect_data", typeof(byte), () => zacFile.save_collect_data, v => zacFile.save_collect_data = (byte)v, null);
            // An array needs no setter: each element is written back through the array itself.
            grdDataFile.Add("data_file", typeof(DATAFILE[]), () => zacFile.data_file, null, null);
        }

        private void LoadBarcode()
        {
            grdCCD.Clear();
            grdCCD.Add("symbology", typeof(Symbology), () => zacFile.symbology, v => zacFile.symbology = (Symbology)v, null);
            grdCCD.Add("ccd", typeof(Barcode), () => zacFile.ccd, v => zacFile.ccd = (Barcode)v, null);
            grd2D.Clear();
            // Fields whose names end in .addr are not shown.
            grd2D.Add("_2d", typeof(_2D_SETTINGS), () => zacFile._2d, v => zacFile._2d = (_2D_SETTINGS)v, n => !n.EndsWith(".addr"));
        }

        private void LoadZAC_Menu(int index)
        {
            // idxMenu records which menu the page is editing. The row names count from 1, so index
            // 0 shows as "menu[1]".
            idxMenu = index;
            grdMenu.Clear();
            grdMenu.Add("menu[" + (index + 1) + "]", typeof(MENU), () => zacFile.menu[index], v => zacFile.menu[index] = (MENU)v, null);
        }

        private void LoadZAC_Lookup(int index)
        {
            idxLookup = index;
            grdLookup.Clear();
            grdLookup.Add("lookup[" + (index + 1) + "]", typeof(LOOKUP), () => zacFile.lookup[index], v => zacFile.lookup[index] = (LOOKUP)v, null);
        }

        private void LoadZAC_Form(int index)
        {
            idxForm = index;
            // Clearing the current item and row stops a later click or edit from acting on an item
            // of the form shown before.
            idxFormItem = -1;
            selectedItem = null;
            rdoForm_Stamp_0.Checked = (zacFile.form[index].stamp_index == 0);
            rdoForm_Stamp_1.Checked = (zacFile.form[index].stamp_index != 0);
            grdForm.Clear();
            // The items and stamp_index are edited through lvwForm and the radio buttons, so the
            // grid leaves them out. Names such as "form[2].item[3].prompt" contain ".item[" and
            // are skipped.
            grdForm.Add("form[" + (index + 1) + "]", typeof(FORM), () => zacFile.form[index], v => zacFile.form[index] = (FORM)v, n => !n.Contains(".item[") && !n.EndsWith(".stamp_index"));
            // Builds the eight rows afresh without marking the file as changed, since loading is
            // not an edit.
            LvwForm_Celltings(false, true);
        }

        /// <summary>
        /// Pages 3, 4 and 5 list every menu, lookup and form by the values that tell them apart.
        /// </summary>
        private void panBack_VisibleChanged(object sender, EventArgs e)
        {
            // Refills only when a panel becomes visible, so the list reflects edits made on other
            // pages meanwhile. When no file is loaded (zacFile.form is null), nothing is done.
            if (!((Panel)sender).Visible || zacFile.form == null)
                return;
            if (sender == panBack_Menu)
            {
                grdMenus.Clear();
                // Keeps only names like "menu[4].caption", which gives one row per menu.
                grdMenus.Add("menu", typeof(MENU[]), () => zacFile.menu, null, n => n.EndsWith(".caption"));
            }
            else if (sender == panBack_LookUp)
            {
                grdLookups.Clear();
                // Keeps each lookup's own number_of_field and length rows. The same names inside
                // its items are dropped by the ".item[" test.
                grdLookups.Add("lookup", typeof(LOOKUP[]), () => zacFile.lookup, null, n => !n.Contains(".item[") && (n.EndsWith(".number_of_field") || n.EndsWith(".length")));
            }
            else
            {
                grdForms.Clear();
                // One row per form: the prompt of its first item.
                grdForms.Add("form", typeof(FORM[]), () => zacFile.form, null, n => n.EndsWith(".item[1].prompt"));
            }
        }
        #endregion

        #region form page
        /// <summary>
        /// Redraws the rows of lvwForm from zacFile.form[idxForm]; rebuild first makes the eight
        /// rows. Cells the item's data type has no use for are drawn gray, which makes
        /// lvwForm_Click leave them alone. changed marks the file as edited.
        /// </summary>
        private void LvwForm_Celltings(bool changed, bool rebuild)
        {
            // Portuguese names are used only for this project and only when the language box reads
            // Português.
            bool pt = (proj_alias == PROJ_NAME.PRIRIRO && cbxLanguage.Text == "Português");
            // Both arrays are indexed by data_type, so entry order must follow the type codes; for
            // example code 9 is Prompt and 13 is Pause.
            string[] types = pt ? new string[19] { "Nada", "Texto", "Inteiro", "Real", "Letra", "Auto [+/-]", "Boolean", "Arq.Tab", "Dado fixo", "Prompt", "Contador", "Passar adiante", "Extensão", "Pausa", "Alfanumérico", "MSQI", "Data", "Hora", "Acumulador" }
                                : new string[19] { "Nil", "Text", "Integer", "Real", "Letter", "Auto [+/-]", "Boolean", "Lookup", "Fixed Data", "Prompt", "Counter", "Passdown", "Extension", "Pause", "Alphmeric", "MSQI", "Date", "Time", "Accumulator" };
            string[] inputs = pt ? new string[3] { "Leitor", "Teclado", "Ambos" } : new string[3] { "Reader", "Keypad", "Both" };

            // Rebuilding makes eight rows, each with an empty cell for every column.
            // UseItemStyleForSubItems is turned off so each cell can take its own color.
            if (rebuild)
            {
                lvwForm.Items.Clear();
                for (int i = 0; i < 8; i++)
                {
                    ListViewItem row = new ListViewItem((i + 1).ToString());
                    row.UseItemStyleForSubItems = false;
                    for (int j = 1; j < lvwForm.Columns.Count; j++)
                        row.SubItems.Add("");
                    lvwForm.Items.Add(row);
                }
            }

            for (int i = 0; i < lvwForm.Items.Count; i++)
            {
                // Row i shows item i, so every form must have at least eight items and btnMore
                // must have eight entries.
                FORM_ITEM item = zacFile.form[idxForm].item[i];
                ListViewItem row = lvwForm.Items[i];
                byte dt = item.data_type;
                // A code outside the table shows as its number instead of throwing.
                row.SubItems[1].Text = dt < types.Length ? types[dt] : dt.ToString();
                row.SubItems[2].Text = PromptText(item.prompt);
                row.SubItems[3].Text = item.input_type < inputs.Length ? inputs[item.input_type] : item.input_type.ToString();
                row.SubItems[4].Text = item.min.ToString();
                row.SubItems[5].Text = item.max.ToString();
                row.SubItems[6].Text = VariableText(item.variable, zacFile.form[idxForm].lookup != 0, pt);

                // Nil uses nothing; Prompt and Pause show their prompt only; the fixed-length
                // types have no Min and Max.
                int firstGray = 7;
                // For example, data_type 9 sets firstGray to 3, so the prompt stays black while
                // input, min, max and variable turn gray. A type such as 1 leaves firstGray at 7,
                // and only the Boolean, Counter, Date and Time check below can gray its Min and
                // Max.
                if (dt == 0)
                    firstGray = 2;
                else if (dt == 9 || dt == 13)
                    firstGray = 3;
                for (int j = 2; j < 7; j++)
                {
                    bool gray = (j >= firstGray) || ((j == 4 || j == 5) && (dt == (byte)tCIB_TYPE.BOOLEAN || dt == (byte)tCIB_TYPE.COUNTER || dt == (byte)tCIB_TYPE.DATE || dt == (byte)tCIB_TYPE.TIME));
                    row.SubItems[j].ForeColor = gray ? Color.Gray : Color.Black;
                }

                // An item of type Nil has no details to open.
                btnMore[i].Enabled = (dt != 0);
                // row.Bounds is in lvwForm's client coordinates, while the button sits in
                // panFormMore, whose top matches the list's outer edge. Adding half of the border
                // thickness aligns them; for example a list 4 pixels taller than its client area
                // gives an offset of 2.
                btnMore[i].Top = row.Bounds.Top + (lvwForm.Height - lvwForm.ClientSize.Height) / 2;
                btnMore[i].Height = row.Bounds.Height;
            }

            // While Setting is true, redraws caused by loading are not counted as edits.
            if (changed && !Setting)
                ZAC_Chenged(false);
        }

        /// <summary>
        /// Names a variable code the way cbxForm_Variables_SelectedIndexChanged stores it: 1..8
        /// plain, 9..16 set (or -Field), 17..24 get and set (or +Field).
        /// </summary>
        private string VariableText(byte v, bool lookup, bool pt)
        {
            // The Portuguese word carries its own trailing space; the English "Field" is joined to
            // the number directly.
            string nil = pt ? "Nada" : "Nil";
            string field = pt ? "Campo " : "Field";
            // Zero shows as Nil, and a code above 24 shows as its number.
            if (v == 0 || v > 24)
                return v == 0 ? nil : v.ToString();
            // For example, code 10 on a form with a lookup gives "-Field2", because (10 - 1) % 8 +
            // 1 is 2.
            if (lookup)
                return (v <= 8 ? "" : v <= 16 ? "-" : "+") + field + ((v - 1) % 8 + 1);
            // Without a lookup, 10 gives "set v2" and 17 gives "get&set v1".
            return (v <= 8 ? "get v" : v <= 16 ? "set v" : "get&set v") + ((v - 1) % 8 + 1);
        }

        /// <summary>
        /// Records the click position and row for lvwForm_Click, which runs after this.
        /// </summary>
        private void lvwForm_MouseDown(object sender, MouseEventArgs e)
        {
            ListViewItem item = lvwForm.GetItemAt(e.X, e.Y);
            // The x position is kept even when the press hits no row, while selectedItem and
            // idxFormItem keep the last row that was hit.
            X_Axis = e.X;
            if (item == null)
                return;
            selectedItem = item;
            idxFormItem = item.Index;
        }

        private void rdoForm_Stamp_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio buttons fire when the choice moves. Only the one that became checked
            // acts, so the file is marked once.
            if (Setting || idxForm < 0 || !((RadioButton)sender).Checked)
                return;
            // The first button stores 0 and the second stores 1.
            zacFile.form[idxForm].stamp_index = (byte)(sender == rdoForm_Stamp_0 ? 0 : 1);
            ZAC_Chenged(false);
        }

        private void grdForm_Edited(object sender, EventArgs e)
        {
            // Redraws the existing rows so type-dependent graying and the More buttons follow the
            // edit, and marks the file as changed.
            LvwForm_Celltings(true, false);
        }
        #endregion

        private void Page_Edited(object sender, EventArgs e)
        {
            // Setting is true while pages are being filled, so loading a page never counts as an
            // edit.
            if (!Setting)
                ZAC_Chenged(false);
        }

        /// <summary>
        /// Text of a prompt: the bytes up to the first NUL, read as Encoder writes them.
        /// </summary>
        private string PromptText(byte[] data)
        {
            // Text that holds no NUL is returned whole.
            string text = CodingEncoding(encode_type).GetString(data);
            int n = text.IndexOf('\0');
            return n >= 0 ? text.Substring(0, n) : text;
        }
    }

    /// <summary>
    /// A name/value grid over one part of the application: one row per number, flag or byte
    /// string, found by walking the part's structures, arrays and lists. An edited value is
    /// written back into the part at once; a value that does not fit is put back as it was.
    /// Byte strings holding control bytes are shown and edited as hex.
    /// </summary>
    internal class PageGrid : DataGridView
    {
        /// <summary>
        /// Shared by every grid. ToText turns a byte string into display text, and ToBytes writes
        /// text into a byte buffer of fixed length.
        /// </summary>
        public static Func<byte[], string> ToText;
        public static Action<string, byte[]> ToBytes;
        public event EventHandler Edited;

        /// <summary>
        /// One bound leaf value. A row's index in the grid equals its index in fields, because rows
        /// are only appended or all cleared, and they cannot be sorted.
        /// </summary>
        private class Field
        {
            public Type type;
            public Func<object> get;
            public Action<object> set;
            /// <summary>
            /// Decided once, when the row is added, from the bytes present at that time; an edit
            /// does not switch a field between text and hex.
            /// </summary>
            public bool hex;
        }
        private List<Field> fields = new List<Field>();
        /// <summary>
        /// True while the grid writes cells itself, so those writes are not taken for user edits.
        /// </summary>
        private bool filling = false;
        private string editStart;   //the cell's text when the edit of row editRow began
        /// <summary>
        /// -1 when no edit is under way.
        /// </summary>
        private int editRow = -1;

        public PageGrid()
        {
            Dock = DockStyle.Fill;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            RowHeadersVisible = false;
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            Columns.Add("colName", "Name");
            Columns.Add("colValue", "Value");
            // Names are shown only; values are edited in the second column.
            Columns[0].ReadOnly = true;
            // Rows stand in the order of fields: they are not sorted.
            Columns[0].SortMode = Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
            CellBeginEdit += new DataGridViewCellCancelEventHandler(PageGrid_CellBeginEdit);
            CellValueChanged += new DataGridViewCellEventHandler(PageGrid_CellValueChanged);
            EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(PageGrid_EditingControlShowing);
        }

        public void Clear()
        {
            // Row removal can raise cell events, which must not be stored.
            filling = true;
            Rows.Clear();
            fields.Clear();
            filling = false;
        }

        /// <summary>
        /// Adds the rows of one value named name; keep, when given, picks rows by their full name.
        /// set writes a changed value type back to where get read it; arrays need none.
        /// </summary>
        public void Add(string name, Type type, Func<object> get, Action<object> set, Func<string, bool> keep)
        {
            // byte[] is an IList too, but it is treated as a single leaf value rather than being
            // split into bytes.
            if (type != typeof(byte[]) && typeof(IList).IsAssignableFrom(type))
            {
                IList list = (IList)get();
                // Only arrays and single-argument generic lists are expected here.
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                for (int i = 0; list != null && i < list.Count; i++)
                {
                    // Copying the loop index keeps each lambda tied to its own element. Every
                    // getter calls get() again, so it sees whatever list the parent holds at that
                    // moment.
                    int k = i;
                    Add(name + "[" + (k + 1) + "]", element, () => ((IList)get())[k], v => ((IList)get())[k] = v, keep);
                }
            }
            else if (type.IsValueType && !type.IsPrimitive && !type.IsEnum)
            {
                // Structure fields are named like "initial.field" and recurse, so nested
                // structures and arrays become leaf rows with full dotted names.
                foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    FieldInfo fi = f;
                    // get() returns a boxed copy. SetValue changes that box, and set writes the
                    // whole box back to the parent, so a structure inside an array or another
                    // structure is updated at every level.
                    Add(name + "." + f.Name, f.FieldType, () => fi.GetValue(get()), v => { object o = get(); fi.SetValue(o, v); set(o); }, keep);
                }
            }
            else if (keep == null || keep(name))
            {
                Field field = new Field();
                field.type = type;
                field.get = get;
                field.set = set;
                // The hex choice looks only at the bytes before the first NUL. For example, 41 01
                // 00 has 01 below 0x20 and is shown as hex, while 41 42 00 is shown as text.
                byte[] data = get() as byte[];
                if (data != null)
                {
                    int n = Array.IndexOf(data, (byte)0);
                    for (int i = 0; i < (n < 0 ? data.Length : n); i++)
                        field.hex |= data[i] < 0x20;
                }
                fields.Add(field);
                filling = true;
                int row = Rows.Add(name, Show(field));
                // A string field is display-only; numbers, enums, flags and byte strings can be
                // edited.
                Rows[row].Cells[1].ReadOnly = (type == typeof(string));
                filling = false;
            }
        }

        /// <summary>
        /// Rows of the named fields of one form item, written straight into the item array that
        /// zacFile shares with the application it was copied from.
        /// </summary>
        public void AddItem(ZAC.ZACFile zacFile, int form, int item, params string[] names)
        {
            // Fields are kept by the part of the name after the first dot, so "item[3].min" is
            // matched against "min".
            ZAC.FORM_ITEM[] items = zacFile.form[form].item;
            Add("item[" + (item + 1) + "]", typeof(ZAC.FORM_ITEM), () => items[item], v => items[item] = (ZAC.FORM_ITEM)v, n => Array.IndexOf(names, n.Substring(n.IndexOf('.') + 1)) >= 0);
        }

        /// <summary>
        /// Makes dialog a detail dialog: this grid above an OK button that closes it.
        /// </summary>
        public static PageGrid Dialog(Form dialog, string title)
        {
            // The grid is added before the OK button, so the button is docked first and holds the
            // bottom 32 pixels while the grid fills the rest.
            PageGrid grid = new PageGrid();
            Button ok = new Button();
            ok.Text = "OK";
            ok.Dock = DockStyle.Bottom;
            ok.Height = 32;
            ok.DialogResult = DialogResult.OK;
            dialog.Text = title;
            dialog.ClientSize = new Size(460, 420);
            dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
            dialog.MaximizeBox = false;
            dialog.MinimizeBox = false;
            dialog.ShowInTaskbar = false;
            dialog.StartPosition = FormStartPosition.CenterScreen;
            // OK is both the accept and the cancel button, so Enter and Esc both close the dialog
            // with OK. Edits have already been stored by then.
            dialog.AcceptButton = ok;
            dialog.CancelButton = ok;
            dialog.Controls.Add(grid);
            dialog.Controls.Add(ok);
            return grid;
        }

        private string Show(Field field)
        {
            // Numbers use invariant formatting so Store can parse them back the same way.
            object value = field.get();
            byte[] data = value as byte[];
            if (data == null)
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            // BitConverter gives "41-01-00", which this turns into "41 01 00", the form Store
            // reads.
            if (field.hex)
                return BitConverter.ToString(data).Replace("-", " ");
            return ToText(data);
        }

        /// <summary>
        /// Writes text into the field of row; false when the text is not a value of its type.
        /// </summary>
        private bool Store(int row, string text)
        {
            Field field = fields[row];
            try
            {
                // A byte string is filled in place. Structures holding it share the same array, so
                // no setter needs to run.
                byte[] data = field.get() as byte[];
                if (data != null)
                {
                    // A fresh zeroed buffer of the same length means short input leaves zeros
                    // after it. For example, "41 42" into four bytes gives 41 42 00 00.
                    byte[] buf = new byte[data.Length];
                    if (field.hex)
                    {
                        string[] hex = text.Split(new char[1] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        // More hex pairs than the field holds are refused instead of being cut
                        // off.
                        if (hex.Length > buf.Length)
                            return false;
                        for (int i = 0; i < hex.Length; i++)
                            buf[i] = Convert.ToByte(hex[i], 16);
                    }
                    else
                        ToBytes(text, buf);
                    // The copy happens only after the whole text has converted, so a bad hex pair
                    // leaves the stored bytes as they were.
                    Array.Copy(buf, data, data.Length);
                }
                else if (field.type.IsEnum)
                    field.set(Enum.Parse(field.type, text));
                else
                    field.set(Convert.ChangeType(text, field.type, CultureInfo.InvariantCulture));
            }
            catch (Exception)
            {
                return false;
            }
            // Edited is raised only after a successful store.
            if (Edited != null)
                Edited(this, EventArgs.Empty);
            return true;
        }

        private void PageGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only user changes to a value cell are handled; writes made while filling and changes
            // to the name column are ignored.
            if (filling || e.RowIndex < 0 || e.ColumnIndex != 1)
                return;
            // Typing stores as it goes: a value that is no value of its type puts back the one the edit began with.
            if (!Store(e.RowIndex, Convert.ToString(Rows[e.RowIndex].Cells[1].Value)) && e.RowIndex == editRow)
                Store(e.RowIndex, editStart);
            // The edit has ended, so a later failed store has no start value to go back to.
            editRow = -1;
            filling = true;
            // Redisplays the stored value in its normal form. For example, a byte field that held
            // 12 and was typed as "3x" stored 3 while typing, failed on "3x" at the end, got 12
            // back, and shows "12" again.
            Rows[e.RowIndex].Cells[1].Value = Show(fields[e.RowIndex]);
            filling = false;
        }

        private void PageGrid_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Keeps the text from before the edit, so a value that does not fit can be put back
            // even after partial input was stored while typing.
            editStart = Convert.ToString(Rows[e.RowIndex].Cells[1].Value);
            editRow = e.RowIndex;
        }

        /// <summary>
        /// Stores while typing too, so a save made before the cell is left has the new value.
        /// </summary>
        private void PageGrid_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // DataGridView reuses its editing controls, so removing the handler before adding it
            // keeps exactly one attached.
            e.Control.TextChanged -= new EventHandler(EditingControl_TextChanged);
            e.Control.TextChanged += new EventHandler(EditingControl_TextChanged);
        }

        private void EditingControl_TextChanged(object sender, EventArgs e)
        {
            // Text that does not yet form a valid value simply fails to store, and the last stored
            // value stays until the cell is left.
            if (!filling && IsCurrentCellInEditMode && CurrentCell.ColumnIndex == 1)
                Store(CurrentCell.RowIndex, ((Control)sender).Text);
        }
    }
}
