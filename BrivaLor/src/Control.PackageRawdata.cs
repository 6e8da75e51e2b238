/*
 * Builds the outgoing byte image in the shared package buffer from the rawdata image, the parsed
 * selsavoFile model and newSettings. The layout is, in order: a 23-byte rawdata header, the menus
 * written from the model, and the forms mixed from rawdata and the model. After these come the
 * lookup tables, filler bytes, and long runs of rawdata text fields and raw blocks, with a
 * settings block patched from selsavoFile.initial and startup. The package offset only ever grows
 * (except one reset), so every block's position depends on the sizes of all earlier ones. The
 * rawdata source positions are fixed constants whose blocks abut one another.
 */
using System;
using System.IO;

namespace BrivaLor
{
	public partial class Control
	{
		#region File Handler

		/// <summary>
		/// 封包
		/// </summary>
		/// <param name="rawdata">传进来的rawdata</param>
		void PackageRawdata(byte[] rawdata, byte[] newSettings) {
			byte a_modemCheckForms = 0;
			// Writing starts at 23, right after the 23 bytes copied from rawdata position 12 into
			// package position 0.
			int offset = 23;
			int a_header = 0;
			// Any byte this method steps over with offset += is never written later, so it keeps
			// whatever this memset call leaves in package.
			memset(ref package, 0, 0, package.Length);
			Array.Copy(rawdata, 12, package, 0, 23);
			//料理 菜单
			for (int i = 0; i < selsavoFile.menu.Length; i++) {
				package[offset++] = selsavoFile.menu[i].font_size;
				package[offset++] = selsavoFile.menu[i].caption_enable;
				// An empty caption (first byte 0) is not written, and its 21-byte slot is skipped
				// anyway.
				if (selsavoFile.menu[i].caption[0] != 0) {
					Text2Package(selsavoFile.menu[i].caption, 0, ref package, offset, 16, 0, 32);
				}
				offset += 21;
				// a_header is reused here to count the non-empty item prompts, and that count is
				// stored after pass_down.
				a_header = 0;
				for (int j = 0; j < 10; j++) {
					if (selsavoFile.menu[i].item[j].prompt[0] != 0) {
						++a_header;
					}
					// Every prompt is written, empty or not; only the count above depends on the
					// first byte.
					Text2Package(selsavoFile.menu[i].item[j].prompt, 0, ref package, offset, 16, 0, 32);
					offset += 21;
				}
				package[offset++] = selsavoFile.menu[i].esc;
				//料理 目标
				for (int j = 0; j < 10; j++) {
					package[offset++] = selsavoFile.menu[i].item[j].next;
				}
				package[offset++] = selsavoFile.menu[i].save_caption;
				package[offset++] = selsavoFile.menu[i].save_selected_item;
				package[offset++] = selsavoFile.menu[i].pass_down;
				package[offset++] = (byte)a_header;
				// Each menu record takes 2 + 21 + 210 + 1 + 10 + 4 + 102 = 350 bytes.
				offset += 102;
			}


			int seek_offset = (int)Cipler8K_FormStart;
			int seek_size = (int)Cipler8K_FormLength;
			//料理 表格
			for (int i = 0; i < selsavoFile.form.Length; i++) {
				a_modemCheckForms = 0;
				Array.Copy(rawdata, i * seek_size + seek_offset, package, offset, 37);
				offset += 37;
				// Finds the highest item index whose data_type is non-zero and outside 7..13, and
				// stores its one-based position; 0 means none. For example, types 2, 9, 0, 0, 0,
				// 0, 0, 0 skip the zeros and the 9, stop at j = 0 and give 1. This scan assumes at
				// least 8 items.
				for (int j = 7; j >= 0; j--) {
					byte data_type = selsavoFile.form[i].item[j].data_type;
					if (data_type != 0) {
						if ((data_type < 7) || (data_type > 13)) {
							a_modemCheckForms = (byte)(j + 1);// found its position
							break;
						}
					}
				}
				for (int j = 0; j < selsavoFile.form[i].item.Length; j++) {
					// Form prompts pass 0 as the last argument, where every other Text2Package
					// call here passes 32.
					Text2Package(selsavoFile.form[i].item[j].prompt, 0, ref package, offset, 16, 0, 0);
					offset += 21;
				}
				// The source skip of 37 + 168 passes the form header and eight 21-byte prompt
				// slots. The 1010 bytes are copied whole, but offset moves only 808, so the check
				// byte overwrites copied byte 808. The following 202 then reaches the block's end.
				Array.Copy(rawdata, i * seek_size + (seek_offset + 37 + 168), package, offset, 1010);
				offset += 808;
				package[offset] = a_modemCheckForms;
				offset += 202;
			}

			int lookup_offset = (int)Cipler8K_LookupStart;
			int lookup_size = (int)Cipler8K_LookupLength;
			for (int i = 0; i < 3; i++) {
				// The three lookup tables are copied verbatim and packed back to back.
				Array.Copy(rawdata, i * lookup_size + lookup_offset, package, offset, lookup_size);
				offset += lookup_size;
			}

			for (int i = 0; i < 20; i++) {
				package[offset++] = 0x20;
			}
			// One byte is left unwritten between the 20 space bytes and the 43 ascending bytes.
			offset += 1;

			// Writes the ascending values 0x3d through 0x67.
			for (int i = 0; i < 43; i++) {
				package[offset++] = (byte)(0x3d + i);
			}
			// Text fields start at rawdata 16115, and source and destination advance by the same
			// stride. Width 15 uses a 16-byte stride and width 20 a 21-byte stride. The groups
			// total 61 × 16 + 68 × 21 = 2404 bytes, ending at 18519, where the next copy begins.
			a_header = 0;
			for (int i = 0; i < 4; i++) {
				Text2Package(rawdata, 16115 + a_header, ref package, offset, 15, 0, 32);
				a_header += 16;
				offset += 16;
			}

			for (int i = 0; i < 8; i++) {
				Text2Package(rawdata, 16115 + a_header, ref package, offset, 20, 0, 32);
				a_header += 21;
				offset += 21;
			}
			for (int i = 0; i < 4; i++) {
				Text2Package(rawdata, 16115 + a_header, ref package, offset, 15, 0, 32);
				a_header += 16;
				offset += 16;
			}
			for (int i = 0; i < 3; i++) {
				Text2Package(rawdata, 16115 + a_header, ref package, offset, 15, 0, 32);
				a_header += 16;
				offset += 16;
			}
			for (int i = 0; i < 4; i++) {
				Text2Package(rawdata, 16115 + a_header, ref package, offset, 15, 0, 32);
				a_header += 16;
				offset += 16;
			}
			for (int i = 0; i < 8; i++) {
				Text2Package(rawdata, 16115 + a_header, ref package, offset, 15, 0, 32);
				a_header += 16;
				offset += 16;
			}
			for (int i = 0; i < 8; i++) {
				Text2Package(rawdata, 16115 + a_header, ref package, offset, 20, 0, 32);
				a_header += 21;
				offset += 21;
			}
			for (int i = 0; i < 6; i++) {
				Text2Package(rawdata, 16115 + a_header, ref package, offset, 20, 0, 32);
				a_header += 21;
				offset += 21;
			}
			for (int i = 0; i < 6; i++) {
				Text2Package(rawdata, 16115 + a_header, ref package, offset, 20, 0, 32);
				a_header += 21;
				offset += 21;
			}
			for (int i = 0; i < 5; i++) {
				Text2Package(rawdata, 16115 + a_header, ref package, offset, 20, 0, 32);
				a_header += 21;
				offset += 21;
			}
			for (int i = 0; i < 4; i++) {
				Text2Package(rawdata, 16115 + a_header, ref package, offset, 20, 0, 32);
				a_header += 21;
				offset += 21;
			}
			for (int i = 0; i < 4; i++) {
				Text2Package(rawdata, 16115 + a_header, ref package, offset, 20, 0, 32);
				a_header += 21;
				offset += 21;
			}
			for (int i = 0; i < 6; i++) {
				Text2Package(rawdata, 16115 + a_header, ref package, offset, 20, 0, 32);
				a_header += 21;
				offset += 21;
			}
			for (int i = 0; i < 8; i++) {
				Text2Package(rawdata, 16115 + a_header, ref package, offset, 20, 0, 32);
				a_header += 21;
				offset += 21;
			}
			for (int i = 0; i < 3; i++) {
				Text2Package(rawdata, 16115 + a_header, ref package, offset, 15, 0, 32);
				a_header += 16;
				offset += 16;
			}
			for (int i = 0; i < 5; i++) {
				Text2Package(rawdata, 16115 + a_header, ref package, offset, 15, 0, 32);
				a_header += 16;
				offset += 16;
			}
			for (int i = 0; i < 4; i++) {
				Text2Package(rawdata, 16115 + a_header, ref package, offset, 20, 0, 32);
				a_header += 21;
				offset += 21;
			}
			for (int i = 0; i < 5; i++) {
				Text2Package(rawdata, 16115 + a_header, ref package, offset, 15, 0, 32);
				a_header += 16;
				offset += 16;
			}
			for (int i = 0; i < 5; i++) {
				Text2Package(rawdata, 16115 + a_header, ref package, offset, 15, 0, 32);
				a_header += 16;
				offset += 16;
			}
			for (int i = 0; i < 3; i++) {
				Text2Package(rawdata, 16115 + a_header, ref package, offset, 15, 0, 32);
				a_header += 16;
				offset += 16;
			}
			for (int i = 0; i < 2; i++) {
				Text2Package(rawdata, 16115 + a_header, ref package, offset, 15, 0, 32);
				a_header += 16;
				offset += 16;
			}
			for (int i = 0; i < 4; i++) {
				Text2Package(rawdata, 16115 + a_header, ref package, offset, 15, 0, 32);
				a_header += 16;
				offset += 16;
			}
			for (int i = 0; i < 3; i++) {
				Text2Package(rawdata, 16115 + a_header, ref package, offset, 15, 0, 32);
				a_header += 16;
				offset += 16;
			}
			for (int i = 0; i < 6; i++) {
				Text2Package(rawdata, 16115 + a_header, ref package, offset, 20, 0, 32);
				a_header += 21;
				offset += 21;
			}
			for (int i = 0; i < 8; i++) {
				Text2Package(rawdata, 16115 + a_header, ref package, offset, 15, 0, 32);
				a_header += 16;
				offset += 16;
			}
			for (int i = 0; i < 3; i++) {
				Text2Package(rawdata, 16115 + a_header, ref package, offset, 20, 0, 32);
				a_header += 21;
				offset += 21;
			}

			// The whole 205-byte block is copied first and then patched in place, relative to
			// a_secondary, at positions 0, 56, 60, 82 to 87, 170 and 192 to 194, all inside the
			// block. Most settings are stored plus 1. Backlight_Idle is stored plus 48, so 0
			// through 9 become the ASCII digit codes.
			int a_secondary = offset;
			Array.Copy(rawdata, 18519, package, offset, 205);
			package[offset] = 1;
			offset += 56;
			package[offset] = (byte)(selsavoFile.startup.start_form == 0 ? 1 : 0xb);
			offset += 4;
			//料理 "上传"
			package[offset] = (byte)(selsavoFile.initial.Upload_Interface + 1);
			//料理 "下载"
			offset += 22;
			package[offset++] = (byte)(selsavoFile.initial.Download_Interface + 1);

			package[offset++] = (byte)(selsavoFile.initial.Baudrate + 1);

			package[offset++] = (byte)(selsavoFile.initial.Backlight + 1);

			package[offset++] = (byte)(selsavoFile.initial.Backlight_Idle + 48);

			package[offset++] = (byte)(selsavoFile.initial.Data_Deletion + 1);

			package[offset++] = (byte)(selsavoFile.initial.Entry_Options + 1);

			// This moves from relative position 88 to 170, where Modem_Speed is written.
			offset += 82;

			package[offset++] = (byte)(selsavoFile.initial.Modem_Speed + 1);

			// This moves from 171 to 192 for the last three one-byte settings.
			offset += 21;

			package[offset++] = (byte)(selsavoFile.initial.Key_Click + 1);

			package[offset++] = (byte)(selsavoFile.initial.Good_Read + 1);

			package[offset++] = (byte)(selsavoFile.initial.Warning_Beep + 1);

			// The reset puts the next copy right after the full 205-byte block, whatever the patch
			// offsets did.
			offset = a_secondary;
			offset += 205;


			a_header = 0;
			// 18724 is 18519 + 205. The 118 raw bytes plus 96 × 21 = 2016 bytes of fields end at
			// 20858, where the next copy starts.
			Array.Copy(rawdata, 18724, package, offset, 118);
			offset += 118;
			a_header += 118;

			for (int i = 0; i < 96; i++) {
				Text2Package(rawdata, 18724 + a_header, ref package, offset, 20, 0, 32);
				offset += 21;
				a_header += 21;
			}
			// 20858 + 4154 = 25012, the base of the following fields.
			Array.Copy(rawdata, 20858, package, offset, 4154);
			offset += 4154;
			a_header = 0;
			// These 31 × 21 + 10 + 3 × 21 + 4 × 16 = 788 bytes end at 25800, where the tail copy
			// starts.
			for (int i = 0; i < 31; i++) {
				Text2Package(rawdata, 25012 + a_header, ref package, offset, 20, 0, 32);
				offset += 21;
				a_header += 21;
			}
			Array.Copy(rawdata, 25012 + a_header, package, offset, 10);
			offset += 10;
			a_header += 10;
			for (int i = 0; i < 3; i++) {
				Text2Package(rawdata, 25012 + a_header, ref package, offset, 20, 0, 32);
				offset += 21;
				a_header += 21;
			}
			for (int i = 0; i < 4; i++) {
				Text2Package(rawdata, 25012 + a_header, ref package, offset, 15, 0, 32);
				offset += 16;
				a_header += 16;
			}
			// package must have room for rawdata.Length − 25800 bytes from offset, otherwise
			// Array.Copy throws.
			Array.Copy(rawdata, 25800, package, offset, (rawdata.Length - 25800));

			// newSettings is written after the tail copy, so it replaces those bytes from 30000
			// on. The final byte is set last, so 0x5a stays even if newSettings reaches the end.
			Array.Copy(newSettings, 0, package, 30000, newSettings.Length);
			package[package.Length - 1] = 0x5a;
		}
		#endregion
	}

}
