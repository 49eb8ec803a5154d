/*
 * Maps the ending of a string between eight per-mode sets of nine strings and one shared set of
 * nine canonical strings. All of the strings are fetched by integer key from
 * ClsMainSetting.LOAD_SET_Val_14. The form's KS_Val field, which this partial class shares with
 * the rest of frmMainControl, chooses which per-mode set is used. SubExtensionCheck makes two
 * passes over the same value: the first may overwrite the caller's ref string with a canonical
 * string, and the second reads that possibly overwritten value to choose what to return. Callers
 * therefore get two outputs: the normalized ref argument and the returned mode-specific string.
 */
using System;
using System.Windows.Forms;

namespace QuadeRio
{
	public partial class frmMainControl : System.Windows.Forms.Form
	{
		/// <summary>
		/// Returns the current mode's string for whichever of the nine slots the value ends in. It
		/// returns string.Empty when KS_Val is outside 1 to 8 or when no slot matches. Because the
		/// parameter is ref, a first-pass match replaces the caller's whole string, not just its
		/// ending, so any text before the matched suffix is dropped. A null argument throws on the
		/// first EndsWith call when KS_Val is 1 to 8; with any other KS_Val the argument is never
		/// read.
		/// </summary>
		string SubExtensionCheck(ref string strSubItemCheck)
		{
			// Stays empty unless a second-pass test succeeds, so every path that matches nothing
			// returns string.Empty.
			string result = string.Empty;
			// Every KS_Val branch has the same shape, organized by slot position. Slots 1 to 9
			// pair with canonical keys 9222, 9249, 9260, 9273, 9286, 9307, 9324, 9352 and 9380,
			// and only the per-mode keys differ between branches. KS_Val values other than 1 to 8
			// fall through every branch and leave the ref string unchanged.
			if (KS_Val == 1)
			{
				// The first pass is case-sensitive. It tests the current value against the mode's
				// nine strings in slot order and stops at the first hit, so if one of them ended
				// with a later one, the earlier slot would win.
				if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(8205)))
				{
					// Worked case: with KS_Val 1 and a value ending in the string for key 8205,
					// the caller's variable becomes exactly the string for key 9222. The second
					// pass then matches key 9222 and returns the string for key 8205.
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9222);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(8240)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9249);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(8261)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9260);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(8284)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9273);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(8303)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9286);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(8347)))
				{
					// Slot 6 tests key 8347 before slot 7 tests key 8334. The order of the else-if
					// tests, not the key numbers, decides which slot an ending falls into.
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9307);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(8334)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9324);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(9341)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9352);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(9363)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9380);
				}
				// The second pass runs whether or not the first pass matched. It lowercases a copy
				// only for the test, and the ref variable keeps its own case. A value that already
				// ended in a canonical string reaches this point unchanged and still yields the
				// mode's string, so both forms of input give the same return value.
				if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9222)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(8205);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9249)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(8240);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9260)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(8261);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9273)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(8284);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9286)) || strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9391)))
				{
					// Slot 5 is the only slot with two accepted canonical endings, keys 9286 and
					// 9391. The first pass only ever writes 9286, so an input ending in the string
					// for key 9391 gets the slot-5 result while its ref value is left as it was.
					result = ClsMainSetting.LOAD_SET_Val_14(8303);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9307)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(8347);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9324)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(8334);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9352)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(9341);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9380)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(9363);
				}
			}
			else if (KS_Val == 2)
			{
				// Mode 2 uses its own key for every slot. Its slot-5 key, 9400, is also this
				// branch's slot-5 result.
				if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(8378)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9222);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(8415)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9249);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(8452)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9260);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(8479)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9273);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(9400)))
				{
					// In mode 2 a slot-5 match is rewritten to canonical key 9286, never to 9391.
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9286);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(8521)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9307);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(8500)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9324);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(9433)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9352);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(9446)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9380);
				}
				// Reverses the first pass of this branch slot for slot, returning the mode 2
				// string for whichever canonical ending is found.
				if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9222)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(8378);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9249)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(8415);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9260)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(8452);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9273)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(8479);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9286)) || strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9391)))
				{
					// Either canonical slot-5 ending returns key 9400, the same string the first
					// pass recognized for slot 5 in this mode.
					result = ClsMainSetting.LOAD_SET_Val_14(9400);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9307)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(8521);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9324)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(8500);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9352)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(9433);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9380)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(9446);
				}
			}
			else if (KS_Val == 3)
			{
				// In mode 3, slot 7 uses key 8636, which modes 5 and 6 also use. All three modes
				// therefore normalize that ending to key 9324 and give the same slot-7 result.
				if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(9457)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9222);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(8573)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9249);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(8596)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9260);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(8619)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9273);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(9494)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9286);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(8653)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9307);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(8636)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9324);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(9531)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9352);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(9548)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9380);
				}
				// Same lookup as in the other branches' second passes, but returning mode 3
				// strings; slot 1 here returns key 9457.
				if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9222)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(9457);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9249)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(8573);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9260)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(8596);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9273)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(8619);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9286)) || strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9391)))
				{
					// Both canonical slot-5 endings return key 9494, the key the mode 3 first pass
					// tests at slot 5.
					result = ClsMainSetting.LOAD_SET_Val_14(9494);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9307)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(8653);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9324)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(8636);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9352)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(9531);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9380)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(9548);
				}
			}
			else if (KS_Val == 4)
			{
				// In mode 4, slot 7 uses key 8800, which mode 7 also uses, so for that slot both
				// modes normalize and return the same strings.
				if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(8670)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9222);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(8711)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9249);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(8748)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9260);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(8783)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9273);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(9563)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9286);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(8821)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9307);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(8800)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9324);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(9600)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9352);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(9613)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9380);
				}
				if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9222)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(8670);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9249)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(8711);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9260)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(8748);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9273)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(8783);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9286)) || strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9391)))
				{
					// Slot 5 in mode 4 returns key 9563 for either canonical ending, 9286 or 9391.
					result = ClsMainSetting.LOAD_SET_Val_14(9563);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9307)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(8821);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9324)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(8800);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9352)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(9600);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9380)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(9613);
				}
			}
			else if (KS_Val == 5)
			{
				// Mode 5 shares key 8902 at slot 6 with mode 6, and key 8636 at slot 7 with modes
				// 3 and 6.
				if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(8840)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9222);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(8863)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9249);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(8876)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9260);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(8889)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9273);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(9624)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9286);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(8902)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9307);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(8636)))
				{
					// Key 8636 appears in the slot-7 test of modes 3, 5 and 6, so a change to that
					// table entry affects all three modes.
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9324);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(9639)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9352);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(9658)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9380);
				}
				// In the mode 5 second pass, the slot-6 and slot-7 results are the same as those
				// of mode 6.
				if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9222)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(8840);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9249)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(8863);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9260)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(8876);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9273)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(8889);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9286)) || strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9391)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(9624);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9307)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(8902);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9324)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(8636);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9352)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(9639);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9380)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(9658);
				}
			}
			else if (KS_Val == 6)
			{
				// Mode 6 differs from mode 5 only in slots 1 to 5, 8 and 9; slots 6 and 7 reuse
				// keys 8902 and 8636.
				if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(8921)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9222);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(8958)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9249);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(8973)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9260);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(8986)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9273);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(9683)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9286);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(8902)))
				{
					// Key 8902 is the slot-6 string in both mode 5 and mode 6.
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9307);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(8636)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9324);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(9716)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9352);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(9733)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9380);
				}
				// The mode 6 second pass maps each canonical ending back to the mode 6 string of
				// the same slot.
				if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9222)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(8921);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9249)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(8958);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9260)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(8973);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9273)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(8986);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9286)) || strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9391)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(9683);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9307)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(8902);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9324)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(8636);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9352)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(9716);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9380)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(9733);
				}
			}
			else if (KS_Val == 7)
			{
				// In mode 7, slot 7 reuses key 8800 from mode 4, while the other eight keys belong
				// to this mode alone.
				if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(8997)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9222);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(9012)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9249);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(9043)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9260);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(9074)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9273);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(9748)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9286);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(9085)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9307);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(8800)))
				{
					// Key 8800 is the slot-7 string in both mode 4 and mode 7, so changing that
					// table entry alters both modes.
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9324);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(9775)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9352);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(9792)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9380);
				}
				// Returns the mode 7 string for the canonical ending found. With KS_Val 7, a value
				// that matches none of the nine endings yields string.Empty.
				if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9222)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(8997);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9249)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(9012);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9260)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(9043);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9273)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(9074);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9286)) || strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9391)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(9748);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9307)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(9085);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9324)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(8800);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9352)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(9775);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9380)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(9792);
				}
			}
			else if (KS_Val == 8)
			{
				// Mode 8 is the last branch; any other KS_Val, including 0 or a negative value,
				// skips all eight branches.
				if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(9102)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9222);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(9121)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9249);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(9140)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9260);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(9157)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9273);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(9801)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9286);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(9197)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9307);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(9178)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9324);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(9820)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9352);
				}
				else if (strSubItemCheck.EndsWith(ClsMainSetting.LOAD_SET_Val_14(9837)))
				{
					strSubItemCheck = ClsMainSetting.LOAD_SET_Val_14(9380);
				}
				// The mode 8 second pass maps each canonical ending back to the mode 8 string of
				// the same slot, using the same key pairs as its first pass.
				if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9222)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(9102);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9249)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(9121);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9260)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(9140);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9273)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(9157);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9286)) || strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9391)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(9801);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9307)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(9197);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9324)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(9178);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9352)))
				{
					result = ClsMainSetting.LOAD_SET_Val_14(9820);
				}
				else if (strSubItemCheck.ToLower().EndsWith(ClsMainSetting.LOAD_SET_Val_14(9380)))
				{
					// Slot 9 is the final test. A value that ends in none of the nine canonical
					// endings leaves result empty.
					result = ClsMainSetting.LOAD_SET_Val_14(9837);
				}
			}
			// An empty result means either that KS_Val was outside 1 to 8 or that no slot matched.
			// The ref argument holds the normalized form only when the first pass matched.
			return result;
		}
	}
}
