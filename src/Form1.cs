/*
 * Decodes resistor colour bands into a resistance value. makePanel builds thirteen colour buttons,
 * and each one carries one shared entry of the static colData table. A click stores that entry in
 * the m_colLine slot chosen by the band radio buttons, repaints the picture box and reruns
 * resist_calc. picBox1_Paint draws each set slot, and resist_calc reads the same slots to fill the
 * value box and the tolerance label. The static constructor fills colData before the instance
 * constructor seeds all five slots with the unset entry colData[12].
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace resistor
{
	public class Form1 : System.Windows.Forms.Form
	{
		#region	メンバ変数
		private System.Windows.Forms.Panel basePanel;
		private System.Windows.Forms.Panel colorPanel;
		private System.Windows.Forms.RadioButton rdoL4;
		private System.Windows.Forms.RadioButton rdoL5;
		private System.Windows.Forms.Panel selectPanel;
		private System.Windows.Forms.RadioButton rdoColor1;
		private System.Windows.Forms.RadioButton rdoColor2;
		private System.Windows.Forms.RadioButton rdoColor3;
		private System.Windows.Forms.RadioButton rdoColor4;
		private System.Windows.Forms.RadioButton rdoColor5;

		/// <summary>
		/// Number of band slots. Four-band mode uses only the first four and keeps slot 4 unset.
		/// </summary>
		static private int cnMaxColorLine = 5;
		
		private CColButton[] btnCols;
		private System.Windows.Forms.PictureBox pictBox1;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label labelErr;
		private System.Windows.Forms.LinkLabel linkLabelVersion;

		/// <summary>
		/// Index 0–9 holds the digit colours, 10 gold, 11 silver and 12 the unset marker. Buttons
		/// and slots hold references to these same objects.
		/// </summary>
		static private CRColor[] colData;
		private CRColor[] m_colLine;
		#endregion

		public Form1()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			try
			{
				// InitializeComponent must run first because makePanel adds buttons to colorPanel.
				// Any failure disposes the partly built form before rethrowing.
				InitializeComponent();
			
				m_colLine = new CRColor[cnMaxColorLine];
				for(int i= 0; i < cnMaxColorLine; i++ )
				{
					m_colLine[i] = colData[12];
				}
				makePanel();
			}
			catch
			{
				Dispose(true);
				throw;
			}
		}
		
		private System.ComponentModel.Container components = null;
	
		static Form1()
		{
			colData = new CRColor[13];
			// Entries with error -1 (black, yellow, gray, white) are refused as tolerance bands by
			// action_btnClick.
			colData[0] = new CRColor ( 0, "黒", Color.Black, -1.0);
			colData[1] = new CRColor ( 1, "茶", Color.Brown, 1.0);
			colData[2] = new CRColor ( 2, "赤", Color.Red,  2.0);
			colData[3] = new CRColor ( 3, "橙", Color.Orange,0.05);
			colData[4] = new CRColor ( 4, "黄", Color.Yellow, -1.0);
			colData[5] = new CRColor ( 5, "緑", Color.Green, 0.5);
			colData[6] = new CRColor ( 6, "青", Color.Blue, 0.25);
			colData[7] = new CRColor ( 7, "紫", Color.Purple, 0.10);
			colData[8] = new CRColor ( 8, "灰", Color.Gray, -1.0);
			colData[9] = new CRColor ( 9, "白", Color.White, -1.0);
			// As multipliers gold is 10^-1 and silver 10^-2. Gold shares -1 with the unset marker
			// below, which Paint and resist_calc tell apart by its error 20.
			colData[10] = new CRColor ( -1, "金",   Color.Gold, 5.0);
			colData[11] = new CRColor ( -2, "銀",   Color.Silver, 10.0);
			colData[12] = new CRColor ( -1, "-",  Color.SlateGray, 20.0);
		}

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.basePanel = new System.Windows.Forms.Panel();
			this.linkLabelVersion = new System.Windows.Forms.LinkLabel();
			this.labelErr = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.pictBox1 = new System.Windows.Forms.PictureBox();
			this.rdoL5 = new System.Windows.Forms.RadioButton();
			this.rdoL4 = new System.Windows.Forms.RadioButton();
			this.colorPanel = new System.Windows.Forms.Panel();
			this.selectPanel = new System.Windows.Forms.Panel();
			this.rdoColor5 = new System.Windows.Forms.RadioButton();
			this.rdoColor4 = new System.Windows.Forms.RadioButton();
			this.rdoColor3 = new System.Windows.Forms.RadioButton();
			this.rdoColor2 = new System.Windows.Forms.RadioButton();
			this.rdoColor1 = new System.Windows.Forms.RadioButton();
			this.basePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictBox1)).BeginInit();
			this.selectPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// basePanel
			// 
			this.basePanel.Controls.Add(this.linkLabelVersion);
			this.basePanel.Controls.Add(this.labelErr);
			this.basePanel.Controls.Add(this.label1);
			this.basePanel.Controls.Add(this.textBox1);
			this.basePanel.Controls.Add(this.pictBox1);
			this.basePanel.Controls.Add(this.rdoL5);
			this.basePanel.Controls.Add(this.rdoL4);
			this.basePanel.Location = new System.Drawing.Point(2, 2);
			this.basePanel.Name = "basePanel";
			this.basePanel.Size = new System.Drawing.Size(289, 114);
			this.basePanel.TabIndex = 0;
			// 
			// linkLabelVersion
			// 
			this.linkLabelVersion.AutoSize = true;
			this.linkLabelVersion.Location = new System.Drawing.Point(224, 3);
			this.linkLabelVersion.Name = "linkLabelVersion";
			this.linkLabelVersion.Size = new System.Drawing.Size(62, 12);
			this.linkLabelVersion.TabIndex = 6;
			this.linkLabelVersion.TabStop = true;
			this.linkLabelVersion.Text = "Version 1.0";
			this.linkLabelVersion.VisitedLinkColor = System.Drawing.Color.Blue;
			this.linkLabelVersion.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelVersion_LinkClicked);
			// 
			// labelErr
			// 
			this.labelErr.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.labelErr.Location = new System.Drawing.Point(208, 65);
			this.labelErr.Name = "labelErr";
			this.labelErr.Size = new System.Drawing.Size(49, 20);
			this.labelErr.TabIndex = 5;
			this.labelErr.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(265, 37);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(17, 12);
			this.label1.TabIndex = 4;
			this.label1.Text = "Ω";
			// 
			// textBox1
			// 
			this.textBox1.BackColor = System.Drawing.Color.White;
			this.textBox1.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.textBox1.Location = new System.Drawing.Point(191, 26);
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			this.textBox1.Size = new System.Drawing.Size(69, 23);
			this.textBox1.TabIndex = 3;
			this.textBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// pictBox1
			// 
			this.pictBox1.BackColor = System.Drawing.Color.White;
			this.pictBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictBox1.Location = new System.Drawing.Point(10, 25);
			this.pictBox1.Name = "pictBox1";
			this.pictBox1.Size = new System.Drawing.Size(166, 86);
			this.pictBox1.TabIndex = 2;
			this.pictBox1.TabStop = false;
			this.pictBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.picBox1_Paint);
			// 
			// rdoL5
			// 
			this.rdoL5.AutoSize = true;
			this.rdoL5.CausesValidation = false;
			this.rdoL5.Location = new System.Drawing.Point(52, 3);
			this.rdoL5.Name = "rdoL5";
			this.rdoL5.Size = new System.Drawing.Size(43, 16);
			this.rdoL5.TabIndex = 1;
			this.rdoL5.Text = "５線";
			this.rdoL5.UseVisualStyleBackColor = true;
			this.rdoL5.CheckedChanged += new System.EventHandler(this.rdoBtn_CheckedChanged);
			// 
			// rdoL4
			// 
			this.rdoL4.AutoSize = true;
			this.rdoL4.Checked = true;
			this.rdoL4.Location = new System.Drawing.Point(1, 3);
			this.rdoL4.Name = "rdoL4";
			this.rdoL4.Size = new System.Drawing.Size(43, 16);
			this.rdoL4.TabIndex = 0;
			this.rdoL4.TabStop = true;
			this.rdoL4.Text = "４線";
			this.rdoL4.UseVisualStyleBackColor = true;
			this.rdoL4.CheckedChanged += new System.EventHandler(this.rdoBtn_CheckedChanged);
			// 
			// colorPanel
			// 
			this.colorPanel.Location = new System.Drawing.Point(2, 145);
			this.colorPanel.Name = "colorPanel";
			this.colorPanel.Size = new System.Drawing.Size(289, 132);
			this.colorPanel.TabIndex = 2;
			// 
			// selectPanel
			// 
			this.selectPanel.Controls.Add(this.rdoColor5);
			this.selectPanel.Controls.Add(this.rdoColor4);
			this.selectPanel.Controls.Add(this.rdoColor3);
			this.selectPanel.Controls.Add(this.rdoColor2);
			this.selectPanel.Controls.Add(this.rdoColor1);
			this.selectPanel.Location = new System.Drawing.Point(2, 119);
			this.selectPanel.Name = "selectPanel";
			this.selectPanel.Size = new System.Drawing.Size(288, 23);
			this.selectPanel.TabIndex = 1;
			// 
			// rdoColor5
			// 
			this.rdoColor5.AutoSize = true;
			this.rdoColor5.Enabled = false;
			this.rdoColor5.Location = new System.Drawing.Point(232, 4);
			this.rdoColor5.Name = "rdoColor5";
			this.rdoColor5.Size = new System.Drawing.Size(53, 16);
			this.rdoColor5.TabIndex = 4;
			this.rdoColor5.TabStop = true;
			this.rdoColor5.Text = "第5帯";
			this.rdoColor5.UseVisualStyleBackColor = true;
			// 
			// rdoColor4
			// 
			this.rdoColor4.AutoSize = true;
			this.rdoColor4.Location = new System.Drawing.Point(175, 4);
			this.rdoColor4.Name = "rdoColor4";
			this.rdoColor4.Size = new System.Drawing.Size(53, 16);
			this.rdoColor4.TabIndex = 3;
			this.rdoColor4.TabStop = true;
			this.rdoColor4.Text = "第4帯";
			this.rdoColor4.UseVisualStyleBackColor = true;
			// 
			// rdoColor3
			// 
			this.rdoColor3.AutoSize = true;
			this.rdoColor3.Location = new System.Drawing.Point(118, 4);
			this.rdoColor3.Name = "rdoColor3";
			this.rdoColor3.Size = new System.Drawing.Size(53, 16);
			this.rdoColor3.TabIndex = 2;
			this.rdoColor3.TabStop = true;
			this.rdoColor3.Text = "第3帯";
			this.rdoColor3.UseVisualStyleBackColor = true;
			// 
			// rdoColor2
			// 
			this.rdoColor2.AutoSize = true;
			this.rdoColor2.Location = new System.Drawing.Point(61, 4);
			this.rdoColor2.Name = "rdoColor2";
			this.rdoColor2.Size = new System.Drawing.Size(53, 16);
			this.rdoColor2.TabIndex = 1;
			this.rdoColor2.TabStop = true;
			this.rdoColor2.Text = "第2帯";
			this.rdoColor2.UseVisualStyleBackColor = true;
			// 
			// rdoColor1
			// 
			this.rdoColor1.AutoSize = true;
			this.rdoColor1.Checked = true;
			this.rdoColor1.Location = new System.Drawing.Point(4, 4);
			this.rdoColor1.Name = "rdoColor1";
			this.rdoColor1.Size = new System.Drawing.Size(53, 16);
			this.rdoColor1.TabIndex = 0;
			this.rdoColor1.TabStop = true;
			this.rdoColor1.Text = "第1帯";
			this.rdoColor1.UseVisualStyleBackColor = true;
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 282);
			this.Controls.Add(this.selectPanel);
			this.Controls.Add(this.colorPanel);
			this.Controls.Add(this.basePanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "Form1";
			this.Text = "Resistor";
			this.basePanel.ResumeLayout(false);
			this.basePanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictBox1)).EndInit();
			this.selectPanel.ResumeLayout(false);
			this.selectPanel.PerformLayout();
			this.ResumeLayout(false);
		}
		
		#region メソッド
		private void makePanel()
		{
			int i;
			Color col;
			int nLeft;
			int nTop;
			nTop = 20;
			nLeft = 80;

			btnCols = new CColButton[13];
			for(i = 0; i < 13; i++)
			{
				btnCols[i] = new CColButton();
				colorPanel.Controls.Add(btnCols[i]);

				btnCols[i].Font = new System.Drawing.Font("MS UI Gothic", 9F, (System.Drawing.FontStyle.Bold), System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
				// Buttons fill columns of six: column i/6, row i%6. For i = 7, x = 8 + 8 + 80 = 96
				// and y = 20. For i = 12 a third column starts at x = 184, y = 0.
				btnCols[i].Location = new System.Drawing.Point(i / 6 * 8 + 8  +  (i / 6 * nLeft), (i % 6) * 20);
				btnCols[i].Name = "btn" + i.ToString();
				btnCols[i].Size = new System.Drawing.Size(nLeft, 20);
				btnCols[i].TabIndex = i;
				btnCols[i].m_rColor = colData[i];

				btnCols[i].Text = colData[i].m_strColor;
				btnCols[i].UseVisualStyleBackColor = true;
				btnCols[i].BackColor = (colData[i].m_col);
				// The unset button keeps its default text colour. The others get GetForeColor's
				// inverted colour masked with 0xE0, so black becomes (224, 224, 224).
				if(i != 12)
				{
					col = colData[i].GetForeColor();
					btnCols[i].ForeColor = col; 
				}

				btnCols[i].Click += new System.EventHandler(this.action_btnClick);
			}
		}
		
		private void action_btnClick(object sender, System.EventArgs e)
		{
			
			CColButton myBtn = null;
			myBtn = (CColButton)sender;

			// The checked band radio picks the slot. After four-band mode unchecks band 5, no
			// radio is checked, so a click changes no slot until a band is chosen again.
			if(rdoColor1.Checked)
			{
				m_colLine[0] = myBtn.m_rColor;
			}
			else if(rdoColor2.Checked)
			{
				m_colLine[1] = myBtn.m_rColor;
			}
			else if(rdoColor3.Checked)
			{
				m_colLine[2] = myBtn.m_rColor;
			}
			else if(rdoColor4.Checked)
			{
				// Band 4 is the tolerance band only in four-band mode. In five-band mode it is the
				// multiplier, so any colour is accepted there.
				if(rdoL4.Checked && myBtn.m_rColor.m_nAccidentalError < 0)
				{
					MessageBox.Show("この色は、誤差指定できません");
					return;
				}
				m_colLine[3] = myBtn.m_rColor;
			}
			else if(rdoColor5.Checked)
			{
				if(rdoL5.Checked && myBtn.m_rColor.m_nAccidentalError < 0)
				{
					MessageBox.Show("この色は、誤差指定できません");
					return;
				}
				m_colLine[4] = myBtn.m_rColor;
			}
			pictBox1.Invalidate();

			resist_calc();
		}
		
		//
		// ラジオボタンのイベントハンドラ
		private void rdoBtn_CheckedChanged(object sender, System.EventArgs e)
		{
			//４線；５線　のラジオボタンのイベント

			if(rdoL4.Checked)
			{
				// Switching modes fires CheckedChanged on both mode radios, so this handler runs
				// twice. Its steps give the same result either way.
				rdoColor5.Enabled = false;
				rdoColor5.Checked = false;
				//第５線の指定を解除する
				m_colLine[4] = colData[12];
				pictBox1.Invalidate();
			}
			else
			{
				rdoColor5.Enabled = true;
			}
			resist_calc();
		}
		
		private void picBox1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics g = null;
			System.Drawing.Point[] polyPoints = null;
			int i;
			Rectangle r;
			
			//キャンパス書いてる.region
			int nDbl = 15;	// polyPoints[0].Xと[3].X
			int nSgl = nDbl + 10;	// polyPoints[1].Xと[2].X
			int nTop = 20;
			int nBtm = 10;

			g = e.Graphics;

			r = pictBox1.ClientRectangle;

			Font f = new Font("Terminal", 7);

			polyPoints = new Point[6];
			SolidBrush brush = null;

			polyPoints[0].X = nDbl;
			// The body outline is a hexagon below the 20-pixel label strip, with pointed ends at
			// mid-height. A client height of 84 puts the tips at y = 20 + 32 = 52.
			polyPoints[0].Y = nTop + (r.Height - nTop) / 2;
			polyPoints[1].X = nSgl;
			polyPoints[1].Y = nTop + nBtm;
			polyPoints[2].X = r.Width - nSgl;
			polyPoints[2].Y = nTop + nBtm;
			polyPoints[3].X = r.Width - nDbl;
			polyPoints[3].Y = nTop + (r.Height - nTop) / 2;
			polyPoints[4].X = r.Width - nSgl;
			polyPoints[4].Y = r.Bottom - nBtm;
			polyPoints[5].X = nSgl;
			polyPoints[5].Y = r.Bottom - nBtm;
			g.FillPolygon(Brushes.Bisque, polyPoints);
			g.DrawPolygon(Pens.Black, polyPoints);

			for(i = 0; i < cnMaxColorLine; i++)
			{
				// Unset slots (value -1 with error 20) are skipped and leave a gap on the body.
				if(!(m_colLine[i].m_nColValue == -1 && m_colLine[i].m_nAccidentalError == 20))
				{
					brush = new SolidBrush(m_colLine[i].m_col);

					// Slot i is drawn 10 pixels wide at x = 30 + 20i (from 30 to 110). It spans
					// the body from y = 30 to Bottom - 10, and its colour name is drawn above it
					// at y = 10.
					g.FillRectangle(brush, i * 20 + 30, nTop + nBtm, 10 , (r.Bottom - nBtm*2 - nTop)  );
					g.DrawRectangle(Pens.Black, i * 20 + 30, nTop + nBtm, 10 , (r.Bottom - nBtm*2 - nTop)  );
					PointF pt = new System.Drawing.Point(20 * i + 30, 10);
					g.DrawString(m_colLine[i].m_strColor, f, Brushes.MidnightBlue,  pt);
					brush.Dispose();
				}
			}
			f.Dispose();
		}
		
		private void resist_calc()
		{
			double  dblAns;
			int i;
			int nLineCount;		//色の確定数

			string strTani = null;
		
			nLineCount = cnMaxColorLine;
			
			if(rdoL4.Checked)
			{
				nLineCount = 4;
			}

			//正常に色がセットされていたら計算
			for(i = 0; i < nLineCount -1; i++)
			{
				// Only digit and multiplier bands are checked (nLineCount-1 of them). The tolerance
				// band may stay unset.
				if(m_colLine[i].m_nColValue == -1  && m_colLine[i].m_nAccidentalError == 20)
				{
					//値が確定してないので、抜ける
					textBox1.Text = "";
					labelErr.Text = "";
					nLineCount = 0;		//無効扱い
				}
			}

			if(nLineCount == 0)
				return;

			//有効な計算なので計算を始める。
			dblAns = 0;
			strTani = "";
			
			int j = 3;
			if(nLineCount == 4)
			{
				// Four bands give two digits times 10 to the power of the third band's value.
				// Brown, black, red gives (1·10 + 0)·10^2 = 1000, shown as 1k. Gold or silver as
				// the multiplier gives 10^-1 or 10^-2.
				dblAns = m_colLine[0].m_nColValue * 10 + m_colLine[1].m_nColValue;
				dblAns *= Math.Pow(10, m_colLine[2].m_nColValue);
			}
			else
			{
				dblAns = m_colLine[0].m_nColValue * 100 + m_colLine[1].m_nColValue * 10 + m_colLine[2].m_nColValue;
				dblAns *= Math.Pow(10, m_colLine[3].m_nColValue);
				j = 4;
			}

			//誤差を表示
			if(m_colLine[j].m_nAccidentalError > 0)
			{
				// An unset tolerance slot carries error 20 and shows ±20%. An error of -1, which
				// can remain in slot 3 after switching from five to four bands, leaves the label
				// blank.
				double dErr = m_colLine[j].m_nAccidentalError;
				labelErr.Text = "±" + dErr.ToString() + "%";
			}
			else
			{
				labelErr.Text = "";
			}

			//抵抗値をキロとかメガで表記
			if(dblAns >= 1000000)
			{
				// Values of a million or more are shown in M, and values from 1000 in k, so 4700
				// becomes 4.7k. ToString follows the current culture's number format.
				dblAns /= 1000000.0;
				strTani = "M";
			}
			else if(dblAns >= 1000)
			{
				dblAns /= 1000.0;
				strTani = "k";
			}
			//表示
			textBox1.Text = dblAns.ToString()+ strTani;
		}
		#endregion
		private void linkLabelVersion_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			AboutBox box = null;
			box = new AboutBox();
			box.ShowDialog();
			// ShowDialog does not dispose the form when it closes, so it is disposed here.
			box.Dispose();
		}
	}
}
