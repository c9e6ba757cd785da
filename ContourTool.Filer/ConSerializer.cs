// Contour file (.con, and every extension but .dxf): Shift_JIS text, one contour after another.
//
//   header line   the point count in 5 columns, then the group number and the value,
//                 separated by blanks:            "    3 1 10.5"
//   point lines   as many as the count, X and Y separated by blanks:   "1000.25 2000.5"
//
// Numbers are written with a period for the decimal point. Every line ends with a line feed
// (a carriage return before it is allowed); blank lines between contours are skipped. The count
// field is why a line holds at most 99999 points (Filer.MaxPointPerLine). mkcont and ContLib
// read and write exactly this layout.
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace ContourTool.Filer
{
    using ContourTool.Data;

    public class ConSerializer : ISerializer
    {
        public int LoadFormatCount { get { return 1; } }
        public double Factor { get; set; } = 1;

        /// <summary>
        /// Adds the file's contours to block. Coordinates are multiplied by Factor, and a groupNo
        /// of 0 or more replaces the group number of every loaded line.
        /// </summary>
        public void Load(int format, Stream stream, Encoding encoding, ContourBlock block, int groupNo = -1)
        {
            var reader = new MyBinaryReader(stream, encoding);
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                if (line.Trim() == "") continue;
                string[] header = Fields(line, 3);
                int count = int.Parse(header[0], CultureInfo.InvariantCulture);
                var contour = new Contour(groupNo >= 0 ? groupNo : int.Parse(header[1], CultureInfo.InvariantCulture),
                    double.Parse(header[2], CultureInfo.InvariantCulture), count);
                for (int i = 0; i < count; i++)
                {
                    line = reader.ReadLine();
                    if (line == null) throw new InvalidDataException("The file ends inside a contour.");
                    string[] xy = Fields(line, 2);
                    contour.Points.Add(new PointD(double.Parse(xy[0], CultureInfo.InvariantCulture) * Factor,
                        double.Parse(xy[1], CultureInfo.InvariantCulture) * Factor));
                }
                block.Contours.Add(contour);
            }
        }

        public void Save(Stream stream, Encoding encoding, ContourBlock block)
        {
            var writer = new StreamWriter(stream, encoding);
            writer.NewLine = "\r\n";
            foreach (var contour in block.Contours)
            {
                writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0,5} {1} {2:R}", contour.Points.Count, contour.GroupNo, contour.Value));
                foreach (var p in contour.Points)
                {
                    writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0:R} {1:R}", p.X, p.Y));
                }
            }
            writer.Flush();
        }

        static string[] Fields(string line, int count)
        {
            string[] fields = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (fields.Length < count) throw new InvalidDataException("Too few fields: " + line);
            return fields;
        }
    }
}
