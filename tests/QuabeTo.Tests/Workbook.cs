/*
 * Opens the .xlsx bytes as a zip, loads the shared strings, styles and sheet1 parts, then maps
 * each cell of sheet1 into Cells by reference, such as B3, with its text and custom number format.
 * Bordered is set only from cell A1's border.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;

namespace QuabeTo.Tests
{
    // Reads the first sheet of a downloaded .xlsx: each cell's text and number format.
    public class Workbook
    {
        static readonly XNamespace Main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
        public readonly Dictionary<string, (string value, string format)> Cells = new Dictionary<string, (string, string)>();
        public bool Bordered;

        public Workbook(byte[] data)
        {
            using var zip = new ZipArchive(new MemoryStream(data));
            XDocument Part(string name) => XDocument.Load(zip.GetEntry(name).Open());
            // Sheets without text cells may omit sharedStrings.xml; a rich-text si splits its text
            // across several t runs, which are joined.
            var strings = zip.GetEntry("xl/sharedStrings.xml") == null ? new List<string>()
                : Part("xl/sharedStrings.xml").Descendants(Main + "si").Select(si => string.Concat(si.Descendants(Main + "t").Select(t => t.Value))).ToList();
            var styles = Part("xl/styles.xml");
            var formats = styles.Descendants(Main + "numFmt").ToDictionary(f => (string)f.Attribute("numFmtId"), f => (string)f.Attribute("formatCode"));
            var xfs = styles.Root.Element(Main + "cellXfs").Elements(Main + "xf").ToList();
            var borders = styles.Root.Element(Main + "borders").Elements(Main + "border").ToList();
            foreach (var cell in Part("xl/worksheets/sheet1.xml").Descendants(Main + "c"))
            {
                string value = (string)cell.Element(Main + "v") ?? "";
                // A t of s means v is a shared-string index: v of 2 yields the third string.
                if ((string)cell.Attribute("t") == "s") value = strings[int.Parse(value)];
                // A cell without an s attribute uses style 0.
                var xf = xfs[(int?)cell.Attribute("s") ?? 0];
                // Only custom formats are listed as numFmt, so built-in ids such as 0 leave format
                // null.
                formats.TryGetValue((string)xf.Attribute("numFmtId") ?? "0", out string format);
                Cells[(string)cell.Attribute("r")] = (value, format);
                if (((string)cell.Attribute("r")) == "A1")
                    Bordered = borders[(int?)xf.Attribute("borderId") ?? 0].Elements().Any(e => (string)e.Attribute("style") == "thin");
            }
        }
    }
}
