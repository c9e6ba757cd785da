/*
 * Collects settings for a contour plot, keeps them between sessions in a line-per-value settings
 * file, and runs an external plotting program followed by a viewer on its output. On load, a
 * preset settings file and then a user settings file are read into myDrawContourValues by line
 * position. Those values are then spread over the text boxes, the two radio groups and the contour
 * value list. Choosing a contour file loads it into myBlock through a Filer. That fills the list
 * box of distinct values and the checked list view, and sets the output range boxes from the
 * contours' bounds. The OK button fills defaults and validates, then stores the values back in the
 * same positional order. It writes a fixed-width control file, runs the plot program with the form
 * hidden, and opens the viewer if a plot file appeared.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

using ContourTool.Data;
using ContourTool.Filer;
using ContWinTool;
using ComTool;

namespace ContWin_NS
{
    public partial class DrawContour : System.Windows.Forms.Form
    {
        /// <summary>
        /// Write-only; used as the browse dialog's starting folder when the contour box does not
        /// hold a valid path.
        /// </summary>
        public string WorkFolderPath
        {
            set
            {
                myWorkFolderPath = value;
            }
        }
        /// <summary>
        /// Write-only base folder for myIniFilePath, so it must be set before the form loads, since
        /// DrawContour_Load reads that path.
        /// </summary>
        public string IniFolderPath
        {
            set
            {
                myIniFolderPath = value;
            }
        }
        /// <summary>
        /// Joins the folder with a backslash; if the folder is null, string.Format gives
        /// "\DrawContour.ini".
        /// </summary>
        public string myIniFilePath
        {
            get
            {
                return string.Format("{0}\\DrawContour.ini", myIniFolderPath);
            }
        }

        /// <summary>
        /// The preset file is read first and the user file second, and both overwrite by line
        /// position. If the user file is shorter, the preset's later lines survive, and a missing
        /// file leaves the values unchanged because LoadIniFile swallows errors.
        /// </summary>
        private void DrawContour_Load(object sender, System.EventArgs e)
        {
            LoadIniFile(myPreSetIniFilePath);
            LoadIniFile(myIniFilePath);
            // The move buttons stay off until the selection handlers of the list box and list view
            // turn them on.
            aToRightButton.Enabled = false;
            aToLeftButton.Enabled = false;

            // The order of these 19 boxes is the positional layout of the settings file: entry 0
            // is the contour file, entries 2 to 5 are the range, and so on. aOKButton_Click saves
            // in this same order, so reordering breaks existing settings files.
            myTextBoxList.Add(aContourTextBox);
            myTextBoxList.Add(aTitieTextBox);
            myTextBoxList.Add(aXMinTextBox);
            myTextBoxList.Add(aXMaxTextBox);
            myTextBoxList.Add(aYMinTextBox);
            myTextBoxList.Add(aYMaxTextBox);
            myTextBoxList.Add(aScaleTextBox);
            myTextBoxList.Add(aMoveXTextBox);
            myTextBoxList.Add(aMoveYTextBox);

            myTextBoxList.Add(aNDirXTextBox);
            myTextBoxList.Add(aNDirYTextBox);
            myTextBoxList.Add(aAngleTextBox);
            myTextBoxList.Add(aScaleXTextBox);
            myTextBoxList.Add(aScaleYTextBox);
            myTextBoxList.Add(aScaleLengthTextBox);
            myTextBoxList.Add(aHeightTextBox);

            myTextBoxList.Add(aTitleXTextBox);
            myTextBoxList.Add(aTitleYTextBox);
            myTextBoxList.Add(aTitleSizeTextBox);

            // A button's position in this list is the paper form index. It is stored in myForm,
            // written to the control file as index + 1, used to index PaperWidth, and used to pick
            // the viewer flags.
            myFormRadioButtonList.Add(aA4LRadioButton);
            myFormRadioButtonList.Add(aA4PRadioButton);
            myFormRadioButtonList.Add(aA3LRadioButton);
            myFormRadioButtonList.Add(aA3PRadioButton);

            // Its position, plus one, is written to the control file as the character position.
            myCharacterRadioButtonList.Add(aPositionRadioButton1);
            myCharacterRadioButtonList.Add(aPositionRadioButton2);
            myCharacterRadioButtonList.Add(aPositionRadioButton3);

            StringCollection aValues = new StringCollection();
            // The first 19 entries go to the text boxes, entry 19 picks the form radio button,
            // entry 20 picks the character radio button, and the rest are contour entries. For
            // example, 23 stored lines give 19 boxes, two radio choices and two contour values. If
            // setting entry 0 triggers the contour-file handler, later entries still restore the
            // saved range and scale, and the list view it built is replaced below.
            for (int i = 0; i < myDrawContourValues.Count; i++)
            {
                if (i < myTextBoxList.Count)
                {
                    myTextBoxList[i].Text = myDrawContourValues[i];
                }
                else
                {
                    int aDataIndex = i - myTextBoxList.Count;
                    // The converted number is used directly as an index into the radio button
                    // list.
                    int aValue = ComTool.MyConvert.ToInt(myDrawContourValues[i].ToString());

                    if (aDataIndex == 0)
                    {
                        myFormRadioButtonList[aValue].Checked = true;
                    }
                    else if (aDataIndex == 1)
                    {
                        myCharacterRadioButtonList[aValue].Checked = true;
                    }
                    else
                    {
                        aValues.Add(myDrawContourValues[i]);
                    }
                }
            }

            aContourValueListView.Items.Clear();
            // Only the first MaxContourValues stored contour entries are shown; the rest are
            // dropped.
            int aItemsCount = aValues.Count > MaxContourValues ? MaxContourValues : aValues.Count;
            for (int i = 0; i < aItemsCount; i++)
            {
                string aItem = aValues[i];
                // Each entry is a flag character followed by the value, as written by
                // aOKButton_Click. For example, "112.5" shows "12.5" checked, and "0 7" shows "7"
                // unchecked.
                aContourValueListView.Items.Add(aItem.Substring(1).Trim());
                aContourValueListView.Items[i].Checked = aItem.StartsWith("1");
            }
        }

        /// <summary>
        /// Overwrites existing entries line by line and appends lines beyond the current count, so
        /// the list never shrinks here. Any failure is ignored, and lines read before it stay
        /// applied.
        /// </summary>
        public void LoadIniFile(string aIniFilePath)
        {
            try
            {
                using (System.IO.FileStream fs = new System.IO.FileStream(aIniFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(fs, Encoding))
                    {
                        string aLineStrings = "";
                        int aIndex = 0;
                        while ((aLineStrings = sr.ReadLine()) != null)
                        {
                            if (myDrawContourValues.Count > aIndex)
                            {
                                myDrawContourValues[aIndex] = aLineStrings;
                            }
                            else
                            {
                                myDrawContourValues.Add(aLineStrings);
                            }
                            aIndex++;
                        }
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Replaces the user settings file with one line per stored value. It saves whatever
        /// aOKButton_Click last put into myDrawContourValues.
        /// </summary>
        public void SaveIniFile()
        {
            using (System.IO.StreamWriter sw = new System.IO.StreamWriter(myIniFilePath, false, Encoding))
            {
                for (int i = 0; i < myDrawContourValues.Count; i++)
                {
                    sw.WriteLine(myDrawContourValues[i]);
                }
            }
        }

        /// <summary>
        /// Fills the list box with the distinct contour levels of myBlock in ascending order, using
        /// the SortedList keys to drop repeats. For example, levels 10, 5, 10 and 20 give 5, 10,
        /// 20. It needs a loaded myBlock.
        /// </summary>
        public void BuildListBox()
        {
            aContourValueListBox.Items.Clear();
            SortedList<double, int> aSortedList = new SortedList<double, int>();

            int aIndex = 0;
            for (int i = 0; i < myBlock.Contours.Count; i++)
            {
                double aValue = myBlock.Contours[i].Value;
                if (!aSortedList.ContainsKey(aValue))
                {
                    aSortedList.Add(aValue, aIndex++);
                }
            }

            foreach (double aValue in aSortedList.Keys)
            {
                aContourValueListBox.Items.Add(aValue);
            }
        }

        /// <summary>
        /// Copies the list box's first MaxContourValues values into the list view, all checked.
        /// This discards any earlier check states and warns afterwards if values were left out.
        /// </summary>
        public void BuildListView()
        {
            aContourValueListView.Items.Clear();

            int aItemsCount = aContourValueListBox.Items.Count > MaxContourValues ? MaxContourValues : aContourValueListBox.Items.Count;
            for (int i = 0; i < aItemsCount; i++)
            {
                aContourValueListView.Items.Add(aContourValueListBox.Items[i].ToString());
                aContourValueListView.Items[i].Checked = true;
            }

            if (aContourValueListBox.Items.Count > MaxContourValues)
            {
                MessageBox.Show(Resource.GetString("コンターの登録個数の最大値を超えました。"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Starts in the current file's folder when its path is valid, otherwise in the work
        /// folder. CheckFileExists is off, so a name that does not exist can be chosen; IsValid
        /// rejects it later.
        /// </summary>
        private void aBrowseButton2_Click(object sender, System.EventArgs e)
        {
            string aFilterAll = Resource.GetString("すべてのファイル");
            string aFile = aContourTextBox.Text.Trim();
            aOpenFileDialog.Filter = "contour files (*.con)|*.con|" + aFilterAll + " (*.*)|*.*";
            aOpenFileDialog.FilterIndex = 1;
            aOpenFileDialog.FileName = FileTool.IsValidFilePath(aFile) ? aFile : "*.con";
            aOpenFileDialog.InitialDirectory = FileTool.IsValidFilePath(aFile) ? Path.GetDirectoryName(aFile) : myWorkFolderPath;
            aOpenFileDialog.RestoreDirectory = true;
            aOpenFileDialog.CheckFileExists = false;
            aOpenFileDialog.Multiselect = false;
            if (aOpenFileDialog.ShowDialog() == DialogResult.OK)
            {
                aContourTextBox.Text = aOpenFileDialog.FileName;
            }
        }

        /// <summary>
        /// Cleared and rebuilt on each IsValid call so entries do not pile up. Each entry pairs a
        /// box with a label made from resource strings and combined CheckMethods flags. The title
        /// size and text height boxes also allow blanks and pass 0 and 100 with NumberLessThan,
        /// while the scale bar length adds NumberPlus.
        /// </summary>
        private void BuildControlInfos()
        {
            myControlInfos.Clear();

            string aTitle = Resource.GetString("タイトル");
            string aWindowArea = Resource.GetString("出力範囲");
            string aScale = Resource.GetString("スケール");
            string aParallel = Resource.GetString("図面内移動");
            string aArrow = Resource.GetString("方位矢印");
            string aAngle = Resource.GetString("北の角度");
            string aScalePosition = Resource.GetString("スケールバー位置");
            string aScaleLength = Resource.GetString("スケールバー長さ");
            string aHeight = Resource.GetString("文字高さ");

            myControlInfos.Add(new ControlInfo(aTitleXTextBox, aTitle + " X", 0m, CheckMethods.DecimalMethod, null, null, 0));
            myControlInfos.Add(new ControlInfo(aTitleYTextBox, aTitle + " Y", 0m, CheckMethods.DecimalMethod, null, null, 0));
            myControlInfos.Add(new ControlInfo(aTitleSizeTextBox, aTitle + aHeight, 0m, CheckMethods.DecimalMethod | CheckMethods.AllowBlank | CheckMethods.NumberLessThan, 0m, 100m, 0));

            myControlInfos.Add(new ControlInfo(aXMinTextBox, aWindowArea + " X", 0, CheckMethods.DecimalMethod, null, null, 0));
            myControlInfos.Add(new ControlInfo(aXMaxTextBox, aWindowArea + " X", 0, CheckMethods.DecimalMethod, null, null, 0));
            myControlInfos.Add(new ControlInfo(aYMinTextBox, aWindowArea + " Y", 0, CheckMethods.DecimalMethod, null, null, 0));
            myControlInfos.Add(new ControlInfo(aYMaxTextBox, aWindowArea + " Y", 0, CheckMethods.DecimalMethod, null, null, 0));
            myControlInfos.Add(new ControlInfo(aScaleTextBox, aScale, 0, CheckMethods.DecimalMethod, null, null, 0));

            myControlInfos.Add(new ControlInfo(aMoveXTextBox, aParallel + " X", 0m, CheckMethods.DecimalMethod, null, null, 0));
            myControlInfos.Add(new ControlInfo(aMoveYTextBox, aParallel + " Y", 0m, CheckMethods.DecimalMethod, null, null, 0));

            myControlInfos.Add(new ControlInfo(aNDirXTextBox, aArrow + " X", 0m, CheckMethods.DecimalMethod, null, null, 0));
            myControlInfos.Add(new ControlInfo(aNDirYTextBox, aArrow + " Y", 0m, CheckMethods.DecimalMethod, null, null, 0));
            myControlInfos.Add(new ControlInfo(aAngleTextBox, aAngle, 0m, CheckMethods.DecimalMethod, null, null, 0));

            myControlInfos.Add(new ControlInfo(aScaleXTextBox, aScalePosition + " X", 0m, CheckMethods.DecimalMethod, null, null, 0));
            myControlInfos.Add(new ControlInfo(aScaleYTextBox, aScalePosition + " Y", 0m, CheckMethods.DecimalMethod, null, null, 0));
            myControlInfos.Add(new ControlInfo(aScaleLengthTextBox, aScaleLength, 0m, CheckMethods.DecimalMethod | CheckMethods.NumberPlus, null, null, 0));

            myControlInfos.Add(new ControlInfo(aHeightTextBox, aHeight, 0m, CheckMethods.DecimalMethod | CheckMethods.AllowBlank | CheckMethods.NumberLessThan, 0m, 100m, 0));
        }

        /// <summary>
        /// Checks run in order: a non-blank file name, an existing file, the ControlInfo rules,
        /// then min below max for X and Y. The first failure shows a message, usually moves focus
        /// to the box, and returns false.
        /// </summary>
        private bool IsValid()
        {
            string aContourFile = aContourTextBox.Text.Trim();
            if (aContourFile == "")
            {
                MessageBox.Show(Resource.GetString("コンターファイルを指定してください。"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                aContourTextBox.Focus();
                return false;
            }
            if (!File.Exists(aContourFile))
            {
                MessageBox.Show(Resource.GetString("コンターファイル名が間違っています。"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                aContourTextBox.Focus();
                return false;
            }

            BuildControlInfos();
            if (!ControlInfo.IsValidated(myControlInfos))
            {
                MessageBox.Show(ControlInfo.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            // The pair is compared only when both boxes are non-blank, and equal values fail. For
            // example, XMin 100 and XMax 100 are rejected.
            if (aXMinTextBox.Text.Trim() != "" && aXMaxTextBox.Text.Trim() != "")
            {
                double aMinX = MyConvert.ToDouble(aXMinTextBox.Text);
                double aMaxX = MyConvert.ToDouble(aXMaxTextBox.Text);
                if (aMinX >= aMaxX)
                {
                    MessageBox.Show(Resource.GetString("出力範囲が間違っています。"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    aXMinTextBox.Focus();
                    return false;
                }
            }

            if (aYMinTextBox.Text.Trim() != "" && aYMaxTextBox.Text.Trim() != "")
            {
                double aMinY = MyConvert.ToDouble(aYMinTextBox.Text);
                double aMaxY = MyConvert.ToDouble(aYMaxTextBox.Text);
                if (aMinY >= aMaxY)
                {
                    MessageBox.Show(Resource.GetString("出力範囲が間違っています。"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    aYMinTextBox.Focus();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Has side effects: it sets myForm to the checked form button and writes myRange values
        /// into any blank range boxes before reading them. The four values go through
        /// MyConvert.ToInt and are passed with the form index to ContourTool.GetScale.
        /// </summary>
        private int GetAutoScale()
        {
            for (int i = 0; i < myFormRadioButtonList.Count; i++)
            {
                if (myFormRadioButtonList[i].Checked)
                {
                    myForm = i;
                }
            }

            if (aXMinTextBox.Text.Trim() == "")
            {
                aXMinTextBox.Text = myRange[0].ToString();
            }
            if (aXMaxTextBox.Text.Trim() == "")
            {
                aXMaxTextBox.Text = myRange[1].ToString();
            }
            if (aYMinTextBox.Text.Trim() == "")
            {
                aYMinTextBox.Text = myRange[2].ToString();
            }
            if (aYMaxTextBox.Text.Trim() == "")
            {
                aYMaxTextBox.Text = myRange[3].ToString();
            }
            double aXMin = ComTool.MyConvert.ToInt(aXMinTextBox.Text.Trim());
            double aXMax = ComTool.MyConvert.ToInt(aXMaxTextBox.Text.Trim());
            double aYMin = ComTool.MyConvert.ToInt(aYMinTextBox.Text.Trim());
            double aYMax = ComTool.MyConvert.ToInt(aYMaxTextBox.Text.Trim());

            int aScale = ContWinTool.ContourTool.GetScale(myForm, aXMin, aXMax, aYMin, aYMax);

            return aScale;
        }

        private void aAutoScaleButton_Click(object sender, System.EventArgs e)
        {
            int aScale = GetAutoScale();
            aScaleTextBox.Text = aScale.ToString();
        }

        /// <summary>
        /// Rebuilds the list view from the whole list box, resetting every check to on.
        /// </summary>
        private void aAllToRightButton_Click(object sender, System.EventArgs e)
        {
            BuildListView();
        }

        private void aAllToLeftButton_Click(object sender, System.EventArgs e)
        {
            aContourValueListView.Items.Clear();
        }

        private void aCheckedButton_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < aContourValueListView.Items.Count; i++)
            {
                aContourValueListView.Items[i].Checked = true;
            }
        }

        private void aUnCheckedButton_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < aContourValueListView.Items.Count; i++)
            {
                aContourValueListView.Items[i].Checked = false;
            }
        }

        /// <summary>
        /// Merges the list box selection into the list view while keeping the view sorted by value.
        /// Existing values keep their check state, and newly added ones are checked. For example, a
        /// view of 5 (unchecked) and 20 with 10 and 20 selected becomes 5 unchecked, 10 checked and
        /// 20 unchanged.
        /// </summary>
        private void aToRightButton_Click(object sender, System.EventArgs e)
        {
            {
                SortedList<double, bool> aSortedList = new SortedList<double, bool>();
                for (int i = 0; i < aContourValueListView.Items.Count; i++)
                {
                    double aValue = MyConvert.ToDouble(aContourValueListView.Items[i].Text);
                    bool aCheck = aContourValueListView.Items[i].Checked;
                    aSortedList.Add(aValue, aCheck);
                }

                // Walks the selection from last to first, deselecting as it goes. If the limit
                // stops the loop, the selected items not yet reached stay selected and are not
                // added.
                for (int i = aContourValueListBox.SelectedIndices.Count - 1; i >= 0; i--)
                {
                    int j = aContourValueListBox.SelectedIndices[i];
                    double aValue = MyConvert.ToDouble(aContourValueListBox.Items[j].ToString());
                    aContourValueListBox.SetSelected(j, false);
                    if (aSortedList.IndexOfKey(aValue) < 0)
                    {
                        if (aSortedList.Count >= MaxContourValues)
                        {
                            MessageBox.Show(Resource.GetString("コンターの登録個数の最大値を超えました。"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            break;
                        }
                        aSortedList.Add(aValue, true);
                    }
                }
                // The view is rebuilt from the sorted list, so values appear in ascending order
                // whatever their earlier positions.
                aContourValueListView.Items.Clear();
                foreach (KeyValuePair<double, bool> aKeyValuePair in aSortedList)
                {
                    aContourValueListView.Items.Add(aKeyValuePair.Key.ToString()).Checked = aKeyValuePair.Value;
                }

            }

            aToRightButton.Enabled = false;
        }

        private void aToLeftButton_Click(object sender, System.EventArgs e)
        {
            // Removing from the end of the selection first keeps the positions of the items still
            // to be removed valid.
            for (int i = aContourValueListView.SelectedIndices.Count - 1; i >= 0; i--)
            {
                int j = aContourValueListView.SelectedIndices[i];
                aContourValueListView.Items.RemoveAt(j);
            }

            aToLeftButton.Enabled = false;
        }

        /// <summary>
        /// Writes the plot program's control file, one setting group per line, in this order:
        /// language code (first two characters), the literal 1, the contour path, the form number,
        /// the title, then the fields. Every field is right-aligned in 10 columns, and PadLeft
        /// never cuts longer text, so such a field widens.
        /// </summary>
        private void SaveControlFile()
        {
            using (System.IO.StreamWriter sw = new System.IO.StreamWriter(myPlotCtlPath, false, Encoding))
            {
                sw.WriteLine(myLanguage.Substring(0, 2));
                sw.WriteLine(1.ToString());
                sw.WriteLine(aContourTextBox.Text.Trim());
                // Stored as a one-based number; form index 2 is written as "         3".
                sw.WriteLine(string.Format("{0,10:d}", (myForm + 1)));
                sw.WriteLine(aTitieTextBox.Text.Trim());
                sw.WriteLine(
                    aTitleXTextBox.Text.Trim().PadLeft(10) +
                    aTitleYTextBox.Text.Trim().PadLeft(10) +
                    aTitleSizeTextBox.Text.Trim().PadLeft(10)
                );
                sw.WriteLine(
                    aXMinTextBox.Text.Trim().PadLeft(10) +
                    aXMaxTextBox.Text.Trim().PadLeft(10) +
                    aYMinTextBox.Text.Trim().PadLeft(10) +
                    aYMaxTextBox.Text.Trim().PadLeft(10)
                );
                sw.WriteLine(aScaleTextBox.Text.Trim().PadLeft(10));
                sw.WriteLine(
                    aMoveXTextBox.Text.Trim().PadLeft(10) +
                    aMoveYTextBox.Text.Trim().PadLeft(10)
                );
                sw.WriteLine(
                    aNDirXTextBox.Text.Trim().PadLeft(10) +
                    aNDirYTextBox.Text.Trim().PadLeft(10) +
                    aAngleTextBox.Text.Trim().PadLeft(10)
                );
                sw.WriteLine(
                    aScaleXTextBox.Text.Trim().PadLeft(10) +
                    aScaleYTextBox.Text.Trim().PadLeft(10) +
                    aScaleLengthTextBox.Text.Trim().PadLeft(10)
                );
                // Uses myCharacterPosition as set by aOKButton_Click just before this call.
                sw.WriteLine(aHeightTextBox.Text.Trim().PadLeft(10) + string.Format("{0,10:d}", (myCharacterPosition + 1)));
                // This count includes unchecked values; each following row carries a 1 or 0 flag.
                // A checked 12.5 becomes "         1      12.5".
                sw.WriteLine(string.Format("{0,10:d}", aContourValueListView.Items.Count));
                for (int i = 0; i < aContourValueListView.Items.Count; i++)
                {
                    if (aContourValueListView.Items[i].Checked)
                    {
                        sw.WriteLine(string.Format("{0,10:d}{1}", 1, aContourValueListView.Items[i].Text.Trim().PadLeft(10)));
                    }
                    else
                    {
                        sw.WriteLine(string.Format("{0,10:d}{1}", 0, aContourValueListView.Items[i].Text.Trim().PadLeft(10)));
                    }
                }
            }
        }
        /// <summary>
        /// Blank range boxes get the computed range first so that auto scaling and validation see
        /// numbers. A scale that converts to 0 is replaced by the automatic scale before IsValid
        /// runs.
        /// </summary>
        private void aOKButton_Click(object sender, System.EventArgs e)
        {
            if (aXMinTextBox.Text.Trim() == "")
            {
                aXMinTextBox.Text = myRange[0].ToString();
            }
            if (aXMaxTextBox.Text.Trim() == "")
            {
                aXMaxTextBox.Text = myRange[1].ToString();
            }
            if (aYMinTextBox.Text.Trim() == "")
            {
                aYMinTextBox.Text = myRange[2].ToString();
            }
            if (aYMaxTextBox.Text.Trim() == "")
            {
                aYMaxTextBox.Text = myRange[3].ToString();
            }
            if (ComTool.MyConvert.ToInt(aScaleTextBox.Text.Trim()) == 0)
            {
                int aScale = GetAutoScale();
                aScaleTextBox.Text = aScale.ToString();
            }

            if (!IsValid())
            {
                return;
            }

            // Rebuilt in the positional layout DrawContour_Load expects: 19 box texts, the form
            // index, the character index, then each contour value prefixed by "1" or "0" with no
            // separator.
            myDrawContourValues.Clear();
            for (int i = 0; i < myTextBoxList.Count; i++)
            {
                myDrawContourValues.Add(myTextBoxList[i].Text);
            }
            for (int i = 0; i < myFormRadioButtonList.Count; i++)
            {
                if (myFormRadioButtonList[i].Checked)
                {
                    myForm = i;
                    myDrawContourValues.Add(i.ToString());
                    break;
                }
            }
            for (int i = 0; i < myCharacterRadioButtonList.Count; i++)
            {
                if (myCharacterRadioButtonList[i].Checked)
                {
                    myCharacterPosition = i;
                    myDrawContourValues.Add(i.ToString());
                    break;
                }
            }
            for (int i = 0; i < aContourValueListView.Items.Count; i++)
            {
                if (aContourValueListView.Items[i].Checked)
                {
                    myDrawContourValues.Add("1" + aContourValueListView.Items[i].Text);
                }
                else
                {
                    myDrawContourValues.Add("0" + aContourValueListView.Items[i].Text);
                }
            }

            // These title and text height defaults are applied after the settings values were
            // stored. The settings file keeps the blanks, and only the control file gets the
            // defaults. The title X default is half the PaperWidth entry for the chosen form.
            if (aTitleXTextBox.Text.Trim() == "")
            {
                aTitleXTextBox.Text = (PaperWidth[myForm] / 2.0).ToString();
            }
            if (aTitleYTextBox.Text.Trim() == "")
            {
                aTitleYTextBox.Text = "10";
            }
            if (ComTool.MyConvert.ToInt(aTitleSizeTextBox.Text.Trim()) == 0)
            {
                aTitleSizeTextBox.Text = "3.5";
            }
            if (aHeightTextBox.Text.Trim() == "")
            {
                aHeightTextBox.Text = "2.2";
            }

            SaveControlFile();
            SaveIniFile();

            // The form stays hidden while the plot program runs, and WaitForExit blocks this
            // handler until it ends.
            this.Visible = false;

            // Deleting the old plot file first means any file present after the run was produced
            // by this run.
            if (File.Exists(myPlotFilePath))
            {
                File.Delete(myPlotFilePath);
            }
            Process.Start(myPlotExePath).WaitForExit();
            this.Visible = true;
            Activate();

            if (File.Exists(myPlotFilePath))
            {
                // The form choice picks the paper flag (-a4 or -a3) and either -l or -P. The
                // language code is passed through to the viewer.
                string aArgs = "";
                if (myFormRadioButtonList[0].Checked)
                {
                    aArgs = string.Format("\"{0}\" -a4 -l /LANG:{1}", myPlotFilePath, myLanguage);
                }
                else if (myFormRadioButtonList[1].Checked)
                {
                    aArgs = string.Format("\"{0}\" -a4 -P /LANG:{1}", myPlotFilePath, myLanguage);
                }
                else if (myFormRadioButtonList[2].Checked)
                {
                    aArgs = string.Format("\"{0}\" -a3 -l /LANG:{1}", myPlotFilePath, myLanguage);
                }
                else if (myFormRadioButtonList[3].Checked)
                {
                    aArgs = string.Format("\"{0}\" -a3 -P /LANG:{1}", myPlotFilePath, myLanguage);
                }

                Process.Start(myPviewExePath, aArgs);
            }
        }


        /// <summary>
        /// Selects the whole text on entry so that typing replaces the old value.
        /// </summary>
        private void aTextBox_Enter(object sender, System.EventArgs e)
        {
            TextBox aTextBox = (TextBox)sender;
            aTextBox.SelectAll();
        }

        /// <summary>
        /// Sets myRange to the combined bounds of all contours as min X, max X, min Y and max Y.
        /// Minimums are floored and maximums raised to the next integer. With no contours, every
        /// entry stays 0, since Floor(-0.01) + 1 is 0.
        /// </summary>
        private void GetRange()
        {
            for (int i = 0; i < myRange.Length; i++)
            {
                myRange[i] = 0;
            }
            for (int i = 0; i < myBlock.Contours.Count; i++)
            {
                double[] aRange = myBlock.Contours[i].Points.Bounds.Range;
                if (i == 0)
                {
                    for (int j = 0; j < myRange.Length; j++)
                    {
                        myRange[j] = aRange[j];
                    }
                }
                else
                {
                    myRange[0] = System.Math.Min(myRange[0], aRange[0]); // min X
                    myRange[1] = System.Math.Max(myRange[1], aRange[1]); // max X
                    myRange[2] = System.Math.Min(myRange[2], aRange[2]); // min Y
                    myRange[3] = System.Math.Max(myRange[3], aRange[3]); // max Y
                }
            }

            myRange[0] = System.Math.Floor(myRange[0]); // min X
            // Subtracting 0.01 before flooring keeps exact integers: 12.0 gives 12, 12.3 gives 13,
            // and 12.005 gives 12 because it is within 0.01 above an integer.
            myRange[1] = System.Math.Floor(myRange[1] - 0.01) + 1; // max X
            myRange[2] = System.Math.Floor(myRange[2]); // min Y
            myRange[3] = System.Math.Floor(myRange[3] - 0.01) + 1; // max Y
        }

        /// <summary>
        /// Loads only a non-blank path to an existing file, into a fresh ContourBlock each time.
        /// The list box is built before the list view because the view copies from it. The range
        /// boxes are reset from the new bounds, and the scale is cleared so it must be set again.
        /// Any failure while loading shows the file-name warning, and whatever was already updated
        /// stays as it is.
        /// </summary>
        private void aContourTextBox_TextChanged(object sender, System.EventArgs e)
        {
            string aContourFilePath = aContourTextBox.Text.Trim();
            try
            {
                if (aContourFilePath != "" && File.Exists(aContourFilePath))
                {
                    myBlock = new ContourTool.Data.ContourBlock(0);
                    myFiler = new ContourTool.Filer.Filer(myBlock, null);
                    myFiler.Open(aContourFilePath);
                    BuildListBox();
                    BuildListView();
                    GetRange();
                    aXMinTextBox.Text = myRange[0].ToString();
                    aXMaxTextBox.Text = myRange[1].ToString();
                    aYMinTextBox.Text = myRange[2].ToString();
                    aYMaxTextBox.Text = myRange[3].ToString();
                    aScaleTextBox.Text = "";
                }
            }
            catch
            {
                MessageBox.Show(Resource.GetString("コンターファイル名が間違っています。"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Enables the add button only while list box items are selected.
        /// </summary>
        private void aContourValueListBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            aToRightButton.Enabled = aContourValueListBox.SelectedIndices.Count > 0;
        }

        /// <summary>
        /// Enables the remove button only while list view items are selected.
        /// </summary>
        private void aContourValueListView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            aToLeftButton.Enabled = aContourValueListView.SelectedIndices.Count > 0;
        }

        private void aHelpButton_Click(object sender, System.EventArgs e)
        {
            Help.ShowHelp(this, aHelpProvider1.HelpNamespace, aHelpProvider1.GetHelpKeyword(this));
        }

    }
}
