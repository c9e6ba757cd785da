/*
 * Moves a ContourBlock between files and memory, picking a serializer from the path's extension
 * through SerializerFactory and reading and writing text as Shift_JIS. Open, Import and OpenAndAdd
 * go through Load, which tries each format the serializer offers until one succeeds.
 * SaveOverwrite, SaveAs and Export go through Save, which asks about over-long lines and needs a
 * license check to pass before the file is created. Block is the state every operation fills or
 * reads, and LoadedPath is the file that Open or SaveAs last used, which SaveOverwrite writes back
 * to.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ContourTool.Filer
{
    using ContourTool.Data;
    using System.Windows.Forms;

    public class Filer
    {
        public ContourBlock Block { get; private set; }
        public string LoadedPath { get; private set; }
        private SerializerFactory Factory;

        private readonly Encoding Encoding = Encoding.GetEncoding("Shift_JIS");

        /// <summary>
        /// A null factory falls back to the default SerializerFactory; passing another one changes
        /// which serializer each extension gets.
        /// </summary>
        public Filer(ContourBlock block, SerializerFactory factory = null)
        {
            Block = block;
            if (factory == null) Factory = new SerializerFactory();
            else Factory = factory;
        }

        protected virtual void Load(string path, double factor = 1, int groupNo = -1)
        {
            var s = Factory.GetSerializer(Path.GetExtension(path));
            if (factor != 1) s.Factor = factor;
            var exceptions = new List<System.Exception>();
            // Each format index opens a fresh stream from the start of the file, and the first
            // success breaks out. If every format fails, the first attempt's exception is thrown;
            // with zero formats the loop never runs and nothing is loaded.
            for (var i = 0; i < s.LoadFormatCount; ++i)
            {
                try
                {
                    using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        s.Load(i, fs, Encoding, Block, groupNo);
                    }
                    break;
                }
                catch (System.Exception e)
                {
                    exceptions.Add(e);
                    if (i >= s.LoadFormatCount - 1) throw exceptions[0];
                }
            }
        }

        /// <summary>
        /// FORMAT.MAX.POINTのCON用データ保存時の、1本線列最大点数を返す。
        /// </summary>
        public static int MaxPointPerLine
        {
            get {
                // In a 32-bit process the limit is int.MaxValue, which no point count can exceed,
                // so CheckCount never prompts there; a 64-bit process caps a line at 99999 points.
                if (System.IntPtr.Size == 4)
                {
                    return int.MaxValue;
                }
                else
                {
                    return 99999;
                }
            }
        }

        /// <summary>
        /// Returns false only when a contour is over the limit and the user answers Yes; answering
        /// No moves on to the next contour, so one prompt can appear for each oversized contour.
        /// </summary>
        public bool CheckCount(ContourBlock block)
        {
            foreach (var b in block.Contours)
            {
                if (b.Points.Count > MaxPointPerLine)
                {
                    if (MessageBox.Show(string.Format("(dep={0}, group={1}, point count={2}):Point count is too many.\nCan't save all point of this line.\nStop save data?\n", b.Value,b.GroupNo,b.Points.Count), "ContourTool", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                    {
                        MessageBox.Show("Stop save data!", "ContourTool", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }
                }
            }
            return true;
        }

        protected virtual void Save(string path)
        {
            if(CheckCount(Block) == false)
            {
                return;
            }

            string sMsg;

            // A negative result for application number 3 falls back to number 4; only when both
            // are negative is the message shown and nothing written.
            int iCheckRet = RBTool.LicenseCheckRB(3, out sMsg);
            if ( iCheckRet < 0 )
            {
                iCheckRet = RBTool.LicenseCheckRB(4, out sMsg);
                if ( iCheckRet < 0 )
                {
                    MessageBox.Show(sMsg, RBTool.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }


            using (var fs = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                Factory.GetSerializer(Path.GetExtension(path)).Save(fs, Encoding, Block);
            }
        }

        public void Create()
        {
            LoadedPath = null;
            Block.Clear();
        }

        public void Open(string path)
        {
            // The block is cleared before loading, and LoadedPath changes only if Load returns
            // without throwing.
            Block.Clear();
            Load(path);
            LoadedPath = path;
        }

        public void OpenAndAdd(string path, int groupNo)
        {
            // Unlike Open, the block is not cleared, so the file's contours are added under the
            // given group number, and LoadedPath stays as it was.
            Load(path, groupNo: groupNo);
        }

        public void SaveOverwrite()
        {
            Save(LoadedPath);
        }

        public void SaveAs(string path)
        {
            Save(path);
            LoadedPath = path;
        }

        public void Import(string path, double factor = 1)
        {
            // Clears and loads like Open, but with a scale factor and without recording
            // LoadedPath, so SaveOverwrite still targets the earlier file.
            Block.Clear();
            Load(path, factor);
        }

        public void Export(string path)
        {
            Save(path);
        }

        public void ImportDXF(string path, double factor = 1)
        {
            // The check ignores case, and any other extension gets .dxf appended rather than
            // replaced, so "map.txt" becomes "map.txt.dxf" while "A.DXF" is kept.
            if(Path.GetExtension(path).ToLower() != ".dxf")
            {
                path += ".dxf";
            }
            Import(path, factor);
        }
        public void ExportDXF(string path)
        {
            if (Path.GetExtension(path).ToLower() != ".dxf")
            {
                path += ".dxf";
            }
            Export(path);
        }
    }
}
