/*
 * Read-only dialog that shows whatever text the caller puts into its public history box. OK is
 * both the accept and the cancel button, so Enter and Escape both close it with OK.
 */
using System;
using System.Windows.Forms;

namespace me.jp
{
	/// <summary>
	/// 改版履歴ダイアログボックス
	/// </summary>
	public class FormHistory : System.Windows.Forms.Form
	{
		public System.Windows.Forms.TextBox textBoxHistory;
		private System.Windows.Forms.Button buttonOK;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public FormHistory()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.textBoxHistory = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// textBoxHistory
			// 
			this.textBoxHistory.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxHistory.BackColor = System.Drawing.Color.White;
			this.textBoxHistory.Location = new System.Drawing.Point(12, 12);
			this.textBoxHistory.Multiline = true;
			this.textBoxHistory.Name = "textBoxHistory";
			this.textBoxHistory.ReadOnly = true;
			this.textBoxHistory.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxHistory.Size = new System.Drawing.Size(560, 300);
			this.textBoxHistory.TabIndex = 0;
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOK.Location = new System.Drawing.Point(443, 324);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(129, 30);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// FormHistory
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.White;
			this.CancelButton = this.buttonOK;
			this.ClientSize = new System.Drawing.Size(584, 366);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.textBoxHistory);
			this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormHistory";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "改版履歴";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
