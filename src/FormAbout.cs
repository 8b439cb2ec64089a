using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.IO;

namespace me.jp
{
	/// <summary>
	/// Define the "About" form.
	/// </summary>
	public class FormAbout : System.Windows.Forms.Form
	{
		// Define the content of the form.
		public System.Windows.Forms.Label labelApplicationTitle;
		public System.Windows.Forms.Label labelVersion;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.LinkLabel linkLabelCopyright;
		private System.Windows.Forms.PictureBox pictureBoxApplicationImage;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.LinkLabel linkLabelHistory;
		
		public FormAbout()
		{
			InitializeComponent();
		}

		private void linkLabelCopyright_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start("http://zalraren.jp/");
		}

		private void linkLabelHistory_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// This path must match the one built in FormAbout_Load, which decides whether this
			// link is enabled at all.
			string historyFile = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "history.txt");
			// The file can vanish after the form has loaded, so a click with no file does nothing
			// instead of throwing.
			if (File.Exists(historyFile))
			{
				string text = "";
				using (StreamReader reader = new StreamReader(historyFile))
				{
					text = reader.ReadToEnd();
				}

				FormHistory dlg = new FormHistory();
				dlg.textBoxHistory.Text = text;
				// Puts the caret at the start with nothing selected, so the text is not shown
				// fully highlighted.
				dlg.textBoxHistory.Select(0, 0);
				dlg.ShowDialog(this);
				// A form shown with ShowDialog is not disposed when it closes, so it is released
				// here.
				dlg.Dispose();
			}
		}

		private void FormAbout_Load(object sender, EventArgs e)
		{
			this.Text = String.Format("Information of {0}", "zalraren.jp - 私の記憶、私のすべて");

			// Breaks the line before the separator, so "A - B" becomes "A", then " - B" on a
			// second line.
			this.labelApplicationTitle.Text = "zalraren.jp - 私の記憶、私のすべて".Replace(" -", "\r\n -");
			this.labelVersion.Text = String.Format("Version {0}", Application.ProductVersion);
			// 改版履歴ファイルが存在するか
			string historyFile = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "history.txt");
			if (File.Exists(historyFile))
			{
				linkLabelHistory.Enabled = true;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelApplicationTitle = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.linkLabelCopyright = new System.Windows.Forms.LinkLabel();
			this.pictureBoxApplicationImage = new System.Windows.Forms.PictureBox();
			this.labelVersion = new System.Windows.Forms.Label();
			this.linkLabelHistory = new System.Windows.Forms.LinkLabel();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxApplicationImage)).BeginInit();
			this.SuspendLayout();
			// 
			// labelApplicationTitle
			// 
			this.labelApplicationTitle.Font = new System.Drawing.Font("Tahoma", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelApplicationTitle.Location = new System.Drawing.Point(264, 21);
			this.labelApplicationTitle.Name = "labelApplicationTitle";
			this.labelApplicationTitle.Size = new System.Drawing.Size(381, 84);
			this.labelApplicationTitle.TabIndex = 0;
			this.labelApplicationTitle.Text = "APPLICATION_TITLE";
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOK.Location = new System.Drawing.Point(516, 153);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(129, 30);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// linkLabelCopyright
			// 
			this.linkLabelCopyright.ActiveLinkColor = System.Drawing.Color.Blue;
			this.linkLabelCopyright.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.linkLabelCopyright.AutoSize = true;
			this.linkLabelCopyright.DisabledLinkColor = System.Drawing.Color.Blue;
			this.linkLabelCopyright.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.linkLabelCopyright.LinkArea = new System.Windows.Forms.LinkArea(7, 14);
			this.linkLabelCopyright.Location = new System.Drawing.Point(428, 131);
			this.linkLabelCopyright.Name = "linkLabelCopyright";
			this.linkLabelCopyright.Size = new System.Drawing.Size(217, 19);
			this.linkLabelCopyright.TabIndex = 1;
			this.linkLabelCopyright.TabStop = true;
			this.linkLabelCopyright.Text = "© 2007 zalraren.jp / YAMADA Taro";
			this.linkLabelCopyright.UseCompatibleTextRendering = true;
			this.linkLabelCopyright.VisitedLinkColor = System.Drawing.Color.Blue;
			this.linkLabelCopyright.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelCopyright_LinkClicked);
			// 
			// pictureBoxApplicationImage
			// 
			this.pictureBoxApplicationImage.BackColor = System.Drawing.Color.White;
			this.pictureBoxApplicationImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBoxApplicationImage.Image = global::me.jp.Properties.Resources.m_small;
			this.pictureBoxApplicationImage.Location = new System.Drawing.Point(12, 18);
			this.pictureBoxApplicationImage.Name = "pictureBoxApplicationImage";
			this.pictureBoxApplicationImage.Size = new System.Drawing.Size(246, 153);
			this.pictureBoxApplicationImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictureBoxApplicationImage.TabIndex = 3;
			this.pictureBoxApplicationImage.TabStop = false;
			// 
			// labelVersion
			// 
			this.labelVersion.AutoSize = true;
			this.labelVersion.Font = new System.Drawing.Font("Tahoma", 11F);
			this.labelVersion.Location = new System.Drawing.Point(480, 105);
			this.labelVersion.Name = "labelVersion";
			this.labelVersion.Size = new System.Drawing.Size(94, 18);
			this.labelVersion.TabIndex = 0;
			this.labelVersion.Text = "Version 0.0.1";
			// 
			// linkLabelHistory
			// 
			this.linkLabelHistory.ActiveLinkColor = System.Drawing.Color.Blue;
			this.linkLabelHistory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.linkLabelHistory.AutoSize = true;
			this.linkLabelHistory.DisabledLinkColor = System.Drawing.Color.Blue;
			this.linkLabelHistory.Enabled = false;
			this.linkLabelHistory.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.linkLabelHistory.LinkArea = new System.Windows.Forms.LinkArea(0, 7);
			this.linkLabelHistory.Location = new System.Drawing.Point(580, 109);
			this.linkLabelHistory.Name = "linkLabelHistory";
			this.linkLabelHistory.Size = new System.Drawing.Size(67, 14);
			this.linkLabelHistory.TabIndex = 0;
			this.linkLabelHistory.TabStop = true;
			this.linkLabelHistory.Text = "改版履歴...";
			this.linkLabelHistory.VisitedLinkColor = System.Drawing.Color.Blue;
			this.linkLabelHistory.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelHistory_LinkClicked);
			// 
			// FormAbout
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.White;
			this.CancelButton = this.buttonOK;
			this.ClientSize = new System.Drawing.Size(657, 195);
			this.Controls.Add(this.linkLabelHistory);
			this.Controls.Add(this.linkLabelCopyright);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.labelVersion);
			this.Controls.Add(this.labelApplicationTitle);
			this.Controls.Add(this.pictureBoxApplicationImage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormAbout";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About \"\"";
			this.Load += new System.EventHandler(this.FormAbout_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxApplicationImage)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
