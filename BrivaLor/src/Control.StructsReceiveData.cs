/*
 * Holds an in-memory layout of a device setup file as nested structs, and runs two serial
 * transfers on BackgroundWorker threads: sending lookup-table packages to a device, and receiving
 * records from it into a text file. ReceiveData checks the output path, fills the shared
 * trans_info and starts a new worker. bgwReceiveData_DoWork handshakes, collects each record into
 * trans_info.data and acknowledges it. bgwReceiveData_RunWorkerCompleted then writes the collected
 * records with the chosen encoding and delimiter. Both workers report through event callbacks,
 * share exitDownload as a cancel flag and g_cReceBuf as the receive buffer, and close the port
 * when they end.
 */
using System;
using System.Text;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace BrivaLor{
    public partial class Control{
        /// <summary>
        /// Plain byte settings for a form's date and time stamp; FORM.stamp holds one, and nothing
        /// here sets defaults, so a new FORM leaves every field zero.
        /// </summary>
        private struct FORM_STAMP{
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
        /// One input field of a form; FORM.Initialize creates eight of them. The byte arrays stay
        /// null until Initialize runs, so call it before indexing prompt, init_value, the prefix
        /// and suffix codes or check_leading_code.
        /// </summary>
        private struct FORM_ITEM{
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
            /// <summary>
            /// Allocates each array only while it is still null, so a repeat call keeps earlier
            /// bytes in the arrays but resets the four accumulator and display fields below. Sizes
            /// are: prompt 21 bytes, init_value and both affix codes 10, check_leading_code 6.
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
                // Of the four values reset here, only acc_number gets a non-zero default.
                acc_number = 1;
                acc_save_field = 0;
                show_time_on_display = 0;
            }
        }
        /// <summary>
        /// A form screen made of eight FORM_ITEM fields, a 4-byte fn array and one stamp. Because
        /// this is a struct, copying a FORM copies the array references, so two copies share the
        /// same item and fn arrays.
        /// </summary>
        private struct FORM{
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
            /// Allocates item and fn only when null, then re-initializes all eight items in place;
            /// the loop uses the fixed count 8, so an item array assigned elsewhere must hold at
            /// least eight entries. item[i].Initialize() acts on the array element itself, not on a
            /// copy, which is why the nested buffers it allocates are kept.
            /// </summary>
            public void Initialize(){
                if(item == null) {
                    item = new FORM_ITEM[8];
                }
                if(fn == null){
                    fn = new byte[4];
                }
                for(int i = 0; i < 8; i++){
                    item[i].Initialize();
                }
            }
        }
        /// <summary>
        /// One menu line: a 21-byte prompt buffer and a next byte, allocated on the first
        /// Initialize.
        /// </summary>
        private struct MENU_ITEM{
            public byte[] prompt;               //0 to 20 elements
            public byte next;
            public void Initialize(){
                if(prompt == null){
                    prompt = new byte[21];
                }
            }
        }
        /// <summary>
        /// A menu with a 21-byte caption and ten MENU_ITEM entries; SELSAVOFile holds ten menus.
        /// </summary>
        private struct MENU{
            public byte caption_enable;
            public byte font_size;
            public byte[] caption;              //0 to 20 elements.
            public byte esc;
            public byte save_caption;
            public byte save_selected_item;
            public byte pass_down;
            public MENU_ITEM[] item;
        
            /// <summary>
            /// Allocates only null arrays, then initializes each of the ten items in place, so an
            /// item array set elsewhere needs at least ten entries.
            /// </summary>
            public void Initialize(){
                if(item == null){
                    item = new MENU_ITEM[10];
                }

                if(caption == null){
                    caption = new byte[21];
                }

                for(int i = 0; i < 10; i++){
                    item[i].Initialize();
                }
            }
        }

        /// <summary>
        /// Start-up settings: a 2-byte data_delimiter and 31 PROMPT entries, each a name with a
        /// list of byte arrays.
        /// </summary>
        private struct STARTUP{
            public byte start_form;
            public byte prompt_fontSize;
            public byte[] data_delimiter;
            public byte browse_fontSize;
            public PROMPT[] prompt;
            /// <summary>
            /// Unlike the byte buffers elsewhere, each PROMPT.Initialize clears its list and name,
            /// so calling this again empties all 31 prompts instead of keeping their contents.
            /// </summary>
            public void Initialize(){
                if(data_delimiter == null){
                    data_delimiter = new byte[2];
                }
                if(prompt == null){
                    prompt = new PROMPT[31];
                }
                for(int i = 0; i< 31; i++){
                    prompt[i].Initialize();
                }
            }
        }
        /// <summary>
        /// General device settings held as single bytes, with two 20-byte dial number buffers.
        /// </summary>
        private struct INITIAL{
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

            public void Initialize(){
                if(Download_DialNumber == null){
                    Download_DialNumber = new byte[20];
                }

                if(Upload_DialNumber == null){
                    Upload_DialNumber = new byte[20];
                }

                // Every Initialize call sets the cursor mode back to 2, even when the dial number
                // buffers already existed.
                Corsor_Mode = 2;
            }
        }
        /// <summary>
        /// Function key settings: an enable byte and a 7-byte fn buffer allocated on the first
        /// Initialize.
        /// </summary>
        private struct FUNCTION_KEY{
            public byte enable;
            public byte[] fn;
            public void Initialize(){
                if(fn == null){
                    fn = new byte[7];
                }
            }
        }
        /// <summary>
        /// Security settings: two password buffers of 10 and 5 bytes, plus one byte per protected
        /// setting. Initialize only allocates the password buffers and leaves every other byte as
        /// it is.
        /// </summary>
        private struct SECURITY{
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

            public void Initialize(){
                if(Password10 == null){
                    Password10 = new byte[10];
                }

                if(Password5 == null){
                    Password5 = new byte[5];
                }
            }
        }
        /// <summary>
        /// One data file slot: a 16-byte name buffer and an enable byte. Initialize always clears
        /// the enable byte to 0, so re-initializing disables the slot but keeps the name bytes.
        /// </summary>
        private struct DATAFILE{
            public byte enable;
            public byte[] filename;

            public void Initialize(){
                if(filename == null){
                    filename = new byte[16];
                }
                enable = 0;
            }
        }
        /// <summary>
        /// Position of one field within a lookup record. With a 16-bit offset and a byte length, a
        /// field can start anywhere from 0 to 65535 but is at most 255 bytes long.
        /// </summary>
        private struct LOOKUP_INFO{
            public ushort offset;
            public byte length;
        }
        /// <summary>
        /// Lookup file layout: flag bytes, the total record length and up to eight LOOKUP_INFO
        /// field entries; SELSAVOFile keeps three of these.
        /// </summary>
        private struct LOOKUP{
            public byte number_of_field;
            public byte delimiter;
            public byte can_be_uploaded;
            public byte input_no_match;
            public byte record_wrong;
            public byte only_read_data_once;
            public byte trim_space;
            public ushort total_length;
            public byte key_field;
            public LOOKUP_INFO[] item;

            /// <summary>
            /// Allocates the eight field entries only once; as structs they start zeroed, and later
            /// calls leave their values alone.
            /// </summary>
            public void Initialize(){
                if(item == null){
                    item = new LOOKUP_INFO[8];
                }
            }
        }

        /// <summary>
        /// This and the Cipher_ structs that follow are flag bytes for one symbology each, grouped
        /// in Symbology; none has an Initialize, so each starts with all bytes zero.
        /// </summary>
        private struct Cipher_CODE39{
            public byte Enable;
            public byte STSP;
            public byte VCD;
            public byte TCD;
            public byte FullASCII;
        }
        private struct Cipher_ITALIAN{
            public byte Enable;
            public byte TCD;
        }
        private struct Cipher_FRENCH{
            public byte Enable;
            public byte TCD;
        }
        private struct Cipher_IND25{
            public byte Enable;
            public byte VCD;
            public byte TCD;
            public byte STSP;
            public byte Qualification;
            public byte Max;
            public byte Min;
        }
        private struct Cipher_INTER25{
            public byte Enable;
            public byte VCD;
            public byte TCD;
            public byte STSP;
            public byte Qualification;
            public byte Max;
            public byte Min;
        }
        private struct Cipher_MATRIX{
            public byte Enable;
            public byte VCD;
            public byte TCD;
            public byte STSP;
            public byte Qualification;
            public byte Max;
            public byte Min;
        }
        private struct Cipher_CODABAR{
            public byte Enable;
            public byte STSP;
        }
        private struct Cipher_MSI{
            public byte Enable;
            public byte VCD;
            public byte TCD;
            public byte Qualification;
            public byte Max;
            public byte Min;
        }
        private struct Cipher_PLESSEY{
            public byte Enable;
            public byte ConvertUK;
            public byte TCD;
        }
        private struct Cipher_CODE93{
            public byte Enable;
        }
        private struct Cipher_UPCE{
            public byte Enable;
            public byte Addon2;
            public byte Addon5;
            public byte Convert_UPCA;
            public byte System_Number;
            public byte TCD;
            public byte UPC_E1_Enable;
            public byte UPC_E1_Triple_Check;
        }
        private struct Cipher_EAN8{
            public byte Enable;
            public byte Addon2;
            public byte Addon5;
            public byte ConvertEAN13;
            public byte TCD;
        }
        private struct Cipher_EAN13A{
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
        private struct Cipher_TELEPEN{
            public byte Enable;
            public byte Orignal;
        }
        private struct Cipher_GS1_Expand{
            public byte Enable;
            public byte CID;
            public byte AID;
            public byte TCD;
            public byte ECID;
        }
        private struct Cipher_GS1_Limit{
            public byte Enable;
            public byte CID;
            public byte AID;
            public byte TCD;
        }
        private struct Cipher_CODE128{
            public byte Enable;
        }
        private struct Cipher_EAN128{
            public byte Enable;
            public byte CID;
            public byte Separate;
        }
        private struct Cipher_ISBT128{
            public byte Enable;
        }
        private struct Cipher_COOP25{
            public byte Enable;
            public byte VCD;
            public byte TCD;
        }
        /// <summary>
        /// A code ID of up to two bytes, with its length kept in a separate byte. Symbology keeps
        /// 16 of these, and Barcode keeps as many as its Initialize is given.
        /// </summary>
        private struct _CODEID{
            public byte length;
            public byte[] ID;
            /// <summary>
            /// Allocates the 2-byte ID if needed, then zeroes both bytes and the length, so unlike
            /// most Initialize methods here it always clears the content.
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
            /// Recomputes length from the ID bytes. A non-zero second byte gives 2 whatever the
            /// first holds, e.g. {0x41, 0x42} and {0, 0x42} both give 2. Otherwise a zero first
            /// byte gives 0 and any other value gives 1, e.g. {0x41, 0} gives 1. ID must be
            /// allocated first, by Initialize or by assignment.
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
        /// Collects one settings struct per symbology plus the code ID table; only codeid needs
        /// allocation.
        /// </summary>
        private struct Symbology{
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
            /// Allocates 16 code IDs once and clears every one on each call; the loop bound is 16,
            /// so a codeid array set elsewhere needs at least 16 entries.
            /// </summary>
            public void Initialize(){
                if(codeid == null){
                    codeid = new _CODEID[16];
                }
                for(int i = 0; i < 16; i++){
                    codeid[i].Initialize();
                }
            }
        }
        /// <summary>
        /// _UPC and the structs after it, up to _TELEPEN, hold a separate option set from
        /// Symbology, as bool flags and byte Max/Min limits; Barcode groups them.
        /// </summary>
        private struct _UPC{
            public bool UPCA_Enable;
            public bool UPCE_Enable;
            public bool UPCA_LeadingZero;
            public bool UPCA_SendCheckDigit;
            public bool UPCE_LeadingZero;
            public bool UPCE_SendCheckDigit;
        }
        private struct _EAN{
            public bool EAN13_Enable;
            public bool EAN8_Enable;
            public bool EAN13_SendCheckDigit;
            public bool EAN8_SendCheckDigit;
        }
        private struct _UE{
            public bool UPCE2A_Enable;
            public bool UPCA2E13_Enable;
            public bool ISBN_ISSNConversion;
            public bool EAN8_To_EAN13;
            public bool EAN13WithFirst0IDCode;
            public bool EAN13First0CantTransmitted;
            public bool AddOn2;
            public bool AddOn5;
        }
        private struct _CODE39{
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
        private struct _CODABAR{
            public bool Enable;
            public bool SendStartStopChar;
            public bool SendCheckDigit;
            public bool CheckDigitVerification;
            public byte STSP;
            public byte Max;
            public byte Min;
        }
        private struct _INTERLEAVE25{
            public bool Enable;
            public bool SendCheckDigit;
            public bool CheckDigitVerification;
            public byte Max;
            public byte Min;
            public byte Fix1;
            public byte Fix2;
        }
        private struct _CODE128{
            public bool Enable;
            public bool FNC2_Enable;
            public bool CheckDigitEnable;
            public bool SendCheckDigit;
            public byte Max;
            public byte Min;
        }
        private struct _CODE93{
            public bool Enable;
            public bool CheckDigitEnable;
            public bool SendCheckDigit;
            public byte Max;
            public byte Min;
        }
        private struct _CHINAPOST{
            public bool Enable;
            public byte Max;
            public byte Min;
        }
        private struct _MSI{
            public bool Enable;
            public byte MSI_Flag;
            public byte Max;
            public byte Min;
        }
        private struct _STANDARD25{
            public bool Enable;
            public bool ReadIATAEnable;
            public bool SendCheckDigit;
            public bool CheckDigitVerification;
            public byte Max;
            public byte Min;
        }
        private struct _INDUSTRY25{
            public bool Enable;
            public bool SendCheckDigit;
            public bool CheckDigitVerification;
            public byte Max;
            public byte Min;
        }
        private struct _RSS14{
            public bool Enable;
            public bool Limited_Enable;
            public bool Expanded_Enable;
            public byte RSS14E_Max;
            public byte RSS14E_Min;
        }
        private struct _C11{
            public bool Enable;
            public bool SendCheckDigit;
            public byte OneTwoCheckDigit;
            public bool CheckDigitVerification;
            public byte Max;
            public byte Min;
        }
        private struct _MATRIX25{
            public bool Enable;
            public bool SendCheckDigit;
            public bool CheckDigitVerification;
            public byte Max;
            public byte Min;
        }
        private struct _TELEPEN{
            public bool Enable;
            public bool Mode;
            public byte Max;
            public byte Min;
        }
        /// <summary>
        /// A 10-byte text buffer with a length byte; Initialize allocates the buffer once and sets
        /// length to 0 without clearing the bytes.
        /// </summary>
        private struct _CHARACTER{
            public byte length;
            public byte[] text;
            public void Initialize(){
                if(text == null){
                    text = new byte[10];
                }
                length = 0;
            }
        }
        /// <summary>
        /// Barcode reader options: one struct per symbology, a code ID table sized by the caller,
        /// and two _CHARACTER text buffers.
        /// </summary>
        private struct Barcode{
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
            /// The size of codeid comes from the caller (19 in SELSAVOFile) and is fixed only on the
            /// first call. Later calls just reset the existing entries.
            /// </summary>
            public void Initialize(int Total_IDs){
                if(codeid == null){
                    codeid = new _CODEID[Total_IDs];
                }
                if(text == null){
                    text = new _CHARACTER[2];
                }

                // Unlike Symbology.Initialize, these loops run over codeid.Length and text.Length,
                // so whatever size the arrays already have, each entry is cleared.
                for(int i = 0; i < codeid.Length; i++){
                    codeid[i].Initialize();
                }
                for(int i = 0; i < text.Length; i++){
                    text[i].Initialize();
                }
                // Length_Preamble is the only scalar reset here; the symbology option structs keep
                // their values.
                Length_Preamble = 0;
            }
        }

        /// <summary>
        /// The whole setup file in memory: path parts, a changed flag, and the settings structs,
        /// with fixed arrays of ten data files, ten menus, three lookups and ten forms.
        /// </summary>
        private struct SELSAVOFile{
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
            public Barcode barcode;

            /// <summary>
            /// Sets up every part for the file path fn. Arrays are allocated only when null, then
            /// every entry is initialized in place; the loop runs i from 0 to 9 and touches lookup
            /// only for i below 3, matching its three entries. new FileInfo(fn) throws for a null
            /// or empty path, before any of the name fields are set.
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
                // save_collect_data is cleared on each call.
                save_collect_data = 0;

                FileInfo f = new FileInfo(fn);
                int idx = -1;

                fullname = fn;
                filename = f.Name;
                subname = "";

                // Splits the file name at its last dot into filename and an upper-cased subname.
                // For "setup.abc" idx is 5, giving filename "setup" and subname "ABC"; "a.b.c"
                // gives "a.b" and "C". The test idx > 0 leaves a name with no dot (idx -1), or one
                // starting with a dot such as ".cfg" (idx 0), whole in filename with subname
                // empty.
                idx = filename.LastIndexOf(".");
                if(idx > 0){
                    subname = filename.Substring(idx+1, filename.Length - idx - 1).ToUpper();
                    filename = filename.Substring(0, idx);
                }

                // A freshly initialized file starts unchanged.
                changed = false;

                startup.Initialize();
                initial.Initialize();
                function_key.Initialize();
                security.Initialize();
                symbology.Initialize();
                // The barcode table gets 19 code IDs, while symbology.Initialize fixes its own
                // table at 16.
                barcode.Initialize(19);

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
        /// <summary>
        /// Serial port settings: a COM string, baud rate, data bits, and the Parity and StopBits
        /// enums from System.IO.Ports.
        /// </summary>
        private struct __PortSetting{
            public string COM;
            public int Baudrate;
            public Parity Parity;
            public int DataBits;
            public StopBits StopBits;
        }
        /// <summary>
        /// A named block of raw bytes.
        /// </summary>
        private struct SELSAVO_PACKAGE{
            public string name;
            public byte[] data;
            /// <summary>
            /// Copies rawdata into a new array of the same length, so later changes to the caller's
            /// array don't reach data. A null rawdata throws at rawdata.Length before name is set.
            /// </summary>
            public void Initialize(string symbol, byte[] rawdata){
                data = new byte[rawdata.Length];
                Array.Copy(rawdata, 0, data, 0, rawdata.Length);
                name = symbol;
            }
        }
        /// <summary>
        /// A named list of byte arrays; STARTUP keeps 31 of them.
        /// </summary>
        private struct PROMPT{
            public string name;
            public List<byte[]> data;
            /// <summary>
            /// Creates the list once, then always clears it and sets name to an empty string, so a
            /// second call discards all stored entries.
            /// </summary>
            public void Initialize(){
                if(data == null){
                    data = new List<byte[]>();
                }
                data.Clear();
                name = "";
            }
        }
        /// <summary>
        /// State of one receive transfer, shared by three methods. ReceiveData fills it, the DoWork
        /// handler adds records and sets result and nak, and the RunWorkerCompleted handler reads
        /// it to write the file. nak becomes true when any short reply forces a NAK during the
        /// transfer.
        /// </summary>
        private struct TRANS_INFO{
            public List<byte[]> data;
            public string transfer_file;
            public DATA_ENCODING encoding;
            public bool always_write;
            public byte[] delimeter;
            public bool append;
            public bool result;
            public bool nak;
        }

        //下傳Look-Up Table相關////////////////////////////////////////////////////////////////////////////
        public delegate void SendLookup_EventHandler(int error, int maximum, int progress, bool completed, string message);
        /// <summary>
        /// Worker body that sends each entry of lookUpTable over the serial port. It opens the
        /// port, sets the baud rate and raises RTS and DTR, then repeats the start string until the
        /// device answers with ACK, then sends packages one at a time, waiting for a reply to each.
        /// Error codes raised here: -1 for cancel or port failure, -3 for no reply, -5 for a wrong
        /// handshake reply, -6 for exit, -7 for memory full. PortClose runs on every path.
        /// </summary>
        private void bgwSendLookup_DoWork(object sender, DoWorkEventArgs e){
            byte[] eotSTR = {67, 73, 80, 72, 69, 82, 13};   //CIPHER (desk1)
            byte[] failSTR = {70, 85, 70, 70, 13}; //FUFF (desk2)
            byte[] ackSTR = {65, 67, 75, 13}; //ACK (desk3)
            byte[] nakSTR = {78, 65, 75, 13}; //NAK (desk4)
            int error = 0;
            int checkCount = 0;
            // Cleared here so that a true value left by an earlier cancel doesn't end this
            // transfer at once.
            exitDownload = false;                   //開啟時初始化

            if(PortOpen(false, false) == true){
                if(error == 0){
                    hComm.BaudRate = BaudRate;
                    hComm.RtsEnable = true;
                    hComm.DtrEnable = true;
                    Thread.Sleep(5);

                    checkCount = 0;
                    InvokeSendLookuEvent(0, 0, 0, false, "Ready to start send lookup table!!");
                    //Send CIPHER to device until ACK.
                    while(true){
                        if(exitDownload == true){       //有任何取消指令時跳出
                            error = -1;
                            break;
                        }

                        // In each handshake pass, a reply of 4 or more bytes that starts with ACK
                        // ends the loop, any other reply of that size fails with -5, and a shorter
                        // reply only counts a miss.
                        WritePort(eotSTR, 0, eotSTR.Length);
                        ReadPort(ref g_cReceBuf, 500, 4, false);
                        if(g_cReceBuf.Length >= 4){
                            if(memcmp(ackSTR, 0, g_cReceBuf, 0, ackSTR.Length) == true){
                                break;
                            }
                            else{
                                //收到的set_mode不為ACK
                                InvokeSendLookuEvent(error = -5, 0, 0, false, "Device not ack!!");
                            }
                        }
                        else{
                            checkCount ++;
                        }

                        if(error < 0){      //有錯誤時離開FOR
                            break;
                        }

                        // After 30 short replies, error becomes -3. This check comes after the
                        // error test, so the loop ends at that test on the next pass, after one
                        // more exchange.
                        if(checkCount >= 30){
                            //與裝置取得聯繫失敗
                            InvokeSendLookuEvent(error = -3, 0, 0, false, "The device has not responsed!!");
                        }
                    }
                }

                // Runs only after a clean handshake; an empty lookUpTable skips straight to the
                // completion event.
                if(error == 0){
                    if(lookUpTable.Count > 0){
                        for(int i = 0; i < lookUpTable.Count; i++){
                            if(exitDownload == true){
                                error = -1;
                                break;
                            }
                            WritePort(lookUpTable[i], 0, lookUpTable[i].Length);
                            ReadPort(ref g_cReceBuf, 3000, 4, false);
                            if(g_cReceBuf.Length >= 4){
                                // Replies are matched by exact length. A 4-byte ACK advances
                                // progress as (i + 1) of Count, e.g. the third of ten packages
                                // reports 3/10.
                                if(g_cReceBuf.Length == 4 && memcmp(ackSTR, 0, g_cReceBuf, 0, ackSTR.Length) == true){
                                    InvokeSendLookuEvent(error = 0, lookUpTable.Count, (i + 1), false, "Send package " + (i + 1).ToString() + "/" + lookUpTable.Count.ToString());
                                }
                                else if(g_cReceBuf.Length == 4 && memcmp(nakSTR, 0, g_cReceBuf, 0, nakSTR.Length) == true){
                                    // Decrementing i makes the loop's i++ land on the same index,
                                    // so the same package is written again on the next pass.
                                    i--;    //收到NAK時重送
                                }
                                else if(g_cReceBuf.Length == 4 && memcmp(failSTR, 0, g_cReceBuf, 0, failSTR.Length - 1) == true){
                                    InvokeSendLookuEvent(error = -7, 0, 0, false, "Memory Full Rec- " + (i + 1).ToString() + " !!");
                                }
                                else if(g_cReceBuf.Length == 5 && memcmp(failSTR, 0, g_cReceBuf, 0, failSTR.Length) == true){
                                    InvokeSendLookuEvent(error = -7, 0, 0, false, "Memory Full Rec- " + (i + 1).ToString() + " !!");
                                }
                                else{
                                    // Any reply of 4 or more bytes that matches none of the above,
                                    // including an ACK with trailing bytes, fails as -3.
                                    InvokeSendLookuEvent(error = -3, 0, 0, false, "The device has not responsed!!");
                                }
                            }
                            else{
                                InvokeSendLookuEvent(error = -3, 0, 0, false, "The device has not responsed!!");
                            }

                            if(error != 0){
                                break;
                            }
                        }
                    }
                }

                // exitDownload is checked again after the transfer, so a cancel seen as -1 inside
                // the loops is reported here as -6, with completed false.
                if(exitDownload == true){                   //結束指令
                    InvokeSendLookuEvent(error = -6, 0, 0, false, "Exit send lookup table!!");
                }
                else{
                    // Other failures already raised their event inside the loops, so only success
                    // is reported here, and it is the one event on this path with completed true.
                    if(error == 0){
                        InvokeSendLookuEvent(error = 0, 0, 0, true, "Send lookup table completed !!"); //傳送成功
                    }
                }
            }
            else{
                // A failed port open is reported with completed true, and PortClose still runs
                // below.
                InvokeSendLookuEvent(error = -1, 0, 0, true, "Port open failed !!");
            }

            PortClose();
        }
        /// <summary>
        /// Runs once DoWork has returned and removes the handlers that were attached for this run.
        /// </summary>
        private void bgwSendLookup_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e){
            bgwSendLookup_RemoveEventHandler();
        }

        /// <summary>
        /// Attaches DoWork and RunWorkerCompleted to the current bgwReceiveData; ReceiveData calls
        /// this on each new worker before starting it.
        /// </summary>
        private void bgwReceiveData_AddEventHandler(){
            bgwReceiveData.DoWork += new DoWorkEventHandler(bgwReceiveData_DoWork);
            bgwReceiveData.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgwReceiveData_RunWorkerCompleted);
        }
        /// <summary>
        /// Removing with new delegate instances works because delegate equality compares target and
        /// method, so these match the ones added above.
        /// </summary>
        private void bgwReceiveData_RemoveEventHandler(){
            bgwReceiveData.DoWork -= new DoWorkEventHandler(bgwReceiveData_DoWork);
            bgwReceiveData.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(bgwReceiveData_RunWorkerCompleted);
        }
        /// <summary>
        /// Starts receiving records from the device into file fn and returns at once: an empty
        /// string means the worker was started, and any other string is the error message. Progress
        /// comes through ReceiveData_Event, and bgwReceiveData_RunWorkerCompleted writes the file
        /// after the worker ends. With failure_does_not_write_file false, the file is written even
        /// after an error or cancel; append_data chooses between appending and overwriting.
        /// </summary>
        public string ReceiveData(string fn, byte[] delimeter, DATA_ENCODING encoding, bool append_data, bool failure_does_not_write_file){
            // A path of only whitespace is rejected like an empty one; a null fn throws at Trim.
            if(fn.Trim() == ""){
                return "Output file path can't be empty!!";
            }

            FileInfo f = new FileInfo(fn);
            // Only the folder has to exist; the file itself is created or appended to when the
            // worker finishes.
            if(Directory.Exists(f.DirectoryName) == false){
                f = null;
                return "File path not found!!";
            }
            f = null;

            trans_info.transfer_file = fn;
            // The delimiter is copied, so later changes to the caller's array don't alter what is
            // written between records.
            trans_info.delimeter = new byte[delimeter.Length];
            Array.Copy(delimeter, 0, trans_info.delimeter, 0, delimeter.Length);
            trans_info.encoding = encoding;
            trans_info.append = append_data;
            // result and nak are cleared and the record list emptied, so nothing from a previous
            // transfer is written again.
            trans_info.result = false;
            trans_info.nak = false;
            trans_info.always_write = !failure_does_not_write_file;
            if(trans_info.data == null){
                trans_info.data = new List<byte[]>();
            }
            trans_info.data.Clear();

            // Cleared before the worker starts; DoWork clears it again.
            exitDownload = false;
            if(bgwReceiveData != null){
                bgwReceiveData = null;
            }
            // A new BackgroundWorker is made for each call, and its handlers are attached before
            // RunWorkerAsync, so DoWork is hooked up when the worker starts.
            bgwReceiveData = new BackgroundWorker();
            bgwReceiveData_AddEventHandler();
            bgwReceiveData.RunWorkerAsync();
            return "";
        }
        /// <summary>
        /// Worker body of a receive. It opens the port and handshakes with a request string, then
        /// reads one record per pass, answering each with ACK, until the end string arrives; it
        /// answers that with the current time. Records go into trans_info.data in arrival order,
        /// and the first one is whatever followed ACK in the handshake reply. Error codes raised
        /// here: -1 for cancel or port failure, -2 for bad data, -5 for no handshake reply, -6 for
        /// exit.
        /// </summary>
        private void bgwReceiveData_DoWork(object sender, DoWorkEventArgs e){
            int error = 0;
            int checkCount = 0;
            int packageCount = 0;

            byte[] requestSTR = {15, 7, 51, 81, 82, 69, 65, 68, 13}; //SET MODE REQUEST - [query]從裝置撈取的Request字串

            byte[] eotSTR1 = {79, 86, 69, 82, 13}; //OVER (desk1)
            byte[] ackSTR = {65, 67, 75, 13};  //ACK (desk3)
            byte[] nakSTR = {78, 65, 75, 13};  //NAK (desk4)

            // 19 bytes fit the closing reply exactly: "Time" (4) plus a yyyyMMddHHmmss stamp (14)
            // plus "\r" (1).
            byte[] tempData = new byte[19];

            exitDownload = false;                   //開啟時初始化

            if(PortOpen(false, false) == true){
                if(error == 0){
                    hComm.BaudRate = BaudRate;
                    hComm.RtsEnable = true;
                    hComm.DtrEnable = true;
                    Thread.Sleep(5);

                    checkCount = 0;
                    InvokeReceiveDataEvent(0, 0, false, "Ready to start receive data!!");
                    //Read SET_MODE('s then echo back ACK('s only Set Mode Request.
                    while(true){
                        if(exitDownload == true){       //有任何取消指令時跳出
                            error = -1;
                            break;
                        }

                        // Only the five bytes from index 4 of requestSTR are written; the first
                        // four are skipped.
                        WritePort(requestSTR, 4, 5);

                        ReadPort(ref g_cReceBuf, 500, 10000, false);
                        if(g_cReceBuf.Length >= 4){
                            // The reply must begin with ACK, and the bytes after those four are
                            // kept as the first record. For a 20-byte reply, ddata gets 16 bytes
                            // copied from index 4; a bare 4-byte ACK adds an empty array, which
                            // the writer skips later.
                            if(memcmp(ackSTR, 0, g_cReceBuf, 0, ackSTR.Length) == true){
                                //取得第一圈資料OK：有回ACK
                                byte[] ddata = new byte[g_cReceBuf.Length - ackSTR.Length];
                                //把多餘字串清除
                                Array.Copy(g_cReceBuf, 4, ddata, 0, ddata.Length);
                                trans_info.data.Add(ddata);
                                // The ACK is sent back before the record loop starts.
                                WritePort(ackSTR, 0, ackSTR.Length);
                                break;
                            }
                            else{
                                //收到的set_mode不為ACK
                                InvokeReceiveDataEvent(error = -2, 0, false, "Received data with errors !!");
                            }
                        }
                        else{
                            checkCount++;
                        }

                        if(error < 0){      //有錯誤時離開FOR
                            break;
                        }

                        // 30 replies shorter than 4 bytes give -5; as in the send path, the loop
                        // ends at the error test of the next pass.
                        if(checkCount >= 30){
                            //與裝置取得聯繫失敗
                            InvokeReceiveDataEvent(error = -5, 0, false, "Device not ack!!");
                        }
                    }
                }

                if(error == 0){
                    // packageCount starts at 1 and goes up after each record reported in the loop.
                    packageCount = 1;
                    checkCount = 0;
                    do{
                        if(exitDownload == true){
                            error = -1;
                            break;
                        }
                        // The reply is compared whole against the end string, so only a reply of
                        // exactly that string's length and content ends the transfer.
                        ReadPort(ref g_cReceBuf, 100);
                        //讀取eot後結束while
                        if(g_cReceBuf.Length == eotSTR1.Length && memcmp(eotSTR1, 0, g_cReceBuf, 0, eotSTR1.Length) == true){
                            //設定好tempData的內容
                            StrToByteArray("Time" + DateTime.Now.ToString("yyyyMMddHHmmss") + "\r", ref tempData);
                            // StrToByteArray fills tempData from the 19-character "Time" string
                            // before it is written back.
                            WritePort(tempData, 0, tempData.Length);
                            break;
                        }
                        else{
                            // Any reply longer than 2 bytes that isn't the end string is accepted
                            // as a record, and it resets checkCount, so the five-miss limit counts
                            // consecutive misses only.
                            if(g_cReceBuf.Length > 2){
                                //修正CRC有誤才重覆執行的Bug
                                checkCount = 0;
                                InvokeReceiveDataEvent(0, packageCount, false, "Receive " + packageCount.ToString() + " records");
                                trans_info.data.Add(g_cReceBuf);
                                Thread.Sleep(5);
                                WritePort(ackSTR, 0, ackSTR.Length);
                                packageCount++;
                            }
                            else{
                                // A reply of 2 bytes or fewer, including none, marks nak and
                                // counts a miss. Misses 1 to 4 each send NAK to ask again; the
                                // fifth consecutive miss fails with -2 and sends no NAK.
                                trans_info.nak = true;
                                checkCount++;
                                if(checkCount >= 5){
                                    InvokeReceiveDataEvent(error = -2, packageCount, false, "Received data with errors ");
                                }
                                else{
                                    WritePort(nakSTR, 0, nakSTR.Length);
                                }
                            }
                        }
                    }while(error >= 0);//收到EOT停止
                }

                // A cancel ends with -6 and completed true. trans_info.result stays false, so the
                // file is written only when always_write is set.
                if(exitDownload == true){                   //結束指令
                    InvokeReceiveDataEvent(error = -6, 0, true, "Exit receive data!!");
                }
                else{
                    // Only a clean run sets result. The final count is packageCount: with three
                    // records after the handshake, the loop reports 1, 2 and 3, and this reports
                    // 4, which also counts the record taken from the handshake reply.
                    if(error == 0){
                        trans_info.result = true;
                        InvokeReceiveDataEvent(0, packageCount, false, "Receive " + packageCount.ToString() + " records");
                        InvokeReceiveDataEvent(0, 0, true, "Receive data completed !!");    //傳送成功
                    }
                }
            }
            else{
                // A failed port open reports -1 with completed true; RunWorkerCompleted still runs
                // and opens the file when always_write is set, though the list holds no records.
                InvokeReceiveDataEvent(error = -1, 0, true, "Port open failed !!");
            }

            // PortClose runs on every path, including after a failed open.
            PortClose();
        }
        /// <summary>
        /// Runs after DoWork ends and writes the file after a successful transfer, or after any
        /// outcome when always_write is set. Each record is written as text followed by the
        /// delimiter; no line break is added between records unless the delimiter holds one.
        /// </summary>
        private void bgwReceiveData_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e){
            Encoding encoding = Encoding.ASCII;
            bool write = false;

            if(trans_info.result == true){
                write = true;
            }
            if(trans_info.always_write == true){
                write = true;
            }

            if(write == true){
                // ANSI and any value not listed both map to Encoding.Default; the other members
                // map to the Encoding property of the same name.
                switch(trans_info.encoding){
                    case DATA_ENCODING.ANSI:
                        encoding = Encoding.Default;
                        break;
                    case DATA_ENCODING.Unicode_Big_Endian:
                        encoding = Encoding.BigEndianUnicode;
                        break;
                    case DATA_ENCODING.Unicode:
                        encoding = Encoding.Unicode;
                        break;
                    case DATA_ENCODING.UTF7:
                        encoding = Encoding.UTF7;
                        break;
                    case DATA_ENCODING.UTF8:
                        encoding = Encoding.UTF8;
                        break;
                    case DATA_ENCODING.UTF32:
                        encoding = Encoding.UTF32;
                        break;
                    default:
                        encoding = Encoding.Default;
                        break;
                }

                // The second argument chooses between appending and overwriting; the file is
                // created if it doesn't exist.
                StreamWriter wfile = new StreamWriter(trans_info.transfer_file, trans_info.append, encoding);
                string delimeter = "";
                // Each delimiter byte becomes the char with the same code, so bytes 13 and 10 give
                // "\r\n". Bytes above 127 become Latin-1 code points, which the chosen encoding
                // then encodes in its own way.
                for(int i = 0;i < trans_info.delimeter.Length;i++){
                    delimeter += ((char)trans_info.delimeter[i]).ToString();
                }

                for(int i = 0;i < trans_info.data.Count;i++){
                    // Records of 4 bytes or fewer are skipped, which drops the empty first record
                    // left by a bare ACK. ByteArrayToString gets start 1 and Length - 4, so a
                    // 12-byte record is passed as (record, 1, 8).
                    if(trans_info.data[i].Length > 4){                                  //扣除\r 和 CRC及data Length共3 Byte
                        string data = ByteArrayToString(trans_info.data[i], 1, trans_info.data[i].Length - 4) + delimeter;  // - 4
                        wfile.Write(data);
                    }
                }
                wfile.Close();
                wfile = null;
            }
            
            // Handlers are removed only at the end, after the file has been written.
            bgwReceiveData_RemoveEventHandler();
        }

        /// <summary>
        /// Backing multicast delegate for ReceiveData_Event; it is null until the first subscriber
        /// is added.
        /// </summary>
        private ReceiveData_EventHandler receiveData_Handlers;
        public event ReceiveData_EventHandler ReceiveData_Event{
            // Add and remove lock the Control instance through MethodImplOptions.Synchronized, so
            // two subscribe or unsubscribe calls on different threads can't interleave.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add{
                receiveData_Handlers += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove{
                receiveData_Handlers -= value;
            }
        }
        /// <summary>
        /// error is 0 for progress and success and negative on failure. record_count carries
        /// packageCount on record reports and on the -2 failure, and 0 otherwise. completed is true
        /// for the success, exit and port-failure reports.
        /// </summary>
        public delegate void ReceiveData_EventHandler(int error, int record_count, bool completed, string message);
        /// <summary>
        /// Chooses the text encoding of the output file in bgwReceiveData_RunWorkerCompleted.
        /// </summary>
        public enum DATA_ENCODING{ANSI, Unicode_Big_Endian, Unicode, UTF7, UTF8, UTF32};

        /// <summary>
        /// Handlers run on the BackgroundWorker's thread, not on the thread that called
        /// ReceiveData. If one subscriber throws, those after it in the invocation list are not
        /// called for that report.
        /// </summary>
        private void InvokeReceiveDataEvent(int error, int record_count, bool completed, string message){
            try{
                // With no subscriber, receiveData_Handlers is null and the call throws. That exception, and any
                // thrown by a handler, is swallowed so the worker thread keeps running.
                receiveData_Handlers(error, record_count, completed, message);
            }
            catch{
            }
        }
    }
}
