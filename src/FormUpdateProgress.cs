/*
 * Progress window with no control box, shown while a new version downloads. The downloader calls
 * SetProgress after each chunk, and the method both moves the bar and repaints at once, because no
 * message loop runs during the download.
 */
using System;
using System.Windows.Forms;

namespace me.jp
{
	/// <summary>
	/// ソフトウェア更新の進捗ダイアログボックス
	/// </summary>
	public class FormUpdateProgress : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelMessage;
		private System.Windows.Forms.ProgressBar progressBarDownload;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public FormUpdateProgress()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 進み具合を表示する
		/// </summary>
		/// <param name="max">最大値</param>
		/// <param name="current">現在値</param>
		public void SetProgress(int max, int current)
		{
			// 長さが不明なとき(-1)は受け取った量を最大値にする
			progressBarDownload.Maximum = Math.Max(max, current);
			// Example: max -1 and current 8192 give Maximum 8192, so Value never exceeds Maximum.
			progressBarDownload.Value = current;
			// ダウンロードは UI スレッドで行われるので、ここで再描画する
			this.Refresh();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelMessage = new System.Windows.Forms.Label();
			this.progressBarDownload = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// labelMessage
			// 
			this.labelMessage.AutoSize = true;
			this.labelMessage.Location = new System.Drawing.Point(12, 12);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new System.Drawing.Size(220, 14);
			this.labelMessage.TabIndex = 0;
			this.labelMessage.Text = "最新バージョンをダウンロードしています...";
			// 
			// progressBarDownload
			// 
			this.progressBarDownload.Location = new System.Drawing.Point(12, 36);
			this.progressBarDownload.Name = "progressBarDownload";
			this.progressBarDownload.Size = new System.Drawing.Size(360, 23);
			this.progressBarDownload.TabIndex = 1;
			// 
			// FormUpdateProgress
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(384, 71);
			this.ControlBox = false;
			this.Controls.Add(this.progressBarDownload);
			this.Controls.Add(this.labelMessage);
			this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "FormUpdateProgress";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ソフトウェア更新";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
