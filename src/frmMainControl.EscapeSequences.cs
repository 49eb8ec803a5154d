/*
 * Rewrites a string in place by running it through one of two ordered tables of literal substring
 * replacements. The table is chosen by which marker substrings the text contains. Every search and
 * replacement string is fetched from StringTable by integer key, so their contents are not visible
 * here. The method takes the text by reference, so the caller's variable receives the rewritten
 * value. Any exception is swallowed, leaving whatever value the variable held when the failure
 * happened.
 */
using System;
using System.Windows.Forms;
using System.Web;
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
namespace QuadeRio
{
    public partial class frmMainControl : Form
    {
        /// <summary>
        /// The ref parameter is reassigned after every row, so the caller sees each intermediate
        /// result. If a Replace throws partway through a table, the caller keeps the partly
        /// rewritten text rather than the original. A null argument makes the first IndexOf throw,
        /// the catch absorbs it, and null comes back unchanged.
        /// </summary>
        private void func_fixEscapeSequence(ref string again)
        {
            // The empty catch below covers every lookup, search and replacement in the method, so
            // no failure reaches the caller. The only sign of one is text that was not fully
            // rewritten.
            try
            {
                // Binding the lookup to a short delegate lets each table row fetch its pair by
                // key. Every call rebuilds the whole table and repeats all of these lookups.
                Func<int, string> text = StringTable.Get;
                // The two outer markers are matched ordinally and ignoring case. The inner and
                // alternate markers below use the culture-sensitive, case-sensitive IndexOf
                // overload instead, so a marker that differs only in case passes this test but not
                // the later ones. If either outer marker is found, the else-if branch is never
                // tried, even when the inner check then fails. For example, text containing the
                // first marker but not the inner one comes back unchanged.
                if ((again.IndexOf(text(18452), 0, StringComparison.OrdinalIgnoreCase) >= 0) || (again.IndexOf(text(18473), 0, StringComparison.OrdinalIgnoreCase) >= 0))
                {
                    // This is the second gate for the first table: an outer marker and this inner
                    // marker must both be present before any replacement happens.
                    if (again.IndexOf(text(18484), 0) >= 0)
                    {
                        // Rows are applied top to bottom, so a row only acts on text already
                        // produced by earlier rows, and reordering them can change the result.
                        // Several rows map to an empty string, deleting every match outright. The
                        // final row searches for the same key that one row of the second table
                        // writes as output. Another row deletes a key that the second table also
                        // uses as a replacement value.
                        string[,] replacements =
                        {
                            { text(18487), text(18500) },
                            { text(18503), text(18516) },
                            { text(18519), text(18532) },
                            { text(18535), text(18548) },
                            { text(18551), text(18564) },
                            { text(18567), text(18580) },
                            { text(18583), text(18596) },
                            { text(18599), text(18612) },
                            { text(18615), text(18628) },
                            { text(18631), text(18644) },
                            { text(18647), text(18660) },
                            { text(18663), text(18676) },
                            { text(18679), "" },
                            { text(18692), text(18705) },
                            { text(18708), text(18721) },
                            { text(18724), text(18737) },
                            { text(18740), text(18753) },
                            { text(18756), text(18769) },
                            { text(18772), text(18785) },
                            { text(18788), text(18801) },
                            { text(18804), text(18817) },
                            { text(18820), text(18833) },
                            { text(18836), text(18849) },
                            { text(18852), text(18865) },
                            { text(18868), text(18881) },
                            { text(18884), text(18897) },
                            { text(18900), text(18913) },
                            { text(18916), text(18929) },
                            { text(18932), text(18945) },
                            { text(18948), text(18961) },
                            { text(18964), text(18977) },
                            { text(18980), text(18993) },
                            { text(18996), text(19009) },
                            { text(19012), text(19025) },
                            { text(19028), text(19041) },
                            { text(19044), text(19057) },
                            { text(19060), text(19073) },
                            { text(19076), text(19089) },
                            { text(19092), text(19105) },
                            { text(19108), text(19121) },
                            { text(19124), text(19137) },
                            { text(19140), text(19153) },
                            { text(19156), text(19169) },
                            { text(19172), text(19185) },
                            { text(19188), text(19201) },
                            { text(19204), text(19217) },
                            { text(19220), text(19233) },
                            { text(19236), text(19249) },
                            { text(19252), text(19265) },
                            { text(19268), text(19281) },
                            { text(19284), text(19297) },
                            { text(19300), text(19313) },
                            { text(19316), text(19329) },
                            { text(19332), text(19345) },
                            { text(19348), "" },
                            { text(19361), text(19374) },
                            { text(19377), text(19390) },
                            { text(19393), text(19406) },
                            { text(19409), text(19422) },
                            { text(19425), text(19438) },
                            { text(19441), text(19454) },
                            { text(19457), text(19470) },
                            { text(19473), text(19486) },
                            { text(19489), text(19502) },
                            { text(19505), text(19518) },
                            { text(19521), text(19534) },
                            { text(19537), text(19550) },
                            { text(19553), text(19566) },
                            { text(19569), text(19582) },
                            { text(19585), text(19598) },
                            { text(19601), text(19614) },
                            { text(19617), text(19630) },
                            { text(19633), text(19646) },
                            { text(19649), text(19662) },
                            { text(19665), text(19678) },
                            { text(19681), text(19694) },
                            { text(19697), text(19710) },
                            { text(19713), text(19726) },
                            { text(19729), text(19742) },
                            { text(19745), text(19758) },
                            { text(19761), text(19774) },
                            { text(19777), text(19790) },
                            { text(19793), text(19806) },
                            { text(19809), text(19822) },
                            { text(19825), text(19838) },
                            { text(19841), text(19854) },
                            { text(19857), text(19870) },
                            { text(19873), text(19886) },
                            { text(19889), text(19902) },
                            { text(19905), text(19918) },
                            { text(19921), text(19934) },
                            { text(19937), text(19950) },
                            { text(19953), text(19966) },
                            { text(19969), text(19982) },
                            { text(19985), text(19998) },
                            { text(20001), "" },
                            { text(20020), "" },
                            { text(5443), text(1774) }
                        };
                        // Each row calls String.Replace, which is ordinal and case-sensitive and
                        // replaces every non-overlapping occurrence. The whole string is therefore
                        // scanned, and possibly copied, once per row.
                        for (int i = 0; i < replacements.GetLength(0); i++)
                        {
                            // Replace returns a new string. Assigning it back into the ref
                            // parameter carries each row's result into the next row and out to the
                            // caller.
                            again = again.Replace(replacements[i, 0], replacements[i, 1]);
                        }
                    }
                }
                else if (again.IndexOf(text(20023), 0) >= 0)
                {
                    // Used only when neither outer marker appears but the alternate marker does.
                    // Many of its replacement values reuse keys the first table writes, so both
                    // branches can reach the same output strings from different inputs. Two rows
                    // write the gating markers themselves: one outputs the alternate marker and
                    // another the first branch's inner marker. The method does not loop, so text
                    // rewritten here is never passed through the first table in the same call.
                    string[,] replacements =
                    {
                        { text(20026), text(20020) },
                        { text(20037), text(19265) },
                        { text(20048), text(19281) },
                        { text(20059), text(19297) },
                        { text(20070), text(19313) },
                        { text(20081), text(19329) },
                        { text(20092), text(19345) },
                        { text(20103), text(19374) },
                        { text(20114), text(19390) },
                        { text(20125), text(19406) },
                        { text(20136), text(19422) },
                        { text(20147), text(19438) },
                        { text(20158), "" },
                        { text(20169), text(19502) },
                        { text(20180), text(19518) },
                        { text(20191), text(19534) },
                        { text(20202), text(19550) },
                        { text(20213), text(19566) },
                        { text(20224), text(19582) },
                        { text(20235), "" },
                        { text(20246), text(19614) },
                        { text(20257), text(19630) },
                        { text(20268), text(19137) },
                        { text(20279), text(19646) },
                        { text(20290), text(19662) },
                        { text(20301), text(19678) },
                        { text(20312), text(19694) },
                        { text(20323), text(19710) },
                        { text(20334), text(19726) },
                        { text(20345), text(19742) },
                        { text(20356), text(20020) },
                        { text(20367), text(19774) },
                        { text(20378), text(19790) },
                        { text(20389), text(19806) },
                        { text(20400), text(19822) },
                        { text(20411), text(19838) },
                        { text(20422), text(19854) },
                        { text(20433), "" },
                        { text(20444), text(19886) },
                        { text(20455), text(19902) },
                        { text(20466), text(19918) },
                        { text(20477), text(19934) },
                        { text(20488), text(19950) },
                        { text(20499), text(19998) },
                        { text(20510), "" },
                        { text(20521), "" },
                        { text(20532), "" },
                        { text(20543), "" },
                        { text(20554), "" },
                        { text(20565), "" },
                        { text(20576), "" },
                        { text(20587), text(18644) },
                        { text(20598), "" },
                        { text(20609), "" },
                        { text(20620), text(5461) },
                        { text(20631), "" },
                        { text(20642), "" },
                        { text(20653), "" },
                        { text(20664), "" },
                        { text(20675), "" },
                        { text(20686), "" },
                        { text(20697), "" },
                        { text(20708), "" },
                        { text(20719), "" },
                        { text(20730), text(18897) },
                        { text(20741), "" },
                        { text(20752), "" },
                        { text(20763), "" },
                        { text(20774), text(20785) },
                        { text(20788), text(5446) },
                        { text(20799), text(20810) },
                        { text(20813), text(20824) },
                        { text(20827), text(5443) },
                        { text(20838), text(20849) },
                        { text(20854), text(20865) },
                        { text(20868), text(20879) },
                        { text(20882), text(20893) },
                        { text(20896), text(20907) },
                        { text(20910), text(20921) },
                        { text(20924), text(20023) },
                        { text(20935), text(1117) },
                        { text(20946), text(20957) },
                        { text(20960), text(20971) },
                        { text(20974), text(18484) },
                        { text(20985), text(20996) },
                        { text(20999), text(21010) },
                        { text(21013), text(21024) },
                        { text(21027), text(21038) },
                        { text(21041), "" }
                    };
                    // Rows apply in the same top-to-bottom order as the first table. Only rows
                    // below a given row can act on the text that row produced.
                    for (int i = 0; i < replacements.GetLength(0); i++)
                    {
                        again = again.Replace(replacements[i, 0], replacements[i, 1]);
                    }
                }
            }
            catch
            {
            }
        }
    }
}
