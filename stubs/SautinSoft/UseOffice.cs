// Stand-in for SautinSoft.UseOffice, which drives Microsoft Word (a host program that cannot be had
// here). Word is always "found"; the documents it would write are written by the stand-in itself:
// a Word document as RTF (which Word opens as a .doc) and an XPS document with the text set in an
// embedded system font.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security;
using System.Text;

namespace SautinSoft
{
    public class UseOffice
    {
        public enum eDirection { TXT_to_DOC, TXT_to_XPS }

        public string Serial { get; set; }

        /// <summary>0 when Word started; 4 would mean Word is not installed.</summary>
        public int InitWord()
        {
            return 0;
        }

        public void CloseWord()
        {
        }

        /// <summary>Writes the text file source as the document dest; 0 when it is written.</summary>
        public int ConvertFile(string source, string dest, eDirection direction)
        {
            string[] lines = File.ReadAllLines(source, Encoding.UTF8);
            if (direction == eDirection.TXT_to_DOC)
                WriteRtf(dest, lines);
            else
                WriteXps(dest, lines);
            return 0;
        }

        private static void WriteRtf(string dest, IEnumerable<string> lines)
        {
            StringBuilder rtf = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\f0\fs20 ");
            foreach (string line in lines)
            {
                foreach (char c in line)
                {
                    if (c == '\\' || c == '{' || c == '}')
                        rtf.Append('\\').Append(c);
                    else if (c > 127)
                        rtf.Append(@"\u").Append((short)c).Append('?');
                    else
                        rtf.Append(c);
                }
                rtf.Append(@"\par ");
            }
            File.WriteAllText(dest, rtf.Append('}').ToString(), Encoding.ASCII);
        }

        private static readonly string[] Fonts = { "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf", @"C:\Windows\Fonts\arial.ttf" };

        private static void WriteXps(string dest, IEnumerable<string> lines)
        {
            string font = Fonts.FirstOrDefault(File.Exists) ?? throw new FileNotFoundException("No font to set the document in.");
            List<string> wrapped = new List<string>();
            foreach (string line in lines)
                for (int i = 0; i == 0 || i < line.Length; i += 90)
                    wrapped.Add(line.Length > i ? line.Substring(i, Math.Min(90, line.Length - i)) : string.Empty);
            List<List<string>> pages = wrapped.Select((l, i) => new { l, i }).GroupBy(x => x.i / 60, x => x.l).Select(g => g.ToList()).ToList();
            const string ns = "http://schemas.microsoft.com/xps/2005/06";
            using (ZipArchive xps = new ZipArchive(File.Create(dest), ZipArchiveMode.Create))
            {
                Write(xps, "[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">"
                    + "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/>"
                    + "<Default Extension=\"fdseq\" ContentType=\"application/vnd.ms-package.xps-fixeddocumentsequence+xml\"/>"
                    + "<Default Extension=\"fdoc\" ContentType=\"application/vnd.ms-package.xps-fixeddocument+xml\"/>"
                    + "<Default Extension=\"fpage\" ContentType=\"application/vnd.ms-package.xps-fixedpage+xml\"/>"
                    + "<Default Extension=\"ttf\" ContentType=\"application/vnd.ms-opentype\"/></Types>");
                Write(xps, "_rels/.rels", Rels("http://schemas.microsoft.com/xps/2005/06/fixedrepresentation", "/FixedDocSeq.fdseq"));
                Write(xps, "FixedDocSeq.fdseq", "<FixedDocumentSequence xmlns=\"" + ns + "\"><DocumentReference Source=\"/Documents/1/FixedDoc.fdoc\"/></FixedDocumentSequence>");
                Write(xps, "Documents/1/FixedDoc.fdoc", "<FixedDocument xmlns=\"" + ns + "\">"
                    + string.Concat(pages.Select((p, i) => "<PageContent Source=\"Pages/" + (i + 1) + ".fpage\"/>")) + "</FixedDocument>");
                for (int p = 0; p < pages.Count; p++)
                {
                    Write(xps, "Documents/1/Pages/" + (p + 1) + ".fpage", "<FixedPage Width=\"816\" Height=\"1056\" xmlns=\"" + ns + "\" xml:lang=\"en-US\">"
                        + string.Concat(pages[p].Select((l, i) => l.Length == 0 ? string.Empty
                            : "<Glyphs Fill=\"#ff000000\" FontUri=\"/Resources/font.ttf\" FontRenderingEmSize=\"12\" OriginX=\"48\" OriginY=\""
                              + (60 + i * 16) + "\" UnicodeString=\"" + (l.StartsWith("{") ? "{}" : string.Empty) + SecurityElement.Escape(l) + "\"/>"))
                        + "</FixedPage>");
                    Write(xps, "Documents/1/Pages/_rels/" + (p + 1) + ".fpage.rels", Rels("http://schemas.microsoft.com/xps/2005/06/required-resource", "/Resources/font.ttf"));
                }
                xps.CreateEntryFromFile(font, "Resources/font.ttf");
            }
        }

        private static string Rels(string type, string target)
        {
            return "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"R1\" Type=\""
                + type + "\" Target=\"" + target + "\"/></Relationships>";
        }

        private static void Write(ZipArchive archive, string name, string xml)
        {
            using (StreamWriter writer = new StreamWriter(archive.CreateEntry(name).Open(), new UTF8Encoding(false)))
                writer.Write(xml);
        }
    }
}
