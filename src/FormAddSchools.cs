/*
 * Builds school-period entries from a birth date. On load it fills the designer row panelSchool
 * and stacks six generated rows below it with the same child order, then calls the birth-date
 * handler once to fill the status line and every row's default years. Each birth-date change
 * recomputes age, elapsed days and months, and days to the next birthday. It also rewrites the
 * years of every Panel on the form, in Controls order. On OK, each row with text becomes a
 * TaggedItem sharing DateDefine, LocationDefine and YearDefine, which callers set beforehand; the
 * items are left in ResultItems.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace me.jp
{
	/// <summary>
	/// 学校追加ダイアログボックス
	/// </summary>
	public class FormAddSchools : Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.TextBox textBoxSchoolName;
		private System.Windows.Forms.DateTimePicker dateTimePickerBirth;
		private System.Windows.Forms.Label labelBirthday;
		private System.Windows.Forms.Label labelStatus;
		private System.Windows.Forms.Label labelHappyBirthday;
		private System.Windows.Forms.DateTimePicker dateTimePickerSchoolStart;
		private System.Windows.Forms.Label labelFromTo;
		private System.Windows.Forms.DateTimePicker dateTimePickerSchoolEnd;
		private System.Windows.Forms.Panel panelSchool;
		private System.Windows.Forms.Label labelMessage;
		private System.Windows.Forms.PictureBox pictureBox1;

		public SystemDefine DateDefine;
		public SystemDefine LocationDefine;
		public SystemDefine YearDefine;
		public TaggedItem[] ResultItems;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public FormAddSchools()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 初期化処理
		/// </summary>
		private void FormAddSchools_Load(object sender, EventArgs e)
		{
			// Blocks future birth dates, so the elapsed span t below is never negative.
			dateTimePickerBirth.MaxDate = DateTime.Now;

			// Seven entries give seven panels, matching the seven-entry year arrays in the
			// birth-date handler; the two empty rows are dropped on OK unless the user types a
			// name.
			string[] texts = new string[] { "幼稚園/保育園/児童施設", "小学校", "中学校", "高校", "専門学校/大学", "", "" };
			int tabIndex = panelSchool.TabIndex;
			for (int i = 0; i < texts.Length; i++)
			{
				// 最初の行はデフォルト値を与える
				if (i == 0)
				{
					textBoxSchoolName.Text = texts[i];
				}
				// アイテムを追加
				else
				{
					DateTimePicker start = new DateTimePicker();
					start.CustomFormat = "yyyy";
					start.Font = new Font("Tahoma", 20F);
					start.Format = DateTimePickerFormat.Custom;
					start.Location = this.dateTimePickerSchoolStart.Location;
					start.MaxDate = new DateTime(2500, 12, 31, 0, 0, 0, 0);
					start.MinDate = new DateTime(1800, 1, 1, 0, 0, 0, 0);
					start.ShowUpDown = true;
					start.Size = new System.Drawing.Size(86, 40);
					start.Value = new DateTime(1977, 7, 1, 0, 0, 0, 0);
					start.TabIndex = 0;

					Label fromTo = new Label();
					fromTo.AutoSize = true;
					fromTo.Font = new Font("Tahoma", 20F);
					fromTo.Location = this.labelFromTo.Location;
					fromTo.Size = new Size(35, 33);
					fromTo.Text = "~";
					fromTo.TextAlign = ContentAlignment.MiddleLeft;
					fromTo.TabIndex = 1;

					DateTimePicker end = new DateTimePicker();
					end.CustomFormat = "yyyy";
					end.Font = new Font("Tahoma", 20F);
					end.Format = DateTimePickerFormat.Custom;
					end.Location = this.dateTimePickerSchoolEnd.Location;
					end.MaxDate = new DateTime(2500, 12, 31, 0, 0, 0, 0);
					end.MinDate = new DateTime(1800, 1, 1, 0, 0, 0, 0);
					end.Name = "dateTimePickerSchoolEnd";
					end.ShowUpDown = true;
					end.Size = new System.Drawing.Size(86, 40);
					end.Value = new DateTime(1977, 7, 1, 0, 0, 0, 0);
					end.TabIndex = 2;

					TextBox text = new TextBox();
					text.AcceptsReturn = true;
					text.Font = new Font("Tahoma", 20F);
					text.Location = new System.Drawing.Point(212, 7);
					text.Size = new System.Drawing.Size(447, 40);
					text.Text = texts[i];
					text.TabIndex = 3;

					Panel row = new Panel();
					// The order start, end, text must match panelSchool's children, because both
					// handlers read Controls[0], [1] and [2] by position.
					row.Controls.Add(start);
					row.Controls.Add(end);
					row.Controls.Add(text);
					row.Controls.Add(fromTo);
					row.Size = this.panelSchool.Size;
					// With panelSchool at TabIndex 4, the rows get 5 to 10, which stays below the
					// OK button's 90.
					row.TabIndex = ++tabIndex;
					this.Controls.Add(row);
					// Row i sits i row-heights below the template; with a bottom margin of 3, row
					// 1 lands at 72 + (54 + 3) = 129.
					row.Location = new Point(this.panelSchool.Left,
						this.panelSchool.Top + (this.panelSchool.Height + this.panelSchool.Margin.Bottom) * i);
				}
			}
			// The generated rows did not exist when the picker's value was set, so the handler is
			// run by hand; it ignores both arguments.
			dateTimePickerBirth_ValueChanged(dateTimePickerBirth, null);
		}

		/// <summary>
		/// 生年月日が選択されたときの処理
		/// </summary>
		private void dateTimePickerBirth_ValueChanged(object sender, EventArgs e)
		{
			DateTime d = this.dateTimePickerBirth.Value;
			DateTime now = DateTime.Now;
			DateTime nowInitial = new DateTime(now.Year, now.Month, now.Day);
			TimeSpan t = now.Subtract(d);
			// This is this year's birthday, with the day clamped to the month's length, so a 29
			// February birth becomes 28 February in a non-leap year.
			DateTime nextBirthDay = new DateTime(now.Year, d.Month, Math.Min(d.Day, DateTime.DaysInMonth(now.Year, d.Month)));
			TimeSpan timeSpanForBirthday = nextBirthDay.Subtract(d);
			TimeSpan timeSpanToBirthday = nextBirthDay.Subtract(nowInitial);

			int yearNow = now.Year - d.Year;
			// The age drops by one while this year's birthday is still ahead: for a birth on 1
			// October 1990 and today 1 March 2020, this gives 30 and 29.
			int yearAfterBirthday = timeSpanForBirthday > t ? yearNow - 1 : yearNow;
			int totalDays = (int)t.TotalDays;
			int totalMonths = 0;
			// Counts month boundaries crossed and ignores the day of the month. For a birth in May
			// 2000 with today in March 2002, this gives 7 + 12 + 3 = 22.
			for (int i = d.Year; i <= nowInitial.Year; i++)
			{
				if (i == nowInitial.Year)
				{
					if (d.Year == nowInitial.Year)
					{
						totalMonths += (nowInitial.Month - d.Month);
					}
					else
					{
						totalMonths += nowInitial.Month;
					}
				}
				else if (i == d.Year)
				{
					totalMonths += (12 - d.Month);
				}
				else
				{
					totalMonths += 12;
				}
			}
			// 誕生日まで10日以内ならおめでとうメッセージ
			if (Math.Abs(timeSpanToBirthday.Days) <= 10)
			{
				this.labelHappyBirthday.Visible = true;
			}
			else
			{
				this.labelHappyBirthday.Visible = false;
			}
			// Once this year's birthday has passed, the count moves to next year's date: for a
			// birthday on 5 January and today 28 December, this gives 8 days, which shows the
			// message.
			if (timeSpanToBirthday.Days < 0)
			{
				nextBirthDay = new DateTime(now.Year + 1, d.Month, Math.Min(d.Day, DateTime.DaysInMonth(now.Year + 1, d.Month)));
				timeSpanToBirthday = nextBirthDay.Subtract(nowInitial);
				// 来年の誕生日が10日以内(年末に1月の誕生日)でもおめでとうメッセージ
				if (timeSpanToBirthday.Days <= 10)
				{
					this.labelHappyBirthday.Visible = true;
				}
			}
			int daysRemain = timeSpanToBirthday.Days;
			this.labelStatus.Text = string.Format(
				"今年{0}歳(満{1}歳) /  経過: {2}日({3}ヶ月) / 誕生日まであと {4}日",
				yearNow, yearAfterBirthday, totalDays, totalMonths, daysRemain);

			// 時代のまとめのデフォルトを設定する
			// 誕生日が起算となるか
			// Births from 1 January to 1 April start school a year earlier, so every boundary
			// except the kindergarten start moves back by one.
			bool birthAsStart = d.Month < 4 || (d.Month == 4 && d.Day == 1);

			// The kindergarten row starts in the birth year, and each boundary adds 7, 6, 3, 3, 4
			// years, less one for early births. A birth on 10 May 2000 gives 2000, 2007, 2013,
			// 2016, 2019, 2023, 2023, and a birth on 10 February 2000 gives 2000, 2006, 2012,
			// 2015, 2018, 2022, 2022.
			int[] startYears = new int[] {
				d.Year,
				d.Year + 7 - (birthAsStart ? 1 : 0),
				d.Year + 7 + 6 -  (birthAsStart ? 1 : 0),
				d.Year + 7 + 6 + 3 -  (birthAsStart ? 1 : 0),
				d.Year + 7 + 6 + 3 + 3 -  (birthAsStart ? 1 : 0),
				d.Year + 7 + 6 + 3 + 3 + 4 -  (birthAsStart ? 1 : 0),
				d.Year + 7 + 6 + 3 + 3 + 4 -  (birthAsStart ? 1 : 0),
			};
			// Each end year equals the next row's start year, except the last two rows, which both
			// run to the current year.
			int[] endYears = new int[] {
				d.Year + 7 - (birthAsStart ? 1 : 0),
				d.Year + 7 + 6 -  (birthAsStart ? 1 : 0),
				d.Year + 7 + 6 + 3 -  (birthAsStart ? 1 : 0),
				d.Year + 7 + 6 + 3 + 3 -  (birthAsStart ? 1 : 0),
				d.Year + 7 + 6 + 3 + 3 + 4 -  (birthAsStart ? 1 : 0),
				nowInitial.Year,
				nowInitial.Year,
			};
			int index = 0;
			// panelSchool was added before the generated rows, so it takes index 0; any other
			// Panel added to the form would push index past the seven array entries.
			foreach (Control control in this.Controls)
			{
				Panel row = control as Panel;
				if (row != null)
				{
					DateTimePicker start = row.Controls[0] as DateTimePicker;
					DateTimePicker end = row.Controls[1] as DateTimePicker;
					start.Value = new DateTime(startYears[index], 1, 1);
					end.Value = new DateTime(endYears[index], 1, 1);
					index++;
				}
			}
		}

		/// <summary>
		/// OK を押下したときの処理
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			// Every item created below receives this same array.
			SystemDefine[] defines = new SystemDefine[] { DateDefine, LocationDefine, YearDefine };
			List<TaggedItem> items = new List<TaggedItem>();
			foreach (Control control in this.Controls)
			{
				Panel row = control as Panel;
				if (row != null)
				{
					DateTimePicker start = row.Controls[0] as DateTimePicker;
					DateTimePicker end = row.Controls[1] as DateTimePicker;
					TextBox text = row.Controls[2] as TextBox;
					// A row is skipped only when its text is empty; text of spaces alone still
					// makes an item.
					if (text.Text.Length > 0)
					{
						// For example, 2007, 2013 and 小学校 give "[Y:2007]-[Y:2013] [L:小学校]".
						string name = string.Format("[Y:{0:yyyy}]-[Y:{1:yyyy}] [L:{2}]", start.Value, end.Value, text.Text);
						items.Add(new TaggedItem(name, "D", "", defines));
					}
				}
			}
			// ResultItems is set only here; after Cancel it keeps its earlier value, which is null
			// on a new form.
			ResultItems = items.ToArray();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.textBoxSchoolName = new System.Windows.Forms.TextBox();
			this.dateTimePickerBirth = new System.Windows.Forms.DateTimePicker();
			this.labelBirthday = new System.Windows.Forms.Label();
			this.labelStatus = new System.Windows.Forms.Label();
			this.labelHappyBirthday = new System.Windows.Forms.Label();
			this.dateTimePickerSchoolStart = new System.Windows.Forms.DateTimePicker();
			this.labelFromTo = new System.Windows.Forms.Label();
			this.dateTimePickerSchoolEnd = new System.Windows.Forms.DateTimePicker();
			this.panelSchool = new System.Windows.Forms.Panel();
			this.labelMessage = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.panelSchool.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOK.Location = new System.Drawing.Point(385, 471);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(129, 30);
			this.buttonOK.TabIndex = 90;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(529, 471);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(129, 30);
			this.buttonCancel.TabIndex = 91;
			this.buttonCancel.Text = "キャンセル";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// textBoxSchoolName
			// 
			this.textBoxSchoolName.AcceptsReturn = true;
			this.textBoxSchoolName.Font = new System.Drawing.Font("Tahoma", 20F);
			this.textBoxSchoolName.Location = new System.Drawing.Point(212, 7);
			this.textBoxSchoolName.Name = "textBoxSchoolName";
			this.textBoxSchoolName.Size = new System.Drawing.Size(447, 40);
			this.textBoxSchoolName.TabIndex = 3;
			this.textBoxSchoolName.Text = "幼稚園 / 保育園 / 児童施設";
			// 
			// dateTimePickerBirth
			// 
			this.dateTimePickerBirth.CustomFormat = "yyyy年 M月 d日";
			this.dateTimePickerBirth.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePickerBirth.Location = new System.Drawing.Point(98, 12);
			this.dateTimePickerBirth.MaxDate = new System.DateTime(2500, 12, 31, 0, 0, 0, 0);
			this.dateTimePickerBirth.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateTimePickerBirth.Name = "dateTimePickerBirth";
			this.dateTimePickerBirth.ShowUpDown = true;
			this.dateTimePickerBirth.Size = new System.Drawing.Size(133, 22);
			this.dateTimePickerBirth.TabIndex = 1;
			this.dateTimePickerBirth.Value = new System.DateTime(1977, 1, 1, 0, 0, 0, 0);
			this.dateTimePickerBirth.ValueChanged += new System.EventHandler(this.dateTimePickerBirth_ValueChanged);
			// 
			// labelBirthday
			// 
			this.labelBirthday.AutoSize = true;
			this.labelBirthday.Location = new System.Drawing.Point(16, 16);
			this.labelBirthday.Name = "labelBirthday";
			this.labelBirthday.Size = new System.Drawing.Size(76, 14);
			this.labelBirthday.TabIndex = 0;
			this.labelBirthday.Text = "生年月日(&B):";
			this.labelBirthday.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelStatus
			// 
			this.labelStatus.AutoSize = true;
			this.labelStatus.Location = new System.Drawing.Point(249, 16);
			this.labelStatus.Name = "labelStatus";
			this.labelStatus.Size = new System.Drawing.Size(365, 14);
			this.labelStatus.TabIndex = 2;
			this.labelStatus.Text = "今年{0}歳(満{1}歳) /  経過: {2}日({3}ヶ月) / 誕生日まであと {4}日";
			this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelHappyBirthday
			// 
			this.labelHappyBirthday.AutoSize = true;
			this.labelHappyBirthday.ForeColor = System.Drawing.Color.Red;
			this.labelHappyBirthday.Location = new System.Drawing.Point(265, 30);
			this.labelHappyBirthday.Name = "labelHappyBirthday";
			this.labelHappyBirthday.Size = new System.Drawing.Size(177, 14);
			this.labelHappyBirthday.TabIndex = 3;
			this.labelHappyBirthday.Text = "* お誕生日おめでとうございます! ;-)";
			this.labelHappyBirthday.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labelHappyBirthday.Visible = false;
			// 
			// dateTimePickerSchoolStart
			// 
			this.dateTimePickerSchoolStart.CustomFormat = "yyyy";
			this.dateTimePickerSchoolStart.Font = new System.Drawing.Font("Tahoma", 20F);
			this.dateTimePickerSchoolStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePickerSchoolStart.Location = new System.Drawing.Point(6, 7);
			this.dateTimePickerSchoolStart.MaxDate = new System.DateTime(2500, 12, 31, 0, 0, 0, 0);
			this.dateTimePickerSchoolStart.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateTimePickerSchoolStart.Name = "dateTimePickerSchoolStart";
			this.dateTimePickerSchoolStart.ShowUpDown = true;
			this.dateTimePickerSchoolStart.Size = new System.Drawing.Size(86, 40);
			this.dateTimePickerSchoolStart.TabIndex = 0;
			this.dateTimePickerSchoolStart.Value = new System.DateTime(1977, 7, 1, 0, 0, 0, 0);
			// 
			// labelFromTo
			// 
			this.labelFromTo.AutoSize = true;
			this.labelFromTo.Font = new System.Drawing.Font("Tahoma", 20F);
			this.labelFromTo.Location = new System.Drawing.Point(88, 10);
			this.labelFromTo.Name = "labelFromTo";
			this.labelFromTo.Size = new System.Drawing.Size(35, 33);
			this.labelFromTo.TabIndex = 1;
			this.labelFromTo.Text = "~";
			this.labelFromTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateTimePickerSchoolEnd
			// 
			this.dateTimePickerSchoolEnd.CustomFormat = "yyyy";
			this.dateTimePickerSchoolEnd.Font = new System.Drawing.Font("Tahoma", 20F);
			this.dateTimePickerSchoolEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePickerSchoolEnd.Location = new System.Drawing.Point(117, 7);
			this.dateTimePickerSchoolEnd.MaxDate = new System.DateTime(2500, 12, 31, 0, 0, 0, 0);
			this.dateTimePickerSchoolEnd.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateTimePickerSchoolEnd.Name = "dateTimePickerSchoolEnd";
			this.dateTimePickerSchoolEnd.ShowUpDown = true;
			this.dateTimePickerSchoolEnd.Size = new System.Drawing.Size(86, 40);
			this.dateTimePickerSchoolEnd.TabIndex = 2;
			this.dateTimePickerSchoolEnd.Value = new System.DateTime(1977, 7, 1, 0, 0, 0, 0);
			// 
			// panelSchool
			// 
			this.panelSchool.Controls.Add(this.dateTimePickerSchoolStart);
			this.panelSchool.Controls.Add(this.dateTimePickerSchoolEnd);
			this.panelSchool.Controls.Add(this.textBoxSchoolName);
			this.panelSchool.Controls.Add(this.labelFromTo);
			this.panelSchool.Location = new System.Drawing.Point(4, 72);
			this.panelSchool.Name = "panelSchool";
			this.panelSchool.Size = new System.Drawing.Size(665, 54);
			this.panelSchool.TabIndex = 4;
			// 
			// labelMessage
			// 
			this.labelMessage.AutoSize = true;
			this.labelMessage.ForeColor = System.Drawing.Color.Blue;
			this.labelMessage.Location = new System.Drawing.Point(228, 55);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new System.Drawing.Size(357, 14);
			this.labelMessage.TabIndex = 4;
			this.labelMessage.Text = "* 母校の名前を入力してください。 空欄にするとその項目は追加されません";
			this.labelMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = global::me.jp.Properties.Resources.button_school;
			this.pictureBox1.Location = new System.Drawing.Point(215, 55);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(16, 16);
			this.pictureBox1.TabIndex = 92;
			this.pictureBox1.TabStop = false;
			// 
			// FormAddSchools
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.White;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(670, 513);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.panelSchool);
			this.Controls.Add(this.labelHappyBirthday);
			this.Controls.Add(this.labelMessage);
			this.Controls.Add(this.labelStatus);
			this.Controls.Add(this.labelBirthday);
			this.Controls.Add(this.dateTimePickerBirth);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.DoubleBuffered = true;
			this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormAddSchools";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "時代のまとめ追加ウィザード";
			this.Load += new System.EventHandler(this.FormAddSchools_Load);
			this.panelSchool.ResumeLayout(false);
			this.panelSchool.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
