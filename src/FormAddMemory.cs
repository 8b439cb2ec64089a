/*
 * Dialog for entering several memories at once: after it closes with OK, the caller reads the
 * chosen type from the drop-down list and the items from the multi-line box, one per line.
 */
using System;
using System.Windows.Forms;

namespace me.jp
{
	/// <summary>
	/// 思い出追加ダイアログボックス
	/// </summary>
	public class FormAddMemory : System.Windows.Forms.Form
	{
		public System.Windows.Forms.ComboBox comboBoxAddItemType;
		public System.Windows.Forms.TextBox textBoxAddItems;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public FormAddMemory()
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
			this.comboBoxAddItemType = new System.Windows.Forms.ComboBox();
			this.textBoxAddItems = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// comboBoxAddItemType
			// 
			this.comboBoxAddItemType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxAddItemType.Font = new System.Drawing.Font("Tahoma", 15.75F);
			this.comboBoxAddItemType.Location = new System.Drawing.Point(12, 12);
			this.comboBoxAddItemType.Name = "comboBoxAddItemType";
			this.comboBoxAddItemType.Size = new System.Drawing.Size(300, 33);
			this.comboBoxAddItemType.TabIndex = 0;
			// 
			// textBoxAddItems
			// 
			this.textBoxAddItems.AcceptsReturn = true;
			this.textBoxAddItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxAddItems.BackColor = System.Drawing.Color.LightYellow;
			this.textBoxAddItems.Font = new System.Drawing.Font("Tahoma", 15.75F);
			this.textBoxAddItems.Location = new System.Drawing.Point(12, 51);
			this.textBoxAddItems.Multiline = true;
			this.textBoxAddItems.Name = "textBoxAddItems";
			this.textBoxAddItems.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxAddItems.Size = new System.Drawing.Size(560, 250);
			this.textBoxAddItems.TabIndex = 1;
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOK.Location = new System.Drawing.Point(299, 313);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(129, 30);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(443, 313);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(129, 30);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "キャンセル";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// FormAddMemory
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.White;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(584, 355);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.textBoxAddItems);
			this.Controls.Add(this.comboBoxAddItemType);
			this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormAddMemory";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "思い出す (1行に1つずつ入力してください)";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
