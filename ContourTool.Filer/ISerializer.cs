/*
 * Contract Filer relies on: Load is tried with format indexes 0 to LoadFormatCount - 1 until one
 * succeeds, and Save writes the whole block.
 */
using System.IO;
using System.Text;
using ContourTool.Data;

namespace ContourTool.Filer
{
    public interface ISerializer
    {
        int LoadFormatCount { get; }
        double Factor { get; set; }
        void Load(int format, Stream stream, Encoding encoding, ContourBlock block,int groupNo = -1);
        void Save(Stream stream, Encoding encoding, ContourBlock block);
    }
}
