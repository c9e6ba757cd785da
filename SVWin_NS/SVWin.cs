/*
 * Shows a window in which the user views a contour block and sets up rectangular grid regions over
 * it. On load, the window reads the region list from the control file named on the command line,
 * loads the contour file into a ContourBlock through a Filer, and reads the colour settings. It
 * then fits the contour extent into the main picture and renders it. The main view and a small
 * overview each hold an off-screen bitmap, drawn through a GDI handle by FastTool. Drawing context
 * 0 is the main view and context 1 is the overview. The mode in myFunction decides what a
 * left-button drag does: zoom in, or set the extent of the current region. Region data sits in
 * static fields (myRegions, myRegionNo, MaxArea) that MyFiler reads and writes, and it is saved
 * when the window closes after a successful load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.IO;
using System.Text;
using GraphicTool;
using ContourTool.Data;
using ContourTool.Editor;
using ContourTool.Filer;
using System.Linq;
using ComTool;

namespace SVWin_NS {
    /// <summary>
    /// The main window. It owns the view state: the contour extent, the scales and transform
    /// matrices, the zoom factor, the scroll bars and the rubber-band rectangles. It also edits the
    /// shared static region list.
    /// </summary>
    public class SVWin : Form {
        /// <summary>ログ</summary>
        private static MyLog Log_p;

        //文字の大きさ
        private const string FontFamilyName = "Tahoma";
        /// <summary>
        /// Heights are in pixels, because both fonts below are built with GraphicsUnit.Pixel; the
        /// contour value height is also passed on to FastDrawAllContourValues.
        /// </summary>
        private const int ContourValueFontHeight = 10;
        private const int PointNoFontHeight = 10;

        //拡大枠の矩形を出力するときの直線幅の最小値（ピクセル）
        private const int ZoomRectPixels = 20;
        //等色線名・等値線名など文字列全体の高さの当該文字列とその点との距離（ピクセル）
        private const int TextDistPixels = 2;
        //点を白丸で表示するときの半径（ピクセル）の最小値
        private const int PointCircleRPixels = 4;
        //選択状態にするマウスの位置と当該要素の最遠点との距離の最大値（ピクセル）の最小値
        private const int ValidSelectDistPixels = 8;

        //拡大率の絶対リミット
        private const double ZoomLimit = 10000.0;

        /// <summary>
        /// Current mouse mode. The mouse handlers switch on it: Zoomin drags a dashed frame to
        /// zoom, while GridSettings and RegionSettings drag a solid frame to set a region extent;
        /// any other value ignores the mouse.
        /// </summary>
        private FunctionEnum myFunction;
        private ContourBlock myBlock;
        private Filer myFiler;
        private Editor myEditor;
        /// <summary>
        /// The contour value font is turned into a GDI font handle on each draw and deleted right
        /// after, so this object itself stays alive for the life of the form.
        /// </summary>
        private readonly Font myContourValueFont = new Font(FontFamilyName, ContourValueFontHeight, FontStyle.Regular, GraphicsUnit.Pixel);
        private readonly Font myPointNoFont = new Font(FontFamilyName, PointNoFontHeight, FontStyle.Regular, GraphicsUnit.Pixel);
        private List<Color> myTypeColors = new List<Color>();
        /// <summary>
        /// Emptied on every function change by ChangeFunction.
        /// </summary>
        private ArrayList mySelectingContourIndexList = new ArrayList();
        private ArrayList mySelectedContourIndexList = new ArrayList();
        private ContourColors myContourColors = new ContourColors();
        /// <summary>
        /// Line width handed to FastDrawAllLines for the main view; the overview is always drawn
        /// with width 1.
        /// </summary>
        private int myPenWidthLine = 1;
        /// <summary>
        /// When false, the overview is painted in the panel colour and no zoom frame is drawn on
        /// it.
        /// </summary>
        private bool myShowSub = true;

        private Point myLocation = new Point(0, 0);    //左上位置
        private Size myGuideImagePanelSize = new Size(1, 1);

        private RectangleD myContourRect;        //コンターブロック座標系によるNMAN情報の矩形
        private RectangleD myMainDrawRect;   //コンターブロック座標系による主格子図の矩形
        private RectangleD myZoomDrawRect;   //コンターブロック座標系による拡大図の矩形（＝viewportの矩形）
        private RectangleD mySubDrawRect;   //コンターブロック座標系による副格子図の矩形
        private double myMainScale = 1.0;       //主格子図の縮尺
        private double mySubScale = 1.0;       //副格子図の縮尺
        /// <summary>
        /// Kept between 1.0 and ZoomLimit by DoZoom; 1.0 means the whole main draw rectangle fits
        /// the picture and the scroll bars are hidden.
        /// </summary>
        private double myZoom = 1.0;       //拡大率
        /// <summary>
        /// Pixels taken off the panel width and height before fitting, so the drawing does not
        /// touch the panel edge.
        /// </summary>
        private const int myPictureMargin = 4;

        /// <summary>
        /// Maps contour-block coordinates to canvas pixels with the scroll offset left out;
        /// myMainMatrix adds the offset. It is rebuilt by SetMainMatrix whenever the draw
        /// rectangle, scale or zoom changes.
        /// </summary>
        private MatrixD myRealMainMatrix = new MatrixD();
        private MatrixD mySubMatrix = new MatrixD();
        /// <summary>
        /// True between a left-button press and its release in a dragging mode; MouseMove only
        /// redraws the rubber band while it is set.
        /// </summary>
        private bool myIsDragging = false;
        private Point myDownPoint;
        private Point myUpPoint;
        /// <summary>
        /// A rectangle is erased by drawing it a second time with the same colour and style (see
        /// EraseRubberbandRectangle), so draw and erase calls must stay paired with identical
        /// settings.
        /// </summary>
        private Rubberband myRubberband = new Rubberband();
        private Rectangle myRubberRect = Rectangle.Empty;
        private Rubberband mySubRubberband = new Rubberband();
        private Rectangle mySubRubberRect = Rectangle.Empty;
        private StopWatch myStopWatch = new StopWatch();
        private bool myShowContour = true;
        /// <summary>
        /// First positional command-line argument after an optional /LANG switch; handed to
        /// MyFiler.LoadControl and to the external checker.
        /// </summary>
        private string myControlFilePath = "";
        private bool isEdit = true;
        private bool isSVset2 = false;
        /// <summary>
        /// Set only at the end of a successful load, so a window that exits early because of a
        /// missing control or colour file writes no region data on close.
        /// </summary>
        private bool isSave = false;
        /// <summary>
        /// Last window size of at least 480 by 480; SVwin_Resize snaps back to it when the user
        /// makes the window smaller.
        /// </summary>
        private Size myPreSize;
        /// <summary>
        /// Raised while the scroll properties below change Maximum or Value from code, so the
        /// ValueChanged handlers skip the redraw they would otherwise start for each change.
        /// </summary>
        private bool myIgnore_ScrollBar_ValueChanged = false;

        #region プロパティ
        /// <summary>
        /// Lazily creates the log, first making sure the application temp folder exists, and writes
        /// to SVWin.log inside it. All later calls share the same instance.
        /// </summary>
        public static MyLog Log {
            get {
                if (Log_p == null) {
                    string tempFolder = MyApplication.TempFolder;
                    if (Directory.Exists(tempFolder) == false) {
                        Directory.CreateDirectory(tempFolder);
                    }
                    Log_p = new MyLog(System.IO.Path.Combine(tempFolder, "SVWin.log"), true);
                }
                return Log_p;
            }
        }
        /// <summary>
        /// Turns the pixel selection radius into contour units. It uses the matrix without the
        /// scroll offset, since only a length is converted.
        /// </summary>
        private double ValidSelectDist {
            get { return FastTool.DPtoLP(ValidSelectDistPixels, myRealMainMatrix); }
        }

        /// <summary>
        /// Setting the block also installs IsViewGroup as its group visibility callback, so a block
        /// assigned here shows every group.
        /// </summary>
        public ContourBlock Block {
            set { myBlock = value; myBlock.IsViewGroupMethod = IsViewGroup; }
            get { return myBlock; }
        }
        public Filer Filer { set { myFiler = value; } get { return myFiler; } }
        public Editor Editor { set { myEditor = value; } get { return myEditor; } }

        /// <summary>
        /// Returns a copy of the real matrix with the scroll offset appended. The offset is the
        /// negated scroll bar values, so horizontal value 150 moves the drawing 150 pixels left.
        /// Use this for mouse and picture coordinates and the real matrix for whole-canvas
        /// coordinates.
        /// </summary>
        private MatrixD myMainMatrix {
            get {
                MatrixD retMatrix = myRealMainMatrix.Clone();
                if (AutoScrollPosition != Point.Empty) {
                    retMatrix.Translate(AutoScrollPosition.X, AutoScrollPosition.Y, MatrixOrder.Append);
                }
                return retMatrix;
            }
        }

        //主格子図picture boxのサイズ（実サイズ;pixel）
        private int aMainPictureWidthMax { get { return aMainImagePanel.Width - myPictureMargin; } }
        private int aMainPictureHeightMax { get { return aMainImagePanel.Height - myPictureMargin; } }

        private int aSubPictureWidthMax { get { return aSubImagePanel.Width - myPictureMargin; } }
        private int aSubPictureHeightMax { get { return aSubImagePanel.Height - myPictureMargin; } }

        #region AutoScroll
        /// <summary>
        /// The setter only touches visible bars. Maximum becomes the canvas size, the big step is
        /// 80% of the picture box and the small step a tenth of that, at least 1. For example, a
        /// 700-pixel-wide box gives LargeChange 560 and SmallChange 56. The getter falls back to
        /// the panel size for a hidden bar.
        /// </summary>
        private Size AutoScrollSize {
            set {
                myIgnore_ScrollBar_ValueChanged = true;
                if (hScrollBar1.Visible) {
                    hScrollBar1.Maximum = value.Width;
                    hScrollBar1.LargeChange = (int)(aMainImagePictureBox.Width * 0.8);
                    hScrollBar1.SmallChange = System.Math.Max(1, hScrollBar1.LargeChange / 10);
                }
                if (vScrollBar1.Visible) {
                    vScrollBar1.Maximum = value.Height;
                    vScrollBar1.LargeChange = (int)(aMainImagePictureBox.Height * 0.8);
                    vScrollBar1.SmallChange = System.Math.Max(1, vScrollBar1.LargeChange / 10);
                }
                myIgnore_ScrollBar_ValueChanged = false;
            }
            get {
                Size retSize = aMainImagePanel.Size;
                if (hScrollBar1.Visible) {
                    retSize.Width = hScrollBar1.Maximum;
                }
                if (vScrollBar1.Visible) {
                    retSize.Height = vScrollBar1.Maximum;
                }
                return retSize;
            }
        }
        /// <summary>
        /// The setter clamps each value into the bar's range. The getter returns negated values, in
        /// the form of WinForms AutoScrollPosition, with 0 for a hidden bar, so myMainMatrix gets
        /// no offset at zoom 1.
        /// </summary>
        private Point AutoScrollPosition {
            set {
                myIgnore_ScrollBar_ValueChanged = true;
                if (hScrollBar1.Visible) {
                    hScrollBar1.Value = System.Math.Max(hScrollBar1.Minimum, System.Math.Min(hScrollBar1.Maximum, value.X));
                }
                if (vScrollBar1.Visible) {
                    vScrollBar1.Value = System.Math.Max(vScrollBar1.Minimum, System.Math.Min(vScrollBar1.Maximum, value.Y));
                }
                myIgnore_ScrollBar_ValueChanged = false;
            }
            get {
                Point retPos = Point.Empty;
                if (hScrollBar1.Visible) {
                    retPos.X = -hScrollBar1.Value;
                }
                if (vScrollBar1.Visible) {
                    retPos.Y = -vScrollBar1.Value;
                }
                return retPos;
            }
        }
        #endregion

        #endregion

        #region 座標系
        /// <summary>
        /// Picks the larger units-per-pixel ratio so the whole draw rectangle fits both picture
        /// dimensions. It then widens the rectangle to the picture's aspect ratio, centred on the
        /// contour extent. Example: a 1000×500 contour at the origin gives a 1050×525 draw
        /// rectangle; with a 700×500 picture, scaleX is 1.5 and scaleY is 1.05, so the scale is
        /// 1.5. Left is −25 and top is −125, giving (−25,−125)–(1025,625).
        /// </summary>
        private void GetMainScale() {
            double scaleX = myMainDrawRect.Width / aMainPictureWidthMax;
            double scaleY = myMainDrawRect.Height / aMainPictureHeightMax;
            myMainScale = Math.Max(scaleX, scaleY);
            double left = myContourRect.X - (aMainPictureWidthMax * myMainScale - myContourRect.Width) / 2.0;
            double top = myContourRect.Y - (aMainPictureHeightMax * myMainScale - myContourRect.Height) / 2.0;
            myMainDrawRect = RectangleD.FromLTRB(left, top, left + aMainPictureWidthMax * myMainScale, top + aMainPictureHeightMax * myMainScale);
        }

        /// <summary>
        /// Reads the block range as x-min, x-max, y-min, y-max. If either span is zero, as for an
        /// empty block, it falls back to a 5000×5000 square at the origin. The draw rectangle is
        /// only sized here (5% larger); GetMainScale then places it.
        /// </summary>
        private void SetContourRect() {
            double[] range = myBlock.Range;
            if (range[1] - range[0] != 0.0 && range[3] - range[2] != 0.0) {
                myContourRect = RectangleD.FromLTRB(range[0], range[2], range[1], range[3]);
            }
            else {
                myContourRect = RectangleD.FromLTRB(0.0, 0.0, 5000.0, 5000.0);
            }
            myMainDrawRect = new RectangleD(0.0, 0.0, myContourRect.Width * 1.05, myContourRect.Height * 1.05);
            GetMainScale();
        }

        /// <summary>
        /// Switches to Nothing without a main redraw, builds the coordinate system and draws both
        /// views, then enters Zoomin mode. The mode is set directly, not through ChangeFunction,
        /// and ChangeGuide sets the labels and redraws the main view once more.
        /// </summary>
        private void StartGraphic() {
            ChangeFunction(FunctionEnum.Nothing, 0);
            DoChangeArea(true, true);
            myFunction = FunctionEnum.Zoomin;
            ChangeGuide();
        }

        /// <summary>
        /// The order matters: the scale and draw rectangle from SetContourRect must exist before
        /// SetMainMatrix builds the matrix, and both before any redraw converts coordinates.
        /// </summary>
        private void DoChangeArea(bool refreshMain, bool refreshSub) {
            SetContourRect();
            SetMainMatrix();
            if (refreshMain) {
                aMainImagePictureBox_Refresh(1);
            }
            if (refreshSub) {
                aSubImagePictureBox_Refresh(1);
            }
        }
        #endregion

        #region 初期化
        /// <summary>
        /// Menu, toolbar and +/- keys step by √2, so two steps double the zoom. One wheel notch
        /// steps by 2^(1/8), so eight notches double it.
        /// </summary>
        private double ZoomFactor1 = System.Math.Sqrt(2.0);
        private double ZoomFactor2 = System.Math.Pow(2.0, 0.125);

        /// <summary>
        /// Command line: args[0] is the executable. An optional second argument containing /LANG
        /// (any case) shifts the rest by one. Then come the control file path, an edit flag ("1" is
        /// true), the file extension, and a second-set flag ("1" is true). For example, "prog /lang
        /// ctrl.txt 1 .kei 1" gives path ctrl.txt, isEdit true, strExt ".kei" and isSVset2 true.
        /// </summary>
        public SVWin() {
            InitializeComponent();
            aMainImagePictureBox.MouseWheel += aMainImagePictureBox_MouseWheel;
            string [] args = System.Environment.GetCommandLineArgs();
            int n = 0;
            if (args.Length > 1 && args[1].ToUpper().Contains("/LANG")) {
                n = 1;
            }
            if (args.Length > 1 + n) {
                myControlFilePath = args[1 + n];
            }
            if (args.Length > 2 + n) {
                isEdit = args[2 + n].Trim() == "1"; 
            }
            if (args.Length > 3 + n) {
                strExt = args[3 + n].Trim();
            }
            if (args.Length > 4 + n) {
                isSVset2 = args[4 + n].Trim() == "1";
            }
        }

        /// <summary>
        /// Syncs the Edit menu with the region state. isLoad only controls the first-time
        /// visibility choice between the multi-region items and the single-region range menu.
        /// </summary>
        private void MenuSettings(bool isLoad) {
            if (isLoad == true) {
                // In single-region mode all ten area items are hidden and the range menu is shown
                // instead; in multi-region mode the delete item replaces the range menu.
                if (MaxArea > 1) {
                    m_e_delete.Visible = true;
                    m_settei.Visible = false ;
                }
                else {
                    m_e_delete.Visible = false;
                    m_settei.Visible = true ;
                    for (int i = 0; i < 10; i++) {
                        switch (i) {
                            case 0:
                                m_e_area1.Visible = false;
                                break;
                            case 1:
                                m_e_area2.Visible = false;
                                break;
                            case 2:
                                m_e_area3.Visible = false;
                                break;
                            case 3:
                                m_e_area4.Visible = false;
                                break;
                            case 4:
                                m_e_area5.Visible = false;
                                break;
                            case 5:
                                m_e_area6.Visible = false;
                                break;
                            case 6:
                                m_e_area7.Visible = false;
                                break;
                            case 7:
                                m_e_area8.Visible = false;
                                break;
                            case 8:
                                m_e_area9.Visible = false;
                                break;
                            case 9:
                                m_e_area10.Visible = false;
                                break;
                        }
                    }
                }
            }
            // In multi-region mode, every item up to the current region is enabled and checked,
            // the next one is enabled but unchecked so one more region can be added, and the rest
            // are disabled. Example: myRegionNo 2 checks areas 1–3, enables area 4 and disables
            // areas 5–10.
            if (MaxArea > 1) {
                for (int i = 0; i <= myRegionNo; i++) {
                    switch (i) {
                        case 0:
                            m_e_area1.Enabled = true;
                            m_e_area1.Checked = true;
                            break;
                        case 1:
                            m_e_area2.Enabled = true;
                            m_e_area2.Checked = true;
                            break;
                        case 2:
                            m_e_area3.Enabled = true;
                            m_e_area3.Checked = true;
                            break;
                        case 3:
                            m_e_area4.Enabled = true;
                            m_e_area4.Checked = true;
                            break;
                        case 4:
                            m_e_area5.Enabled = true;
                            m_e_area5.Checked = true;
                            break;
                        case 5:
                            m_e_area6.Enabled = true;
                            m_e_area6.Checked = true;
                            break;
                        case 6:
                            m_e_area7.Enabled = true;
                            m_e_area7.Checked = true;
                            break;
                        case 7:
                            m_e_area8.Enabled = true;
                            m_e_area8.Checked = true;
                            break;
                        case 8:
                            m_e_area9.Enabled = true;
                            m_e_area9.Checked = true;
                            break;
                        case 9:
                            m_e_area10.Enabled = true;
                            m_e_area10.Checked = true;
                            break;
                    }
                }
                // Runs exactly once, for index myRegionNo + 1; when that index is 10 no case
                // matches and nothing changes.
                for (int i = myRegionNo + 1; i <= myRegionNo + 1; i++) {
                    switch (i) {
                        case 0:
                            m_e_area1.Enabled = true;
                            m_e_area1.Checked = false;
                            break;
                        case 1:
                            m_e_area2.Enabled = true;
                            m_e_area2.Checked = false;
                            break;
                        case 2:
                            m_e_area3.Enabled = true;
                            m_e_area3.Checked = false;
                            break;
                        case 3:
                            m_e_area4.Enabled = true;
                            m_e_area4.Checked = false;
                            break;
                        case 4:
                            m_e_area5.Enabled = true;
                            m_e_area5.Checked = false;
                            break;
                        case 5:
                            m_e_area6.Enabled = true;
                            m_e_area6.Checked = false;
                            break;
                        case 6:
                            m_e_area7.Enabled = true;
                            m_e_area7.Checked = false;
                            break;
                        case 7:
                            m_e_area8.Enabled = true;
                            m_e_area8.Checked = false;
                            break;
                        case 8:
                            m_e_area9.Enabled = true;
                            m_e_area9.Checked = false;
                            break;
                        case 9:
                            m_e_area10.Enabled = true;
                            m_e_area10.Checked = false;
                            break;
                    }
                }
                // Disables everything past the one addable item; with myRegionNo 8 or more the
                // loop body never runs.
                for (int i = myRegionNo + 2; i < 10; i++) {
                    switch (i) {
                        case 1:
                            m_e_area2.Enabled = false;
                            m_e_area2.Checked = false;
                            break;
                        case 2:
                            m_e_area3.Enabled = false;
                            m_e_area3.Checked = false;
                            break;
                        case 3:
                            m_e_area4.Enabled = false;
                            m_e_area4.Checked = false;
                            break;
                        case 4:
                            m_e_area5.Enabled = false;
                            m_e_area5.Checked = false;
                            break;
                        case 5:
                            m_e_area6.Enabled = false;
                            m_e_area6.Checked = false;
                            break;
                        case 6:
                            m_e_area7.Enabled = false;
                            m_e_area7.Checked = false;
                            break;
                        case 7:
                            m_e_area8.Enabled = false;
                            m_e_area8.Checked = false;
                            break;
                        case 8:
                            m_e_area9.Enabled = false;
                            m_e_area9.Checked = false;
                            break;
                        case 9:
                            m_e_area10.Enabled = false;
                            m_e_area10.Checked = false;
                            break;
                    }
                }
            }
        }

        #endregion

        #region イベント処理
        /// <summary>
        /// Startup sequence. Any failure exits before isSave is set, so FormClosed will not write
        /// region data.
        /// </summary>
        private void SVwin_Load(object sender, EventArgs e) {
            //制御指示ファイルの内容からRegionDataオブジェクト配列を生成
            if (MyFiler.LoadControl(myControlFilePath, out myRegions) == false) {
                Application.Exit();
                return;
            }

            // Uses the static contour path; if no file exists there, LoadContourFile still leaves
            // an empty block, and the extent falls back to the default square.
            LoadContourFile(myContourFilePath);

            // The colour file must sit beside the executable. If it is missing or cannot be read,
            // the error is logged, shown and the application exits.
            string path = System.IO.Path.Combine(StartupPath, "SVWin.ini");
            if (File.Exists(path) == false) {
                string message = "カラーファイルが見つかりません。";
                Log.AppendLog(string.Format("{0}\n{1}", path, message));
                MessageBox.Show(string.Format("{0}\n{1}", path, message), Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
                return;
            }
            myContourColors.ColorFilePath = path;
            try {
                myContourColors.LoadColor();
            }
            catch (Exception ex) {
                string message = "設定ファイルの読み込みに失敗しました。";
                Log.AppendLog(string.Format("{0}\n{1}\n{2}", path, ex.Message, ex.StackTrace));
                MessageBox.Show(string.Format("{0}\n{1}", path, message), Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
                return;
            }

            // The separator and the region number labels are shown only in multi-region mode.
            e_line.Visible = MaxArea > 1;
            aNoLabel.Visible = MaxArea > 1;
            label8.Visible = MaxArea > 1;

            MenuSettings(true);

            isSave = true;

            // The zoom is reset first so the picture box fills the panel before StartGraphic
            // computes the scale from the panel size.
            ResetZoom();
            StartGraphic();
        }

        /// <summary>
        /// Region data is written only if the load finished; see isSave.
        /// </summary>
        private void SVwin_FormClosed(object sender, FormClosedEventArgs e) {
            if (isSave == true) {
                MyFiler.SaveRegionInfo(myRegions);
            }
        }

        private void m_f_exit_Click(object sender, EventArgs e) {
            this.Close();
        }

        /// <summary>
        /// Maps the clicked item to a region index, then trims the list so that region is the last
        /// one. Example: with 5 regions, choosing area 3 (index 2) removes indices 4 and 3, leaving
        /// 3. The menu is then resynced and region setting mode starts.
        /// </summary>
        private void m_e_area_Click(object sender, EventArgs e) {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            if (item.Name == m_e_area1.Name) {
                myRegionNo = 0;
            }
            else if (item.Name == m_e_area2.Name) {
                myRegionNo = 1;
            }
            else if (item.Name == m_e_area3.Name) {
                myRegionNo = 2;
            }
            else if (item.Name == m_e_area4.Name) {
                myRegionNo = 3;
            }
            else if (item.Name == m_e_area5.Name) {
                myRegionNo = 4;
            }
            else if (item.Name == m_e_area6.Name) {
                myRegionNo = 5;
            }
            else if (item.Name == m_e_area7.Name) {
                myRegionNo = 6;
            }
            else if (item.Name == m_e_area8.Name) {
                myRegionNo = 7;
            }
            else if (item.Name == m_e_area9.Name) {
                myRegionNo = 8;
            }
            else if (item.Name == m_e_area10.Name) {
                myRegionNo = 9;
            }
            // Counts down so each RemoveAt takes the current last element; if the list is already
            // no longer than myRegionNo + 1, nothing is removed.
            for (int i = myRegions.Count; i > myRegionNo + 1; i--) {
                myRegions.RemoveAt(i - 1);
            }
            MenuSettings(false);
            aMainImagePictureBox_Refresh(1);
            ChangeFunction(FunctionEnum.RegionSettings);
        }

        /// <summary>
        /// Removes the last region and pulls the current index back inside the list. Deleting from
        /// a single-element list leaves an empty list and myRegionNo at −1.
        /// </summary>
        private void m_e_delete_Click(object sender, EventArgs e) {
            if (myRegions.Count > 0) {
                myRegions.RemoveAt(myRegions.Count - 1);
            }
            if (myRegionNo >= myRegions.Count) {
                myRegionNo = myRegions.Count - 1;
            }
            MenuSettings(false);
            ChangeFunction(FunctionEnum.Nothing);
            aMainImagePictureBox_Refresh(1);
        }

        /// <summary>
        /// Single-region editing of the grid through the SVGrid dialog; in multi-region mode it
        /// returns at once. On OK, a zero mesh size keeps the dialog's end point and zeroes the
        /// cell counts. Otherwise the counts are rounded and the end point is snapped to whole
        /// cells. Example: gsx 100, gex 1030, msh 50 gives nx = round(18.6) + 1 = 20 and gex = 100
        /// + 19×50 = 1050.
        /// </summary>
        private void m_edit_Click(object sender, EventArgs e) {
            if (MaxArea > 1) {
                return;
            }
            MyRegionData myRegionData = myRegions[myRegionNo];
            using (SVGrid dlg = new SVGrid()) {
                dlg.aRegion = myRegionData;
                if (dlg.ShowDialog() == DialogResult.OK) {
                    myRegionData.msh = dlg.aRegion.msh;
                    myRegionData.gsx = dlg.aRegion.gsx;
                    myRegionData.gsy = dlg.aRegion.gsy;
                    myRegionData.gsmooth = dlg.aRegion.gsmooth;
                    if (myRegionData.msh == 0) {
                        myRegionData.gex = dlg.aRegion.gex;
                        myRegionData.gey = dlg.aRegion.gey;
                        myRegionData.nx = 0;
                        myRegionData.ny = 0;
                    } else {
                        myRegionData.nx = (int)Math.Round((myRegionData.gex - myRegionData.gsx) / myRegionData.msh) + 1;
                        myRegionData.ny = (int)Math.Round((myRegionData.gey - myRegionData.gsy) / myRegionData.msh) + 1;
                        myRegionData.gex = myRegionData.gsx + (myRegionData.nx - 1) * myRegionData.msh;
                        myRegionData.gey = myRegionData.gsy + (myRegionData.ny - 1) * myRegionData.msh;
                    }
                    // The region is written back by index, which is needed if MyRegionData is a
                    // value type, since then the edits above changed only a local copy.
                    myRegions[myRegionNo] = myRegionData;
                }
                aMainImagePictureBox_Refresh(1);
            }
        }

        private void m_v_zoomin_Click(object sender, EventArgs e) {
            if (myFunction != FunctionEnum.Zoomin) {
                ChangeFunction(FunctionEnum.Zoomin);
            }
        }

        private void m_v_zoomout_Click(object sender, EventArgs e) {
            ZoomoutProcess();
        }

        private void m_v_fullscreen_Click(object sender, EventArgs e) {
            ViewFixProcess();
        }

        private void m_v_cont_Click(object sender, EventArgs e) {
            myShowContour = m_v_cont.Checked;
            aMainImagePictureBox_Refresh(1);
        }

        private void m_settei_Click(object sender, EventArgs e) {
            ChangeFunction(FunctionEnum.GridSettings);
        }

        /// <summary>
        /// '+' and '-' zoom around the picture centre by √2; '*' returns to the full view.
        /// </summary>
        private void SVwin_KeyPress(object sender, KeyPressEventArgs e) {
            switch (e.KeyChar) {
                case '+':
                    ZoominProcess();
                    break;
                case '-':
                    ZoomoutProcess();
                    break;
                case '*':
                    ViewFixProcess();
                    break;
            }
        }

        /// <summary>
        /// Arrow keys scroll by 6.25 small steps, clamped to the bar range. With SmallChange 56
        /// that is 350 pixels. Up and Down act only when no modifier key is held. Nothing happens
        /// while the matching bar is hidden, that is at zoom 1.
        /// </summary>
        private void SVwin_KeyDown(object sender, KeyEventArgs e) {
            int refreshLevel = 0;
            if (e.KeyCode == Keys.Left) {
                if (hScrollBar1.Visible) {
                    hScrollBar1.Value =
                        System.Math.Max(hScrollBar1.Minimum, hScrollBar1.Value - (int)(hScrollBar1.SmallChange * 6.25));
                    refreshLevel = 1;
                }
            }
            else if (e.KeyCode == Keys.Right) {
                if (hScrollBar1.Visible) {
                    hScrollBar1.Value =
                        System.Math.Min(hScrollBar1.Maximum, hScrollBar1.Value + (int)(hScrollBar1.SmallChange * 6.25));
                    refreshLevel = 1;
                }
            }
            else if (e.KeyCode == Keys.Up) {
                if (Control.ModifierKeys == Keys.None) {
                    if (vScrollBar1.Visible) {
                        vScrollBar1.Value =
                            System.Math.Max(vScrollBar1.Minimum, vScrollBar1.Value - (int)(vScrollBar1.SmallChange * 6.25));
                        refreshLevel = 1;
                    }
                }
            }
            else if (e.KeyCode == Keys.Down) {
                if (Control.ModifierKeys == Keys.None) {
                    if (vScrollBar1.Visible) {
                        vScrollBar1.Value =
                            System.Math.Min(vScrollBar1.Maximum, vScrollBar1.Value + (int)(vScrollBar1.SmallChange * 6.25));
                        refreshLevel = 1;
                    }
                }
            }
            if (refreshLevel >= 1) {
                aMainImagePictureBox_Refresh(1);
            }
        }

        /// <summary>
        /// Starts a rubber band at the press point: dashed in zoom mode, solid in the region modes.
        /// The frame starts with zero size; it is drawn and then tracked by MouseMove. Exceptions
        /// are shown as warnings, not thrown.
        /// </summary>
        private void aMainImagePictureBox_MouseDown(object sender, MouseEventArgs e) {
            try {
                Point point2D = new Point(e.X, e.Y);
                int refreshLevel = 0;
                switch (myFunction) {
                    case FunctionEnum.Zoomin:
                        if (e.Button == MouseButtons.Left) {
                            myIsDragging = true;
                            myDownPoint = point2D;
                            myRubberRect = Rectangle.FromLTRB(myDownPoint.X, myDownPoint.Y, point2D.X, point2D.Y);
                            DrawRubberbandRectangle(aMainImagePictureBox.BackColor, FrameStyle.Dashed);
                        }
                        break;
                    case FunctionEnum.GridSettings:
                    case FunctionEnum.RegionSettings:
                        if (e.Button == MouseButtons.Left) {
                            myIsDragging = true;
                            myDownPoint = point2D;
                            myRubberRect = Rectangle.FromLTRB(myDownPoint.X, myDownPoint.Y, point2D.X, point2D.Y);
                            DrawRubberbandRectangle(aMainImagePictureBox.BackColor, FrameStyle.Thick);
                        }
                        break;
                    default:
                        break;
                }
                if (refreshLevel > 0) {
                    aMainImagePictureBox_Refresh(refreshLevel);
                }
            }
            catch (Exception ex) {
                MessageBox.Show(string.Format("{0}", ex.Message), Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Always shows the cursor position in contour units, using the scrolled matrix, so the
        /// readout matches what is under the mouse. While dragging, it erases the previous frame by
        /// redrawing it, then draws the new one.
        /// </summary>
        private void aMainImagePictureBox_MouseMove(object sender, MouseEventArgs e) {
            Point point2D = new Point(e.X, e.Y);
            PointD point2DL = FastTool.DPtoLP(point2D, myMainMatrix);
            aPointLabel.Text = string.Format("{0} , {1}", DistanceToString(point2DL.X).Trim(), DistanceToString(point2DL.Y).Trim());
            switch (myFunction) {
                case FunctionEnum.Zoomin:
                    if (myIsDragging) {
                        EraseRubberbandRectangle(aMainImagePictureBox.BackColor, FrameStyle.Dashed);
                        myRubberRect = Rectangle.FromLTRB(myDownPoint.X, myDownPoint.Y, point2D.X, point2D.Y);
                        DrawRubberbandRectangle(aMainImagePictureBox.BackColor, FrameStyle.Dashed);
                    }
                    break;
                case FunctionEnum.GridSettings:
                case FunctionEnum.RegionSettings:
                    if (myIsDragging) {
                        EraseRubberbandRectangle(aMainImagePictureBox.BackColor, FrameStyle.Thick);
                        myRubberRect = Rectangle.FromLTRB(myDownPoint.X, myDownPoint.Y, point2D.X, point2D.Y);
                        DrawRubberbandRectangle(aMainImagePictureBox.BackColor, FrameStyle.Thick);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Ends a drag. The region index is kept first because the multi-region branch reloads the
        /// list and then restores and advances from this value.
        /// </summary>
        private void aMainImagePictureBox_MouseUp(object sender, MouseEventArgs e) {
            Point point2D = new Point(e.X, e.Y);
            int myPreRegionNo = myRegionNo;
            int refreshLevel = 0;

            if (e.Button == MouseButtons.Left) {
                switch (myFunction) {
                    case FunctionEnum.Zoomin:
                        if (myIsDragging) {
                            myIsDragging = false;
                            EraseRubberbandRectangle(aMainImagePictureBox.BackColor, FrameStyle.Dashed);
                            myUpPoint = point2D;
                            if (myDownPoint != myUpPoint) {
                                // Drags smaller than ZoomRectPixels in either direction are
                                // ignored, so a click or a thin sweep does not zoom.
                                if (Math.Abs(myDownPoint.X - myUpPoint.X) >= ZoomRectPixels
                                    && Math.Abs(myDownPoint.Y - myUpPoint.Y) >= ZoomRectPixels) {
                                    DoZoom(myDownPoint, myUpPoint, true, 0.0);
                                    refreshLevel = 1;
                                }
                            }
                        }
                        break;
                    case FunctionEnum.GridSettings:
                    case FunctionEnum.RegionSettings:
                        if (myIsDragging) {
                            myIsDragging = false;
                            EraseRubberbandRectangle(aMainImagePictureBox.BackColor, FrameStyle.Thick);
                            myUpPoint = point2D;
                            if (myDownPoint != myUpPoint) {
                                // Both corners go through the scrolled matrix. Because the Y axis
                                // is flipped, the screen order of the points does not match the
                                // logical order, so min and max are taken per axis to get the
                                // lower-left and upper-right corners.
                                PointD point1L = FastTool.DPtoLP(myDownPoint, myMainMatrix);
                                PointD point2L = FastTool.DPtoLP(myUpPoint, myMainMatrix);
                                PointD pointSL = new PointD(Math.Min(point1L.X, point2L.X), Math.Min(point1L.Y, point2L.Y));
                                PointD pointEL = new PointD(Math.Max(point1L.X, point2L.X), Math.Max(point1L.Y, point2L.Y));
                                MyRegionData myRegionData = new MyRegionData();
                                // Single-region mode: a new region is prefilled from the dragged
                                // extent, rounded to integers, with the current mesh size and
                                // smoothing kept. With a non-zero mesh, the end is snapped to
                                // whole cells, as in m_edit_Click. The user then confirms or edits
                                // it in SVGrid.
                                if (MaxArea <= 1) {
                                    myRegionData.msh = myRegions[myRegionNo].msh;
                                    myRegionData.gsx = (int)Math.Round(pointSL.X);
                                    myRegionData.gsy = (int)Math.Round(pointSL.Y);
                                    if (myRegionData.msh == 0) {
                                        myRegionData.gex = (int)Math.Round(pointEL.X);
                                        myRegionData.gey = (int)Math.Round(pointEL.Y);
                                    } else {
                                        myRegionData.nx = (int)Math.Round((pointEL.X - myRegionData.gsx) / myRegionData.msh) + 1;
                                        myRegionData.ny = (int)Math.Round((pointEL.Y - myRegionData.gsy) / myRegionData.msh) + 1;
                                        myRegionData.gex = myRegionData.gsx + (myRegionData.nx - 1) * myRegionData.msh;
                                        myRegionData.gey = myRegionData.gsy + (myRegionData.ny - 1) * myRegionData.msh;
                                    }
                                    myRegionData.gsmooth = myRegions[myRegionNo].gsmooth;
                                    using (SVGrid dlg = new SVGrid()) {
                                        dlg.aRegion = myRegionData;
                                        if (dlg.ShowDialog() == DialogResult.OK) {
                                            myRegionData.msh = dlg.aRegion.msh;
                                            myRegionData.gsx = dlg.aRegion.gsx;
                                            myRegionData.gsy = dlg.aRegion.gsy;
                                            myRegionData.gsmooth = dlg.aRegion.gsmooth;
                                            if (myRegionData.msh == 0) {
                                                myRegionData.gex = dlg.aRegion.gex;
                                                myRegionData.gey = dlg.aRegion.gey;
                                                myRegionData.nx = 0;
                                                myRegionData.ny = 0;
                                            } else {
                                                myRegionData.nx = (int)Math.Round((myRegionData.gex - myRegionData.gsx) / myRegionData.msh) + 1;
                                                myRegionData.ny = (int)Math.Round((myRegionData.gey - myRegionData.gsy) / myRegionData.msh) + 1;
                                                myRegionData.gex = myRegionData.gsx + (myRegionData.nx - 1) * myRegionData.msh;
                                                myRegionData.gey = myRegionData.gsy + (myRegionData.ny - 1) * myRegionData.msh;
                                            }
                                            myRegions[myRegionNo] = myRegionData;
                                        }
                                        // Set whether or not the dialog was confirmed, so the view
                                        // is redrawn after a cancel too.
                                        refreshLevel = 1;
                                    }
                                }
                                else {
                                    // Multi-region mode: region 0 opens SVSet1 and the others open
                                    // SVSet2; nothing is read back from these dialogs here. The
                                    // index is then clamped to the list, and the dragged extent is
                                    // written into the current region and saved.
                                    if (myRegionNo == 0) {
                                        using (SVSet1 dlg = new SVSet1()) {
                                            dlg.ShowDialog();
                                        }
                                    }
                                    else {
                                        using (SVSet2 dlg = new SVSet2()) {
                                            dlg.ShowDialog();
                                        }
                                    }
                                    myRegionNo = Math.Min(myRegionNo, myRegions.Count - 1);
                                    myRegionData = myRegions[myRegionNo];
                                    myRegionData.gsx = (int)Math.Round(pointSL.X);
                                    myRegionData.gsy = (int)Math.Round(pointSL.Y);
                                    myRegionData.gex = (int)Math.Round(pointEL.X);
                                    myRegionData.gey = (int)Math.Round(pointEL.Y);
                                    myRegions[myRegionNo] = myRegionData;
                                    MyFiler.SaveRegionInfo(myRegions);

                                    // If the checker executable exists beside the application, it
                                    // runs hidden with the control file and an error file path,
                                    // and the window waits for it to exit. Without the executable,
                                    // the check is skipped and the regions are reloaded straight
                                    // away.
                                    string errFilePath = System.IO.Path.Combine(StartupPath, "meshchk.err");
                                    string moduleFileName = System.IO.Path.Combine(StartupPath, "meshchk.exe");
                                    string errStr = "";
                                    if (File.Exists(moduleFileName)) {
                                        string argument = string.Format("\"{0}\" \"{1}\"",
                                            myControlFilePath, errFilePath);
                                        Process.Start(new ProcessStartInfo(moduleFileName, argument) {
                                            WindowStyle = ProcessWindowStyle.Hidden
                                        }).WaitForExit();

                                        //エラーがあったら、エラーの内容を表す文字列を作る。
                                        if (File.Exists(errFilePath)) {
                                            using (StreamReader sr = new StreamReader(errFilePath, myEncoding)) {
                                                string s = sr.ReadLine();
                                                // Only the first line is read, and its last
                                                // character is dropped. A one-character line, an
                                                // empty line or an empty file counts as no error.
                                                if (!string.IsNullOrEmpty(s)) errStr = s.Substring(0, s.Length - 1);
                                            }
                                        }
                                        // A reported error is shown and the handler returns at
                                        // once: the regions are not reloaded, the index is not
                                        // advanced and there is no redraw.
                                        if (errStr != "") {
                                            MessageBox.Show(string.Format("{0}", errStr), Text,
                                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                            return;
                                        }
                                    }
                                    // Reloads the regions the checker may have changed, restores
                                    // the index from before the dialog, and moves to the next
                                    // region if there is room. Example: with MaxArea 3 and region
                                    // 0 done, the next drag sets region 1.
                                    MyFiler.LoadRegionInfo(out myRegions);
                                    myRegionNo = myPreRegionNo;
                                    MenuSettings(false);
                                    if (myRegionNo < MaxArea - 1) {
                                        myRegionNo += 1;
                                    }
                                    refreshLevel = 1;
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            if (refreshLevel > 0) {
                aMainImagePictureBox_Refresh(refreshLevel);
            }
        }

        /// <summary>
        /// Moves the top-left of the draw rectangle to the origin (Y + Height is its top, since Y
        /// grows upward), then scales by zoom/scale and flips Y. Example: draw rectangle (−25,−125)
        /// of size 1050×750, scale 1.5, zoom 1: (−25,625) maps to (0,0) and (1025,−125) to
        /// (700,500).
        /// </summary>
        private void SetMainMatrix() {
            myRealMainMatrix.Reset();     //コンターブロック座標→クライアント座標の変換行列
            myRealMainMatrix.Translate(-(float)myMainDrawRect.X, -(float)(myMainDrawRect.Y + myMainDrawRect.Height),
                MatrixOrder.Append);
            //Y座標上下反転（y ⇒ -y）をプラス
            myRealMainMatrix.Scale((float)(1.0 / myMainScale * myZoom), (float)(-(1.0 / myMainScale * myZoom)),
                MatrixOrder.Append);
        }

        /// <summary>
        /// Back to the unzoomed state: both scroll bars are hidden and the picture box takes the
        /// whole panel again. It neither rebuilds the matrix nor redraws; callers follow with
        /// DoChangeArea or StartGraphic.
        /// </summary>
        private void ResetZoom() {
            myZoom = 1.0f;
            hScrollBar1.Visible = false;
            vScrollBar1.Visible = false;
            aMainImagePictureBox.Size = aMainImagePanel.Size;
        }

        /// <summary>
        /// With autoZoom, the zoom is the smaller of the width and height ratios, so the whole
        /// dragged rectangle fits. Example: a 1050×750 draw rectangle and a 210×100 drag give
        /// ratios 5 and 7.5, so the zoom is 5. The zoom is clamped to 1..ZoomLimit, and 1 resets. A
        /// zero-size drag divides by zero, which the ZoomRectPixels check in MouseUp prevents.
        /// </summary>
        private void DoZoom(PointD pointSL, PointD pointEL, bool autoZoom, double newZoom) {
            if (autoZoom) {
                double widthL = Math.Abs(pointSL.X - pointEL.X);
                double heightL = Math.Abs(pointSL.Y - pointEL.Y);
                newZoom = myMainDrawRect.Width / widthL < myMainDrawRect.Height / heightL ?
                        myMainDrawRect.Width / widthL : myMainDrawRect.Height / heightL;
            }

            if (newZoom > ZoomLimit) {
                newZoom = ZoomLimit;
            }
            if (newZoom < 1.0) {
                newZoom = 1.0;
            }
            myZoom = newZoom;
            if (myZoom <= 1.0) {
                ResetZoom();
                return;
            }
            // On the first zoom past 1, both bars appear and the picture box shrinks to the space
            // left of and above them.
            if (!hScrollBar1.Visible) {
                hScrollBar1.Visible = true;
                vScrollBar1.Visible = true;
                aMainImagePictureBox.Size =
                new Size(vScrollBar1.Left, hScrollBar1.Top);
            }

            SetMainMatrix();

            // The canvas is the draw rectangle in zoomed pixels, but never smaller than the client
            // area. The bars' maximums are set from it before the position is clamped into them.
            Rectangle clientRect = aMainImagePictureBox.ClientRectangle;
            Size canvasSize = new Size(Math.Max(clientRect.Width, (int)(myMainDrawRect.Width / myMainScale * myZoom)),
                Math.Max(clientRect.Height, (int)(myMainDrawRect.Height / myMainScale * myZoom)));
            AutoScrollSize = canvasSize;

            // Corners go through the unscrolled matrix, so they are canvas pixels. The start
            // corner is shifted by half the spare picture size to centre the area, and negative
            // offsets become 0. DoZoom does not redraw; its callers do.
            Point pointS = FastTool.LPtoDP(pointSL, myRealMainMatrix);
            Point pointE = FastTool.LPtoDP(pointEL, myRealMainMatrix);
            Point scrollPosition = new Point(
                Math.Max(0, pointS.X - (aMainPictureWidthMax - (pointE.X - pointS.X)) / 2),
                Math.Max(0, pointS.Y - (aMainPictureHeightMax - (pointE.Y - pointS.Y)) / 2));
            AutoScrollPosition = scrollPosition;
        }

        /// <summary>
        /// Only the three drag modes set the labels; Nothing leaves the previous text. The main
        /// view is always redrawn at level 1.
        /// </summary>
        private void ChangeGuide() {
            if (myFunction == FunctionEnum.Zoomin) {
                aFunctionNameLabel.Text = "拡大";
                aGuideMessageLabel.Text = "拡大したい範囲を選択して下さい";
            }
            else if (myFunction == FunctionEnum.GridSettings) {
                aFunctionNameLabel.Text = "範囲";
                aGuideMessageLabel.Text = "格子範囲を選択して下さい";
            }
            else if (myFunction == FunctionEnum.RegionSettings) {
                aFunctionNameLabel.Text = "領域設定";
                aGuideMessageLabel.Text = "領域として設定する範囲を選択して下さい";
            }
            aMainImagePictureBox_Refresh(1);
        }

        /// <summary>
        /// Changing the mode clears the selection-in-progress list before the guide text is updated
        /// and the view is redrawn at the requested level.
        /// </summary>
        private void ChangeFunction(FunctionEnum aFunction, int aRedrawLevel) {
            myFunction = aFunction;
            mySelectingContourIndexList.Clear();
            ChangeGuide();
            aMainImagePictureBox_Refresh(aRedrawLevel);
        }

        /// <summary>
        /// Level 0 matches no branch in aMainImagePictureBox_Refresh, so this overload redraws only
        /// through ChangeGuide.
        /// </summary>
        private void ChangeFunction(FunctionEnum aFunction) {
            ChangeFunction(aFunction, 0);
        }

        /// <summary>
        /// Converts mouse pixels to contour units with the scrolled matrix, because the points come
        /// from the visible picture.
        /// </summary>
        private void DoZoom(Point point1D, Point point2D, bool autoZoom, double newZoom) {
            PointD point1L = FastTool.DPtoLP(point1D, myMainMatrix);
            PointD point2L = FastTool.DPtoLP(point2D, myMainMatrix);
            DoZoom(point1L, point2L, autoZoom, newZoom);
        }

        /// <summary>
        /// Multiplies the zoom and centres the new view on the picture centre. Example: a 700×500
        /// client area and a new zoom of 2 give corners (175,125) and (525,375) around (350,250).
        /// Once the zoom is at ZoomLimit, newZoom equals myZoom and nothing happens.
        /// </summary>
        private void Zoomin(double aZoomFactor) {
            double newZoom = myZoom * aZoomFactor;
            if (newZoom > ZoomLimit) {
                newZoom = ZoomLimit;
            }
            if (newZoom != myZoom) {
                Rectangle clientRect = aMainImagePictureBox.ClientRectangle;
                Point center = new Point((clientRect.Left + clientRect.Right) / 2, (clientRect.Top + clientRect.Bottom) / 2);
                double width = clientRect.Width / newZoom;
                double height = clientRect.Height / newZoom;
                DoZoom(new Point((int)(center.X - width / 2.0), (int)(center.Y - height / 2.0)),
                    new Point((int)(center.X + width / 2.0), (int)(center.Y + height / 2.0)), false, newZoom);
                aMainImagePictureBox_Refresh(1);
            }
        }

        /// <summary>
        /// Does nothing at zoom 1. Example: zoom 1.09 divided by 2^(1/8) is about 0.9995, which is
        /// at most 1.001, so the view resets to the full extent instead of keeping a tiny residual
        /// zoom. Otherwise, a larger rectangle around the centre, clipped to the client area, gives
        /// the centre point for DoZoom.
        /// </summary>
        private void Zoomout(double aZoomFactor) {
            if (myZoom <= 1.0) {
                return;
            }
            double newZoom = myZoom / aZoomFactor;
            if (newZoom <= 1.001) {
                ResetZoom();
                DoChangeArea(true, false);
                return;
            }
            if (newZoom != myZoom) {
                Rectangle clientRect = aMainImagePictureBox.ClientRectangle;
                Point center = new Point((clientRect.Left + clientRect.Right) / 2, (clientRect.Top + clientRect.Bottom) / 2);
                double width = clientRect.Width * newZoom;
                double height = clientRect.Height * newZoom;
                Point pointS = new Point(Math.Max(clientRect.Left, (int)(center.X - width / 2.0)),
                    Math.Max(clientRect.Top, (int)(center.Y - height / 2.0)));
                Point pointE = new Point(Math.Min(clientRect.Right, (int)(center.X + width / 2.0)),
                    Math.Min(clientRect.Bottom, (int)(center.Y + height / 2.0)));
                DoZoom(pointS, pointE, false, newZoom);
                aMainImagePictureBox_Refresh(1);
            }
        }

        /// <summary>
        /// Both Process helpers always return true.
        /// </summary>
        private bool ZoominProcess() {
            Zoomin(ZoomFactor1);
            return true;
        }

        private bool ZoomoutProcess() {
            Zoomout(ZoomFactor1);
            return true;
        }

        /// <summary>
        /// Positive or zero wheel delta zooms in and negative zooms out, one 2^(1/8) step per event
        /// whatever the delta size.
        /// </summary>
        private void aMainImagePictureBox_MouseWheel(object sender, MouseEventArgs e) {
            if (e.Delta >= 0) {
                Zoomin(ZoomFactor2);
            }
            else {
                Zoomout(ZoomFactor2);
            }
        }

        /// <summary>
        /// Full reset: zoom 1, then extent, scale and matrix rebuilt from the panel size and the
        /// main view redrawn; the overview is left as it is.
        /// </summary>
        private bool ViewFixProcess() {
            ResetZoom();
            DoChangeArea(true, false);
            return true;
        }

        /// <summary>
        /// Refuses sizes under 480 pixels in either direction by restoring the last accepted size;
        /// before any size is accepted, it simply returns. When the picture box has to change size,
        /// the view is reset to full extent, which also discards the current zoom.
        /// </summary>
        private void SVwin_Resize(object sender, EventArgs e) {
            if (Size.Width < 480 || Size.Height < 480) {
                if (!myPreSize.IsEmpty) {
                    Size = myPreSize;
                }
                return;
            }
            myPreSize = Size;
            if (aMainImagePictureBox.Visible) {
                Size pictureSize = aMainImagePanel.Size;
                if (vScrollBar1.Visible) {
                    pictureSize.Width = vScrollBar1.Left;
                }
                if (hScrollBar1.Visible) {
                    pictureSize.Height = hScrollBar1.Top;
                }
                if (aMainImagePictureBox.Size != pictureSize) {
                    aMainImagePictureBox.Size = pictureSize;
                    ViewFixProcess();
                }
            }
        }

        /// <summary>
        /// Both bars redraw the main view when moved by the user; changes made through the scroll
        /// properties are skipped by the ignore flag.
        /// </summary>
        private void vScrollBar1_ValueChanged(object sender, EventArgs e) {
            if (myIgnore_ScrollBar_ValueChanged) {
                return;
            }
            aMainImagePictureBox_Refresh(1);
        }

        private void hScrollBar1_ValueChanged(object sender, EventArgs e) {
            if (myIgnore_ScrollBar_ValueChanged) {
                return;
            }
            aMainImagePictureBox_Refresh(1);
        }

        #endregion

        #region ファイル
        /// <summary>
        /// Open errors are logged and shown but not passed on, so loading continues with whatever
        /// the block holds.
        /// </summary>
        private void FileOpen(string aPath) {
            try {
                myFiler.Open(aPath);
            }
            catch (Exception ex) {
                Log.AppendLog(string.Format("{0}\n{1}\n{2}", aPath, ex.Message, ex.StackTrace));
                MessageBox.Show(string.Format("{0}\n{1}", aPath, ex.Message), Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Builds a new empty block with its Filer (null serializer factory) and Editor before
        /// opening, so the block exists even when no file is read. The wait cursor is restored in
        /// finally.
        /// </summary>
        private void LoadContourFile(string aFilePath) {
            this.Cursor = Cursors.WaitCursor;
            try {
                myBlock = new ContourBlock(0);
                myFiler = new Filer(myBlock, (SerializerFactory)null);
                myEditor = new Editor(myBlock);
                if (File.Exists(aFilePath)) {
                    FileOpen(aFilePath);
                }
            }
            finally {
                this.Cursor = Cursors.Default;
            }
        }
        #endregion

        #region 描画
        /// <summary>
        /// Fills the background with a temporary GDI brush, deleting the brush while restoring the
        /// old one. Then drawing context 0 is initialised with the scrolled matrix and the client
        /// rectangle, fed colours and points, and the grid, contour values and lines are drawn in
        /// that order, lines last.
        /// </summary>
        private void DrawMainContents(IntPtr hDC) {
            myStopWatch.Start("DrawMainContents():00:Start=({0}),({1})");
            try {
                Rectangle clientRect = aMainImagePictureBox.ClientRectangle;
                int backColor = ToRGB(myContourColors.BackColor);
                IntPtr oldBrush = Gdi32.SelectObject(hDC, Gdi32.CreateSolidBrush(backColor));
                try {
                    Gdi32.Rectangle(hDC, clientRect.Left, clientRect.Top, clientRect.Right, clientRect.Bottom);
                }
                finally {
                    Gdi32.DeleteObject(Gdi32.SelectObject(hDC, oldBrush));
                }
                FastTool.FastInitializeDraw(0, myMainMatrix.Elements, myBlock.PointCount, myBlock.Contours.Count,
                    clientRect.Left, clientRect.Top, clientRect.Right, clientRect.Bottom);
                SetLineInfo1(0);
                SetLineInfo2(0);
                DrawGridLine(hDC, myMainMatrix);
                DrawContoursAttributes(hDC, myMainMatrix, true);
                FastTool.FastDrawAllLines(0, hDC, true, myPenWidthLine);
            }
            finally {
                myStopWatch.Stop("DrawMainContents():99:Stop =({0}),({1})");
            }
        }

        /// <summary>
        /// Reuses the bitmap while its size matches the picture box; otherwise the old image is
        /// cleared and a new one is made and assigned. A reused bitmap is redrawn in place, so only
        /// a Refresh is needed to show it. Errors are logged and shown instead of thrown.
        /// </summary>
        private void UpdateMainContents() {
            bool isNew = aMainImagePictureBox.Image2 == null || aMainImagePictureBox.Image2.Size != aMainImagePictureBox.Size;
            Bitmap bitmap = (Bitmap)aMainImagePictureBox.Image2;
            try {
                if (isNew) {
                    aMainImagePictureBox.ClearImage2();
                    bitmap = new Bitmap(aMainImagePictureBox.Size.Width, aMainImagePictureBox.Size.Height, InnerPixelFormat);
                }
                using (Graphics gr = Graphics.FromImage(bitmap)) {
                    IntPtr hDC = gr.GetHdc();
                    try {
                        DrawMainContents(hDC);
                    }
                    finally {
                        gr.ReleaseHdc(hDC);
                    }
                }
                if (isNew) {
                    aMainImagePictureBox.Image2 = bitmap;
                }
                else {
                    aMainImagePictureBox.Refresh();
                }
            }
            catch (Exception ex) {
                Log.AppendLog(string.Format("{0}\n{1}", ex.Message, ex.StackTrace));
                MessageBox.Show(string.Format("{0}", ex.Message), Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Level 1 recomputes the visible extent from the picture origin in contour units, updates
        /// the side labels and re-renders the bitmap. Level 2 only repaints, and other levels do
        /// nothing. The visible extent must be current before rendering, because SetLineInfo1 and
        /// SetLineInfo2 use it to skip contours.
        /// </summary>
        private void aMainImagePictureBox_Refresh(int aRedrawLevel) {
            if (aRedrawLevel == 1) {
                PointD originL = FastTool.DPtoLP(Point.Empty, myMainMatrix);
                myZoomDrawRect = RectangleD.FromLTRB(originL.X, originL.Y - aMainPictureHeightMax * myMainScale / myZoom,
                    originL.X + aMainPictureWidthMax * myMainScale / myZoom, originL.Y);
                label24.Text = myRegions.Count.ToString();
                // The grid labels always show the first region, whichever region is current, and
                // keep their text when every region has been deleted.
                if (myRegions.Count > 0) {
                    aNxLabel.Text = myRegions[0].nx.ToString();
                    aNyLabel.Text = myRegions[0].ny.ToString();
                    aFromXLabel.Text = DistanceToString(myRegions[0].gsx).Trim();
                    aFromYLabel.Text = DistanceToString(myRegions[0].gsy).Trim();
                    aToXLabel.Text = DistanceToString(myRegions[0].gex).Trim();
                    aToYLabel.Text = DistanceToString(myRegions[0].gey).Trim();
                    aGridLabel.Text = DistanceToString(myRegions[0].msh).Trim();
                    aHeikatukaLabel.Text = myRegions[0].gsmooth.ToString();
                }
                aFromLabel.Text = string.Format("{0:f0} , {1:f0}", myZoomDrawRect.Left, myZoomDrawRect.Top);
                aToLabel.Text = string.Format("{0:f0} , {1:f0}", myZoomDrawRect.Right, myZoomDrawRect.Bottom);
                // The region number label shows a 1-based number only in region setting mode and
                // is blank otherwise.
                if (myFunction == FunctionEnum.RegionSettings) {
                    aNoLabel.Text = (myRegionNo + 1).ToString();
                }
                else {
                    aNoLabel.Text = "";
                }
                UpdateMainContents();
            }
            else if (aRedrawLevel == 2) {
                aMainImagePictureBox.Refresh();
            }
        }

        /// <summary>
        /// After every main paint, the overview is repainted too, so its viewport frame follows
        /// scrolling and zooming.
        /// </summary>
        private void aMainImagePictureBox_Paint(object sender, PaintEventArgs e) {
            Graphics gr = e.Graphics;
            DrawStandOutEntities(gr, myMainMatrix);
            aSubImagePictureBox_Refresh(2);
        }

        /// <summary>
        /// Draws the overview frame with the rubber band pen: dotted for Dashed and solid for
        /// Thick. An empty rectangle draws nothing.
        /// </summary>
        private void DrawSubRectangle(Graphics gr, Color backColor, FrameStyle style) {
            if (mySubRubberRect == Rectangle.Empty) {
                return;
            }
            if (style == FrameStyle.Dashed) {
                mySubRubberband.PenStyle = PenStyles.PS_DOT;
            }
            else if (style == FrameStyle.Thick) {
                mySubRubberband.PenStyle = PenStyles.PS_SOLID;
            }
            mySubRubberband.PenColor = backColor;
            mySubRubberband.DrawRectangle(gr, mySubRubberRect.Left, mySubRubberRect.Top, mySubRubberRect.Right, mySubRubberRect.Bottom);
        }

        /// <summary>
        /// Erases by drawing the same frame again and then forgets it, so a second erase does
        /// nothing.
        /// </summary>
        private void EraseSubRectangle(Graphics gr, Color backColor, FrameStyle style) {
            if (mySubRubberRect == Rectangle.Empty) {
                return;
            }
            DrawSubRectangle(gr, backColor, style);
            mySubRubberRect = Rectangle.Empty;
        }

        /// <summary>
        /// Converts the visible extent to overview pixels. Left-bottom becomes the start because Y
        /// is flipped, so the start is the top-left pixel. The frame is drawn only while zoomed,
        /// and is redrawn only when its pixel rectangle has changed.
        /// </summary>
        private void aSubImagePictureBox_DrawRect(Graphics gr, MatrixD aMatrix) {
            if (!myShowSub) {
                return;
            }
            Point pointS = FastTool.LPtoDP(new PointD(myZoomDrawRect.Left, myZoomDrawRect.Bottom), aMatrix);
            Point pointE = FastTool.LPtoDP(new PointD(myZoomDrawRect.Right, myZoomDrawRect.Top), aMatrix);
            Rectangle zoomRect = Rectangle.FromLTRB(pointS.X, pointS.Y, pointE.X, pointE.Y);
            if (mySubRubberRect != zoomRect) {
                if (!mySubRubberRect.IsEmpty) {
                    EraseSubRectangle(gr, aSubImagePictureBox.BackColor, FrameStyle.Dashed);
                }
                if (myZoom > 1.0) {
                    mySubRubberRect = zoomRect;
                    DrawSubRectangle(gr, aSubImagePictureBox.BackColor, FrameStyle.Dashed);
                }
                else {
                    mySubRubberRect = Rectangle.Empty;
                }
            }
        }

        /// <summary>
        /// Same fitting as GetMainScale, but it fits the main draw rectangle into the overview
        /// picture, so the overview shows the full main extent at zoom 1.
        /// </summary>
        private void GetSubScale() {
            double scaleX = myMainDrawRect.Width / aSubPictureWidthMax;
            double scaleY = myMainDrawRect.Height / aSubPictureHeightMax;
            mySubScale = Math.Max(scaleX, scaleY);
            double left = myMainDrawRect.X - (aSubPictureWidthMax * mySubScale - myMainDrawRect.Width) / 2.0;
            double top = myMainDrawRect.Y - (aSubPictureHeightMax * mySubScale - myMainDrawRect.Height) / 2.0;
            mySubDrawRect = RectangleD.FromLTRB(left, top, left + aSubPictureWidthMax * mySubScale, top + aSubPictureHeightMax * mySubScale);
        }

        /// <summary>
        /// Built like the main matrix but without zoom or scroll.
        /// </summary>
        private void SetSubMatrix() {
            mySubMatrix.Reset();
            mySubMatrix.Translate(-(float)mySubDrawRect.X, -(float)(mySubDrawRect.Y + mySubDrawRect.Height),
                MatrixOrder.Append);
            mySubMatrix.Scale((float)(1.0 / mySubScale), -(float)(1.0 / mySubScale),
                MatrixOrder.Append);
        }

        /// <summary>
        /// With the overview on, context 1 gets colours and points for every contour and all lines
        /// are drawn in two passes, first with the flag false and then true. The context is always
        /// terminated afterwards. With it off, the area is filled with the panel colour.
        /// </summary>
        private void DrawSubContents(IntPtr hDC) {
            myStopWatch.Start("DrawSubContents():00:Start=({0}),({1})");
            try {
                Rectangle clientRect = aSubImagePictureBox.ClientRectangle;
                int backColor = ToRGB(myContourColors.BackColor);
                IntPtr oldBrush = Gdi32.SelectObject(hDC, Gdi32.CreateSolidBrush(backColor));
                try {
                    Gdi32.Rectangle(hDC, clientRect.Left, clientRect.Top, clientRect.Right, clientRect.Bottom);
                }
                finally {
                    Gdi32.DeleteObject(Gdi32.SelectObject(hDC, oldBrush));
                }
                if (myShowSub) {
                    FastTool.FastInitializeDraw(1, mySubMatrix.Elements, myBlock.PointCount, myBlock.Contours.Count,
                        clientRect.Left, clientRect.Top, clientRect.Right, clientRect.Bottom);
                    SetLineInfo1(1);
                    SetLineInfo2(1);
                    try {
                        FastTool.FastDrawAllLines(1, hDC, false, 1);
                        FastTool.FastDrawAllLines(1, hDC, true, 1);
                    }
                    finally {
                        FastTool.FastTerminateDraw(1);
                    }
                }
                else {
                    IntPtr oldPanelBrush = Gdi32.SelectObject(hDC, Gdi32.CreateSolidBrush(ToRGB(aGuideImagePanel.BackColor)));
                    try {
                        Gdi32.Rectangle(hDC, clientRect.Left, clientRect.Top, clientRect.Right, clientRect.Bottom);
                    }
                    finally {
                        Gdi32.DeleteObject(Gdi32.SelectObject(hDC, oldPanelBrush));
                    }
                }
            }
            finally {
                myStopWatch.Stop("DrawSubContents():99:Stop =({0}),({1})");
            }
        }

        /// <summary>
        /// Same bitmap reuse and error handling as UpdateMainContents, for the overview.
        /// </summary>
        private void UpdateSubContents() {
            bool isNew = aSubImagePictureBox.Image2 == null || aSubImagePictureBox.Image2.Size != aSubImagePictureBox.Size;
            Bitmap bitmap = (Bitmap)aSubImagePictureBox.Image2;
            try {
                if (isNew) {
                    aSubImagePictureBox.ClearImage2();
                    bitmap = new Bitmap(aSubImagePictureBox.Size.Width, aSubImagePictureBox.Size.Height, InnerPixelFormat);
                }
                using (Graphics gr = Graphics.FromImage(bitmap)) {
                    IntPtr hDC = gr.GetHdc();
                    try {
                        DrawSubContents(hDC);
                    }
                    finally {
                        gr.ReleaseHdc(hDC);
                    }
                }
                if (isNew) {
                    aSubImagePictureBox.Image2 = bitmap;
                }
                else {
                    aSubImagePictureBox.Refresh();
                }
            }
            catch (Exception ex) {
                Log.AppendLog(string.Format("{0}\n{1}", ex.Message, ex.StackTrace));
                MessageBox.Show(string.Format("{0}", ex.Message), Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Level 1 refits and re-renders the overview; level 2 only repaints it, as the main paint
        /// handler requests.
        /// </summary>
        private void aSubImagePictureBox_Refresh(int aRedrawLevel) {
            if (aRedrawLevel == 1) {
                GetSubScale();
                SetSubMatrix();
                UpdateSubContents();
            }
            else if (aRedrawLevel == 2) {
                aSubImagePictureBox.Refresh();
            }
        }

        /// <summary>
        /// The frame is forgotten first because a fresh paint has no frame on it; otherwise
        /// DrawRect would skip an unchanged rectangle or erase one that is not there.
        /// </summary>
        private void aSubImagePictureBox_Paint(object sender, PaintEventArgs e) {
            mySubRubberRect = Rectangle.Empty;
            aSubImagePictureBox_DrawRect(e.Graphics, mySubMatrix);
        }

        /// <summary>
        /// Packs the colour for GDI calls; alpha is dropped.
        /// </summary>
        private int ToRGB(Color aColor) {
            return Gdi32.RGB(aColor.R, aColor.G, aColor.B);
        }

        /// <summary>
        /// Every group counts as visible.
        /// </summary>
        private bool IsViewGroup(int aGroupNo) {
            return true;
        }

        /// <summary>
        /// For the main view (context 0), only contours whose bounds meet the visible extent are
        /// sent; the overview gets all of them. Shown contours take their value colour, and the
        /// rest take the not-selected line colour.
        /// </summary>
        private void SetLineInfo1(int iDrawing) {
            for (int i = 0; i < myBlock.Contours.Count; i++) {
                Contour contour = myBlock.Contours[i];
                if (iDrawing != 0 || myZoomDrawRect.IntersectsWith(contour.Points.Bounds)) {
                    bool isShowed = myBlock.IsValueShowed(contour.Value) && myBlock.IsGroupShowed(contour.GroupNo);
                    int color = isShowed ? ToRGB(myContourColors.SelectValueColor(contour.Value)) : ToRGB(myContourColors.NotSelectLineColor);
                    FastTool.FastSetLineInfo1(iDrawing, i, isShowed, color, contour.ZOrder, contour.Value);
                }
            }
        }

        /// <summary>
        /// Sends each contour's points under the same visibility rule as SetLineInfo1; contours
        /// with no points are skipped.
        /// </summary>
        private void SetLineInfo2(int iDrawing) {
            for (int i = 0; i < myBlock.Contours.Count; i++) {
                Contour contour = myBlock.Contours[i];
                if (iDrawing != 0 || myZoomDrawRect.IntersectsWith(contour.Points.Bounds)) {
                    PointD[] points = contour.Points.ToArray();
                    if (points.Length != 0) {
                        FastTool.FastSetLineInfo2(iDrawing, i, points.Length, points);
                    }
                }
            }
        }

        /// <summary>
        /// Draws contour values only while the menu toggle is on, through context 0, so it serves
        /// the main view only. The GDI font is created and deleted on each call.
        /// </summary>
        private void DrawContoursAttributes(IntPtr hDC, MatrixD aMatrix, bool isShow) {
            if (myShowContour) {
                int color = isShow ? ToRGB(myContourColors.ForeColor) : ToRGB(myContourColors.NotSelectLineColor);
                IntPtr hFont = myContourValueFont.ToHfont();
                FastTool.FastDrawAllContourValues(0, hDC, isShow, color, hFont, ContourValueFontHeight, TextDistPixels);
                Gdi32.DeleteObject(hFont);
            }
        }

        /// <summary>
        /// Draws a circle of radius PointCircleRPixels around each point; with fewer than two
        /// points it draws nothing.
        /// </summary>
        private void DrawPoints(Graphics gr, Pen aPen, Point[] pts) {
            if (pts.Length < 2) {
                return;
            }
            for (int i = 0; i < pts.Length; i++) {
                Point pt = pts[i];
                gr.DrawEllipse(aPen, pt.X - PointCircleRPixels, pt.Y - PointCircleRPixels, 2 * PointCircleRPixels, 2 * PointCircleRPixels);
            }
        }

        /// <summary>
        /// Halves each channel with Math.Round, which rounds a .5 to the even neighbour:
        /// (200,100,51) gives (100,50,26).
        /// </summary>
        private Color GetBorderColor(Color aColor) {
            int r = (int)Math.Round(aColor.R * 0.5);
            int g = (int)Math.Round(aColor.G * 0.5);
            int b = (int)Math.Round(aColor.B * 0.5);
            return Color.FromArgb(r, g, b);
        }

        /// <summary>
        /// Skips lists of fewer than two points and lists whose points all coincide. Otherwise it
        /// widens the polyline to the pen width plus one, fills it in the pen colour and outlines
        /// it in the half-bright border colour.
        /// </summary>
        private void DrawStandOutLines(Graphics gr, Pen aPen, Point[] pts) {
            if (pts.Length < 2) {
                return;
            }
            bool isSamePoint = true;
            for (int i = 1; i < pts.Length; i++) {
                if (pts[i] != pts[0]) {
                    isSamePoint = false;
                    break;
                }
            }
            if (isSamePoint) {
                return;
            }
            GraphicsPath path = new GraphicsPath();
            path.AddLines(pts);
            path.Widen(new Pen(Color.Empty, aPen.Width + 1f));
            Brush brush = new SolidBrush(aPen.Color);
            gr.FillPath(brush, path);
            Pen borderPen = new Pen(GetBorderColor(aPen.Color));
            gr.DrawPath(borderPen, path);
        }

        /// <summary>
        /// Copies an ArrayList of Point into an array for the array overload.
        /// </summary>
        private void DrawStandOutLines(Graphics gr, Pen aPen, ArrayList aPointList) {
            if (aPointList.Count < 2) {
                return;
            }
            Point[] pts = (Point[])aPointList.ToArray(typeof(Point));
            DrawStandOutLines(gr, aPen, pts);
        }

        /// <summary>
        /// Same fill-and-outline treatment as the line version, applied to a circle of the given
        /// radius.
        /// </summary>
        private void DrawStandOutCircle(Graphics gr, Pen aPen, Point pt, int aCircleR) {
            GraphicsPath path = new GraphicsPath();
            path.AddEllipse(pt.X - aCircleR, pt.Y - aCircleR, 2 * aCircleR, 2 * aCircleR);
            path.Widen(new Pen(Color.Empty, aPen.Width + 1f));
            Brush brush = new SolidBrush(aPen.Color);
            gr.FillPath(brush, path);
            Pen borderPen = new Pen(GetBorderColor(aPen.Color));
            gr.DrawPath(borderPen, path);
        }

        private void DrawStandOutEntities(Graphics gr, MatrixD aMatrix) {
        }

        /// <summary>
        /// For each region, the pen colour cycles through GridColors by index. It draws nx vertical
        /// lines at gsx + ix·msh spanning gsy to gey, and ny horizontal lines at gsy + iy·msh
        /// spanning gsx to gex. A region with nx and ny of 0, as when the mesh size is 0, draws no
        /// lines. A pen width of 0 gives one-pixel lines.
        /// </summary>
        private void DrawGridLine(IntPtr hDC, MatrixD aMatrix) {
            for (int i = 0; i < myRegions.Count; i++) {
                MyRegionData region = myRegions[i];
                Color gridColor = myContourColors.GridColors[i % myContourColors.GridColors.Count];
                IntPtr oldPen = Gdi32.SelectObject(hDC, Gdi32.CreatePen(PenStyles.PS_SOLID, 0, ToRGB(gridColor)));
                try {
                    int step = 1;
                    Point pointS = FastTool.LPtoDP(new PointD(region.gsx, region.gsy), aMatrix);
                    Point pointE = FastTool.LPtoDP(new PointD(region.gex, region.gey), aMatrix);
                    int top = pointS.Y;
                    int bottom = pointE.Y;
                    for (int ix = 0; ix < region.nx; ix += step) {
                        double x = region.gsx + ix * region.msh;
                        Point pt = FastTool.LPtoDP(new PointD(x, region.gsy), aMatrix);
                        Gdi32.DrawLine(hDC, pt.X, top, pt.X, bottom);
                    }
                    int left = pointS.X;
                    int right = pointE.X;
                    for (int iy = 0; iy < region.ny; iy += step) {
                        double y = region.gsy + iy * region.msh;
                        Point pt = FastTool.LPtoDP(new PointD(region.gsx, y), aMatrix);
                        Gdi32.DrawLine(hDC, left, pt.Y, right, pt.Y);
                    }
                }
                finally {
                    Gdi32.DeleteObject(Gdi32.SelectObject(hDC, oldPen));
                }
            }
        }

        /// <summary>
        /// Paints straight onto the picture box window through a Graphics from its handle, not into
        /// the off-screen bitmap. The colour passed in is the picture box background.
        /// </summary>
        private void DrawRubberbandRectangle(Color backColor, FrameStyle style) {
            if (myRubberRect == Rectangle.Empty) {
                return;
            }
            if (style == FrameStyle.Dashed) {
                myRubberband.PenStyle = PenStyles.PS_DOT;
            }
            else if (style == FrameStyle.Thick) {
                myRubberband.PenStyle = PenStyles.PS_SOLID;
            }
            myRubberband.PenColor = backColor;
            using (Graphics gr = Graphics.FromHwnd(aMainImagePictureBox.Handle)) {
                myRubberband.DrawRectangle(gr, myRubberRect.Left, myRubberRect.Top, myRubberRect.Right, myRubberRect.Bottom);
            }
        }

        /// <summary>
        /// Draws the same rectangle again to remove it and marks it empty, so a later erase or draw
        /// with no new rectangle does nothing.
        /// </summary>
        private void EraseRubberbandRectangle(Color backColor, FrameStyle style) {
            if (myRubberRect == Rectangle.Empty) {
                return;
            }
            DrawRubberbandRectangle(backColor, style);
            myRubberRect = Rectangle.Empty;
        }

        /// <summary>
        /// Pads to width 10 with 2 decimals for m, 1 for cm and none for any other unit; callers
        /// trim the padding for labels.
        /// </summary>
        public static string DistanceToString(double aDistance) {
            if (myDataUnit == DataUnitEnum.m) {
                return string.Format("{0,10:f2}", aDistance);
            }
            if (myDataUnit == DataUnitEnum.cm) {
                return string.Format("{0,10:f1}", aDistance);
            }
            return string.Format("{0,10:f0}", aDistance);
        }
        #endregion

        /// <summary>
        /// 32-bit RGB format used for both off-screen bitmaps.
        /// </summary>
        public static readonly PixelFormat InnerPixelFormat = PixelFormat.Format32bppRgb;
        /// <summary>
        /// Used to read the first line of the checker's error file.
        /// </summary>
        private static readonly Encoding myEncoding = Encoding.GetEncoding("Shift_JIS");

        /// <summary>
        /// The static fields below are shared with the rest of the program; this form reads and
        /// changes several of them directly.
        /// </summary>
        public static string StartupPath { get { return Application.StartupPath; } }
        public static double myDepth = 0.0;                   //水深 (m) - アプリ共通
        public static double myGrid = 0.0;                    //格子間隔 (m) - アプリ共通
        public static double mySamePointDist = 0.0;           //点対応設定 - アプリ共通
        public static int myRecno = 0;                        //データレコード数 - アプリ共通
        public static int myDecimaldigits = 0;
        public static bool bOldFormat = false;                //形式切り替えフラグ - アプリ共通
        public static bool myShowGrid = false;
        public static DataUnitEnum myDataUnit = DataUnitEnum.m;  // - アプリ共通
        public static string myFolderPath = "";
        public static string myContourFilePath = "";
        public static string strExt = ".kei";
        /// <summary>
        /// Values above 1 switch the form into multi-region mode: area menu items, the delete item,
        /// the region number label, and the SVSet1/SVSet2 path in MouseUp.
        /// </summary>
        public static int MaxArea = 1;                        //最大領域数
        public static bool bSuishinTbl = false;
        /// <summary>
        /// Filled by MyFiler.LoadControl on load, reloaded after the external check, and written by
        /// MyFiler.SaveRegionInfo.
        /// </summary>
        public static List<MyRegionData> myRegions = new List<MyRegionData>();  //大・小領域設定の配列
        /// <summary>
        /// Zero-based index into myRegions of the region being edited; it can become −1 when the
        /// last region is deleted.
        /// </summary>
        public static int myRegionNo = 0;

        #region Windows フォーム デザイナ
        /// <summary>
        /// Container disposed with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Label aGuideMessageLabel;
        private Label aToLabel;
        private Label label26;
        private Label label25;
        private Label aFromLabel;
        private Label label23;
        private Label aGridLabel;
        private Label label21;
        private Label aToYLabel;
        private Label label19;
        private Label aToXLabel;
        private Label label17;
        private Label aFromYLabel;
        private Label label15;
        private Panel aGuideImagePanel;
        private Label aFromXLabel;
        private Label label13;
        private Label aPointLabel;
        private Label aFunctionNameLabel;
        private Label label6;
        private Label label4;
        private Label label3;
        private VScrollBar vScrollBar1;
        private HScrollBar hScrollBar1;
        private Panel aMainImagePanel;
        private ToolStripMenuItem m_v_zoomin;
        private ToolStripMenuItem m_view;
        private ToolStripMenuItem m_v_zoomout;
        private ToolStripMenuItem m_v_fullscreen;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem m_v_cont;
        private ToolStripMenuItem m_file;
        private ToolStripMenuItem m_f_exit;
        private ToolStrip toolStrip;
        private ToolStripButton toolStripButton1;
        private ToolStripButton toolStripButton2;
        private ToolStripButton toolStripButton3;
        private MenuStrip menuStrip;
        private ToolStripMenuItem m_settei;
        private Label label24;
        private Label aHeikatukaLabel;
        private Label label2;
        private Panel aSubImagePanel;
        private PictureBoxEx aSubImagePictureBox;
        private PictureBoxEx aMainImagePictureBox;
        private ToolStripMenuItem m_edit;
        private ToolStripMenuItem m_e_area1;
        private ToolStripMenuItem m_e_area2;
        private ToolStripMenuItem m_e_area3;
        private ToolStripMenuItem m_e_area4;
        private ToolStripMenuItem m_e_area5;
        private ToolStripMenuItem m_e_area6;
        private ToolStripMenuItem m_e_area7;
        private ToolStripMenuItem m_e_area8;
        private ToolStripMenuItem m_e_area9;
        private ToolStripMenuItem m_e_area10;
        private Label aNyLabel;
        private Label aNxLabel;
        private Label label7;
        private Label label1;
        private ToolStripSeparator e_line;
        private ToolStripMenuItem m_e_delete;
        private Label aNoLabel;
        private Label label8;

        /// <summary>
        /// Disposes the designer container, then lets the base form dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout. The menu items and toolbar buttons for zoom in, zoom out and full
        /// view share handlers, and all ten area items share m_e_area_Click. The Edit menu header
        /// itself is wired to m_edit_Click, and the form's Load, close, key and resize events are
        /// hooked at the end.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SVWin));
            this.aGuideMessageLabel = new Label();
            this.aToLabel = new Label();
            this.label26 = new Label();
            this.label25 = new Label();
            this.aFromLabel = new Label();
            this.label23 = new Label();
            this.aGridLabel = new Label();
            this.label21 = new Label();
            this.aToYLabel = new Label();
            this.label19 = new Label();
            this.aToXLabel = new Label();
            this.label17 = new Label();
            this.aFromYLabel = new Label();
            this.label15 = new Label();
            this.aGuideImagePanel = new Panel();
            this.aSubImagePanel = new Panel();
            this.aSubImagePictureBox = new PictureBoxEx();
            this.aNoLabel = new Label();
            this.aNyLabel = new Label();
            this.aNxLabel = new Label();
            this.label24 = new Label();
            this.aHeikatukaLabel = new Label();
            this.label2 = new Label();
            this.aFromXLabel = new Label();
            this.label8 = new Label();
            this.label13 = new Label();
            this.label7 = new Label();
            this.aPointLabel = new Label();
            this.label1 = new Label();
            this.aFunctionNameLabel = new Label();
            this.label6 = new Label();
            this.label4 = new Label();
            this.label3 = new Label();
            this.vScrollBar1 = new VScrollBar();
            this.hScrollBar1 = new HScrollBar();
            this.aMainImagePanel = new Panel();
            this.aMainImagePictureBox = new PictureBoxEx();
            this.m_v_zoomin = new ToolStripMenuItem();
            this.m_view = new ToolStripMenuItem();
            this.m_v_zoomout = new ToolStripMenuItem();
            this.m_v_fullscreen = new ToolStripMenuItem();
            this.toolStripMenuItem2 = new ToolStripSeparator();
            this.m_v_cont = new ToolStripMenuItem();
            this.m_file = new ToolStripMenuItem();
            this.m_f_exit = new ToolStripMenuItem();
            this.toolStrip = new ToolStrip();
            this.toolStripButton1 = new ToolStripButton();
            this.toolStripButton2 = new ToolStripButton();
            this.toolStripButton3 = new ToolStripButton();
            this.menuStrip = new MenuStrip();
            this.m_edit = new ToolStripMenuItem();
            this.m_e_area1 = new ToolStripMenuItem();
            this.m_e_area2 = new ToolStripMenuItem();
            this.m_e_area3 = new ToolStripMenuItem();
            this.m_e_area4 = new ToolStripMenuItem();
            this.m_e_area5 = new ToolStripMenuItem();
            this.m_e_area6 = new ToolStripMenuItem();
            this.m_e_area7 = new ToolStripMenuItem();
            this.m_e_area8 = new ToolStripMenuItem();
            this.m_e_area9 = new ToolStripMenuItem();
            this.m_e_area10 = new ToolStripMenuItem();
            this.e_line = new ToolStripSeparator();
            this.m_e_delete = new ToolStripMenuItem();
            this.m_settei = new ToolStripMenuItem();
            this.aGuideImagePanel.SuspendLayout();
            this.aSubImagePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.aSubImagePictureBox)).BeginInit();
            this.aMainImagePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.aMainImagePictureBox)).BeginInit();
            this.toolStrip.SuspendLayout();
            this.menuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // aGuideMessageLabel
            // 
            this.aGuideMessageLabel.BorderStyle = BorderStyle.FixedSingle;
            this.aGuideMessageLabel.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.aGuideMessageLabel.ImeMode = ImeMode.NoControl;
            this.aGuideMessageLabel.Location = new Point(8, 132);
            this.aGuideMessageLabel.Name = "aGuideMessageLabel";
            this.aGuideMessageLabel.Size = new Size(140, 52);
            this.aGuideMessageLabel.TabIndex = 28;
            // 
            // aToLabel
            // 
            this.aToLabel.BorderStyle = BorderStyle.FixedSingle;
            this.aToLabel.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.aToLabel.Location = new Point(5, 492);
            this.aToLabel.Name = "aToLabel";
            this.aToLabel.Size = new Size(140, 16);
            this.aToLabel.TabIndex = 26;
            this.aToLabel.Text = "label2";
            this.aToLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new Point(16, 512);
            this.label26.Name = "label26";
            this.label26.Size = new Size(108, 12);
            this.label26.TabIndex = 25;
            this.label26.Text = "[座標単位は(m)です]";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new Point(62, 476);
            this.label25.Name = "label25";
            this.label25.Size = new Size(23, 12);
            this.label25.TabIndex = 25;
            this.label25.Text = "から";
            // 
            // aFromLabel
            // 
            this.aFromLabel.BorderStyle = BorderStyle.FixedSingle;
            this.aFromLabel.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.aFromLabel.Location = new Point(5, 456);
            this.aFromLabel.Name = "aFromLabel";
            this.aFromLabel.Size = new Size(140, 16);
            this.aFromLabel.TabIndex = 24;
            this.aFromLabel.Text = "label2";
            this.aFromLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new Point(27, 440);
            this.label23.Name = "label23";
            this.label23.Size = new Size(87, 12);
            this.label23.TabIndex = 23;
            this.label23.Text = "現在の表示領域";
            // 
            // aGridLabel
            // 
            this.aGridLabel.BorderStyle = BorderStyle.FixedSingle;
            this.aGridLabel.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.aGridLabel.Location = new Point(71, 390);
            this.aGridLabel.Name = "aGridLabel";
            this.aGridLabel.Size = new Size(74, 16);
            this.aGridLabel.TabIndex = 22;
            this.aGridLabel.Text = "label20";
            this.aGridLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.label21.Location = new Point(3, 392);
            this.label21.Name = "label21";
            this.label21.Size = new Size(65, 12);
            this.label21.TabIndex = 21;
            this.label21.Text = "格子間隔：";
            // 
            // aToYLabel
            // 
            this.aToYLabel.BorderStyle = BorderStyle.FixedSingle;
            this.aToYLabel.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.aToYLabel.Location = new Point(71, 370);
            this.aToYLabel.Name = "aToYLabel";
            this.aToYLabel.Size = new Size(74, 16);
            this.aToYLabel.TabIndex = 20;
            this.aToYLabel.Text = "label18";
            this.aToYLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.label19.Location = new Point(3, 372);
            this.label19.Name = "label19";
            this.label19.Size = new Size(53, 12);
            this.label19.TabIndex = 19;
            this.label19.Text = "終了ｙ：";
            // 
            // aToXLabel
            // 
            this.aToXLabel.BorderStyle = BorderStyle.FixedSingle;
            this.aToXLabel.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.aToXLabel.Location = new Point(71, 350);
            this.aToXLabel.Name = "aToXLabel";
            this.aToXLabel.Size = new Size(74, 16);
            this.aToXLabel.TabIndex = 18;
            this.aToXLabel.Text = "label16";
            this.aToXLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.label17.Location = new Point(3, 352);
            this.label17.Name = "label17";
            this.label17.Size = new Size(53, 12);
            this.label17.TabIndex = 17;
            this.label17.Text = "終了ｘ：";
            // 
            // aFromYLabel
            // 
            this.aFromYLabel.BorderStyle = BorderStyle.FixedSingle;
            this.aFromYLabel.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.aFromYLabel.Location = new Point(71, 330);
            this.aFromYLabel.Name = "aFromYLabel";
            this.aFromYLabel.Size = new Size(74, 16);
            this.aFromYLabel.TabIndex = 16;
            this.aFromYLabel.Text = "label14";
            this.aFromYLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.label15.Location = new Point(3, 332);
            this.label15.Name = "label15";
            this.label15.Size = new Size(53, 12);
            this.label15.TabIndex = 15;
            this.label15.Text = "開始ｙ：";
            // 
            // aGuideImagePanel
            // 
            this.aGuideImagePanel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Right)));
            this.aGuideImagePanel.BackColor = Color.White;
            this.aGuideImagePanel.Controls.Add(this.aSubImagePanel);
            this.aGuideImagePanel.Controls.Add(this.aGuideMessageLabel);
            this.aGuideImagePanel.Controls.Add(this.aToLabel);
            this.aGuideImagePanel.Controls.Add(this.label26);
            this.aGuideImagePanel.Controls.Add(this.label25);
            this.aGuideImagePanel.Controls.Add(this.aFromLabel);
            this.aGuideImagePanel.Controls.Add(this.label23);
            this.aGuideImagePanel.Controls.Add(this.aNoLabel);
            this.aGuideImagePanel.Controls.Add(this.aNyLabel);
            this.aGuideImagePanel.Controls.Add(this.aNxLabel);
            this.aGuideImagePanel.Controls.Add(this.label24);
            this.aGuideImagePanel.Controls.Add(this.aHeikatukaLabel);
            this.aGuideImagePanel.Controls.Add(this.label2);
            this.aGuideImagePanel.Controls.Add(this.aGridLabel);
            this.aGuideImagePanel.Controls.Add(this.label21);
            this.aGuideImagePanel.Controls.Add(this.aToYLabel);
            this.aGuideImagePanel.Controls.Add(this.label19);
            this.aGuideImagePanel.Controls.Add(this.aToXLabel);
            this.aGuideImagePanel.Controls.Add(this.label17);
            this.aGuideImagePanel.Controls.Add(this.aFromYLabel);
            this.aGuideImagePanel.Controls.Add(this.label15);
            this.aGuideImagePanel.Controls.Add(this.aFromXLabel);
            this.aGuideImagePanel.Controls.Add(this.label8);
            this.aGuideImagePanel.Controls.Add(this.label13);
            this.aGuideImagePanel.Controls.Add(this.label7);
            this.aGuideImagePanel.Controls.Add(this.aPointLabel);
            this.aGuideImagePanel.Controls.Add(this.label1);
            this.aGuideImagePanel.Controls.Add(this.aFunctionNameLabel);
            this.aGuideImagePanel.Controls.Add(this.label6);
            this.aGuideImagePanel.Controls.Add(this.label4);
            this.aGuideImagePanel.Controls.Add(this.label3);
            this.aGuideImagePanel.Location = new Point(723, 49);
            this.aGuideImagePanel.Name = "aGuideImagePanel";
            this.aGuideImagePanel.Size = new Size(152, 580);
            this.aGuideImagePanel.TabIndex = 7;
            // 
            // aSubImagePanel
            // 
            this.aSubImagePanel.Controls.Add(this.aSubImagePictureBox);
            this.aSubImagePanel.Location = new Point(4, 4);
            this.aSubImagePanel.Name = "aSubImagePanel";
            this.aSubImagePanel.Size = new Size(146, 76);
            this.aSubImagePanel.TabIndex = 29;
            // 
            // aSubImagePictureBox
            // 
            this.aSubImagePictureBox.Image2 = null;
            this.aSubImagePictureBox.Location = new Point(0, 0);
            this.aSubImagePictureBox.Name = "aSubImagePictureBox";
            this.aSubImagePictureBox.Size = new Size(144, 74);
            this.aSubImagePictureBox.TabIndex = 0;
            this.aSubImagePictureBox.TabStop = false;
            this.aSubImagePictureBox.Paint += new PaintEventHandler(this.aSubImagePictureBox_Paint);
            // 
            // aNoLabel
            // 
            this.aNoLabel.BorderStyle = BorderStyle.FixedSingle;
            this.aNoLabel.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.aNoLabel.Location = new Point(112, 284);
            this.aNoLabel.Name = "aNoLabel";
            this.aNoLabel.Size = new Size(34, 16);
            this.aNoLabel.TabIndex = 22;
            this.aNoLabel.Text = "label20";
            this.aNoLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // aNyLabel
            // 
            this.aNyLabel.BorderStyle = BorderStyle.FixedSingle;
            this.aNyLabel.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.aNyLabel.Location = new Point(112, 264);
            this.aNyLabel.Name = "aNyLabel";
            this.aNyLabel.Size = new Size(34, 16);
            this.aNyLabel.TabIndex = 22;
            this.aNyLabel.Text = "label20";
            this.aNyLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // aNxLabel
            // 
            this.aNxLabel.BorderStyle = BorderStyle.FixedSingle;
            this.aNxLabel.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.aNxLabel.Location = new Point(112, 244);
            this.aNxLabel.Name = "aNxLabel";
            this.aNxLabel.Size = new Size(34, 16);
            this.aNxLabel.TabIndex = 22;
            this.aNxLabel.Text = "label20";
            this.aNxLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label24
            // 
            this.label24.BorderStyle = BorderStyle.FixedSingle;
            this.label24.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.label24.Location = new Point(112, 224);
            this.label24.Name = "label24";
            this.label24.Size = new Size(34, 16);
            this.label24.TabIndex = 22;
            this.label24.Text = "label20";
            this.label24.TextAlign = ContentAlignment.MiddleRight;
            // 
            // aHeikatukaLabel
            // 
            this.aHeikatukaLabel.BorderStyle = BorderStyle.FixedSingle;
            this.aHeikatukaLabel.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.aHeikatukaLabel.Location = new Point(107, 412);
            this.aHeikatukaLabel.Name = "aHeikatukaLabel";
            this.aHeikatukaLabel.Size = new Size(38, 16);
            this.aHeikatukaLabel.TabIndex = 22;
            this.aHeikatukaLabel.Text = "label20";
            this.aHeikatukaLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.label2.Location = new Point(3, 414);
            this.label2.Name = "label2";
            this.label2.Size = new Size(53, 12);
            this.label2.TabIndex = 21;
            this.label2.Text = "平滑化：";
            // 
            // aFromXLabel
            // 
            this.aFromXLabel.BorderStyle = BorderStyle.FixedSingle;
            this.aFromXLabel.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.aFromXLabel.Location = new Point(71, 310);
            this.aFromXLabel.Name = "aFromXLabel";
            this.aFromXLabel.Size = new Size(74, 16);
            this.aFromXLabel.TabIndex = 14;
            this.aFromXLabel.Text = "label12";
            this.aFromXLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(54, 288);
            this.label8.Name = "label8";
            this.label8.Size = new Size(59, 12);
            this.label8.TabIndex = 1;
            this.label8.Text = "領域番号：";
            this.label8.TextAlign = ContentAlignment.TopRight;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.label13.Location = new Point(3, 312);
            this.label13.Name = "label13";
            this.label13.Size = new Size(53, 12);
            this.label13.TabIndex = 13;
            this.label13.Text = "開始ｘ：";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(59, 268);
            this.label7.Name = "label7";
            this.label7.Size = new Size(54, 12);
            this.label7.TabIndex = 1;
            this.label7.Text = "格子数Y：";
            this.label7.TextAlign = ContentAlignment.TopRight;
            // 
            // aPointLabel
            // 
            this.aPointLabel.BorderStyle = BorderStyle.FixedSingle;
            this.aPointLabel.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.aPointLabel.Location = new Point(8, 204);
            this.aPointLabel.Name = "aPointLabel";
            this.aPointLabel.Size = new Size(140, 16);
            this.aPointLabel.TabIndex = 2;
            this.aPointLabel.Text = "label2";
            this.aPointLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(59, 248);
            this.label1.Name = "label1";
            this.label1.Size = new Size(54, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "格子数X：";
            this.label1.TextAlign = ContentAlignment.TopRight;
            // 
            // aFunctionNameLabel
            // 
            this.aFunctionNameLabel.BorderStyle = BorderStyle.FixedSingle;
            this.aFunctionNameLabel.Location = new Point(8, 88);
            this.aFunctionNameLabel.Name = "aFunctionNameLabel";
            this.aFunctionNameLabel.Size = new Size(140, 19);
            this.aFunctionNameLabel.TabIndex = 2;
            this.aFunctionNameLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(4, 228);
            this.label6.Name = "label6";
            this.label6.Size = new Size(109, 12);
            this.label6.TabIndex = 1;
            this.label6.Text = "領域情報 - 領域数：";
            this.label6.TextAlign = ContentAlignment.TopRight;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(45, 188);
            this.label4.Name = "label4";
            this.label4.Size = new Size(56, 12);
            this.label4.TabIndex = 1;
            this.label4.Text = "マウス座標";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(48, 116);
            this.label3.Name = "label3";
            this.label3.Size = new Size(50, 12);
            this.label3.TabIndex = 1;
            this.label3.Text = "メッセージ";
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Right)));
            this.vScrollBar1.Location = new Point(705, 0);
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new Size(19, 563);
            this.vScrollBar1.TabIndex = 1;
            this.vScrollBar1.ValueChanged += new EventHandler(this.vScrollBar1_ValueChanged);
            // 
            // hScrollBar1
            // 
            this.hScrollBar1.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.hScrollBar1.Location = new Point(0, 563);
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.Size = new Size(704, 20);
            this.hScrollBar1.TabIndex = 2;
            this.hScrollBar1.ValueChanged += new EventHandler(this.hScrollBar1_ValueChanged);
            // 
            // aMainImagePanel
            // 
            this.aMainImagePanel.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.aMainImagePanel.Controls.Add(this.aMainImagePictureBox);
            this.aMainImagePanel.Controls.Add(this.hScrollBar1);
            this.aMainImagePanel.Controls.Add(this.vScrollBar1);
            this.aMainImagePanel.Location = new Point(-1, 49);
            this.aMainImagePanel.Name = "aMainImagePanel";
            this.aMainImagePanel.Size = new Size(723, 583);
            this.aMainImagePanel.TabIndex = 6;
            // 
            // aMainImagePictureBox
            // 
            this.aMainImagePictureBox.BackColor = Color.White;
            this.aMainImagePictureBox.Image2 = null;
            this.aMainImagePictureBox.Location = new Point(0, 0);
            this.aMainImagePictureBox.Name = "aMainImagePictureBox";
            this.aMainImagePictureBox.Size = new Size(532, 355);
            this.aMainImagePictureBox.TabIndex = 3;
            this.aMainImagePictureBox.TabStop = false;
            this.aMainImagePictureBox.Paint += new PaintEventHandler(this.aMainImagePictureBox_Paint);
            this.aMainImagePictureBox.MouseDown += new MouseEventHandler(this.aMainImagePictureBox_MouseDown);
            this.aMainImagePictureBox.MouseMove += new MouseEventHandler(this.aMainImagePictureBox_MouseMove);
            this.aMainImagePictureBox.MouseUp += new MouseEventHandler(this.aMainImagePictureBox_MouseUp);
            // 
            // m_v_zoomin
            // 
            this.m_v_zoomin.Name = "m_v_zoomin";
            this.m_v_zoomin.Size = new Size(133, 22);
            this.m_v_zoomin.Text = "拡大(&I)";
            this.m_v_zoomin.Click += new EventHandler(this.m_v_zoomin_Click);
            // 
            // m_view
            // 
            this.m_view.DropDownItems.AddRange(new ToolStripItem[] {
            this.m_v_zoomin,
            this.m_v_zoomout,
            this.m_v_fullscreen,
            this.toolStripMenuItem2,
            this.m_v_cont});
            this.m_view.Name = "m_view";
            this.m_view.Size = new Size(57, 20);
            this.m_view.Text = "表示(&V)";
            // 
            // m_v_zoomout
            // 
            this.m_v_zoomout.Name = "m_v_zoomout";
            this.m_v_zoomout.Size = new Size(133, 22);
            this.m_v_zoomout.Text = "縮小(&O)";
            this.m_v_zoomout.Click += new EventHandler(this.m_v_zoomout_Click);
            // 
            // m_v_fullscreen
            // 
            this.m_v_fullscreen.Name = "m_v_fullscreen";
            this.m_v_fullscreen.Size = new Size(133, 22);
            this.m_v_fullscreen.Text = "再設定(&F)";
            this.m_v_fullscreen.Click += new EventHandler(this.m_v_fullscreen_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new Size(130, 6);
            // 
            // m_v_cont
            // 
            this.m_v_cont.Checked = true;
            this.m_v_cont.CheckOnClick = true;
            this.m_v_cont.CheckState = CheckState.Checked;
            this.m_v_cont.Name = "m_v_cont";
            this.m_v_cont.Size = new Size(133, 22);
            this.m_v_cont.Text = "コンター値(&C)";
            this.m_v_cont.Click += new EventHandler(this.m_v_cont_Click);
            // 
            // m_file
            // 
            this.m_file.DropDownItems.AddRange(new ToolStripItem[] {
            this.m_f_exit});
            this.m_file.Name = "m_file";
            this.m_file.Size = new Size(66, 20);
            this.m_file.Text = "ファイル(&F)";
            // 
            // m_f_exit
            // 
            this.m_f_exit.Name = "m_f_exit";
            this.m_f_exit.Size = new Size(109, 22);
            this.m_f_exit.Text = "終了(&X)";
            this.m_f_exit.Click += new EventHandler(this.m_f_exit_Click);
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripButton3});
            this.toolStrip.Location = new Point(0, 24);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new Size(875, 25);
            this.toolStrip.TabIndex = 5;
            this.toolStrip.Text = "toolStrip";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.BackColor = SystemColors.ButtonFace;
            this.toolStripButton1.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = global::SVWin_NS.Properties.Resources.拡大;
            this.toolStripButton1.ImageTransparentColor = Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new Size(23, 22);
            this.toolStripButton1.Text = "拡大表示";
            this.toolStripButton1.Click += new EventHandler(this.m_v_zoomin_Click);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.BackColor = SystemColors.ButtonFace;
            this.toolStripButton2.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = global::SVWin_NS.Properties.Resources.縮小;
            this.toolStripButton2.ImageTransparentColor = Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new Size(23, 22);
            this.toolStripButton2.Text = "縮小表示";
            this.toolStripButton2.Click += new EventHandler(this.m_v_zoomout_Click);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.BackColor = SystemColors.ButtonFace;
            this.toolStripButton3.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButton3.Image = global::SVWin_NS.Properties.Resources.初期;
            this.toolStripButton3.ImageTransparentColor = Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new Size(23, 22);
            this.toolStripButton3.Text = "初期表示";
            this.toolStripButton3.Click += new EventHandler(this.m_v_fullscreen_Click);
            // 
            // menuStrip
            // 
            this.menuStrip.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.menuStrip.Items.AddRange(new ToolStripItem[] {
            this.m_file,
            this.m_edit,
            this.m_view,
            this.m_settei});
            this.menuStrip.Location = new Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Padding = new Padding(7, 2, 0, 2);
            this.menuStrip.Size = new Size(875, 24);
            this.menuStrip.TabIndex = 4;
            this.menuStrip.Text = "menuStrip1";
            // 
            // m_edit
            // 
            this.m_edit.DropDownItems.AddRange(new ToolStripItem[] {
            this.m_e_area1,
            this.m_e_area2,
            this.m_e_area3,
            this.m_e_area4,
            this.m_e_area5,
            this.m_e_area6,
            this.m_e_area7,
            this.m_e_area8,
            this.m_e_area9,
            this.m_e_area10,
            this.e_line,
            this.m_e_delete});
            this.m_edit.Name = "m_edit";
            this.m_edit.Size = new Size(56, 20);
            this.m_edit.Text = "編集(&E)";
            this.m_edit.Click += new EventHandler(this.m_edit_Click);
            // 
            // m_e_area1
            // 
            this.m_e_area1.Name = "m_e_area1";
            this.m_e_area1.Size = new Size(134, 22);
            this.m_e_area1.Text = "領域1(&1)";
            this.m_e_area1.Click += new EventHandler(this.m_e_area_Click);
            // 
            // m_e_area2
            // 
            this.m_e_area2.Name = "m_e_area2";
            this.m_e_area2.Size = new Size(134, 22);
            this.m_e_area2.Text = "領域2(&2)";
            this.m_e_area2.Click += new EventHandler(this.m_e_area_Click);
            // 
            // m_e_area3
            // 
            this.m_e_area3.Name = "m_e_area3";
            this.m_e_area3.Size = new Size(134, 22);
            this.m_e_area3.Text = "領域3(&3)";
            this.m_e_area3.Click += new EventHandler(this.m_e_area_Click);
            // 
            // m_e_area4
            // 
            this.m_e_area4.Name = "m_e_area4";
            this.m_e_area4.Size = new Size(134, 22);
            this.m_e_area4.Text = "領域4(&4)";
            this.m_e_area4.Click += new EventHandler(this.m_e_area_Click);
            // 
            // m_e_area5
            // 
            this.m_e_area5.Name = "m_e_area5";
            this.m_e_area5.Size = new Size(134, 22);
            this.m_e_area5.Text = "領域5(&5)";
            this.m_e_area5.Click += new EventHandler(this.m_e_area_Click);
            // 
            // m_e_area6
            // 
            this.m_e_area6.Name = "m_e_area6";
            this.m_e_area6.Size = new Size(134, 22);
            this.m_e_area6.Text = "領域6(&6)";
            this.m_e_area6.Click += new EventHandler(this.m_e_area_Click);
            // 
            // m_e_area7
            // 
            this.m_e_area7.Name = "m_e_area7";
            this.m_e_area7.Size = new Size(134, 22);
            this.m_e_area7.Text = "領域7(&7)";
            this.m_e_area7.Click += new EventHandler(this.m_e_area_Click);
            // 
            // m_e_area8
            // 
            this.m_e_area8.Name = "m_e_area8";
            this.m_e_area8.Size = new Size(134, 22);
            this.m_e_area8.Text = "領域8(&8)";
            this.m_e_area8.Click += new EventHandler(this.m_e_area_Click);
            // 
            // m_e_area9
            // 
            this.m_e_area9.Name = "m_e_area9";
            this.m_e_area9.Size = new Size(134, 22);
            this.m_e_area9.Text = "領域9(&9)";
            this.m_e_area9.Click += new EventHandler(this.m_e_area_Click);
            // 
            // m_e_area10
            // 
            this.m_e_area10.Name = "m_e_area10";
            this.m_e_area10.Size = new Size(134, 22);
            this.m_e_area10.Text = "領域10(&10)";
            this.m_e_area10.Click += new EventHandler(this.m_e_area_Click);
            // 
            // e_line
            // 
            this.e_line.Name = "e_line";
            this.e_line.Size = new Size(131, 6);
            // 
            // m_e_delete
            // 
            this.m_e_delete.Name = "m_e_delete";
            this.m_e_delete.Size = new Size(134, 22);
            this.m_e_delete.Text = "領域削除(&D)";
            this.m_e_delete.Click += new EventHandler(this.m_e_delete_Click);
            // 
            // m_settei
            // 
            this.m_settei.Name = "m_settei";
            this.m_settei.Size = new Size(57, 20);
            this.m_settei.Text = "範囲(&R)";
            this.m_settei.Click += new EventHandler(this.m_settei_Click);
            // 
            // SVWin
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(875, 630);
            this.Controls.Add(this.aGuideImagePanel);
            this.Controls.Add(this.aMainImagePanel);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.menuStrip);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SVWin";
            this.Text = "コンター→格子水深";
            this.FormClosed += new FormClosedEventHandler(this.SVwin_FormClosed);
            this.Load += new EventHandler(this.SVwin_Load);
            this.KeyDown += new KeyEventHandler(this.SVwin_KeyDown);
            this.KeyPress += new KeyPressEventHandler(this.SVwin_KeyPress);
            this.Resize += new EventHandler(this.SVwin_Resize);
            this.aGuideImagePanel.ResumeLayout(false);
            this.aGuideImagePanel.PerformLayout();
            this.aSubImagePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.aSubImagePictureBox)).EndInit();
            this.aMainImagePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.aMainImagePictureBox)).EndInit();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
