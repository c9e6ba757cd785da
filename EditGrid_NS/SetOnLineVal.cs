/*
 * A dialog that edits one or two numbers held in shared state on MyApplication, titled by the
 * current point, line or plane mode. On load it divides OnLineVal[0] and OnLineVal[1] by DepRate,
 * formats them with CFmt into the text boxes, and hides the second box for point and plane modes.
 * On OK, IsValid checks each visible box. The values are then multiplied by DepRate, written back
 * to OnLineVal, and the dialog closes with DialogResult.OK. The Leave and MouseClick handlers
 * check input on focus loss and select all text on the first click into a box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace EditGrid_NS
{
    public class SetOnLineVal : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox Text2;
        private System.Windows.Forms.TextBox Text1;
        private System.Windows.Forms.Label Label2;
        private System.Windows.Forms.Label Label1;
        private System.Windows.Forms.Button aOKButton;
        private System.Windows.Forms.Label LabelUnit1;
        private System.Windows.Forms.Label LabelUnit2;

        /// <summary>
        /// These properties forward to MyApplication, so any write here changes state that the rest
        /// of the program reads.
        /// </summary>
        FunctionEnum myFunction { get { return MyApplication.myFunction; } set { MyApplication.myFunction = value; } }
        private string CFmt { get { return MyApplication.CFmt; } set { MyApplication.CFmt = value; } }
        private float DepRate { get { return MyApplication.DepRate; } set { MyApplication.DepRate = value; } }
        private float[] OnLineVal { get { return MyApplication.OnLineVal; } set { MyApplication.OnLineVal = value; } }

        /// <summary>
        /// Holds the name of the box whose text the last click selected. A valid Leave clears it,
        /// so the next click selects all again.
        /// </summary>
        private string SelectedTextBoxID = "";

        public SetOnLineVal()
        {
            InitializeComponent();
        }

        private void SetOnLineVal_Load(System.Object sender, System.EventArgs e)
        {
            if (this.myFunction == FunctionEnum.Point) this.Text = "点編集";
            else if (this.myFunction == FunctionEnum.Line) this.Text = "線編集";
            else if (this.myFunction == FunctionEnum.Plane) this.Text = "面編集";

            this.Text1.Text = String.Format(CFmt, OnLineVal[0] / DepRate).Trim();
            // Equal values show a blank end box. If OnLineVal[1] is float.MinValue, Text2 keeps
            // its designer text.
            if (this.OnLineVal[0] == this.OnLineVal[1]) this.Text2.Text = "";
            else if (this.OnLineVal[1] > float.MinValue) this.Text2.Text = String.Format(CFmt, OnLineVal[1] / DepRate).Trim();
            if (myFunction == FunctionEnum.Point || myFunction == FunctionEnum.Plane)
            {
                this.Label1.Text = "データ";
                this.Text2.Visible = false;
                this.Label2.Visible = false;
                this.LabelUnit2.Visible = false;
            }
        }

        private bool IsValid(List<TextBox> txts)
        {
            for (int i = 0; i < txts.Count(); i++)
            {
                txts[i].Text = txts[i].Text.Trim();
                TextBox t = txts[i];
                try
                {
                    // The first box is required and later boxes may be blank. The limit applies to
                    // the scaled value: with DepRate 1000, an entry of 100 gives 100000 and is
                    // rejected.
                    if (i == 0 || t.Text != "")
                    {
                        if (float.Parse(t.Text) * this.DepRate >= 100000)
                        {
                            MessageBox.Show("データ編集で5桁を超えるデータは指定できません。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            t.Focus();
                            return false;
                        }
                    }
                }
                catch
                {
                    MessageBox.Show("実数を入力してください。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    t.Focus();
                    return false;
                }
            }
            return true;
        }

        private void aOKButton_Click(System.Object sender, System.EventArgs e)
        {
            List<TextBox> txts = new List<TextBox>();
            // Only visible boxes are checked and stored, so point and plane modes write
            // OnLineVal[0] alone.
            if (this.Text1.Visible) txts.Add(this.Text1);
            if (this.Text2.Visible) txts.Add(this.Text2);
            if (!IsValid(txts)) return;

            //一時非表示（非表示にしないとWM_CHANGEUISTATEで閉じるときに、処理が止まる（↓というよりは非表示時の処理を通っていない？？）
            this.Text1.Visible = false; this.Text2.Visible = false;

            for (int i = 0; i < txts.Count; i++)
            {   //2行目が空なら、1行目を2行目にコピーする。
                TextBox t = txts[i];
                // A blank end box takes the start text, so both stored values become equal, and
                // the next load shows the end box blank again.
                if (i == 1 && t.Text == "") t.Text = this.Text1.Text;
                // Multiplying by DepRate undoes the division done on load.
                OnLineVal[i] = float.Parse(t.Text) * DepRate;
            }

            //非表示を元に戻す。
            Text1.Visible = true; Text2.Visible = true;
            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void aTextBox_Enter(System.Object sender, System.EventArgs e)
        {
        }

        private void aTextBox_Leave(System.Object sender, System.EventArgs e)
        {
            TextBox t = (TextBox)sender;
            string msg = "";
            try
            {
                t.SelectAll();
                // Text1 must always parse, while Text2 is checked only when it is non-empty. On
                // failure the catch returns focus to the box and keeps SelectedTextBoxID.
                if (t.Name==this.Text1.Name ||(t.Name==this.Text2.Name && t.Text!="")) float.Parse(t.Text);
                this.SelectedTextBoxID = "";
            }
            catch
            {
                if (t.Name==this.Text1.Name || t.Name==this.Text2.Name) msg = "実数を入力してください。"; 
                t.Focus();
            }
            if (msg != "") MessageBox.Show(msg, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        private void aTextBox_MouseClick(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            TextBox t = (TextBox)sender;
            // Only the first click into a box selects its text, and later clicks place the caret
            // normally.
            if (SelectedTextBoxID != t.Name)
            {
                t.SelectAll();
                SelectedTextBoxID = t.Name;
            }
        }

        #region "Windows フォーム デザイナで生成されたコード "

        //フォームがコンポーネント一覧に後処理を実行するために dispose をオーバーライドします。
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when disposing is true and it exists.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetOnLineVal));
            this.Text2 = new System.Windows.Forms.TextBox();
            this.Text1 = new System.Windows.Forms.TextBox();
            this.Label2 = new System.Windows.Forms.Label();
            this.Label1 = new System.Windows.Forms.Label();
            this.aOKButton = new System.Windows.Forms.Button();
            this.LabelUnit1 = new System.Windows.Forms.Label();
            this.LabelUnit2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Text2
            // 
            this.Text2.Location = new System.Drawing.Point(125, 43);
            this.Text2.Name = "Text2";
            this.Text2.Size = new System.Drawing.Size(70, 20);
            this.Text2.TabIndex = 8;
            this.Text2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.aTextBox_MouseClick);
            this.Text2.Enter += new System.EventHandler(this.aTextBox_Enter);
            this.Text2.Leave += new System.EventHandler(this.aTextBox_Leave);
            // 
            // Text1
            // 
            this.Text1.Location = new System.Drawing.Point(125, 17);
            this.Text1.Name = "Text1";
            this.Text1.Size = new System.Drawing.Size(70, 20);
            this.Text1.TabIndex = 6;
            this.Text1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.aTextBox_MouseClick);
            this.Text1.Enter += new System.EventHandler(this.aTextBox_Enter);
            this.Text1.Leave += new System.EventHandler(this.aTextBox_Leave);
            // 
            // Label2
            // 
            this.Label2.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label2.Location = new System.Drawing.Point(25, 46);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(92, 13);
            this.Label2.TabIndex = 7;
            this.Label2.Text = "終了点データ";
            this.Label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label1
            // 
            this.Label1.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label1.Location = new System.Drawing.Point(25, 19);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(92, 13);
            this.Label1.TabIndex = 5;
            this.Label1.Text = "開始点データ";
            this.Label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // aOKButton
            // 
            this.aOKButton.Location = new System.Drawing.Point(71, 79);
            this.aOKButton.Name = "aOKButton";
            this.aOKButton.Size = new System.Drawing.Size(93, 27);
            this.aOKButton.TabIndex = 16;
            this.aOKButton.Text = "OK(&O)";
            this.aOKButton.UseVisualStyleBackColor = true;
            this.aOKButton.Click += new System.EventHandler(this.aOKButton_Click);
            // 
            // LabelUnit1
            // 
            this.LabelUnit1.AutoSize = true;
            this.LabelUnit1.Location = new System.Drawing.Point(202, 24);
            this.LabelUnit1.Name = "LabelUnit1";
            this.LabelUnit1.Size = new System.Drawing.Size(17, 13);
            this.LabelUnit1.TabIndex = 17;
            this.LabelUnit1.Text = "m";
            // 
            // LabelUnit2
            // 
            this.LabelUnit2.AutoSize = true;
            this.LabelUnit2.Location = new System.Drawing.Point(201, 50);
            this.LabelUnit2.Name = "LabelUnit2";
            this.LabelUnit2.Size = new System.Drawing.Size(17, 13);
            this.LabelUnit2.TabIndex = 17;
            this.LabelUnit2.Text = "m";
            // 
            // SetOnLineVal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(237, 124);
            this.Controls.Add(this.LabelUnit2);
            this.Controls.Add(this.LabelUnit1);
            this.Controls.Add(this.aOKButton);
            this.Controls.Add(this.Text2);
            this.Controls.Add(this.Text1);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.Label1);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetOnLineVal";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "線入力";
            this.Load += new System.EventHandler(this.SetOnLineVal_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
