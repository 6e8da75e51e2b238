/*
 * Nested structs of ZAC hold one application's configuration: startup prompts, device options,
 * function keys, security, data files, menus, lookups, forms, and two separate sets of barcode
 * settings. ZACFile.Initialize is the entry point. It allocates the top-level arrays when they are
 * null, splits the path into a name and an upper-case extension, then calls Initialize on every
 * nested struct, and each of those allocates and resets its own arrays in turn. Because these are
 * value types, the calls act in place only when made on a field or an array element such as
 * form[i], not on a local copy.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace RenraTro
{
    public partial class ZAC
    {
        public struct FORM_STAMP{
            public byte dt_separate_enable;
            public byte dt_separate;
            public byte year_enable;
            public byte year_format;
            public byte month_enable;
            public byte day_enable;
            public byte date_separator_enable;
            public byte date_separator;
            public byte date_style;
            public byte hour_enable;
            public byte minute_enable;
            public byte second_enable;
            public byte time_separator_enable;
            public byte time_separator;
        }
        /// <summary>
        /// The byte[] fields stay null until Initialize runs, so callers must initialize an item
        /// before indexing prompt, init_value or the other buffers.
        /// </summary>
        public struct FORM_ITEM{
            public byte variable;               //variable label
            public byte data_type;              //0:numeric 1:character
            public byte[] prompt;               //prompt 最後一位固定為NULL
            public byte input_type;             //0: normal entry, 1: accumulator, 2: modifier, 3: barcode, 4: variable, 5:calculator
            public byte min;
            public byte max;
            public byte fix_data_enable;
            public byte fix_data_length;
            public byte aligns;
            public byte init_value_enable;
            public byte[] init_value;
            public byte add_prefix_enable;
            public byte[] add_prefix_code;      //no fixed length, but last bytes are NULL
            public byte add_suffix_enable;
            public byte[] add_suffix_code;      //no fixed length, but last bytes are NULL
            public byte input_mask;
            public byte read_partial_barcode;
            public byte start_position;
            public byte max_length;
            public byte check_leading_enable;
            public byte[] check_leading_code;   //length 6bytes, last byte is NULL
            public byte cdv;
            public byte auto_enter;
            public int acc_base;
            public int acc_number;
            public byte acc_save_field;
            public byte show_time_on_display;
            public byte Compare;
            public byte CompareMatchMessage;
            public byte CompareOperators;       //6: between CompareMin and CompareMax
            /// <summary>
            /// CompareMin and CompareMax are the bounds for operator 6, and each is a two-byte
            /// buffer.
            /// </summary>
            public byte[] CompareMin;
            public byte[] CompareMax;
            /// <summary>
            /// Arrays are allocated only when null, so their contents survive a second call. The
            /// accumulator fields are always reset, to base 0 and number 1, and the compare
            /// fields to 0.
            /// </summary>
            public void Initialize(){
                if(prompt == null){
                    prompt = new byte[21];
                }
                if(init_value == null){
                    init_value = new byte[10];
                }
                if(add_prefix_code == null){
                    add_prefix_code = new byte[10];
                }
                if(add_suffix_code == null){
                    add_suffix_code = new byte[10];
                }
                if(check_leading_code == null){
                    check_leading_code = new byte[6];
                }
                acc_base = 0;
                acc_number = 1;
                acc_save_field = 0;
                show_time_on_display = 0;
                // The compare settings are reset like the accumulator fields, because a reader
                // fills them for some data types only.
                Compare = 0;
                CompareMatchMessage = 0;
                CompareOperators = 0;
                // Unlike the other arrays, CompareMin and CompareMax get new arrays on every call,
                // so bounds set earlier are dropped even though prompt and the code buffers keep
                // their bytes.
                CompareMin = new byte[2];
                CompareMax = new byte[2];
            }
        }
        /// <summary>
        /// Each form owns exactly eight input items and a four-byte fn buffer once Initialize has
        /// run.
        /// </summary>
        public struct FORM{
            public byte font_size;
            public byte esc;
            public byte next;
            public byte record;
            public byte lookup;
            public byte stamp_index;            //index of stamp[] array
            public byte[] fn;
            public FORM_STAMP stamp;
            public FORM_ITEM[] item;
            public byte MSQI;
            
            /// <summary>
            /// Allocation happens only when null, so a second call keeps fn's bytes and every
            /// item's buffers, but still resets each item's accumulator and compare fields.
            /// </summary>
            public void Initialize(){
                if(item == null) {
                    item = new FORM_ITEM[8];
                }
                if(fn == null){
                    fn = new byte[4];
                }
                // The loop is fixed at eight and assumes item holds at least eight entries.
                // item[i] is an array element, so Initialize changes the stored struct and not a
                // copy.
                for(int i = 0; i < 8; i++){
                    item[i].Initialize();
                }
            }
        }
        /// <summary>
        /// prompt is 21 bytes, matching FORM_ITEM.prompt: 20 usable bytes plus the NULL that
        /// FORM_ITEM's comment fixes as the last byte.
        /// </summary>
        public struct MENU_ITEM{
            public byte[] prompt;               //0 to 20 elements
            public byte next;
            public void Initialize(){
                if(prompt == null){
                    prompt = new byte[21];
                }
            }
        }
        /// <summary>
        /// A menu has a 21-byte caption and ten items, and each item has its own 21-byte prompt.
        /// </summary>
        public struct MENU{
            public byte caption_enable;
            public byte font_size;
            public byte[] caption;              //0 to 20 elements.
            public byte esc;
            public byte save_caption;
            public byte save_selected_item;
            public byte pass_down;
            public MENU_ITEM[] item;
        
            /// <summary>
            /// Only null arrays are allocated, so repeated calls keep caption and item prompt
            /// bytes, and the byte settings are never reset here.
            /// </summary>
            public void Initialize(){
                if(item == null){
                    item = new MENU_ITEM[10];
                }

                if(caption == null){
                    caption = new byte[21];
                }

                // The loop is fixed at ten and assumes item holds at least ten entries.
                for(int i = 0; i < 10; i++){
                    item[i].Initialize();
                }
            }
        }

        /// <summary>
        /// The startup block carries a two-byte data delimiter and 41 PROMPT entries, each holding
        /// a name and a list of byte buffers.
        /// </summary>
        public struct STARTUP{
            public byte start_form;
            public byte prompt_fontSize;
            public byte[] data_delimiter;
            public byte browse_fontSize;
            public PROMPT[] prompt;
            /// <summary>
            /// Unlike the other Initialize methods, this one clears prompt contents: every PROMPT
            /// gets an empty list and an empty name, while data_delimiter bytes are kept.
            /// </summary>
            public void Initialize(){
                if(data_delimiter == null){
                    data_delimiter = new byte[2];
                }
                if(prompt == null){
                    prompt = new PROMPT[41];
                }
                // Assumes prompt holds at least 41 entries, as allocated above.
                for(int i = 0; i< 41; i++){
                    prompt[i].Initialize();
                }
            }
        }
        public struct INITIAL{
            public byte Data_Deletion;
            public byte Entry_Options;
            public byte Stay_LCD_ms;
            public byte Key_Click;
            public byte Backlight;
            public byte Backlight_Idle;
            public byte Warning_Beep;
            public byte Good_Read;
            public byte Upload_Interface;
            public byte[] Upload_DialNumber;
            public byte Download_Interface;
            public byte[] Download_DialNumber;
            public byte Baudrate;
            public byte Modem_Speed;
            public byte Corsor_Mode;            //0:Hide 1:Line 2:Block

            /// <summary>
            /// Both dial number buffers are 20 bytes and are allocated only when null. All other
            /// settings keep their values except the cursor mode.
            /// </summary>
            public void Initialize(){
                if(Download_DialNumber == null){
                    Download_DialNumber = new byte[20];
                }

                if(Upload_DialNumber == null){
                    Upload_DialNumber = new byte[20];
                }

                // Per the field comment, value 2 selects the block cursor, so every Initialize
                // call puts the cursor back to block mode.
                Corsor_Mode = 2;
            }
        }
        public struct FUNCTION_KEY{
            public byte enable;
            public byte[] fn;
            /// <summary>
            /// fn is a seven-byte buffer, allocated when null. enable is left unchanged.
            /// </summary>
            public void Initialize(){
                if(fn == null){
                    fn = new byte[7];
                }
            }
        }
        public struct SECURITY{
            public byte[] Password10;
            public byte Settings;
            public byte EditData;
            public byte DeleteData;
            public byte SetDateTime;
            public byte LoadApplication;
            public byte LoadLookupFile;
            public byte KeyClick;
            public byte BarcodeGoodRead;
            public byte MobileLink;
            public byte UploadPort;
            public byte DownloadPort;
            public byte Baudrate;
            public byte Backlight;
            public byte DataDeletion;
            public byte EntryOptions;
            public byte WarningBeep;
            public byte AllowUploadAGX; //added on 2005/09/29
            public byte[] Password5;//added on 2005/12/22

            /// <summary>
            /// The passwords are fixed-size byte buffers of 10 and 5 bytes. They are only
            /// allocated, so existing password bytes and all permission flags survive a repeat
            /// call.
            /// </summary>
            public void Initialize(){
                if(Password10 == null){
                    Password10 = new byte[10];
                }

                if(Password5 == null){
                    Password5 = new byte[5];
                }
            }
        }
        public struct DATAFILE{
            public byte enable;
            public byte[] filename;

            /// <summary>
            /// The filename buffer is 16 bytes and keeps its contents. Only enable is cleared, so a
            /// reinitialized entry is switched off but still names its old file.
            /// </summary>
            public void Initialize(){
                if(filename == null){
                    filename = new byte[16];
                }
                enable = 0;
            }
        }
        /// <summary>
        /// offset and length together describe one field of a lookup record.
        /// </summary>
        public struct LOOKUP_INFO{
            public ushort offset;
            public byte length;
        }
        public struct LOOKUP{
            public byte number_of_field;
            public byte delimiter;
            public byte can_be_uploaded;
            public byte input_no_match;
            public byte record_wrong;
            public byte only_read_data_once;
            public byte trim_space;
            public ushort length;
            public byte key_field;
            public LOOKUP_INFO[] item;

            /// <summary>
            /// Each lookup gets eight field descriptors. Existing descriptors and the byte settings
            /// are left as they are.
            /// </summary>
            public void Initialize(){
                if(item == null){
                    item = new LOOKUP_INFO[8];
                }
            }
        }

        /// <summary>
        /// The Cipher_* structs hold only bytes and no arrays, so they need no Initialize.
        /// Symbology.Initialize never resets them, so they keep whatever values they were given.
        /// </summary>
        public struct Cipher_CODE39{
            public byte Enable;
            public byte STSP;
            public byte VCD;
            public byte TCD;
            public byte FullASCII;
        }
        public struct Cipher_ITALIAN{
            public byte Enable;
            public byte TCD;
        }
        public struct Cipher_FRENCH{
            public byte Enable;
            public byte TCD;
        }
        public struct Cipher_IND25{
            public byte Enable;
            public byte VCD;
            public byte TCD;
            public byte STSP;
            public byte Qualification;
            public byte Max;
            public byte Min;
        }
        public struct Cipher_INTER25{
            public byte Enable;
            public byte VCD;
            public byte TCD;
            public byte STSP;
            public byte Qualification;
            public byte Max;
            public byte Min;
        }
        public struct Cipher_MATRIX{
            public byte Enable;
            public byte VCD;
            public byte TCD;
            public byte STSP;
            public byte Qualification;
            public byte Max;
            public byte Min;
        }
        public struct Cipher_CODABAR{
            public byte Enable;
            public byte STSP;
        }
        public struct Cipher_MSI{
            public byte Enable;
            public byte VCD;
            public byte TCD;
            public byte Qualification;
            public byte Max;
            public byte Min;
        }
        public struct Cipher_PLESSEY{
            public byte Enable;
            public byte ConvertUK;
            public byte TCD;
        }
        public struct Cipher_CODE93{
            public byte Enable;
        }
        public struct Cipher_UPCE{
            public byte Enable;
            public byte Addon2;
            public byte Addon5;
            public byte Convert_UPCA;
            public byte System_Number;
            public byte TCD;
            public byte UPC_E1_Enable;
            public byte UPC_E1_Triple_Check;
        }
        public struct Cipher_EAN8{
            public byte Enable;
            public byte Addon2;
            public byte Addon5;
            public byte ConvertEAN13;
            public byte TCD;
        }
        public struct Cipher_EAN13A{
            public byte Enable;
            public byte Addon2;
            public byte Addon5;
            public byte ISBN;
            public byte ISSN;
            public byte TCD;
            public byte System_Number;
            public byte UPCA_TCD;
            public byte Convert_UPCA_E13;
            public byte GTIN;
        }
        public struct Cipher_TELEPEN{
            public byte Enable;
            public byte Orignal;
        }
        public struct Cipher_GS1_Expand{
            public byte Enable;
            public byte CID;
            public byte AID;
            public byte TCD;
            public byte ECID;
        }
        public struct Cipher_GS1_Limit{
            public byte Enable;
            public byte CID;
            public byte AID;
            public byte TCD;
        }
        public struct Cipher_CODE128{
            public byte Enable;
        }
        public struct Cipher_EAN128{
            public byte Enable;
            public byte CID;
            public byte Separate;
        }
        public struct Cipher_ISBT128{
            public byte Enable;
        }
        public struct Cipher_COOP25{
            public byte Enable;
            public byte VCD;
            public byte TCD;
        }
        /// <summary>
        /// length records how many of the two ID bytes are in use, from 0 to 2.
        /// </summary>
        public struct _CODEID{
            public byte length;
            public byte[] ID;
            /// <summary>
            /// The ID bytes are zeroed even when the array already exists, so the result is always
            /// an empty ID of length 0.
            /// </summary>
            public void Initialize(){
                if(ID == null){
                    ID = new byte[2];
                }
                ID[0] = 0;
                ID[1] = 0;
                length = 0;
            }
            /// <summary>
            /// The length is derived from the bytes, with the second byte checked first. For
            /// example, {0x41, 0} gives 1, {0, 0} gives 0, and {0, 0x42} gives 2 even though the
            /// first byte is zero. ID must be non-null, so Initialize has to run first.
            /// </summary>
            public void ModifyLength(){
                if(ID[1] != 0){
                    length = 2;
                }
                else{
                    if(ID[0] == 0){
                        length = 0;
                    }
                    else{
                        length = 1;
                    }
                }
            }
        }
        /// <summary>
        /// This is the byte-flag barcode configuration. Its codeid table has 16 entries, while
        /// Barcode below keeps a separate bool-based set with its own table.
        /// </summary>
        public struct Symbology{
            public Cipher_CODE39 Code39;
            public Cipher_ITALIAN Italian;
            public Cipher_FRENCH French;
            public Cipher_IND25 Ind25;
            public Cipher_INTER25 Inter25;
            public Cipher_MATRIX Matrix25;
            public Cipher_CODABAR Codabar;
            public Cipher_MSI Msi;
            public Cipher_PLESSEY Plessey;
            public Cipher_CODE93 Code93;
            public Cipher_UPCE Upce;
            public Cipher_EAN8 Ean8;
            public Cipher_EAN13A Ean13a;
            public Cipher_TELEPEN Telepen;
            public Cipher_GS1_Expand Gs1_Expand;
            public Cipher_GS1_Limit Gs1_Limit;
            public Cipher_CODE128 Code128;
            public Cipher_EAN128 Ean128;
            public Cipher_ISBT128 Isbt128;
            public Cipher_COOP25 Coop25;
            public byte Negative_Barcode;
            public byte CodeID_Enable;
            public _CODEID[] codeid;
            /// <summary>
            /// Only the code ID table is touched. The cipher settings, Negative_Barcode and
            /// CodeID_Enable keep their values.
            /// </summary>
            public void Initialize(){
                if(codeid == null){
                    codeid = new _CODEID[16];
                }
                // The loop is fixed at 16 and assumes codeid has at least 16 entries. Each call
                // empties every ID.
                for(int i = 0; i < 16; i++){
                    codeid[i].Initialize();
                }
            }
        }
        /// <summary>
        /// The Barcode settings structs use bool flags plus byte length limits. None has an
        /// Initialize, so new instances start at false and 0.
        /// </summary>
        public struct _UPC{
            public bool UPCA_Enable;
            public bool UPCE_Enable;
            public bool UPCA_LeadingZero;
            public bool UPCA_SendCheckDigit;
            public bool UPCE_LeadingZero;
            public bool UPCE_SendCheckDigit;
        }
        public struct _EAN{
            public bool EAN13_Enable;
            public bool EAN8_Enable;
            public bool EAN13_SendCheckDigit;
            public bool EAN8_SendCheckDigit;
        }
        public struct _UE{
            public bool UPCE2A_Enable;
            public bool UPCA2E13_Enable;
            public bool ISBN_ISSNConversion;
            public bool EAN8_To_EAN13;
            public bool EAN13WithFirst0IDCode;
            public bool EAN13First0CantTransmitted;
            public bool AddOn2;
            public bool AddOn5;
        }
        public struct _CODE39{
            public bool Enable;
            public bool SendStartStopChar;
            public bool CheckDigitVerification;
            public bool SendCheckDigit;
            public bool FullCode39_Enable;
            public bool ITPRConversion;
            public bool ITPR_TransmitAChar;
            public bool ConcatenationEnable;
            public byte Max;
            public byte Min;
        }
        public struct _CODABAR{
            public bool Enable;
            public bool SendStartStopChar;
            public bool SendCheckDigit;
            public bool CheckDigitVerification;
            public byte STSP;
            public byte Max;
            public byte Min;
        }
        public struct _INTERLEAVE25{
            public bool Enable;
            public bool SendCheckDigit;
            public bool CheckDigitVerification;
            public byte Max;
            public byte Min;
            public byte Fix1;
            public byte Fix2;
        }
        public struct _CODE128{
            public bool Enable;
            public bool FNC2_Enable;
            public bool CheckDigitEnable;
            public bool SendCheckDigit;
            public byte Max;
            public byte Min;
        }
        public struct _CODE93{
            public bool Enable;
            public bool CheckDigitEnable;
            public bool SendCheckDigit;
            public byte Max;
            public byte Min;
        }
        public struct _CHINAPOST{
            public bool Enable;
            public byte Max;
            public byte Min;
        }
        public struct _MSI{
            public bool Enable;
            public byte MSI_Flag;
            public byte Max;
            public byte Min;
        }
        public struct _STANDARD25{
            public bool Enable;
            public bool ReadIATAEnable;
            public bool SendCheckDigit;
            public bool CheckDigitVerification;
            public byte Max;
            public byte Min;
        }
        public struct _INDUSTRY25{
            public bool Enable;
            public bool SendCheckDigit;
            public bool CheckDigitVerification;
            public byte Max;
            public byte Min;
        }
        public struct _RSS14{
            public bool Enable;
            public bool Limited_Enable;
            public bool Expanded_Enable;
            public byte RSS14E_Max;
            public byte RSS14E_Min;
        }
        public struct _C11{
            public bool Enable;
            public bool SendCheckDigit;
            public byte OneTwoCheckDigit;
            public bool CheckDigitVerification;
            public byte Max;
            public byte Min;
        }
        public struct _MATRIX25{
            public bool Enable;
            public bool SendCheckDigit;
            public bool CheckDigitVerification;
            public byte Max;
            public byte Min;
        }
        public struct _TELEPEN{
            public bool Enable;
            public bool Mode;
            public byte Max;
            public byte Min;
        }
        /// <summary>
        /// text is a ten-byte buffer and length counts how many of its bytes are meaningful.
        /// </summary>
        public struct _CHARACTER{
            public byte length;
            public byte[] text;
            /// <summary>
            /// Existing text bytes are kept and only length is reset to 0, so the text reads as
            /// empty without being cleared.
            /// </summary>
            public void Initialize(){
                if(text == null){
                    text = new byte[10];
                }
                length = 0;
            }
        }
        /// <summary>
        /// Barcode holds the bool-based scanner settings, a code ID table sized by the caller, and
        /// two text entries.
        /// </summary>
        public struct Barcode{
            public _EAN ean;
            public _UPC upc;
            public _UE ue;
            public _CODE39 code39;
            public _CODABAR codabar;
            public _INTERLEAVE25 interleave25;
            public _CODE128 code128;
            public _CODE93 code93;
            public _CHINAPOST chinapost;
            public _MSI msi;
            public _STANDARD25 standard25;
            public _INDUSTRY25 industry25;
            public _RSS14 rss14;
            public _C11 code11;
            public _MATRIX25 matrix25;
            public _TELEPEN telepen;
            public byte CodeID_Enable;
            public _CODEID[] codeid;
            public byte Scan_Mode;
            public byte Read_Redundancy;
            public byte TimeOut;
            public byte Aiming_Duration;
            public byte Length_Preamble;
            public _CHARACTER[] text;
            /// <summary>
            /// The size of codeid comes from the caller (19 in ZACFile) and is fixed only on the
            /// first call. Later calls just reset the existing entries.
            /// </summary>
            public void Initialize(int Total_IDs){
                if(codeid == null){
                    codeid = new _CODEID[Total_IDs];
                }
                if(text == null){
                    text = new _CHARACTER[2];
                }

                // Both loops run to the array's own Length, so they work with whatever size was
                // allocated first.
                for(int i = 0; i < codeid.Length; i++){
                    codeid[i].Initialize();
                }
                for(int i = 0; i < text.Length; i++){
                    text[i].Initialize();
                }
                Length_Preamble = 0;
            }
        }

        /// <summary>
        /// This is the root of one loaded configuration. fullname, filename and subname come from
        /// the path passed to Initialize, and changed starts false.
        /// </summary>
        public struct ZACFile{
            public string fullname;
            public string filename;
            public string subname;
            public bool changed;
            public STARTUP startup;
            public INITIAL initial;
            public FUNCTION_KEY function_key;
            public SECURITY security;
            public byte save_collect_data;
            public DATAFILE[] data_file;
            public Symbology symbology;
            public MENU[] menu;
            public LOOKUP[] lookup;
            public FORM[] form;
            public Barcode ccd;
            public string lang;                 // coding language, as frmSendApplication.language_id names it
            public _2D_SETTINGS _2d;

            /// <summary>
            /// Arrays are allocated before the path is parsed, so if FileInfo throws, the arrays
            /// exist but the names and nested settings are left unset.
            /// </summary>
            public void Initialize(string fn){
                if(data_file == null){
                    data_file = new DATAFILE[10];
                }
                if(menu == null){
                    menu = new MENU[10];
                }
                if(lookup == null){
                    lookup = new LOOKUP[3];
                }
                if(form == null){
                    form = new FORM[10];
                }
                save_collect_data = 0;

                // FileInfo throws for a null, empty or malformed path. It is used here only to
                // take the last path component through Name.
                FileInfo f = new FileInfo(fn);
                int idx = -1;

                fullname = fn;
                filename = f.Name;
                subname = "";

                // The last dot splits the name, so "a.b.zac" gives filename "a.b" and subname
                // "ZAC".
                idx = filename.LastIndexOf(".");
                // idx > 0 skips a leading dot, so ".zac" stays whole with an empty subname. A
                // trailing dot, as in "demo.", gives idx 4, a zero-length Substring(5, 0), an
                // empty subname and filename "demo".
                if(idx > 0){
                    subname = filename.Substring(idx+1, filename.Length - idx - 1).ToUpper();
                    filename = filename.Substring(0, idx);
                }

                changed = false;

                // Each call runs on this struct's own field, so the nested structs are updated in
                // place.
                startup.Initialize();
                initial.Initialize();
                function_key.Initialize();
                security.Initialize();
                symbology.Initialize();
                // The Barcode code ID table gets 19 entries on first allocation, against 16 in
                // Symbology.
                ccd.Initialize(19);

                // One loop covers the three ten-element arrays. The i < 3 guard limits lookup to
                // its three entries, and the loop assumes the other arrays hold at least ten.
                for(int i = 0; i < 10; i++){
                    data_file[i].Initialize();
                    menu[i].Initialize();
                    form[i].Initialize();
                    if(i < 3){
                        lookup[i].Initialize();
                    }
                }

                f = null;
            }
        }
        public struct ZAC_PACKAGE{
            public string name;
            public byte[] data;
            /// <summary>
            /// Copying into a fresh array means later changes to the caller's rawdata do not show
            /// in data. A null rawdata throws at rawdata.Length, and an empty one gives a
            /// zero-length array.
            /// </summary>
            public void Initialize(string symbol, byte[] rawdata){
                data = new byte[rawdata.Length];
                Array.Copy(rawdata, 0, data, 0, rawdata.Length);
                name = symbol;
            }
        }
        /// <summary>
        /// The list is a reference, so copies of a PROMPT share one list, and clearing it through
        /// any copy empties it for all of them.
        /// </summary>
        public struct PROMPT{
            public string name;
            public List<byte[]> data;
            public void Initialize(){
                if(data == null){
                    data = new List<byte[]>();
                }
                // The existing list is reused and cleared rather than replaced, so any code
                // holding a reference to it sees it emptied.
                data.Clear();
                name = "";
            }
        }
    }
}
