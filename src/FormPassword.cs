/*
 * Password dialog whose OK button has no DialogResult of its own. Its click handler closes the
 * dialog only after the text passes the usability check and a trial encryption. Otherwise it shows
 * a warning, keeps the dialog open and selects the text for retyping.
 */
using System;
using System.Windows.Forms;

namespace me.jp
{
	/// <summary>
	/// パスワード入力ダイアログボックス
	/// </summary>
	public class FormPassword : System.Windows.Forms.Form
	{
		public System.Windows.Forms.TextBox textBoxPassword;
		public System.Windows.Forms.Label labelMessage;
		public System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public FormPassword()
		{
			InitializeComponent();
		}

		/// <summary>
		/// OK を押下したときの処理
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			// 暗号化に使えないパスワード(空、弱いキー、この環境で暗号化できないもの)は受け付けずにダイアログを閉じない
			bool usable = 暗号化.パスワードが使用可能かどうか(textBoxPassword.Text);
			// A trial encryption of a dummy string catches passwords that pass the check but still
			// make the cipher throw.
			try { if (usable) 暗号化.暗号化する("-", textBoxPassword.Text); }
			catch (System.Security.Cryptography.CryptographicException) { usable = false; }
			if (! usable)
			{
				MessageBox.Show(this, "このパスワードは使用できません。\r\n別のパスワードを入力してください。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				textBoxPassword.Focus();
				textBoxPassword.SelectAll();
				return;
			}
			this.DialogResult = DialogResult.OK;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.textBoxPassword = new System.Windows.Forms.TextBox();
			this.labelMessage = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// textBoxPassword
			// 
			this.textBoxPassword.Font = new System.Drawing.Font("Tahoma", 15.75F);
			this.textBoxPassword.Location = new System.Drawing.Point(12, 12);
			this.textBoxPassword.Name = "textBoxPassword";
			this.textBoxPassword.PasswordChar = '*';
			this.textBoxPassword.Size = new System.Drawing.Size(536, 33);
			this.textBoxPassword.TabIndex = 0;
			// 
			// labelMessage
			// 
			this.labelMessage.ForeColor = System.Drawing.Color.Red;
			this.labelMessage.Location = new System.Drawing.Point(12, 54);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new System.Drawing.Size(536, 44);
			this.labelMessage.TabIndex = 1;
			this.labelMessage.Text = "※";
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOK.Location = new System.Drawing.Point(275, 107);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(129, 30);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(419, 107);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(129, 30);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "キャンセル";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// FormPassword
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.White;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(560, 149);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.labelMessage);
			this.Controls.Add(this.textBoxPassword);
			this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormPassword";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "パスワード";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
