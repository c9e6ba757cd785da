/*
 * Reads and writes contours as DXF group-code and value line pairs. Load reads two lines at a time
 * and switches on the code. Each code 0 line closes the contour being built and starts a new one
 * only for LWPOLYLINE. Codes 8 and 38 fill in the group and the value, and a code 10 x is paired
 * with the next code 20 y. Save builds the whole line list first and then writes it out.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace ContourTool.Filer
{
    using ContourTool.Data;

    /// <summary>
    /// ASCII DXF. Each contour is one LWPOLYLINE in the ENTITIES section: the group number is its
    /// layer (8) and the value its elevation (38); the vertices are 10/20 pairs. Only LWPOLYLINE
    /// entities are read; a layer that is not a number reads as group 0.
    /// </summary>
    public class DxfSerializer : ISerializer
    {
        public int LoadFormatCount { get { return 1; } }
        public double Factor { get; set; } = 1;

        public void Load(int format, Stream stream, Encoding encoding, ContourBlock block, int groupNo = -1)
        {
            var reader = new StreamReader(stream, encoding);
            Contour contour = null;
            double x = 0;
            string code, value;
            // Lines are taken as (code, value) pairs. A lone trailing line ends the loop and leads
            // to the exception below.
            while ((code = reader.ReadLine()) != null && (value = reader.ReadLine()) != null)
            {
                value = value.Trim();
                switch (code.Trim())
                {
                    case "0":
                        // Any 0 record ends the previous entity. A contour is therefore added
                        // before EOF returns, but it is lost if the stream simply ends.
                        if (contour != null) block.Contours.Add(contour);
                        // The contour is null for any other entity type, so that entity's 8, 38
                        // and 20 codes are ignored.
                        contour = (value == "LWPOLYLINE") ? new Contour(groupNo >= 0 ? groupNo : 0, 0) : null;
                        if (value == "EOF") return;
                        break;
                    case "8":
                        int layer;
                        // A groupNo of 0 or more overrides every layer.
                        if (contour != null && groupNo < 0 && int.TryParse(value, out layer)) contour.GroupNo = layer;
                        break;
                    case "38":
                        if (contour != null) contour.Value = double.Parse(value, CultureInfo.InvariantCulture);
                        break;
                    case "10":
                        // x is kept even when no contour is open; only code 20 adds a point. With
                        // Factor 2, "10" 1.5 followed by "20" 2 adds (3, 4).
                        x = double.Parse(value, CultureInfo.InvariantCulture);
                        break;
                    case "20":
                        if (contour != null) contour.Points.Add(new PointD(x * Factor, double.Parse(value, CultureInfo.InvariantCulture) * Factor));
                        break;
                }
            }
            throw new InvalidDataException("The DXF file has no EOF.");
        }

        public void Save(Stream stream, Encoding encoding, ContourBlock block)
        {
            var lines = new List<string> { "0", "SECTION", "2", "ENTITIES" };
            foreach (var contour in block.Contours)
            {
                // Code 90 holds the vertex count and 70 is written as 0. "R" formatting writes
                // doubles that parse back to the same value.
                lines.AddRange(new[] { "0", "LWPOLYLINE", "8", contour.GroupNo.ToString(CultureInfo.InvariantCulture),
                    "90", contour.Points.Count.ToString(CultureInfo.InvariantCulture), "70", "0",
                    "38", contour.Value.ToString("R", CultureInfo.InvariantCulture) });
                foreach (var p in contour.Points)
                {
                    lines.AddRange(new[] { "10", p.X.ToString("R", CultureInfo.InvariantCulture), "20", p.Y.ToString("R", CultureInfo.InvariantCulture) });
                }
            }
            lines.AddRange(new[] { "0", "ENDSEC", "0", "EOF" });
            // The writer is flushed but not disposed, so the caller's stream stays open.
            var writer = new StreamWriter(stream, encoding);
            writer.NewLine = "\r\n";
            foreach (var line in lines) writer.WriteLine(line);
            writer.Flush();
        }
    }
}
