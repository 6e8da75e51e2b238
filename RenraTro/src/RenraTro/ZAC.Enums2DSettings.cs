/*
 * Declares the enums and structs the ZAC partial class works with: project names, coding
 * languages, form item data types, a MAC/COM/PIN record, and the 2-D reader settings as groups of
 * address/value pairs. _2D_SETTINGS turns all groups into one flat array through reflection and
 * writes such an array back in the same walk. A saved array therefore only maps back correctly
 * while the field order of every group struct and of _2D_SETTINGS stays the same. Adding, removing
 * or reordering a field shifts every parameter after it.
 */
using System;
using System.Reflection;
using System.Collections.Generic;

namespace RenraTro
{
    public partial class ZAC
    {
        /// <summary>
        /// LoadZAC_FromResource gives a new file the "GAB" extension for PRIRIRO and "ZAC" for
        /// every other value, NONE included.
        /// </summary>
        public enum PROJ_NAME { NONE, CALVERIO, QUANEREL, PRIRIRO }

        /// <summary>
        /// Coding languages of the tsmLng_* menu items. The values are the language codes of
        /// frmSendApplication.language_id, ANSI being 0; Greek has no code there.
        /// </summary>
        public enum ENCODE_TYPE { ANSI = 0, Hebrew = 1, Polish = 2, Portuguese = 3, Russian = 4, Turkish = 5, Big5 = 6, JIS = 7, Spanish = 8, Russian2 = 9, Greek = 10 }

        /// <summary>
        /// Data types of a form item (FORM_ITEM.data_type), as frmMain.IndexOfDataType lists them.
        /// </summary>
        public enum tCIB_TYPE { TEXT = 1, INTEGER = 2, REAL = 3, LETTER = 4, AUTOPM = 5, BOOLEAN = 6, LOOKUP = 7, COUNTER = 10, ALPHNUM = 14, MSQI = 15, DATE = 16, TIME = 17, ACC = 18 }

        public struct Rec_MAC_COM{
            public string MAC;
            public string COM;
            public string PIN;
        }

