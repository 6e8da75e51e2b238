/*
 * Picks a fixed English prompt by a group number (count) and an item number (position), and writes
 * its bytes into the front of a caller-supplied buffer. Each (count, position) pair maps to one
 * literal. PromptingToArray turns that literal into an array of the given length, and Array.Copy
 * then moves that many bytes into rawdata starting at index 0. Most prompts take 16 bytes, but a
 * few groups and items take 21. The buffer must therefore be long enough for the widest prompt it
 * may receive. A group or item with no listed case leaves the buffer untouched.
 */
using System;
#pragma warning disable 0168

namespace RenraTro
{
	public partial class ZAC
	{

		/// <summary>
		/// rawdata is the destination. Only its first 16 or 21 bytes are overwritten, and the array
		/// reference itself is never replaced here. For a matched case, Array.Copy throws
		/// ArgumentNullException if rawdata is null. It throws ArgumentException if rawdata or the
		/// array from PromptingToArray is shorter than the copy length, and that check happens
		/// before any byte is moved. For an unmatched case, none of these checks run.
		/// </summary>
		private void EditPrompt(ref byte[] rawdata, int count, int position)
		{
			// A count outside 0 to 40 reaches default and returns at once. Every listed group
			// instead leaves through break, so in both cases the method ends and nothing else runs
			// afterwards.
			switch (count)
			{
				default:
					return;
				case 0:
					// A position with no case in its group matches nothing, so the inner switch
					// ends with rawdata unchanged. For example, count 0 with position 3 writes
					// nothing.
					switch (position)
					{
						case 0:
							// The length appears twice: as the uint size handed to
							// PromptingToArray and as the int copy count. The two must stay equal.
							// A returned array shorter than the copy count makes Array.Copy throw,
							// and any bytes beyond the copy count never reach rawdata.
							Array.Copy(PromptingToArray("1.Collect", 16u), 0, rawdata, 0, 16);
							break;
						case 1:
							Array.Copy(PromptingToArray("2.Upload", 16u), 0, rawdata, 0, 16);
							break;
						case 2:
							Array.Copy(PromptingToArray("3.Utilities", 16u), 0, rawdata, 0, 16);
							break;
					}
					break;
				// Group 1 holds load and transfer status messages. Multi-part phrases are stored
				// as separate items, for example "File" at 8 and "transfer failed" at 9, so the
				// caller must ask for each part.
				case 1:
					switch (position)
					{
						case 0:
							Array.Copy(PromptingToArray("Loading...", 16u), 0, rawdata, 0, 16);
							break;
						case 1:
							Array.Copy(PromptingToArray("Loaded OK!", 16u), 0, rawdata, 0, 16);
							break;
						case 2:
							Array.Copy(PromptingToArray("Load failed!", 16u), 0, rawdata, 0, 16);
							break;
						case 3:
							Array.Copy(PromptingToArray("Please wait.", 16u), 0, rawdata, 0, 16);
							break;
						case 4:
							Array.Copy(PromptingToArray("Sending...", 16u), 0, rawdata, 0, 16);
							break;
						case 5:
							// Only the label is written here; this method appends no figure after
							// it.
							Array.Copy(PromptingToArray("Transf.:", 16u), 0, rawdata, 0, 16);
							break;
						case 6:
							Array.Copy(PromptingToArray("Done", 16u), 0, rawdata, 0, 16);
							break;
						case 7:
							Array.Copy(PromptingToArray("Time Out!!!", 16u), 0, rawdata, 0, 16);
							break;
						case 8:
							Array.Copy(PromptingToArray("File", 16u), 0, rawdata, 0, 16);
							break;
						case 9:
							Array.Copy(PromptingToArray("transfer failed", 16u), 0, rawdata, 0, 16);
							break;
						case 10:
							Array.Copy(PromptingToArray("File(s) failed", 16u), 0, rawdata, 0, 16);
							break;
						case 11:
							Array.Copy(PromptingToArray("to transfer", 16u), 0, rawdata, 0, 16);
							break;
					}
					break;
				// Group 2 holds transfer-mode choices at 0 and 1, a "Next file:" heading at 2, and
				// a continue/cancel pair at 3 and 4.
				case 2:
					switch (position)
					{
						case 0:
							Array.Copy(PromptingToArray("All(1 by 1)", 16u), 0, rawdata, 0, 16);
							break;
						case 1:
							Array.Copy(PromptingToArray("All(append)", 16u), 0, rawdata, 0, 16);
							break;
						case 2:
							Array.Copy(PromptingToArray("Next file:", 16u), 0, rawdata, 0, 16);
							break;
						case 3:
							Array.Copy(PromptingToArray("1:Go on", 16u), 0, rawdata, 0, 16);
							break;
						case 4:
							Array.Copy(PromptingToArray("2:Cancel", 16u), 0, rawdata, 0, 16);
							break;
					}
					break;
				// Group 3 lists eight numbered items at positions 0 to 7; each label's number is
				// its position plus one.
				case 3:
					switch (position)
					{
						case 0:
							Array.Copy(PromptingToArray("1.Settings", 16u), 0, rawdata, 0, 16);
							break;
						case 1:
							Array.Copy(PromptingToArray("2.Browse Data", 16u), 0, rawdata, 0, 16);
							break;
						case 2:
							Array.Copy(PromptingToArray("3.Delete Data", 16u), 0, rawdata, 0, 16);
							break;
						case 3:
							Array.Copy(PromptingToArray("4.Reader Test", 16u), 0, rawdata, 0, 16);
							break;
						case 4:
							Array.Copy(PromptingToArray("5.Set Date/Time", 16u), 0, rawdata, 0, 16);
							break;
						case 5:
							// This literal is exactly 16 characters, so it fills the whole 16-byte
							// field. A longer literal would need a larger length in both places,
							// because only 16 bytes are copied.
							Array.Copy(PromptingToArray("6.Load Applicati", 16u), 0, rawdata, 0, 16);
							break;
						case 6:
							Array.Copy(PromptingToArray("7.Memory & Power", 16u), 0, rawdata, 0, 16);
							break;
						case 7:
							Array.Copy(PromptingToArray("8.Load Lookup", 16u), 0, rawdata, 0, 16);
							break;
					}
					break;
				// Positions 0 to 7 are numbered 1 to 8. Positions 8 to 11 restart their numbering
				// at 1.
				case 4:
					switch (position)
					{
						case 0:
							Array.Copy(PromptingToArray("1.Upload Port", 16u), 0, rawdata, 0, 16);
							break;
						case 1:
							Array.Copy(PromptingToArray("2.Download Port", 16u), 0, rawdata, 0, 16);
							break;
						case 2:
							Array.Copy(PromptingToArray("3.Baud Rate", 16u), 0, rawdata, 0, 16);
							break;
						case 3:
							Array.Copy(PromptingToArray("4.Backlight", 16u), 0, rawdata, 0, 16);
							break;
						case 4:
							Array.Copy(PromptingToArray("5.Data Deletion", 16u), 0, rawdata, 0, 16);
							break;
						case 5:
							Array.Copy(PromptingToArray("6.Entry Option", 16u), 0, rawdata, 0, 16);
							break;
						case 6:
							Array.Copy(PromptingToArray("7.Buzzer", 16u), 0, rawdata, 0, 16);
							break;
						case 7:
							Array.Copy(PromptingToArray("8.View Settings", 16u), 0, rawdata, 0, 16);
							break;
						case 8:
							// After a 21-byte prompt, a later 16-byte prompt into the same buffer
							// leaves bytes 16 to 20 holding the earlier prompt's tail, since only
							// the first 16 bytes are rewritten.
							Array.Copy(PromptingToArray("1.Cousor mode", 16u), 0, rawdata, 0, 16);
							break;
						case 9:
							// Positions 9 to 11 are the only entries in this group copied with 21
							// bytes. Example: count 4, position 9 asks PromptingToArray for 21
							// bytes of "2.Power on Mode" and overwrites rawdata[0] through
							// rawdata[20]. Position 8 writes only rawdata[0] through rawdata[15].
							Array.Copy(PromptingToArray("2.Power on Mode", 21u), 0, rawdata, 0, 21);
							break;
						case 10:
							Array.Copy(PromptingToArray("3.Auto off time", 21u), 0, rawdata, 0, 21);
							break;
						case 11:
							Array.Copy(PromptingToArray("4.Wireless Menu", 21u), 0, rawdata, 0, 21);
							break;
					}
					break;
				// Group 5 has a heading at position 0 and its three numbered options at positions
				// 1 to 3.
				case 5:
					switch (position)
					{
						case 0:
							Array.Copy(PromptingToArray("Delete Data:", 16u), 0, rawdata, 0, 16);
							break;
						case 1:
							Array.Copy(PromptingToArray("1.All data", 16u), 0, rawdata, 0, 16);
							break;
						case 2:
							Array.Copy(PromptingToArray("2.Last one", 16u), 0, rawdata, 0, 16);
							break;
						case 3:
							Array.Copy(PromptingToArray("3.Cancel", 16u), 0, rawdata, 0, 16);
							break;
					}
					break;
				// Group 6 holds bare labels only; no memory or voltage value is written after them
				// here.
				case 6:
					switch (position)
					{
						case 0:
							Array.Copy(PromptingToArray("RAM:", 16u), 0, rawdata, 0, 16);
							break;
						case 1:
							Array.Copy(PromptingToArray("Batt voltage", 16u), 0, rawdata, 0, 16);
							break;
						case 2:
							Array.Copy(PromptingToArray("Main:", 16u), 0, rawdata, 0, 16);
							break;
						case 3:
							Array.Copy(PromptingToArray("Backup:", 16u), 0, rawdata, 0, 16);
							break;
					}
					break;
				// Group 7 carries the same "1:Go on" and "2:Cancel" text as group 2, but at
				// positions 5 and 6. Each group has its own literal, so editing one group's text
				// does not change the other.
				case 7:
					switch (position)
					{
						case 0:
							Array.Copy(PromptingToArray("Download:", 16u), 0, rawdata, 0, 16);
							break;
						case 1:
							Array.Copy(PromptingToArray("1st Lookup", 16u), 0, rawdata, 0, 16);
							break;
						case 2:
							Array.Copy(PromptingToArray("2nd Lookup", 16u), 0, rawdata, 0, 16);
							break;
						case 3:
							Array.Copy(PromptingToArray("3rd Lookup", 16u), 0, rawdata, 0, 16);
							break;
						case 4:
							Array.Copy(PromptingToArray("All files", 16u), 0, rawdata, 0, 16);
							break;
						case 5:
							Array.Copy(PromptingToArray("1:Go on", 16u), 0, rawdata, 0, 16);
							break;
						case 6:
							Array.Copy(PromptingToArray("2:Cancel", 16u), 0, rawdata, 0, 16);
							break;
					}
					break;
				// Every entry in group 8 is copied with 21 bytes, so any position here needs a
				// buffer of at least 21 bytes. The heading spans positions 0 and 1, and the
				// choices follow at 2 to 4.
				case 8:
					switch (position)
					{
						case 0:
							Array.Copy(PromptingToArray("Upload data or", 21u), 0, rawdata, 0, 21);
							break;
						case 1:
							Array.Copy(PromptingToArray("lookup file via:", 21u), 0, rawdata, 0, 21);
							break;
						case 2:
							Array.Copy(PromptingToArray("1.Cradle-USB", 21u), 0, rawdata, 0, 21);
							break;
						case 3:
							Array.Copy(PromptingToArray("2.RF SPP Master", 21u), 0, rawdata, 0, 21);
							break;
						case 4:
							Array.Copy(PromptingToArray("3.RF SPP Slave", 21u), 0, rawdata, 0, 21);
							break;
						case 5:
							Array.Copy(PromptingToArray("", 21u), 0, rawdata, 0, 21);
							break;
					}
					break;
				// Group 9 also uses 21 bytes throughout. Its heading spans three positions, so its
				// three choices sit at 3 to 5 instead of group 8's 2 to 4.
				case 9:
					switch (position)
					{
						case 0:
							// This literal is 16 characters long but is still copied with 21
							// bytes, like the rest of the group.
							Array.Copy(PromptingToArray("Download Program", 21u), 0, rawdata, 0, 21);
							break;
						case 1:
							Array.Copy(PromptingToArray("or lookup file", 21u), 0, rawdata, 0, 21);
							break;
						case 2:
							Array.Copy(PromptingToArray("via:", 21u), 0, rawdata, 0, 21);
							break;
						case 3:
							Array.Copy(PromptingToArray("1.Cradle-USB", 21u), 0, rawdata, 0, 21);
							break;
						case 4:
							Array.Copy(PromptingToArray("2.RF SPP Master", 21u), 0, rawdata, 0, 21);
							break;
						case 5:
							Array.Copy(PromptingToArray("3.RF SPP Slave", 21u), 0, rawdata, 0, 21);
							break;
					}
					break;
				// Group 10 lists baud rates from fastest at position 0 (115200) to slowest at
				// position 4 (9600). This method only writes the text and changes no port setting.
				case 10:
					switch (position)
					{
						case 0:
							Array.Copy(PromptingToArray("1.115200 bps", 16u), 0, rawdata, 0, 16);
							break;
						case 1:
							Array.Copy(PromptingToArray("2.57600 bps", 16u), 0, rawdata, 0, 16);
							break;
						case 2:
							Array.Copy(PromptingToArray("3.38400 bps", 16u), 0, rawdata, 0, 16);
							break;
						case 3:
							Array.Copy(PromptingToArray("4.19200 bps", 16u), 0, rawdata, 0, 16);
							break;
						case 4:
							Array.Copy(PromptingToArray("5.9600 bps", 16u), 0, rawdata, 0, 16);
							break;
					}
					break;
				// Group 11 has two numbered options at 0 and 1, followed by a two-line sentence
				// split across positions 2 and 3.
				case 11:
					switch (position)
					{
						case 0:
							Array.Copy(PromptingToArray("1.Turn B/L OFF", 16u), 0, rawdata, 0, 16);
							break;
						case 1:
							Array.Copy(PromptingToArray("2.Turn B/L ON", 16u), 0, rawdata, 0, 16);
							break;
						case 2:
							Array.Copy(PromptingToArray("Turn B/L off if", 16u), 0, rawdata, 0, 16);
							break;
						case 3:
							// The underscore and zero are copied literally; this method fills in
							// no digits.
							Array.Copy(PromptingToArray("idle for _0 sec.", 16u), 0, rawdata, 0, 16);
							break;
					}
					break;
				// Group 12's heading runs across positions 0 and 1, and its three numbered options
				// follow at 2 to 4.
				case 12:
					switch (position)
					{
						case 0:
							Array.Copy(PromptingToArray("Erase data after", 16u), 0, rawdata, 0, 16);
							break;
						case 1:
							Array.Copy(PromptingToArray("uploading:", 16u), 0, rawdata, 0, 16);
							break;
						case 2:
							Array.Copy(PromptingToArray("1.Manual", 16u), 0, rawdata, 0, 16);
							break;
						case 3:
							Array.Copy(PromptingToArray("2.Automatic", 16u), 0, rawdata, 0, 16);
							break;
						case 4:
							Array.Copy(PromptingToArray("3.No", 16u), 0, rawdata, 0, 16);
							break;
					}
					break;
				// Group 13 has options at 0 to 2, and a two-line label at positions 4 and 5 after
				// the entry at 3.
				case 13:
					switch (position)
					{
						case 0:
							Array.Copy(PromptingToArray("1.No Prompt", 16u), 0, rawdata, 0, 16);
							break;
						case 1:
							Array.Copy(PromptingToArray("2.Show Count", 16u), 0, rawdata, 0, 16);
							break;
						case 2:
							Array.Copy(PromptingToArray("3.Show Data", 16u), 0, rawdata, 0, 16);
							break;
						case 3:
							Array.Copy(PromptingToArray("", 16u), 0, rawdata, 0, 16);
							break;
						case 4:
							Array.Copy(PromptingToArray("Prompt stay on", 16u), 0, rawdata, 0, 16);
							break;
						case 5:
							// As with group 11, the underscores and zeros are copied literally
							// with no value substituted.
							Array.Copy(PromptingToArray("LCD:__00 ms", 16u), 0, rawdata, 0, 16);
							break;
					}
					break;
				// Group 14 holds field labels. "Duration:" appears at both 4 and 7 as separate
				// literals, so each can be changed on its own.
				case 14:
					switch (position)
					{
						case 0:
							Array.Copy(PromptingToArray("Upload:", 16u), 0, rawdata, 0, 16);
							break;
						case 1:
							Array.Copy(PromptingToArray("Download:", 16u), 0, rawdata, 0, 16);
							break;
						case 2:
							Array.Copy(PromptingToArray("Baud Rate:", 16u), 0, rawdata, 0, 16);
							break;
						case 3:
							Array.Copy(PromptingToArray("Backlight:", 16u), 0, rawdata, 0, 16);
							break;
						case 4:
							Array.Copy(PromptingToArray("Duration:", 16u), 0, rawdata, 0, 16);
							break;
						case 5:
							Array.Copy(PromptingToArray("EraseData:", 16u), 0, rawdata, 0, 16);
							break;
						case 6:
							Array.Copy(PromptingToArray("Prompt:", 16u), 0, rawdata, 0, 16);
							break;
						case 7:
							Array.Copy(PromptingToArray("Duration:", 16u), 0, rawdata, 0, 16);
							break;
					}
					break;
				// Group 15 marks its options with bracketed digits at positions 2 and 3 rather
				// than the "n." prefix used elsewhere.
				case 15:
					switch (position)
					{
						case 0:
							Array.Copy(PromptingToArray("Auto Update", 16u), 0, rawdata, 0, 16);
							break;
						case 1:
							Array.Copy(PromptingToArray("", 16u), 0, rawdata, 0, 16);
							break;
						case 2:
							Array.Copy(PromptingToArray("[0]Disable", 16u), 0, rawdata, 0, 16);
							break;
						case 3:
							Array.Copy(PromptingToArray("[1]Enable", 16u), 0, rawdata, 0, 16);
							break;
					}
					break;
				// Group 16 pairs each label with the line that follows it: a transmit heading at 0
				// and 1, and a phone-number label at 3.
				case 16:
					switch (position)
					{
						case 0:
							Array.Copy(PromptingToArray("Transmit via:", 16u), 0, rawdata, 0, 16);
							break;
						case 1:
							Array.Copy(PromptingToArray("Modem", 16u), 0, rawdata, 0, 16);
							break;
						case 2:
							Array.Copy(PromptingToArray("", 16u), 0, rawdata, 0, 16);
							break;
						case 3:
							Array.Copy(PromptingToArray("Phone number:", 16u), 0, rawdata, 0, 16);
							break;
					}
					break;
				// Group 17 is a yes/no confirmation. Group 37 repeats the same "1.Yes" and "2.No"
				// text under a different heading.
				case 17:
					switch (position)
					{
						case 0:
							Array.Copy(PromptingToArray("Are you sure", 16u), 0, rawdata, 0, 16);
							break;
						case 1:
							Array.Copy(PromptingToArray("1.Yes", 16u), 0, rawdata, 0, 16);
							break;
						case 2:
							Array.Copy(PromptingToArray("2.No", 16u), 0, rawdata, 0, 16);
							break;
						case 3:
							Array.Copy(PromptingToArray("", 16u), 0, rawdata, 0, 16);
							break;
					}
					break;
				// Group 18 is a single message spread over three lines, at positions 0 to 2.
				case 18:
					switch (position)
					{
						case 0:
							Array.Copy(PromptingToArray("System fault", 16u), 0, rawdata, 0, 16);
							break;
						case 1:
							Array.Copy(PromptingToArray("Please call", 16u), 0, rawdata, 0, 16);
							break;
						case 2:
							Array.Copy(PromptingToArray("for service!", 16u), 0, rawdata, 0, 16);
							break;
					}
					break;
				// Group 19 holds five independent result messages; each position stands alone.
				case 19:
					switch (position)
					{
						case 0:
							Array.Copy(PromptingToArray("Updated!!", 16u), 0, rawdata, 0, 16);
							break;
						case 1:
							Array.Copy(PromptingToArray("Inserted!", 16u), 0, rawdata, 0, 16);
							break;
						case 2:
							Array.Copy(PromptingToArray("Memory Full!", 16u), 0, rawdata, 0, 16);
							break;
						case 3:
							Array.Copy(PromptingToArray("Press [Esc]", 16u), 0, rawdata, 0, 16);
							break;
						case 4:
							Array.Copy(PromptingToArray("Output OK!", 16u), 0, rawdata, 0, 16);
							break;
					}
					break;
				// Group 20 holds two confirmation steps. The first uses keys 7 and 9, the second
				// uses keys 1 and 3, and a result message sits at 4.
				case 20:
					switch (position)
					{
						case 0:
							Array.Copy(PromptingToArray("Del record?", 16u), 0, rawdata, 0, 16);
							break;
						case 1:
							// The key numbers are only text here; this method reads no key input.
							Array.Copy(PromptingToArray("7>Yes 9>No", 16u), 0, rawdata, 0, 16);
							break;
						case 2:
							Array.Copy(PromptingToArray("Are you sure", 16u), 0, rawdata, 0, 16);
							break;
						case 3:
							Array.Copy(PromptingToArray("1>Yes 3>No", 16u), 0, rawdata, 0, 16);
							break;
						case 4:
							Array.Copy(PromptingToArray("Deleted!!", 16u), 0, rawdata, 0, 16);
							break;
					}
					break;
				// Group 21 has three entries. Its "All files" text duplicates group 7 position 4
				// but is a separate literal.
				case 21:
					switch (position)
					{
						case 0:
							Array.Copy(PromptingToArray("Transf. done", 16u), 0, rawdata, 0, 16);
							break;
						case 1:
							Array.Copy(PromptingToArray("Deleting...", 16u), 0, rawdata, 0, 16);
							break;
						case 2:
							Array.Copy(PromptingToArray("All files", 16u), 0, rawdata, 0, 16);
							break;
					}
					break;
				// Group 22 has just two entries, so any position from 2 upward writes nothing.
				case 22:
					switch (position)
					{
						case 0:
							Array.Copy(PromptingToArray("Password:", 16u), 0, rawdata, 0, 16);
							break;
						case 1:
							Array.Copy(PromptingToArray("Invalid !!", 16u), 0, rawdata, 0, 16);
							break;
					}
					break;
				// Group 23 is a progress line at 0, followed by a two-line cancel hint at
				// positions 2 and 3.
				case 23:
					switch (position)
					{
						case 0:
							Array.Copy(PromptingToArray("Connecting..", 16u), 0, rawdata, 0, 16);
							break;
						case 1:
							Array.Copy(PromptingToArray("", 16u), 0, rawdata, 0, 16);
							break;
						case 2:
							Array.Copy(PromptingToArray("Press ESC to", 16u), 0, rawdata, 0, 16);
							break;
						case 3:
							Array.Copy(PromptingToArray("cancel", 16u), 0, rawdata, 0, 16);
							break;
					}
					break;
				// Group 24's three positions follow the order of a connection attempt. Its
				// "Connecting.." text also appears at group 23 position 0.
				case 24:
					switch (position)
					{
						case 0:
							Array.Copy(PromptingToArray("Initialize..", 16u), 0, rawdata, 0, 16);
							break;
						case 1:
							Array.Copy(PromptingToArray("Connecting..", 16u), 0, rawdata, 0, 16);
							break;
						case 2:
							Array.Copy(PromptingToArray("Connect OK!!", 16u), 0, rawdata, 0, 16);
							break;
					}
					break;
				// Group 25 is an error at 0 and 1, followed by an exit hint at 2 and 3.
				case 25:
					switch (position)
					{
						case 0:
							Array.Copy(PromptingToArray("Invalid", 16u), 0, rawdata, 0, 16);
							break;
						case 1:
							Array.Copy(PromptingToArray("Phone Number", 16u), 0, rawdata, 0, 16);
							break;
						case 2:
							Array.Copy(PromptingToArray("Press any key", 16u), 0, rawdata, 0, 16);
							break;
						case 3:
							Array.Copy(PromptingToArray("to exit!!", 16u), 0, rawdata, 0, 16);
							break;
					}
					break;
				// Group 26 holds data-check errors at 0 to 4 and a key hint at 5. Several of these
				// labels are exactly 16 characters, such as "Wrong data type!", so they fill the
				// field with no room left.
				case 26:
					switch (position)
					{
						case 0:
							Array.Copy(PromptingToArray("Wrong data type!", 16u), 0, rawdata, 0, 16);
							break;
						case 1:
							Array.Copy(PromptingToArray("Data too short!!", 16u), 0, rawdata, 0, 16);
							break;
						case 2:
							Array.Copy(PromptingToArray("Data too long!!", 16u), 0, rawdata, 0, 16);
							break;
						case 3:
							Array.Copy(PromptingToArray("Wrong Lead Code!", 16u), 0, rawdata, 0, 16);
							break;
						case 4:
							Array.Copy(PromptingToArray("Data not found!!", 16u), 0, rawdata, 0, 16);
							break;
						case 5:
							Array.Copy(PromptingToArray("Press any key...", 16u), 0, rawdata, 0, 16);
							break;
					}
					break;
				// Group 27 reuses the same key hint text as group 26 position 5.
				case 27:
					switch (position)
					{
						case 0:
							Array.Copy(PromptingToArray("Data is matched!", 16u), 0, rawdata, 0, 16);
							break;
						case 1:
							Array.Copy(PromptingToArray("Press any key...", 16u), 0, rawdata, 0, 16);
							break;
					}
					break;
				// Group 28 has eleven entries, the largest group. Positions 9 and 10 are its only
				// entries copied with 21 bytes.
				case 28:
					switch (position)
					{
						case 0:
							Array.Copy(PromptingToArray("Format mismatch!", 16u), 0, rawdata, 0, 16);
							break;
						case 1:
							// This line is sixteen dashes, exactly filling the 16-byte field.
							Array.Copy(PromptingToArray("----------------", 16u), 0, rawdata, 0, 16);
							break;
						case 2:
							Array.Copy(PromptingToArray("The first error", 16u), 0, rawdata, 0, 16);
							break;
						case 3:
							Array.Copy(PromptingToArray("was at the line", 16u), 0, rawdata, 0, 16);
							break;
						case 4:
							Array.Copy(PromptingToArray("Part of the data", 16u), 0, rawdata, 0, 16);
							break;
						case 5:
							Array.Copy(PromptingToArray("has been", 16u), 0, rawdata, 0, 16);
							break;
						case 6:
							Array.Copy(PromptingToArray("reformatted!", 16u), 0, rawdata, 0, 16);
							break;
						case 7:
							Array.Copy(PromptingToArray("discarded!", 16u), 0, rawdata, 0, 16);
							break;
						case 8:
							Array.Copy(PromptingToArray("Please any key", 16u), 0, rawdata, 0, 16);
							break;
						case 9:
							Array.Copy(PromptingToArray("", 21u), 0, rawdata, 0, 21);
							break;
						case 10:
							Array.Copy(PromptingToArray("", 21u), 0, rawdata, 0, 21);
							break;
					}
					break;
				// Group 29 mixes key hints at 0 to 2, a menu item numbered 8 at 3, and a second
				// numbered list at 4 to 6 that restarts at 1.
				case 29:
					switch (position)
					{
						case 0:
							Array.Copy(PromptingToArray("F8:Edit  F9:Del", 16u), 0, rawdata, 0, 16);
							break;
						case 1:
							Array.Copy(PromptingToArray("[Enter]: Select", 16u), 0, rawdata, 0, 16);
							break;
						case 2:
							Array.Copy(PromptingToArray("[ ESC ]: Cancel", 16u), 0, rawdata, 0, 16);
							break;
						case 3:
							Array.Copy(PromptingToArray("8.Calculator", 16u), 0, rawdata, 0, 16);
							break;
						case 4:
							Array.Copy(PromptingToArray("1.Key Click", 16u), 0, rawdata, 0, 16);
							break;
						case 5:
							Array.Copy(PromptingToArray("2.Barcode Read", 16u), 0, rawdata, 0, 16);
							break;
						case 6:
							Array.Copy(PromptingToArray("3.Warning Beep", 16u), 0, rawdata, 0, 16);
							break;
						case 7:
							Array.Copy(PromptingToArray("Data File", 16u), 0, rawdata, 0, 16);
							break;
					}
					break;
				case 30:
					switch (position)
					{
						case 0:
							Array.Copy(PromptingToArray("1.Disable Cursor", 16u), 0, rawdata, 0, 16);
							break;
						case 1:
							// Extra spaces make each of the three group 30 labels exactly 16
							// characters long.
							Array.Copy(PromptingToArray("2.Fixed   Cursor", 16u), 0, rawdata, 0, 16);
							break;
						case 2:
							Array.Copy(PromptingToArray("3.Blink   Cursor", 16u), 0, rawdata, 0, 16);
							break;
					}
					break;
				// Group 31 has only two options, so positions from 2 upward write nothing.
				case 31:
					switch (position)
					{
						case 0:
							Array.Copy(PromptingToArray("1.Resume", 16u), 0, rawdata, 0, 16);
							break;
						case 1:
							Array.Copy(PromptingToArray("2.Restart", 16u), 0, rawdata, 0, 16);
							break;
					}
					break;
				// Group 32 lists seven items whose label numbers run 1 to 7 at positions 0 to 6.
				case 32:
					switch (position)
					{
						case 0:
							Array.Copy(PromptingToArray("1.Information", 16u), 0, rawdata, 0, 16);
							break;
						case 1:
							Array.Copy(PromptingToArray("2.RF Name", 16u), 0, rawdata, 0, 16);
							break;
						case 2:
							Array.Copy(PromptingToArray("3.Pin code", 16u), 0, rawdata, 0, 16);
							break;
						case 3:
							Array.Copy(PromptingToArray("4.Remove Pair", 16u), 0, rawdata, 0, 16);
							break;
						case 4:
							Array.Copy(PromptingToArray("5.Disconnect", 16u), 0, rawdata, 0, 16);
							break;
						case 5:
							Array.Copy(PromptingToArray("6.Connect MAC", 16u), 0, rawdata, 0, 16);
							break;
						case 6:
							Array.Copy(PromptingToArray("7.RF Power", 16u), 0, rawdata, 0, 16);
							break;
					}
					break;
				// Group 33 has two bare labels; no name or information text is appended here.
				case 33:
					switch (position)
					{
						case 0:
							Array.Copy(PromptingToArray("Name:", 16u), 0, rawdata, 0, 16);
							break;
						case 1:
							Array.Copy(PromptingToArray("Information:", 16u), 0, rawdata, 0, 16);
							break;
					}
					break;
				// Group 34 has a heading at 0 and labels for the current and new values at 1 and
				// 2.
				case 34:
					switch (position)
					{
						case 0:
							Array.Copy(PromptingToArray("RF Device Name:", 16u), 0, rawdata, 0, 16);
							break;
						case 1:
							Array.Copy(PromptingToArray("Current:", 16u), 0, rawdata, 0, 16);
							break;
						case 2:
							Array.Copy(PromptingToArray("New:", 16u), 0, rawdata, 0, 16);
							break;
					}
					break;
				case 35:
					// Group 35 has a single entry, so an if takes the place of an inner switch.
					// Any nonzero position returns without writing, just as an unmatched case does
					// in the other groups.
					if (position != 0)
					{
						return;
					}
					Array.Copy(PromptingToArray("RF Pin code:", 16u), 0, rawdata, 0, 16);
					break;
				case 36:
					switch (position)
					{
						case 0:
							Array.Copy(PromptingToArray("Remove Pair:", 16u), 0, rawdata, 0, 16);
							break;
						case 1:
							Array.Copy(PromptingToArray("1.One MAC", 16u), 0, rawdata, 0, 16);
							break;
						case 2:
							Array.Copy(PromptingToArray("2.All", 16u), 0, rawdata, 0, 16);
							break;
					}
					break;
				// Group 37 has a heading at 0 and a yes/no pair at 1 and 2.
				case 37:
					switch (position)
					{
						case 0:
							Array.Copy(PromptingToArray("Set Disconnected", 16u), 0, rawdata, 0, 16);
							break;
						case 1:
							Array.Copy(PromptingToArray("1.Yes", 16u), 0, rawdata, 0, 16);
							break;
						case 2:
							Array.Copy(PromptingToArray("2.No", 16u), 0, rawdata, 0, 16);
							break;
					}
					break;
				// Group 38 is a heading at 0 and an instruction line at 1.
				case 38:
					switch (position)
					{
						case 0:
							Array.Copy(PromptingToArray("Master Connect:", 16u), 0, rawdata, 0, 16);
							break;
						case 1:
							Array.Copy(PromptingToArray("Key in the MAC", 16u), 0, rawdata, 0, 16);
							break;
					}
					break;
				// Group 39 has a heading at 0 and two numbered options at 1 and 2.
				case 39:
					switch (position)
					{
						case 0:
							Array.Copy(PromptingToArray("RF Power:", 16u), 0, rawdata, 0, 16);
							break;
						case 1:
							Array.Copy(PromptingToArray("1.Turn RF ON", 16u), 0, rawdata, 0, 16);
							break;
						case 2:
							Array.Copy(PromptingToArray("2.Turn RF OFF", 16u), 0, rawdata, 0, 16);
							break;
					}
					break;
				// Group 40 holds nine independent error messages at positions 0 to 8, each copied
				// with 16 bytes.
				case 40:
					switch (position)
					{
						case 0:
							Array.Copy(PromptingToArray("PinCode is wrong", 16u), 0, rawdata, 0, 16);
							break;
						case 1:
							Array.Copy(PromptingToArray("The MAC is wrong", 16u), 0, rawdata, 0, 16);
							break;
						case 2:
							Array.Copy(PromptingToArray("No RF Module", 16u), 0, rawdata, 0, 16);
							break;
						case 3:
							Array.Copy(PromptingToArray("Value is wrong", 16u), 0, rawdata, 0, 16);
							break;
						case 4:
							Array.Copy(PromptingToArray("RF name is wrong", 16u), 0, rawdata, 0, 16);
							break;
						case 5:
							Array.Copy(PromptingToArray("RF Not Connect", 16u), 0, rawdata, 0, 16);
							break;
						case 6:
							Array.Copy(PromptingToArray("RF Not Initial", 16u), 0, rawdata, 0, 16);
							break;
						case 7:
							Array.Copy(PromptingToArray("RF Time Out", 16u), 0, rawdata, 0, 16);
							break;
						case 8:
							Array.Copy(PromptingToArray("NO RF Power", 16u), 0, rawdata, 0, 16);
							break;
					}
					break;
			}
		}
	}
}