        /// <summary>
        /// One setting of the 2-D reader: the value goes to byte addr of the 1024-byte engine
        /// table that frmSendApplication.MakePackage builds.
        /// </summary>
        public struct _2D_PARAM{
            /// <summary>
            /// The 1024-byte table puts the usable range of addr at 0 to 1023.
            /// </summary>
            public int addr;
            public byte value;
        }
        /// <summary>
        /// Every field of every group struct is a _2D_PARAM, which ToArray relies on when it casts
        /// each field; a field of another type in a group would throw InvalidCastException there.
        /// UE has 22 fields, so it fills array entries 0 to 21.
        /// </summary>
        public struct _2D_UE{
            public _2D_PARAM UPCA_Enable, UPCE_Enable, UPCE1_Enable, EAN8_Enable, EAN13_Enable, Bookland_EAN, ISBN, Supplementals, Redundancy, AIM_ID, UPCA_SendCheckDigit, UPCE_SendCheckDigit, UPCE1_SendCheckDigit, UPCA_Preamble, UPCE_Preamble, UPCE1_Preamble, UPCE_A, UPCE1_A, EAN8_Extend, UCC_Coupon_Extended, Coupon_Report, ISSN_EAN;
        }
        /// <summary>
        /// Worked number: UE takes entries 0 to 21, so Code128.Enable is entry 22 and Code128.Max
        /// is entry 29, with Code39 starting at 30.
        /// </summary>
        public struct _2D_CODE128{
            public _2D_PARAM Enable, GS1_128, ISBT, ISBT_Concatenation, Check_ISBT_Table, ISBT_Redundancy, Min, Max;
        }
        public struct _2D_CODE39{
            public _2D_PARAM Enable, Trioptic, Convert_Code32, Code32_Prefix, CheckDigitVerification, SendCheckDigit, Full_ASCII, Buffer, Min, Max;
        }
        public struct _2D_CODE93{
            public _2D_PARAM Enable, Min, Max;
        }
        public struct _2D_CODE11{
            public _2D_PARAM Enable, CheckDigitVerification, SendCheckDigit, Min, Max;
        }
        public struct _2D_INTERLEAVED25{
            public _2D_PARAM Enable, CheckDigitVerification, SendCheckDigit, Convert_EAN13, Min, Max;
        }
        public struct _2D_DISCRETE25{
            public _2D_PARAM Enable, Min, Max;
        }
        public struct _2D_CODABAR{
            public _2D_PARAM Enable, CLSI, NOTIS, STSP, Min, Max;
        }
        public struct _2D_MSI{
            public _2D_PARAM Enable, CheckDigits, SendCheckDigit, CheckDigitAlgorithm, Min, Max;
        }
        public struct _2D_CHINESE25{
            public _2D_PARAM Enable;
        }
        public struct _2D_MATRIX25{
            public _2D_PARAM Enable, CheckDigit, SendCheckDigit, Min, Max;
        }
        public struct _2D_KOREAN35{
            public _2D_PARAM Enable;
        }
        public struct _2D_POSTAL{
            public _2D_PARAM US_Postnet, US_Planet, US_SendCheckDigit, UK_Postal, UK_SendCheckDigit, Japan_Postal, Australia_Post, Australia_Post_Format, Netherlands_KIX_Code, USPS_4CB, UPU_FICS_Postal;
        }
        public struct _2D_GS1{
            public _2D_PARAM Enable, Limited, Limited_Security_Level, Expanded, Convert_UPC_EAN;
        }
        public struct _2D_COMPOSITE{
            public _2D_PARAM CC_C, CC_AB, TLC_39, UPC_Composite_Mode, Beep_Mode, GS1_128_Emulation;
        }
        public struct _2D_PDF417{
            public _2D_PARAM Enable, MicroPDF417;
        }
        public struct _2D_CODE128_2D{
            public _2D_PARAM Emulation;
        }
        public struct _2D_DATAMATRIX{
            public _2D_PARAM Enable, Inverse, MirrorImages;
        }
        public struct _2D_MAXICODE{
            public _2D_PARAM Enable;
        }
        public struct _2D_QR{
            public _2D_PARAM Enable, Inverse, MicroQR;
        }
        public struct _2D_AZTEC{
            public _2D_PARAM Enable, Inverse;
        }
        public struct _2D_OTHER{
            public _2D_PARAM Inverse_1D;
        }
        /// <summary>
        /// 2-D reader settings. No addresses are known for them: every addr stays 0 until set.
        /// </summary>
        public struct _2D_SETTINGS{
            public _2D_UE UE;
            public _2D_CODE128 Code128;
            public _2D_CODE39 Code39;
            public _2D_CODE93 Code93;
            public _2D_CODE11 Code11;
            public _2D_INTERLEAVED25 Interleaved25;
            public _2D_DISCRETE25 Discrete25;
            public _2D_CODABAR Codabar;
            public _2D_MSI MSI;
            public _2D_CHINESE25 Chinese25;
            public _2D_MATRIX25 Matrix25;
            public _2D_KOREAN35 Korean35;
            public _2D_POSTAL Postal;
            public _2D_GS1 GS1;
            public _2D_COMPOSITE Composite;
            public _2D_PDF417 PDF417;
            public _2D_CODE128_2D Code128_2D;
            public _2D_DATAMATRIX DataMatrix;
            public _2D_MAXICODE Maxicode;
            public _2D_QR QR;
            public _2D_AZTEC Aztec;
            public _2D_OTHER Other;

            /// <summary>
            /// Every parameter in declaration order, group by group. SaveZAC_ToFile,
            /// LoadZAC_ToZAC and SaveUploadPackage_ToFile walk them in this order.
            /// </summary>
            public _2D_PARAM[] ToArray(){
                List<_2D_PARAM> list = new List<_2D_PARAM>();
                // GetFields with no flags returns the public fields, which here are all of the 22
                // groups. Counted group by group, the walk yields 111 parameters.
                foreach(FieldInfo g in typeof(_2D_SETTINGS).GetFields()){
                    // GetValue boxes a copy of the group struct, which is enough for reading.
                    object group = g.GetValue(this);
                    foreach(FieldInfo p in g.FieldType.GetFields()){
                        // Unboxes each parameter; the list ends up with 111 entries, UE first and
                        // Other.Inverse_1D last.
                        list.Add((_2D_PARAM)p.GetValue(group));
                    }
                }
                return list.ToArray();
            }
            public void FromArray(_2D_PARAM[] param){
                // The struct is boxed so that FieldInfo.SetValue changes one shared boxed copy;
                // calling SetValue with an unboxed struct would change a throwaway copy and lose
                // the write.
                object settings = this;
                int n = 0;
                foreach(FieldInfo g in typeof(_2D_SETTINGS).GetFields()){
                    // group is a boxed copy of the field, so the SetValue calls below change that
                    // box, not the field itself.
                    object group = g.GetValue(settings);
                    foreach(FieldInfo p in g.FieldType.GetFields()){
                        // param needs at least 111 entries, or param[n++] throws
                        // IndexOutOfRangeException partway through; entries after the 111th are
                        // ignored.
                        p.SetValue(group, param[n++]);
                    }
                    // Writes the changed box back into settings; without this step every change to
                    // this group would be lost.
                    g.SetValue(settings, group);
                }
                // Copies the result over the struct variable the method was called on.
                this = (_2D_SETTINGS)settings;
            }
        }
    }
}
