/*
 * Main window that keeps a flat array of tagged entries (loadedItems) beside a list box whose rows
 * mirror that array index for index. Every add, edit, reorder, open or import rebuilds both
 * together and renumbers each entry's Tag to its array position. Selecting a row runs the
 * SelectedItem setter, which records browsing history, fills the detail pane and lazily works out
 * related entries. Category definitions (SystemDefines) drive the icons, the type combo box and an
 * on/off filter array used by the search list. OpenFile and ImportFile read XML files and SaveFile
 * writes them, optionally passing values through the 暗号化 helpers with a password, while IsEditing
 * tracks unsaved changes for the close, open and update prompts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using System.Windows.Forms;
using System.Text;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Web;
using System.Threading;
using System.IO;

namespace me.jp
{
	/// <summary>
	/// zalraren.jp - 私の記憶、私のすべて
	/// </summary>
	public class FormMain : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.SplitContainer splitContainer2;
		private System.Windows.Forms.ListBox listBoxLoadedData;
		private System.Windows.Forms.LinkLabel linkLabelSelectedItem;
		private System.Windows.Forms.ComboBox comboBoxSelectedItemType;
		private System.Windows.Forms.Button buttonEditMode;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.TextBox textBoxSearch;
		private System.Windows.Forms.ListBox listBoxSearchResult;
		private System.Windows.Forms.LinkLabel linkLabelWikipedia;
		private System.Windows.Forms.LinkLabel linkLabelGoogle;
		private System.Windows.Forms.LinkLabel linkLabelDescription;
		private System.Windows.Forms.TextBox textBoxSelectedItemText;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.PictureBox pictureBoxBack;
		private System.Windows.Forms.PictureBox pictureBoxForward;
		private PictureBox pictureBoxHistoryMenu;
		private ContextMenuStrip contextMenuStripHistory;
		private TextBox textBoxSelectedItemDescription;
		private SplitContainer splitContainer3;
		private SplitContainer splitContainer4;
		private System.Windows.Forms.Timer timer1;
		private MenuStrip menuStrip1;
		private ToolStripMenuItem ToolStripMenuItem_File;
		private ToolStripMenuItem ToolStripMenuItem_File_New;
		private ToolStripMenuItem ToolStripMenuItem_FileOpen;
		private ToolStripSeparator toolStripSeparator;
		private ToolStripMenuItem ToolStripMenuItem_File_Save;
		private ToolStripMenuItem ToolStripMenuItem_File_SaveAs;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem ToolStripMenuItem_File_Quit;
		private ToolStripMenuItem ToolStripMenuItem_Help;
		private ToolStripMenuItem ToolStripMenuItem_Help_About;
		private OpenFileDialog openFileDialog1;
		private SaveFileDialog saveFileDialog1;
		private LinkLabel linkLabelWikipediaGet;
		private ToolStripMenuItem ToolStripMenuItem_Memory;
		private ToolStripMenuItem ToolStripMenuItem_Memory_AddMemory;
		private ToolStripMenuItem ToolStripMenuItem_Help_Update;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem ToolStripMenuItem_File_Import;
		private ToolStripSeparator toolStripSeparator3;
		private OpenFileDialog openFileDialog2;
		private ToolStripMenuItem ToolStripMenuItem_Help_Language;
		private ToolStripMenuItem ToolStripMenuItem_Help_Language_Japanese;
		private ToolStripMenuItem ToolStripMenuItem_Help_Language_English;
		private ToolStripSeparator toolStripSeparator4;
		private ToolStripSeparator toolStripSeparator5;
		private ToolStripMenuItem ToolStripMenuItem_Memory_EditMode;
		private ToolStripMenuItem ToolStripMenuItem_Go;
		private ToolStripMenuItem ToolStripMenuItem_Go_Back;
		private ToolStripMenuItem ToolStripMenuItem_Go_Forward;
		private ToolStripSeparator toolStripSeparator6;
		private ToolStripMenuItem ToolStripMenuItem_Go_Wikipedia;
		private ToolStripMenuItem ToolStripMenuItem_Go_Google;
		private ToolStripMenuItem ToolStripMenuItem_Go_WikipediaGet;
		private ToolStripSeparator toolStripSeparator7;
		private ToolStripMenuItem ToolStripMenuItem_Memory_Delete;
		private FlowLayoutPanel flowLayoutPanel2;
		/// <summary>
		/// Time stamp written into the root's locked attribute by SaveFile. It is set to UtcNow
		/// when a lock is applied, read back from the file by OpenFile, and is MinValue while
		/// unlocked.
		/// </summary>
		private DateTime lockingDateTime = DateTime.MinValue;
		/// <summary>
		/// Password handed to 暗号化.暗号化する for each protected value in SaveFile and to 暗号化.復号化する when
		/// reading; empty while unlocked and kept only in memory.
		/// </summary>
		private string lockingPassword = "";
		private ContextMenuStrip contextMenuStripSystemDefineButton;
		private ToolStripMenuItem ToolStripMenuItem_SystemDefineButton_BeOnlyThisOn;
		private ToolStripSeparator toolStripSeparator8;
		private ToolStripMenuItem ToolStripMenuItem_SystemDefineButton_ShowAll;
		private ToolStripMenuItem ToolStripMenuItem_SystemDefineButton_InvisibleAll;
		private SplitContainer splitContainer1;
		private ToolStripMenuItem ToolStripMenuItem_File_LockPassword;
		private ToolStripMenuItem ToolStripMenuItem_File_UnlockPassword;
		private ToolStripSeparator toolStripSeparator9;
		private OpenFileDialog openFileDialogForImage;
		private PictureBox pictureBoxImage;
		private ToolStripSeparator toolStripSeparator10;
		private ToolStripMenuItem ToolStripMenuItem_Memory_SetImage;
		private ToolStripMenuItem ToolStripMenuItem_Memory_RemoveImage;
		private ToolStripMenuItem ToolStripMenuItem_TextBox_SelectAll;
		private PictureBox pictureBoxZoom;
		private TabPage tabPagePhoto;
		private ToolTip toolTip2;
		private ContextMenuStrip contextMenuStripImage;
		private ToolStripMenuItem ToolStripMenuItem_Memory_SetImage_2;
		private ToolStripMenuItem ToolStripMenuItem_Memory_RemoveImage_2;
		private ToolStripMenuItem ToolStripMenuItem_Memory_OpenFolderImageBe;
		private ToolStripSeparator toolStripSeparator11;
		private TabPage tabPageYears;
		/// <summary>
		/// Entries in display order. The code keeps loadedItems[i] matched to
		/// listBoxLoadedData.Items[i] with loadedItems[i].Tag == i; RefreshListBoxSearched, the
		/// reorder handlers and the edit handlers depend on this.
		/// </summary>
		private TaggedItem[] loadedItems = new TaggedItem[0];
		/// <summary>
		/// Category definitions. Each one's Tag is its index here, set by the SystemDefines setter,
		/// and is also used as an index into systemDefinesOnFlags and into the rows of the type
		/// combo box.
		/// </summary>
		private SystemDefine[] systemDefines = new SystemDefine[0];
		/// <summary>
		/// Filter state, one flag per definition at the same index; true means entries of that
		/// category are listed. Every assignment to SystemDefines resets all flags to true.
		/// </summary>
		private bool[] systemDefinesOnFlags = new bool[0];
		/// <summary>
		/// Re-entrancy guards, set around code that changes the list boxes or the search box
		/// itself, so that their change handlers return at once instead of re-selecting,
		/// re-filtering or rewriting history.
		/// </summary>
		private bool isAvoidListBoxLoadedData_SelectedIndexChanged = false;
		private bool isAvoidTextBoxSearch_TextChanged = false;
		private bool isAvoidListBoxSearchResult_SelectedIndexChanged = false;
		private FlowLayoutPanel flowLayoutPanelPhoto;
		private FlowLayoutPanel flowLayoutYears;
		/// <summary>
		/// Visited entries in visit order. historyIndex points at the current one and is -1 before
		/// the first selection; the SelectedItem setter drops everything after historyIndex when a
		/// new entry is visited.
		/// </summary>
		private List<TaggedItem> history = new List<TaggedItem>();
		private int historyIndex = -1;
		private ContextMenuStrip contextMenuStripYears;
		private ToolStripMenuItem ToolStripMenuItem_Memory_Add_InThisYear;
		private ToolStripMenuItem ToolStripMenuItem_Memory_AddItem_InThisYear;
		private ToolStripSeparator toolStripSeparator12;
		private ToolStripMenuItem toolStripMenuItem2;
		private ToolStripMenuItem toolStripMenuItem3;
		private ToolStripSeparator toolStripSeparator13;
		private ToolStripMenuItem ToolStripMenuItem_Memory_AddSchools;
		private ToolStripMenuItem ToolStripMenuItem_SystemDefineButton_BeOnlyThisOff;
		private ToolStripMenuItem ToolStripMenuItem_Memory_Order;
		private ToolStripMenuItem ToolStripMenuItem_Memory_Order_Up;
		private ToolStripMenuItem ToolStripMenuItem_Memory_Order_Down;
		private ToolStripSeparator toolStripSeparator14;
		/// <summary>
		/// Backing field for SelectedItem. Assign through the property so that history, menus and
		/// the detail pane stay in step; many handlers read the field directly.
		/// </summary>
		private TaggedItem selectedItem = null;
		/// <summary>
		/// True while the title and description text boxes and the type combo are shown instead of
		/// link labels; text edits are written back to selectedItem only while this is true.
		/// </summary>
		private bool editMode = false;
		private bool isLocked = false;
		/// <summary>
		/// Unsaved-changes flag. Modifying actions set it, SaveFile and OpenFile clear it, and it
		/// is checked before closing, opening another file or updating.
		/// </summary>
		private bool isEditing = false;
		/// <summary>
		/// Progress window shown during a software download; UpdateProgressEvent drops progress
		/// reports while this is null.
		/// </summary>
		private FormUpdateProgress formUpdateProgress = null;
		
		/// <summary>
		/// 思い出切り替えボタン
		/// </summary>
		public bool EditMode
		{
			get
			{
				return editMode;
			}
			// Switches the current entry between viewing (link labels) and editing (text boxes and
			// type combo). The menu check mark mirrors the value, and SetMenuEnables swaps which
			// controls are visible.
			set
			{
				editMode = value;
				ToolStripMenuItem_Memory_EditMode.Checked = editMode;
				this.SetMenuEnables();
			}
		}
		
		/// <summary>
		/// メニュー使用可不可をセット
		/// </summary>
		private void SetMenuEnables()
		{
			// With no entry selected, the whole detail pane and each per-entry command are hidden
			// or disabled. Otherwise the edit-mode flag picks one of each overlapping pair: the
			// title text box and title link label share one position, and the description box and
			// label share another.
			if(selectedItem == null)
			{
				buttonEditMode.Visible = false;
				comboBoxSelectedItemType.Visible = false;
				textBoxSelectedItemText.Visible = false;
				textBoxSelectedItemDescription.Visible = false;
				linkLabelSelectedItem.Visible = false;
				linkLabelDescription.Visible = false;
				linkLabelWikipedia.Visible = false;
				linkLabelWikipediaGet.Visible = false;
				linkLabelGoogle.Visible = false;
				
				ToolStripMenuItem_Go_Wikipedia.Enabled = false;
				ToolStripMenuItem_Go_WikipediaGet.Enabled = false;
				ToolStripMenuItem_Go_Google.Enabled = false;
				
				ToolStripMenuItem_Memory_Delete.Enabled = false;
				ToolStripMenuItem_Memory_SetImage.Enabled = false;
				ToolStripMenuItem_Memory_RemoveImage.Enabled = false;
				ToolStripMenuItem_Memory_Order_Up.Enabled = false;
				ToolStripMenuItem_Memory_Order_Down.Enabled = false;
				
				pictureBox1.Visible = false;
				pictureBoxImage.Visible = false;
			}
			else
			{
				buttonEditMode.Visible = true;
				comboBoxSelectedItemType.Visible = editMode;
				textBoxSelectedItemText.Visible = editMode;
				textBoxSelectedItemDescription.Visible = editMode;
				linkLabelSelectedItem.Visible = ! editMode;
				linkLabelDescription.Visible = ! editMode;
				linkLabelWikipedia.Visible = true;
				linkLabelWikipediaGet.Visible = true;
				linkLabelGoogle.Visible = true;
				
				ToolStripMenuItem_Go_Wikipedia.Enabled = true;
				ToolStripMenuItem_Go_WikipediaGet.Enabled = true;
				ToolStripMenuItem_Go_Google.Enabled = true;
				
				ToolStripMenuItem_Memory_Delete.Enabled = true;
				ToolStripMenuItem_Memory_SetImage.Enabled = true;
				// Clearing a picture is offered only when the entry already has one.
				ToolStripMenuItem_Memory_RemoveImage.Enabled = selectedItem.Image != null;
				ToolStripMenuItem_Memory_Order_Up.Enabled = true;
				ToolStripMenuItem_Memory_Order_Down.Enabled = true;
				
				pictureBox1.Visible = true;
				pictureBoxImage.Visible = true;
			}
			
		}
		
		/// <summary>
		/// ロック中か否かのステータス
		/// </summary>
		public bool IsLocked
		{
			get
			{
				return isLocked;
			}
			set
			{
				// The lock and unlock commands are mutually exclusive. Assigning IsEditing to
				// itself reruns its setter, which rebuilds the window title with or without the
				// lock prefix.
				isLocked = value;
				ToolStripMenuItem_File_LockPassword.Enabled = ! isLocked;
				ToolStripMenuItem_File_UnlockPassword.Enabled = isLocked;
				this.IsEditing = this.IsEditing; // "[ローック中]"のリフレッシュ
			}
		}


		/// <summary>
		/// 編集中か否かのステータス
		/// </summary>
		public bool IsEditing
		{
			get
			{
				return isEditing;
			}
			set
			{
				// Rebuilds the title as lock prefix, file name, " *" when there are unsaved
				// changes, a dash and the application name. For example, an edited, unlocked
				// "notes.mind" shows "notes.mind * - " followed by the name; an untitled file
				// shows the placeholder name.
				isEditing = value;
				
				string fileName = "(無題)";
				// Save becomes enabled once a file name exists, and nothing here disables it
				// again; before that only Save As writes a file.
				if (saveFileDialog1.FileName.Length > 0)
				{
					fileName = Path.GetFileName(saveFileDialog1.FileName);
					ToolStripMenuItem_File_Save.Enabled = true;
				}
				
				this.Text = string.Format("{0}{1}{2} - {3}",
				                          isLocked ? "[パスワードでロック中]" : "",
				                          fileName,
				                          isEditing ? " *" : "",
				                          "zalraren.jp - 私の記憶、私のすべて");
			}
		}
		
		/// <summary>
		/// 思い出区分
		/// </summary>
		private SystemDefine[] SystemDefines
		{
			get
			{
				return systemDefines;
			}
			set
			{
				// Each assignment rebuilds dependent state. All filters switch back on, each
				// definition's Tag is renumbered to its index, the type combo is refilled, and the
				// timeline menu gets one sub-item per definition.
				systemDefines = value;
				
				systemDefinesOnFlags = new bool[systemDefines.Length];
				for (int i = 0; i < systemDefines.Length; i ++)
				{
					systemDefinesOnFlags[i] = true;
					systemDefines[i].Tag = i;
				}
				
				// Combo rows follow array order, which is what lets SelectedItem choose the row
				// from TypeOfSystem.Tag.
				SystemDefine.SetToComboBox(systemDefines, comboBoxSelectedItemType);
				
				// 年表タブに「思い出を予約」メニューを定義
				ToolStripMenuItem_Memory_AddItem_InThisYear.DropDownItems.Clear();
				foreach (SystemDefine defineItem in systemDefines)
				{
					// Each sub-item keeps its definition in Tag.
					// ToolStripMenuItem_Memory_AddItem_InThisYear_DropDownOpening reads it back to
					// list the matching entries.
					ToolStripMenuItem_Memory_AddItem_InThisYear.DropDownItems.Add(
						defineItem.Description,
						(Bitmap) Properties.Resources.ResourceManager.GetObject(defineItem.SystemType));
					// The item just added is the last one in DropDownItems, so it is fetched by
					// Count - 1 to attach the definition.
					ToolStripMenuItem menuItem = (ToolStripMenuItem) ToolStripMenuItem_Memory_AddItem_InThisYear.DropDownItems[ToolStripMenuItem_Memory_AddItem_InThisYear.DropDownItems.Count - 1];
					menuItem.Tag = defineItem;
				}
			}
		}
		
		/// <summary>
		/// 選択された項目
		/// </summary>
		private TaggedItem SelectedItem
		{
			get
			{
				return selectedItem;
			}
			set
			{
				// Setting null only refreshes menus and hides the detail pane; history, icons and
				// related panels stay as they were.
				selectedItem = value;
				
				this.SetMenuEnables();
				
				if (selectedItem == null)
				{
					return;
				}
				
				// 履歴表示モードにセット
				if (history.Count == 0)
				{
					// The first selection starts history at index 0.
					history.Add(selectedItem);
					historyIndex = 0;
				}
				else
				{
					// History is traced here with entries A,B,C and historyIndex 1 (B). Selecting
					// C matches the next entry and only moves to index 2. Selecting B again
					// changes nothing. Selecting D drops C and appends D at index 2. Back, Forward
					// and the history menu move historyIndex first and then select, so this setter
					// finds the entry already at that position and leaves the list alone.
					if (historyIndex + 1 <= history.Count - 1)
					{
						if (history[historyIndex + 1].Equals(selectedItem))
						{
							historyIndex ++;
						}
						else
						{
							if (history[historyIndex].Equals(selectedItem))
							{
								// なにもしない
							}
							else
							{
								// 次への履歴削除して追加
								history.RemoveRange(historyIndex + 1, history.Count - historyIndex - 1);
								history.Add(selectedItem);
								historyIndex ++;
							}
						}
					}
					else
					{
						if (history[historyIndex].Equals(selectedItem))
						{
							// なにもしない
						}
						else
						{
							// 次への履歴削除して追加
							history.RemoveRange(historyIndex + 1, history.Count - historyIndex - 1);
							history.Add(selectedItem);
							historyIndex ++;
						}
					}
				}

				// Back is greyed at the first entry and Forward at the last. The picture boxes
				// swap resource images, and the matching Go menu items are disabled.
				if (historyIndex <= 0)
				{
					pictureBoxBack.Image = (Bitmap) Properties.Resources.ResourceManager.GetObject("back_gray");
					ToolStripMenuItem_Go_Back.Enabled = false;
				}
				else
				{
					pictureBoxBack.Image = (Bitmap) Properties.Resources.ResourceManager.GetObject("back");
					ToolStripMenuItem_Go_Back.Enabled = true;
				}
				if (historyIndex >= history.Count - 1)
				{
					pictureBoxForward.Image = (Bitmap) Properties.Resources.ResourceManager.GetObject("forward_gray");
					ToolStripMenuItem_Go_Forward.Enabled = false;
				}
				else
				{
					pictureBoxForward.Image = (Bitmap) Properties.Resources.ResourceManager.GetObject("forward");
					ToolStripMenuItem_Go_Forward.Enabled = true;
				}
				
				selectedItem.SetTextToLinkLabel(this.linkLabelSelectedItem);
				selectedItem.SetDescriptionToLinkLabel(this.linkLabelDescription);
				
				// テキストボックスへの反映
				bool bupEditMode = false;
				// editMode is cleared through the field, not the property, while the text boxes
				// are filled. This stops textBoxSelectedItemText_TextChanged from treating the
				// load as an edit, writing it back and marking the file changed. Using the
				// property would also rerun SetMenuEnables.
				if (EditMode)
				{
					bupEditMode = true;
					editMode = false;
				}
				this.textBoxSelectedItemText.Text = selectedItem.Text;
				this.textBoxSelectedItemText.Select(0, 0);
				this.textBoxSelectedItemDescription.Text = selectedItem.Description;
				this.textBoxSelectedItemDescription.Select(0, 0);
				editMode = bupEditMode;

				// アイコンのセット
				this.pictureBox1.Image = (Bitmap) Properties.Resources.ResourceManager.GetObject(selectedItem.TypeOfSystem.SystemType);
				toolTip1.SetToolTip(pictureBox1, selectedItem.TypeOfSystem.Description);

				// コンボボックスのセット
				this.comboBoxSelectedItemType.SelectedIndex = (int) selectedItem.TypeOfSystem.Tag;
				
				
				// 関連項目の取得
				if (selectedItem.RelatedTags == null)
				{
					// Related entries are computed once and cached on the entry. Code that changes
					// entries sets RelatedTags to null on all of them so this recomputes. The scan
					// tests every other loaded entry with IsRelated.
					List<TaggedItem> relatedTags = new List<TaggedItem>();
					foreach (TaggedItem ti in loadedItems)
					{
						if (! ti.Equals(selectedItem))
						{
							if (selectedItem.IsRelated(ti))
							{
								relatedTags.Add(ti);
							}
						}
					}
					selectedItem.RelatedTags = relatedTags.ToArray();
				}
				
				// 関連項目の定義
				flowLayoutPanel1.Controls.Clear();
				// Builds one panel per related entry. An entry with a picture gets a clickable
				// framed thumbnail sized to the picture, with its description as tooltip and a
				// placeholder text when that is empty. Other entries get the category icon plus a
				// link label carrying the entry. Both lead back to that entry.
				foreach (TaggedItem rti in selectedItem.RelatedTags)
				{
					Panel panel = new Panel();
					PictureBox pb = new PictureBox();
					if (rti.Image != null)
					{
						pb.SizeMode = PictureBoxSizeMode.Zoom;
						pb.Size = new Size(rti.Image.Width, rti.Image.Height);
						pb.BackColor = Color.White;
						this.SetPictureBoxImage(pb, rti.Image, rti.NoTaggedText, false);
						if (rti.NoTaggedDescription.Length == 0)
						{
							toolTip1.SetToolTip(pb, "(説明がありません)");
						}
						else
						{
							toolTip1.SetToolTip(pb, rti.NoTaggedDescription);
						}
						panel.Controls.Add(pb);
						pb.Tag = rti;
						pb.Cursor = Cursors.Hand;
						pb.Click += new EventHandler(relatedItemPicture_Click);
						panel.Size = new Size(pb.Width, pb.Height);
					}
					else
					{
						pb.SizeMode = PictureBoxSizeMode.AutoSize;
						pb.Image = (Bitmap) Properties.Resources.ResourceManager.GetObject(rti.TypeOfSystem.SystemType);
						toolTip1.SetToolTip(pb, rti.TypeOfSystem.Description);
						panel.Controls.Add(pb);
						pb.Location = new Point(0, 0);
						pb.Tag = rti;
						pb.Click += new EventHandler(this.relatedItemPicture_Click);
						pb.Cursor = Cursors.Hand;

						LinkLabel linkLabel = new LinkLabel();
						rti.SetTextToLinkLabel(linkLabel);
						linkLabel.AutoSize = true;
						linkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabelSelectedItem_LinkClicked);
						panel.Controls.Add(linkLabel);
						linkLabel.Location = new Point(pb.Right + 2, 0);
						linkLabel.ActiveLinkColor = Color.Blue;
						linkLabel.BackColor = Color.White;
						linkLabel.LinkBehavior = LinkBehavior.HoverUnderline;
						linkLabel.LinkColor = Color.Black;
						linkLabel.VisitedLinkColor = Color.Black;

						panel.Size = new Size(linkLabel.Right, pb.Height);
					}
					flowLayoutPanel1.Controls.Add(panel);
				}
				
				// The large picture is drawn with the swing-in animation of SetPictureBoxImage;
				// related thumbnails are drawn without it.
				this.SetPictureBoxImage(this.pictureBoxImage, selectedItem.Image, selectedItem.NoTaggedText, true);
			}
		}
		
		/// <summary>
		/// 年表モードタブの更新
		/// </summary>
		private void RefreshYearsTab()
		{
			// Rebuilds the timeline tab from scratch. It adds one bordered panel per entry whose
			// category SystemType is "date", in loadedItems order, each holding the entry's text
			// and its related entries.
			this.Cursor = Cursors.WaitCursor;
			
			flowLayoutYears.SuspendLayout();
			flowLayoutYears.Controls.Clear();
			
			Bitmap mSmall = Properties.Resources.m_small;
			
			// 背景色自動生成ルーチン
			Random rnd = new Random(1977);
			// With the fixed seed above, the random colours come out the same on each rebuild,
			// because one random colour is drawn per period even when a listed colour is used. The
			// first 18 periods take the listed pastel colours in order. Later periods take each
			// channel from 150 to 254, since Next(105) returns 0 to 104.
			const int variation = 105;
			List<Color> colors = new List<Color>();
			colors.Add(Color.FromArgb(200, 250, 200));
			colors.Add(Color.FromArgb(250, 250, 200));
			colors.Add(Color.FromArgb(200, 250, 250));
			colors.Add(Color.FromArgb(250, 200, 200));
			colors.Add(Color.FromArgb(200, 200, 250));
			colors.Add(Color.FromArgb(250, 200, 250));
			colors.Add(Color.FromArgb(200, 220, 200));
			colors.Add(Color.FromArgb(220, 220, 200));
			colors.Add(Color.FromArgb(200, 220, 220));
			colors.Add(Color.FromArgb(220, 200, 200));
			colors.Add(Color.FromArgb(200, 200, 220));
			colors.Add(Color.FromArgb(220, 200, 220));
			colors.Add(Color.FromArgb(180, 200, 180));
			colors.Add(Color.FromArgb(200, 200, 180));
			colors.Add(Color.FromArgb(180, 200, 200));
			colors.Add(Color.FromArgb(200, 180, 180));
			colors.Add(Color.FromArgb(180, 180, 200));
			colors.Add(Color.FromArgb(200, 180, 200));
			int bgi = 0;
			
			// 年の定義
			foreach (TaggedItem ti in this.loadedItems)
			{
				// The comparison ignores case, so only entries whose category maps to "date"
				// become periods; all other entries appear only as related items inside them.
				if (ti.TypeOfSystem.SystemType.ToLower() == "date")
				{
					Color c = Color.FromArgb(150 + rnd.Next(variation), 150 + rnd.Next(variation), 150 + rnd.Next(variation));
					if (bgi <= colors.Count - 1)
					{
						c = colors[bgi++];
					}
					
					FlowLayoutPanel panel = new FlowLayoutPanel();
					panel.AutoScroll = false;
					panel.AutoSizeMode = AutoSizeMode.GrowOnly;
					panel.AutoSize = true;
					panel.BorderStyle = BorderStyle.FixedSingle;
					panel.BackColor = c;
					// Panels are 50 pixels narrower than the container; flowLayoutYears_Resize
					// applies the same width and minimum size again when the container changes
					// size.
					panel.Width = flowLayoutYears.Width - 50;
					panel.MouseClick += new MouseEventHandler(panelYear_MouseClick);
					panel.Tag = ti;
					
					Label label = new Label();
					label.AutoSize = true;
					label.Text = ti.NoTaggedText;
					label.Font = new Font(label.Font.FontFamily, 12, FontStyle.Bold);
					panel.Controls.Add(label);
					// Centres the label vertically in the panel's current height; the 50 pixel
					// minimum height is applied just after.
					label.Location = new Point(20, (panel.Height - label.Height) / 2);
					
					panel.MinimumSize = new Size(flowLayoutYears.Width - 50, 50);
					
					// 関連項目の定義
					if (ti.RelatedTags == null)
					{
						// Uses the same lazy related-entry cache as SelectedItem, so a period
						// shown in both places shares one computed list.
						List<TaggedItem> list = new List<TaggedItem>();
						foreach (TaggedItem tiw in this.loadedItems)
						{
							if (! tiw.Equals(ti))
							{
								if (ti.IsRelated(tiw))
								{
									list.Add(tiw);
								}
							}
						}
						ti.RelatedTags = list.ToArray();
					}

					foreach (TaggedItem rti in ti.RelatedTags)
					{
						// Uses the same layout as the detail pane's related panels, tinted with
						// the period's colour.
						Panel panelSmall = new Panel();
						panelSmall.BackColor = panel.BackColor;
						
						PictureBox pb = new PictureBox();
						pb.BackColor = panelSmall.BackColor;
						
						if (rti.Image != null)
						{
							pb.SizeMode = PictureBoxSizeMode.Zoom;
							pb.Size = new Size(rti.Image.Width, rti.Image.Height);
							
							this.SetPictureBoxImage(pb, rti.Image, rti.NoTaggedText, false);
							if (rti.NoTaggedDescription.Length == 0)
							{
								toolTip1.SetToolTip(pb, "(説明がありません)");
							}
							else
							{
								toolTip1.SetToolTip(pb, rti.NoTaggedDescription);
							}
							panelSmall.Controls.Add(pb);
							pb.Tag = rti;
							pb.Cursor = Cursors.Hand;
							pb.Click += new EventHandler(relatedItemPicture_Click);
							panelSmall.Size = new Size(pb.Width, pb.Height);
						}
						else
						{
							pb.SizeMode = PictureBoxSizeMode.AutoSize;
							pb.Image = (Bitmap) Properties.Resources.ResourceManager.GetObject(rti.TypeOfSystem.SystemType);
							toolTip1.SetToolTip(pb, rti.TypeOfSystem.Description);
							panelSmall.Controls.Add(pb);
							pb.Location = new Point(0, 0);
							pb.Tag = rti;
							pb.Click += new EventHandler(this.relatedItemPicture_Click);
							pb.Cursor = Cursors.Hand;
	
							LinkLabel linkLabel = new LinkLabel();
							rti.SetTextToLinkLabel(linkLabel);
							linkLabel.AutoSize = true;
							linkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabelSelectedItem_LinkClicked);
							panelSmall.Controls.Add(linkLabel);
							linkLabel.Location = new Point(pb.Right + 2, 0);
							linkLabel.ActiveLinkColor = Color.Blue;
							linkLabel.BackColor = panelSmall.BackColor;
							linkLabel.LinkBehavior = LinkBehavior.HoverUnderline;
							linkLabel.LinkColor = Color.Black;
							linkLabel.VisitedLinkColor = Color.Black;
	
							panelSmall.Size = new Size(linkLabel.Right, pb.Height);
						}
						
						panel.Controls.Add(panelSmall);
					}
					flowLayoutYears.Controls.Add(panel);
					
					// Pumps pending messages after each period, so the window repaints during a
					// long build; other queued events can also run mid-build.
					Application.DoEvents();
				} // if
			} // foreach
			
			// Layout was suspended so that each added panel does not trigger its own relayout;
			// resuming performs it once.
			flowLayoutYears.ResumeLayout(true);
			
			this.Cursor = Cursors.Default;
		}
		
		/// <summary>
		/// 年項目をクリックしたときの操作
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void panelYear_MouseClick(object sender, MouseEventArgs e)
		{
			// Left clicks do nothing. A right click opens the timeline context menu for that
			// period, storing the period's entry in the menu's Tag and in the add command's Tag,
			// and naming the period in the add command's text.
			FlowLayoutPanel panel = sender as FlowLayoutPanel;
			
			if (e.Button == MouseButtons.Left)
			{
				return;
			}
			if (e.Button == MouseButtons.Right)
			{
				// メニューの表示
				contextMenuStripYears.Tag = panel.Tag;
				TaggedItem ti = contextMenuStripYears.Tag as TaggedItem;
				ToolStripMenuItem_Memory_Add_InThisYear.Text = string.Format("{0} を思い出す(&A)...", ti.NoTaggedText);
				ToolStripMenuItem_Memory_Add_InThisYear.Tag = ti;
				contextMenuStripYears.Show(panel, e.X, e.Y);
			}
		}
		
		private void ToolStripMenuItem_Memory_Add_InThisYear_Click(object sender, EventArgs e)
		{
			// The period is passed as the third TaggedItem constructor argument. It is the full
			// text of the period entry, or only the last decomposed part's text when that part's
			// Type is "L".
			TaggedItem ti = ToolStripMenuItem_Memory_Add_InThisYear.Tag as TaggedItem;
			string year = ti.NoTaggedText;
			if (ti.DecomposedText[ti.DecomposedText.Length - 1].Type == "L")
			{
				year = ti.DecomposedText[ti.DecomposedText.Length - 1].Text;
			}
			
			// 追加ウィンドウの表示
			FormAddMemory formAddMemory = new FormAddMemory();
			// The dialog's combo lists definitions in array order, so its SelectedIndex maps
			// straight back into systemDefines.
			SystemDefine.SetToComboBox(this.systemDefines, formAddMemory.comboBoxAddItemType);
			formAddMemory.comboBoxAddItemType.SelectedIndex = 0;

			// 思い出の追加
			if (formAddMemory.ShowDialog(this) == DialogResult.OK)
			{
				SystemDefine sd = this.systemDefines[formAddMemory.comboBoxAddItemType.SelectedIndex];
				string addText = formAddMemory.textBoxAddItems.Text;
				
				// 項目リストを作成
				List<TaggedItem> currentItems = new List<TaggedItem>();
				currentItems.AddRange(loadedItems); // 現在のアイテムリスト
				// Keys have the form "[Type] Text", for example "[P] teacher". A dialog line whose
				// key already exists is skipped. Repeated lines within one paste are also caught,
				// because each new key is added as soon as it is created.
				Hashtable hashListLoadedTags = new Hashtable();  // 同一アイテムチェック用ハッシュテーブル (key: 文字列 value: TaggedItemオブジェクト)
				foreach (TaggedItem ti2 in loadedItems)
				{
					string key = string.Format("[{0}] {1}", ti2.Type, ti2.Text);
					hashListLoadedTags.Add(key, ti2);
				}
				
				// Splits on CRLF or LF and drops empty pieces, so "a\r\n\r\nb" yields "a" and "b".
				// Each line becomes one entry of the chosen category, and its list row is appended
				// at the same time to keep rows and array aligned.
				foreach (string strName in addText.Split(new string[]{"\r\n", "\n"}, StringSplitOptions.RemoveEmptyEntries))
				{
					string key = string.Format("[{0}] {1}", sd.Text, strName);
					if (! hashListLoadedTags.Contains(key))
					{
						TaggedItem newTI = new TaggedItem(strName, sd.Text, year, this.systemDefines);
						hashListLoadedTags.Add(key, newTI);
						currentItems.Add(newTI);
						listBoxLoadedData.Items.Add(string.Format("[{0}] {1}", newTI.Type, newTI.NoTaggedText)); 
					}
				}
				// 現在のアイテムリストを更新
				loadedItems = currentItems.ToArray();
				
				// 各アイテムのタグをリフレッシュ
				for (int i = 0; i < loadedItems.Length; i ++)
				{
					// New entries can relate to existing ones, so every cached related list is
					// discarded; Tag is renumbered so that it still equals the array index.
					loadedItems[i].RelatedTags = null;
					loadedItems[i].Tag = i;
				}
				
				// Selecting the last row runs listBoxLoadedData_SelectedIndexChanged and shows the
				// newest entry. When no line was new, the entry that was already last is selected.
				listBoxLoadedData.SelectedIndex = listBoxLoadedData.Items.Count - 1;
				
				this.IsEditing = true;
				this.RefreshSystemDefineButtonIcons();
				this.RefreshListBoxSearched();
				
				// The timeline is rebuilt at once because this command is reached from that tab's
				// context menu.
				this.RefreshYearsTab();
			}

		}
		
		private void flowLayoutYears_Resize(object sender, EventArgs e)
		{
			// Keeps each period panel 50 pixels narrower than the container as it resizes;
			// children that are not FlowLayoutPanels are skipped.
			this.Cursor = Cursors.WaitCursor;
			this.flowLayoutYears.SuspendLayout();
			foreach (Control c in flowLayoutYears.Controls)
			{
				FlowLayoutPanel p = c as FlowLayoutPanel;
				if (p != null)
				{
					p.Width = flowLayoutYears.Width - 50;
					p.MinimumSize = new Size(flowLayoutYears.Width - 50, 50);
				}
			}
			this.flowLayoutYears.ResumeLayout(true);
			this.Cursor = Cursors.Default;
		}

		private void ToolStripMenuItem_Memory_AddItem_InThisYear_DropDownOpening(object sender, EventArgs e)
		{
			// 該当する既存の思い出をドロップダウンに定義
			foreach (ToolStripMenuItem menuSystemDefine in ToolStripMenuItem_Memory_AddItem_InThisYear.DropDownItems)
			{
				// The nested lists are built only when the menu opens, so they show the current
				// entries: under each category, one item per entry whose Type equals that
				// category's Text.
				SystemDefine defineItem = (SystemDefine) menuSystemDefine.Tag;
				menuSystemDefine.DropDownItems.Clear();
				foreach (TaggedItem ti in loadedItems)
				{
					if (ti.Type == defineItem.Text)
					{
						menuSystemDefine.DropDownItems.Add(
							ti.NoTaggedText,
							(Bitmap) Properties.Resources.ResourceManager.GetObject(defineItem.SystemType));
					}
				}
			}
		}
		
		protected override void Dispose(bool disposing)
		{
			// Disposes the components container, which owns the tooltips, timer and context menus
			// created with it.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Builds the control tree: a tab control with list, photo and timeline pages, the main
		/// menu, the context menus, the file dialogs and the event wiring used by the handlers in
		/// this class. Only the settings above the first separator of each menu, the shortcut keys
		/// and the initially disabled or hidden items matter to the logic.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.splitContainer2 = new System.Windows.Forms.SplitContainer();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
			this.pictureBoxHistoryMenu = new System.Windows.Forms.PictureBox();
			this.textBoxSearch = new System.Windows.Forms.TextBox();
			this.pictureBoxForward = new System.Windows.Forms.PictureBox();
			this.pictureBoxBack = new System.Windows.Forms.PictureBox();
			this.listBoxLoadedData = new System.Windows.Forms.ListBox();
			this.listBoxSearchResult = new System.Windows.Forms.ListBox();
			this.pictureBoxZoom = new System.Windows.Forms.PictureBox();
			this.splitContainer3 = new System.Windows.Forms.SplitContainer();
			this.pictureBoxImage = new System.Windows.Forms.PictureBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.buttonEditMode = new System.Windows.Forms.Button();
			this.linkLabelGoogle = new System.Windows.Forms.LinkLabel();
			this.linkLabelWikipediaGet = new System.Windows.Forms.LinkLabel();
			this.linkLabelWikipedia = new System.Windows.Forms.LinkLabel();
			this.comboBoxSelectedItemType = new System.Windows.Forms.ComboBox();
			this.textBoxSelectedItemText = new System.Windows.Forms.TextBox();
			this.linkLabelSelectedItem = new System.Windows.Forms.LinkLabel();
			this.splitContainer4 = new System.Windows.Forms.SplitContainer();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.linkLabelDescription = new System.Windows.Forms.LinkLabel();
			this.textBoxSelectedItemDescription = new System.Windows.Forms.TextBox();
			this.tabPagePhoto = new System.Windows.Forms.TabPage();
			this.flowLayoutPanelPhoto = new System.Windows.Forms.FlowLayoutPanel();
			this.tabPageYears = new System.Windows.Forms.TabPage();
			this.flowLayoutYears = new System.Windows.Forms.FlowLayoutPanel();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.contextMenuStripHistory = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.ToolStripMenuItem_File = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem_File_New = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem_FileOpen = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripMenuItem_File_Save = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem_File_SaveAs = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripMenuItem_File_Import = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripMenuItem_File_LockPassword = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem_File_UnlockPassword = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripMenuItem_File_Quit = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem_Memory = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem_Memory_AddMemory = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripMenuItem_Memory_Delete = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripMenuItem_Memory_EditMode = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripMenuItem_Memory_SetImage = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem_Memory_RemoveImage = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem_TextBox_SelectAll = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripMenuItem_Memory_Order = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem_Memory_Order_Up = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem_Memory_Order_Down = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripMenuItem_Memory_AddSchools = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem_Go = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem_Go_Back = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem_Go_Forward = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripMenuItem_Go_Wikipedia = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem_Go_WikipediaGet = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem_Go_Google = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem_Help = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem_Help_Update = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripMenuItem_Help_Language = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem_Help_Language_Japanese = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem_Help_Language_English = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripMenuItem_Help_About = new System.Windows.Forms.ToolStripMenuItem();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.openFileDialog2 = new System.Windows.Forms.OpenFileDialog();
			this.contextMenuStripSystemDefineButton = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.ToolStripMenuItem_SystemDefineButton_BeOnlyThisOn = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem_SystemDefineButton_BeOnlyThisOff = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripMenuItem_SystemDefineButton_ShowAll = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem_SystemDefineButton_InvisibleAll = new System.Windows.Forms.ToolStripMenuItem();
			this.openFileDialogForImage = new System.Windows.Forms.OpenFileDialog();
			this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
			this.contextMenuStripImage = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.ToolStripMenuItem_Memory_OpenFolderImageBe = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripMenuItem_Memory_SetImage_2 = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem_Memory_RemoveImage_2 = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuStripYears = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.ToolStripMenuItem_Memory_Add_InThisYear = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem_Memory_AddItem_InThisYear = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.tabControl1.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.splitContainer2.Panel1.SuspendLayout();
			this.splitContainer2.Panel2.SuspendLayout();
			this.splitContainer2.SuspendLayout();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxHistoryMenu)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxForward)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxBack)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxZoom)).BeginInit();
			this.splitContainer3.Panel1.SuspendLayout();
			this.splitContainer3.Panel2.SuspendLayout();
			this.splitContainer3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.splitContainer4.Panel1.SuspendLayout();
			this.splitContainer4.Panel2.SuspendLayout();
			this.splitContainer4.SuspendLayout();
			this.tabPagePhoto.SuspendLayout();
			this.tabPageYears.SuspendLayout();
			this.menuStrip1.SuspendLayout();
			this.contextMenuStripSystemDefineButton.SuspendLayout();
			this.contextMenuStripImage.SuspendLayout();
			this.contextMenuStripYears.SuspendLayout();
			this.SuspendLayout();
			// tabControl1
			this.tabControl1.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Controls.Add(this.tabPagePhoto);
			this.tabControl1.Controls.Add(this.tabPageYears);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tabControl1.HotTrack = true;
			this.tabControl1.Location = new System.Drawing.Point(0, 24);
			this.tabControl1.Multiline = true;
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(980, 500);
			this.tabControl1.TabIndex = 1;
			this.tabControl1.TabStop = false;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// tabPage3
			this.tabPage3.Controls.Add(this.splitContainer2);
			this.tabPage3.Location = new System.Drawing.Point(4, 24);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(972, 472);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "思い出一覧";
			this.tabPage3.UseVisualStyleBackColor = true;
			// splitContainer2
			this.splitContainer2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainer2.Location = new System.Drawing.Point(0, 0);
			this.splitContainer2.Name = "splitContainer2";
			this.splitContainer2.Panel1.BackColor = System.Drawing.Color.White;
			this.splitContainer2.Panel1.Controls.Add(this.splitContainer1);
			this.splitContainer2.Panel2.BackColor = System.Drawing.Color.White;
			this.splitContainer2.Panel2.Controls.Add(this.pictureBoxZoom);
			this.splitContainer2.Panel2.Controls.Add(this.splitContainer3);
			this.splitContainer2.Size = new System.Drawing.Size(972, 472);
			this.splitContainer2.SplitterDistance = 371;
			this.splitContainer2.TabIndex = 0;
			// splitContainer1
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.splitContainer1.Panel1.Controls.Add(this.flowLayoutPanel2);
			this.splitContainer1.Panel1.Controls.Add(this.pictureBoxHistoryMenu);
			this.splitContainer1.Panel1.Controls.Add(this.textBoxSearch);
			this.splitContainer1.Panel1.Controls.Add(this.pictureBoxForward);
			this.splitContainer1.Panel1.Controls.Add(this.pictureBoxBack);
			this.splitContainer1.Panel2.Controls.Add(this.listBoxLoadedData);
			this.splitContainer1.Panel2.Controls.Add(this.listBoxSearchResult);
			this.splitContainer1.Size = new System.Drawing.Size(369, 470);
			this.splitContainer1.SplitterDistance = 122;
			this.splitContainer1.TabIndex = 7;
			// flowLayoutPanel2
			this.flowLayoutPanel2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.flowLayoutPanel2.AutoScroll = true;
			this.flowLayoutPanel2.Location = new System.Drawing.Point(1, 55);
			this.flowLayoutPanel2.Name = "flowLayoutPanel2";
			this.flowLayoutPanel2.Size = new System.Drawing.Size(368, 65);
			this.flowLayoutPanel2.TabIndex = 1;
			this.flowLayoutPanel2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.flowLayoutPanel2_MouseUp);
			// pictureBoxHistoryMenu
			this.pictureBoxHistoryMenu.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxHistoryMenu.Image")));
			this.pictureBoxHistoryMenu.Location = new System.Drawing.Point(66, 8);
			this.pictureBoxHistoryMenu.Name = "pictureBoxHistoryMenu";
			this.pictureBoxHistoryMenu.Size = new System.Drawing.Size(18, 14);
			this.pictureBoxHistoryMenu.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBoxHistoryMenu.TabIndex = 6;
			this.pictureBoxHistoryMenu.TabStop = false;
			this.pictureBoxHistoryMenu.Click += new System.EventHandler(this.pictureBoxHistoryMenu_Click);
			// textBoxSearch
			this.textBoxSearch.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.textBoxSearch.BackColor = System.Drawing.Color.White;
			this.textBoxSearch.Font = new System.Drawing.Font("Tahoma", 11F);
			this.textBoxSearch.ForeColor = System.Drawing.Color.DarkGray;
			this.textBoxSearch.Location = new System.Drawing.Point(1, 28);
			this.textBoxSearch.Name = "textBoxSearch";
			this.textBoxSearch.Size = new System.Drawing.Size(368, 25);
			this.textBoxSearch.TabIndex = 0;
			this.textBoxSearch.Text = "思い出のキーワードを入力して絞り込みます...";
			this.textBoxSearch.Enter += new System.EventHandler(this.textBoxSearch_Enter);
			this.textBoxSearch.Leave += new System.EventHandler(this.textBoxSearch_Leave);
			this.textBoxSearch.TextChanged += new System.EventHandler(this.textBoxSearch_TextChanged);
			// pictureBoxForward
			this.pictureBoxForward.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxForward.Image")));
			this.pictureBoxForward.Location = new System.Drawing.Point(35, 3);
			this.pictureBoxForward.Name = "pictureBoxForward";
			this.pictureBoxForward.Size = new System.Drawing.Size(25, 25);
			this.pictureBoxForward.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBoxForward.TabIndex = 5;
			this.pictureBoxForward.TabStop = false;
			this.pictureBoxForward.Click += new System.EventHandler(this.pictureBoxForward_Click);
			// pictureBoxBack
			this.pictureBoxBack.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxBack.Image")));
			this.pictureBoxBack.Location = new System.Drawing.Point(4, 3);
			this.pictureBoxBack.Name = "pictureBoxBack";
			this.pictureBoxBack.Size = new System.Drawing.Size(25, 25);
			this.pictureBoxBack.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBoxBack.TabIndex = 5;
			this.pictureBoxBack.TabStop = false;
			this.pictureBoxBack.Click += new System.EventHandler(this.pictureBoxBack_Click);
			// listBoxLoadedData
			this.listBoxLoadedData.BackColor = System.Drawing.Color.White;
			this.listBoxLoadedData.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listBoxLoadedData.Font = new System.Drawing.Font("Tahoma", 11F);
			this.listBoxLoadedData.ForeColor = System.Drawing.Color.Black;
			this.listBoxLoadedData.FormattingEnabled = true;
			this.listBoxLoadedData.ItemHeight = 18;
			this.listBoxLoadedData.Location = new System.Drawing.Point(0, 0);
			this.listBoxLoadedData.Name = "listBoxLoadedData";
			this.listBoxLoadedData.Size = new System.Drawing.Size(369, 328);
			this.listBoxLoadedData.TabIndex = 2;
			this.listBoxLoadedData.SelectedIndexChanged += new System.EventHandler(this.listBoxLoadedData_SelectedIndexChanged);
			// listBoxSearchResult
			this.listBoxSearchResult.BackColor = System.Drawing.Color.Honeydew;
			this.listBoxSearchResult.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listBoxSearchResult.Font = new System.Drawing.Font("Tahoma", 11F);
			this.listBoxSearchResult.ForeColor = System.Drawing.Color.Black;
			this.listBoxSearchResult.FormattingEnabled = true;
			this.listBoxSearchResult.ItemHeight = 18;
			this.listBoxSearchResult.Location = new System.Drawing.Point(0, 0);
			this.listBoxSearchResult.Name = "listBoxSearchResult";
			this.listBoxSearchResult.Size = new System.Drawing.Size(369, 328);
			this.listBoxSearchResult.TabIndex = 2;
			this.listBoxSearchResult.SelectedIndexChanged += new System.EventHandler(this.listBoxSearchResult_SelectedIndexChanged);
			// pictureBoxZoom
			this.pictureBoxZoom.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.pictureBoxZoom.Location = new System.Drawing.Point(45, 95);
			this.pictureBoxZoom.Name = "pictureBoxZoom";
			this.pictureBoxZoom.Size = new System.Drawing.Size(380, 359);
			this.pictureBoxZoom.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictureBoxZoom.TabIndex = 7;
			this.pictureBoxZoom.TabStop = false;
			this.pictureBoxZoom.Visible = false;
			// splitContainer3
			this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer3.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainer3.IsSplitterFixed = true;
			this.splitContainer3.Location = new System.Drawing.Point(0, 0);
			this.splitContainer3.Name = "splitContainer3";
			this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.splitContainer3.Panel1.Controls.Add(this.pictureBoxImage);
			this.splitContainer3.Panel1.Controls.Add(this.pictureBox1);
			this.splitContainer3.Panel1.Controls.Add(this.buttonEditMode);
			this.splitContainer3.Panel1.Controls.Add(this.linkLabelGoogle);
			this.splitContainer3.Panel1.Controls.Add(this.linkLabelWikipediaGet);
			this.splitContainer3.Panel1.Controls.Add(this.linkLabelWikipedia);
			this.splitContainer3.Panel1.Controls.Add(this.comboBoxSelectedItemType);
			this.splitContainer3.Panel1.Controls.Add(this.textBoxSelectedItemText);
			this.splitContainer3.Panel1.Controls.Add(this.linkLabelSelectedItem);
			this.splitContainer3.Panel2.Controls.Add(this.splitContainer4);
			this.splitContainer3.Size = new System.Drawing.Size(595, 470);
			this.splitContainer3.SplitterDistance = 119;
			this.splitContainer3.TabIndex = 0;
			// pictureBoxImage
			this.pictureBoxImage.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.pictureBoxImage.BackColor = System.Drawing.Color.White;
			this.pictureBoxImage.Image = me.jp.Properties.Resources.no_image;
			this.pictureBoxImage.Location = new System.Drawing.Point(431, 8);
			this.pictureBoxImage.Name = "pictureBoxImage";
			this.pictureBoxImage.Size = new System.Drawing.Size(165, 109);
			this.pictureBoxImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictureBoxImage.TabIndex = 6;
			this.pictureBoxImage.TabStop = false;
			this.pictureBoxImage.MouseLeave += new System.EventHandler(this.pictureBoxImage_MouseLeave);
			this.pictureBoxImage.MouseHover += new System.EventHandler(this.pictureBoxImage_MouseHover);
			this.pictureBoxImage.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxImage_MouseUp);
			// pictureBox1
			this.pictureBox1.BackColor = System.Drawing.Color.White;
			this.pictureBox1.Location = new System.Drawing.Point(6, 49);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(30, 30);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 4;
			this.pictureBox1.TabStop = false;
			// buttonEditMode
			this.buttonEditMode.BackColor = System.Drawing.Color.White;
			this.buttonEditMode.FlatAppearance.BorderColor = System.Drawing.Color.Black;
			this.buttonEditMode.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonEditMode.Image = me.jp.Properties.Resources.edit;
			this.buttonEditMode.Location = new System.Drawing.Point(6, 8);
			this.buttonEditMode.Name = "buttonEditMode";
			this.buttonEditMode.Size = new System.Drawing.Size(38, 33);
			this.buttonEditMode.TabIndex = 0;
			this.buttonEditMode.UseVisualStyleBackColor = false;
			this.buttonEditMode.Click += new System.EventHandler(this.buttonEditMode_Click);
			// linkLabelGoogle
			this.linkLabelGoogle.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.linkLabelGoogle.AutoSize = true;
			this.linkLabelGoogle.LinkArea = new System.Windows.Forms.LinkArea(0, 15);
			this.linkLabelGoogle.Location = new System.Drawing.Point(169, 95);
			this.linkLabelGoogle.Name = "linkLabelGoogle";
			this.linkLabelGoogle.Size = new System.Drawing.Size(64, 17);
			this.linkLabelGoogle.TabIndex = 5;
			this.linkLabelGoogle.TabStop = true;
			this.linkLabelGoogle.Text = ">> Google...";
			this.linkLabelGoogle.UseCompatibleTextRendering = true;
			this.linkLabelGoogle.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelGoogle_LinkClicked);
			// linkLabelWikipediaGet
			this.linkLabelWikipediaGet.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.linkLabelWikipediaGet.AutoSize = true;
			this.linkLabelWikipediaGet.LinkArea = new System.Windows.Forms.LinkArea(0, 15);
			this.linkLabelWikipediaGet.Location = new System.Drawing.Point(106, 95);
			this.linkLabelWikipediaGet.Name = "linkLabelWikipediaGet";
			this.linkLabelWikipediaGet.Size = new System.Drawing.Size(60, 17);
			this.linkLabelWikipediaGet.TabIndex = 4;
			this.linkLabelWikipediaGet.TabStop = true;
			this.linkLabelWikipediaGet.Text = "[インポート]";
			this.linkLabelWikipediaGet.UseCompatibleTextRendering = true;
			this.linkLabelWikipediaGet.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelWikipediaGet_LinkClicked);
			// linkLabelWikipedia
			this.linkLabelWikipedia.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.linkLabelWikipedia.AutoSize = true;
			this.linkLabelWikipedia.LinkArea = new System.Windows.Forms.LinkArea(0, 15);
			this.linkLabelWikipedia.Location = new System.Drawing.Point(32, 95);
			this.linkLabelWikipedia.Name = "linkLabelWikipedia";
			this.linkLabelWikipedia.Size = new System.Drawing.Size(75, 12);
			this.linkLabelWikipedia.TabIndex = 3;
			this.linkLabelWikipedia.TabStop = true;
			this.linkLabelWikipedia.Text = ">> Wikipedia...";
			this.linkLabelWikipedia.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelWikipedia_LinkClicked);
			// comboBoxSelectedItemType
			this.comboBoxSelectedItemType.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.comboBoxSelectedItemType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSelectedItemType.Font = new System.Drawing.Font("Tahoma", 15.75F);
			this.comboBoxSelectedItemType.FormattingEnabled = true;
			this.comboBoxSelectedItemType.Location = new System.Drawing.Point(50, 8);
			this.comboBoxSelectedItemType.Name = "comboBoxSelectedItemType";
			this.comboBoxSelectedItemType.Size = new System.Drawing.Size(375, 33);
			this.comboBoxSelectedItemType.TabIndex = 1;
			this.comboBoxSelectedItemType.Visible = false;
			this.comboBoxSelectedItemType.SelectedIndexChanged += new System.EventHandler(this.comboBoxSelectedItemType_SelectedIndexChanged);
			// textBoxSelectedItemText
			this.textBoxSelectedItemText.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.textBoxSelectedItemText.BackColor = System.Drawing.Color.LightYellow;
			this.textBoxSelectedItemText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBoxSelectedItemText.Font = new System.Drawing.Font("Tahoma", 20F);
			this.textBoxSelectedItemText.ForeColor = System.Drawing.Color.Black;
			this.textBoxSelectedItemText.Location = new System.Drawing.Point(39, 44);
			this.textBoxSelectedItemText.Name = "textBoxSelectedItemText";
			this.textBoxSelectedItemText.Size = new System.Drawing.Size(386, 40);
			this.textBoxSelectedItemText.TabIndex = 2;
			this.textBoxSelectedItemText.Visible = false;
			this.textBoxSelectedItemText.TextChanged += new System.EventHandler(this.textBoxSelectedItemText_TextChanged);
			// linkLabelSelectedItem
			this.linkLabelSelectedItem.ActiveLinkColor = System.Drawing.Color.Blue;
			this.linkLabelSelectedItem.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.linkLabelSelectedItem.AutoEllipsis = true;
			this.linkLabelSelectedItem.BackColor = System.Drawing.Color.White;
			this.linkLabelSelectedItem.Font = new System.Drawing.Font("Tahoma", 18F);
			this.linkLabelSelectedItem.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.linkLabelSelectedItem.LinkColor = System.Drawing.Color.Black;
			this.linkLabelSelectedItem.Location = new System.Drawing.Point(39, 44);
			this.linkLabelSelectedItem.Name = "linkLabelSelectedItem";
			this.linkLabelSelectedItem.Size = new System.Drawing.Size(418, 40);
			this.linkLabelSelectedItem.TabIndex = 0;
			this.linkLabelSelectedItem.VisitedLinkColor = System.Drawing.Color.Black;
			this.linkLabelSelectedItem.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelSelectedItem_LinkClicked);
			// splitContainer4
			this.splitContainer4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer4.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainer4.Location = new System.Drawing.Point(0, 0);
			this.splitContainer4.Name = "splitContainer4";
			this.splitContainer4.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.splitContainer4.Panel1.Controls.Add(this.flowLayoutPanel1);
			this.splitContainer4.Panel2.Controls.Add(this.linkLabelDescription);
			this.splitContainer4.Panel2.Controls.Add(this.textBoxSelectedItemDescription);
			this.splitContainer4.Size = new System.Drawing.Size(595, 347);
			this.splitContainer4.SplitterDistance = 95;
			this.splitContainer4.TabIndex = 8;
			// flowLayoutPanel1
			this.flowLayoutPanel1.AutoScroll = true;
			this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Size = new System.Drawing.Size(595, 95);
			this.flowLayoutPanel1.TabIndex = 0;
			// linkLabelDescription
			this.linkLabelDescription.AutoEllipsis = true;
			this.linkLabelDescription.BackColor = System.Drawing.Color.White;
			this.linkLabelDescription.Dock = System.Windows.Forms.DockStyle.Fill;
			this.linkLabelDescription.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.linkLabelDescription.Location = new System.Drawing.Point(0, 0);
			this.linkLabelDescription.Name = "linkLabelDescription";
			this.linkLabelDescription.Size = new System.Drawing.Size(595, 248);
			this.linkLabelDescription.TabIndex = 0;
			this.linkLabelDescription.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelSelectedItem_LinkClicked);
			// textBoxSelectedItemDescription
			this.textBoxSelectedItemDescription.BackColor = System.Drawing.Color.LightYellow;
			this.textBoxSelectedItemDescription.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBoxSelectedItemDescription.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBoxSelectedItemDescription.Font = new System.Drawing.Font("Tahoma", 15.75F);
			this.textBoxSelectedItemDescription.Location = new System.Drawing.Point(0, 0);
			this.textBoxSelectedItemDescription.Multiline = true;
			this.textBoxSelectedItemDescription.Name = "textBoxSelectedItemDescription";
			this.textBoxSelectedItemDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxSelectedItemDescription.Size = new System.Drawing.Size(595, 248);
			this.textBoxSelectedItemDescription.TabIndex = 7;
			this.textBoxSelectedItemDescription.Visible = false;
			this.textBoxSelectedItemDescription.TextChanged += new System.EventHandler(this.textBoxSelectedItemText_TextChanged);
			// tabPagePhoto
			this.tabPagePhoto.BackColor = System.Drawing.SystemColors.Control;
			this.tabPagePhoto.Controls.Add(this.flowLayoutPanelPhoto);
			this.tabPagePhoto.Location = new System.Drawing.Point(4, 24);
			this.tabPagePhoto.Name = "tabPagePhoto";
			this.tabPagePhoto.Size = new System.Drawing.Size(972, 472);
			this.tabPagePhoto.TabIndex = 3;
			this.tabPagePhoto.Text = "写真一覧";
			this.tabPagePhoto.UseVisualStyleBackColor = true;
			// flowLayoutPanelPhoto
			this.flowLayoutPanelPhoto.AutoScroll = true;
			this.flowLayoutPanelPhoto.BackColor = System.Drawing.Color.White;
			this.flowLayoutPanelPhoto.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.flowLayoutPanelPhoto.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flowLayoutPanelPhoto.Location = new System.Drawing.Point(0, 0);
			this.flowLayoutPanelPhoto.Name = "flowLayoutPanelPhoto";
			this.flowLayoutPanelPhoto.Size = new System.Drawing.Size(972, 472);
			this.flowLayoutPanelPhoto.TabIndex = 2;
			// tabPageYears
			this.tabPageYears.Controls.Add(this.flowLayoutYears);
			this.tabPageYears.Location = new System.Drawing.Point(4, 24);
			this.tabPageYears.Name = "tabPageYears";
			this.tabPageYears.Size = new System.Drawing.Size(972, 472);
			this.tabPageYears.TabIndex = 4;
			this.tabPageYears.Text = "年表モード";
			this.tabPageYears.UseVisualStyleBackColor = true;
			// flowLayoutYears
			this.flowLayoutYears.AutoScroll = true;
			this.flowLayoutYears.BackColor = System.Drawing.Color.White;
			this.flowLayoutYears.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.flowLayoutYears.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flowLayoutYears.Location = new System.Drawing.Point(0, 0);
			this.flowLayoutYears.Name = "flowLayoutYears";
			this.flowLayoutYears.Size = new System.Drawing.Size(972, 472);
			this.flowLayoutYears.TabIndex = 2;
			this.flowLayoutYears.Resize += new System.EventHandler(this.flowLayoutYears_Resize);
			// contextMenuStripHistory
			this.contextMenuStripHistory.Name = "contextMenuStripHistory";
			this.contextMenuStripHistory.Size = new System.Drawing.Size(61, 4);
			// timer1
			this.timer1.Interval = 2000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// menuStrip1
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.ToolStripMenuItem_File,
				this.ToolStripMenuItem_Memory,
				this.ToolStripMenuItem_Go,
				this.ToolStripMenuItem_Help});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(980, 24);
			this.menuStrip1.TabIndex = 0;
			this.menuStrip1.Text = "menuStrip1";
			// ToolStripMenuItem_File
			this.ToolStripMenuItem_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.ToolStripMenuItem_File_New,
				this.ToolStripMenuItem_FileOpen,
				this.toolStripSeparator,
				this.ToolStripMenuItem_File_Save,
				this.ToolStripMenuItem_File_SaveAs,
				this.toolStripSeparator1,
				this.ToolStripMenuItem_File_Import,
				this.toolStripSeparator9,
				this.ToolStripMenuItem_File_LockPassword,
				this.ToolStripMenuItem_File_UnlockPassword,
				this.toolStripSeparator3,
				this.ToolStripMenuItem_File_Quit});
			this.ToolStripMenuItem_File.Name = "ToolStripMenuItem_File";
			this.ToolStripMenuItem_File.Size = new System.Drawing.Size(69, 20);
			this.ToolStripMenuItem_File.Text = "ファイル(&F)";
			// ToolStripMenuItem_File_New
			this.ToolStripMenuItem_File_New.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripMenuItem_File_New.Image")));
			this.ToolStripMenuItem_File_New.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ToolStripMenuItem_File_New.Name = "ToolStripMenuItem_File_New";
			this.ToolStripMenuItem_File_New.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N;
			this.ToolStripMenuItem_File_New.Size = new System.Drawing.Size(226, 22);
			this.ToolStripMenuItem_File_New.Text = "新規作成(&N)";
			this.ToolStripMenuItem_File_New.Click += new System.EventHandler(this.ToolStripMenuItem_File_New_Click);
			// ToolStripMenuItem_FileOpen
			this.ToolStripMenuItem_FileOpen.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripMenuItem_FileOpen.Image")));
			this.ToolStripMenuItem_FileOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ToolStripMenuItem_FileOpen.Name = "ToolStripMenuItem_FileOpen";
			this.ToolStripMenuItem_FileOpen.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O;
			this.ToolStripMenuItem_FileOpen.Size = new System.Drawing.Size(226, 22);
			this.ToolStripMenuItem_FileOpen.Text = "開く(&O)...";
			this.ToolStripMenuItem_FileOpen.Click += new System.EventHandler(this.ToolStripMenuItem_File_Open_Click);
			// toolStripSeparator
			this.toolStripSeparator.Name = "toolStripSeparator";
			this.toolStripSeparator.Size = new System.Drawing.Size(223, 6);
			// ToolStripMenuItem_File_Save
			this.ToolStripMenuItem_File_Save.Enabled = false;
			this.ToolStripMenuItem_File_Save.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripMenuItem_File_Save.Image")));
			this.ToolStripMenuItem_File_Save.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ToolStripMenuItem_File_Save.Name = "ToolStripMenuItem_File_Save";
			this.ToolStripMenuItem_File_Save.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S;
			this.ToolStripMenuItem_File_Save.Size = new System.Drawing.Size(226, 22);
			this.ToolStripMenuItem_File_Save.Text = "上書き保存(&S)";
			this.ToolStripMenuItem_File_Save.Click += new System.EventHandler(this.ToolStripMenuItem_File_Save_Click);
			// ToolStripMenuItem_File_SaveAs
			this.ToolStripMenuItem_File_SaveAs.Name = "ToolStripMenuItem_File_SaveAs";
			this.ToolStripMenuItem_File_SaveAs.Size = new System.Drawing.Size(226, 22);
			this.ToolStripMenuItem_File_SaveAs.Text = "名前を付けて保存(&A)...";
			this.ToolStripMenuItem_File_SaveAs.Click += new System.EventHandler(this.ToolStripMenuItem_File_SaveAs_Click);
			// toolStripSeparator1
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(223, 6);
			// ToolStripMenuItem_File_Import
			this.ToolStripMenuItem_File_Import.Name = "ToolStripMenuItem_File_Import";
			this.ToolStripMenuItem_File_Import.Size = new System.Drawing.Size(226, 22);
			this.ToolStripMenuItem_File_Import.Text = "他のファイルをインポート(&I)...";
			this.ToolStripMenuItem_File_Import.Click += new System.EventHandler(this.ToolStripMenuItem_File_Import_Click);
			// toolStripSeparator9
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			this.toolStripSeparator9.Size = new System.Drawing.Size(223, 6);
			// ToolStripMenuItem_File_LockPassword
			this.ToolStripMenuItem_File_LockPassword.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripMenuItem_File_LockPassword.Image")));
			this.ToolStripMenuItem_File_LockPassword.Name = "ToolStripMenuItem_File_LockPassword";
			this.ToolStripMenuItem_File_LockPassword.Size = new System.Drawing.Size(226, 22);
			this.ToolStripMenuItem_File_LockPassword.Text = "ファイルをパスワードでロック(&L)...";
			this.ToolStripMenuItem_File_LockPassword.Click += new System.EventHandler(this.ToolStripMenuItem_File_LockPassword_Click);
			// ToolStripMenuItem_File_UnlockPassword
			this.ToolStripMenuItem_File_UnlockPassword.Enabled = false;
			this.ToolStripMenuItem_File_UnlockPassword.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripMenuItem_File_UnlockPassword.Image")));
			this.ToolStripMenuItem_File_UnlockPassword.Name = "ToolStripMenuItem_File_UnlockPassword";
			this.ToolStripMenuItem_File_UnlockPassword.Size = new System.Drawing.Size(226, 22);
			this.ToolStripMenuItem_File_UnlockPassword.Text = "パスワードロックを解除(&U)...";
			this.ToolStripMenuItem_File_UnlockPassword.Click += new System.EventHandler(this.ToolStripMenuItem_File_UnlockPassword_Click);
			// toolStripSeparator3
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(223, 6);
			// ToolStripMenuItem_File_Quit
			this.ToolStripMenuItem_File_Quit.Name = "ToolStripMenuItem_File_Quit";
			this.ToolStripMenuItem_File_Quit.Size = new System.Drawing.Size(226, 22);
			this.ToolStripMenuItem_File_Quit.Text = "終了(&X)";
			this.ToolStripMenuItem_File_Quit.Click += new System.EventHandler(this.ToolStripMenuItem_File_Quit_Click);
			// ToolStripMenuItem_Memory
			this.ToolStripMenuItem_Memory.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.ToolStripMenuItem_Memory_AddMemory,
				this.toolStripSeparator7,
				this.ToolStripMenuItem_Memory_Delete,
				this.toolStripSeparator5,
				this.ToolStripMenuItem_Memory_EditMode,
				this.toolStripSeparator10,
				this.ToolStripMenuItem_Memory_SetImage,
				this.ToolStripMenuItem_Memory_RemoveImage,
				this.ToolStripMenuItem_TextBox_SelectAll,
				this.toolStripSeparator13,
				this.ToolStripMenuItem_Memory_Order,
				this.toolStripSeparator14,
				this.ToolStripMenuItem_Memory_AddSchools});
			this.ToolStripMenuItem_Memory.Name = "ToolStripMenuItem_Memory";
			this.ToolStripMenuItem_Memory.Size = new System.Drawing.Size(72, 20);
			this.ToolStripMenuItem_Memory.Text = "思い出(&M)";
			// ToolStripMenuItem_Memory_AddMemory
			this.ToolStripMenuItem_Memory_AddMemory.Name = "ToolStripMenuItem_Memory_AddMemory";
			this.ToolStripMenuItem_Memory_AddMemory.ShortcutKeys = System.Windows.Forms.Keys.F5;
			this.ToolStripMenuItem_Memory_AddMemory.Size = new System.Drawing.Size(300, 22);
			this.ToolStripMenuItem_Memory_AddMemory.Text = "思い出す(&A)...";
			this.ToolStripMenuItem_Memory_AddMemory.Click += new System.EventHandler(this.ToolStripMenuItem_Memory_AddMemory_Click);
			// toolStripSeparator7
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(297, 6);
			this.toolStripSeparator7.Visible = false;
			// ToolStripMenuItem_Memory_Delete
			this.ToolStripMenuItem_Memory_Delete.Enabled = false;
			this.ToolStripMenuItem_Memory_Delete.Name = "ToolStripMenuItem_Memory_Delete";
			this.ToolStripMenuItem_Memory_Delete.Size = new System.Drawing.Size(300, 22);
			this.ToolStripMenuItem_Memory_Delete.Text = "忘れる(&D)";
			this.ToolStripMenuItem_Memory_Delete.Visible = false;
			this.ToolStripMenuItem_Memory_Delete.Click += new System.EventHandler(this.ToolStripMenuItem_Memory_Delete_Click);
			// toolStripSeparator5
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(297, 6);
			// ToolStripMenuItem_Memory_EditMode
			this.ToolStripMenuItem_Memory_EditMode.Image = me.jp.Properties.Resources.edit;
			this.ToolStripMenuItem_Memory_EditMode.Name = "ToolStripMenuItem_Memory_EditMode";
			this.ToolStripMenuItem_Memory_EditMode.ShortcutKeys = System.Windows.Forms.Keys.F2;
			this.ToolStripMenuItem_Memory_EditMode.Size = new System.Drawing.Size(300, 22);
			this.ToolStripMenuItem_Memory_EditMode.Text = "思い出の編集モード(&E)";
			this.ToolStripMenuItem_Memory_EditMode.Click += new System.EventHandler(this.ToolStripMenuItem_Memory_EditMode_Click);
			// toolStripSeparator10
			this.toolStripSeparator10.Name = "toolStripSeparator10";
			this.toolStripSeparator10.Size = new System.Drawing.Size(297, 6);
			// ToolStripMenuItem_Memory_SetImage
			this.ToolStripMenuItem_Memory_SetImage.Image = me.jp.Properties.Resources.button_photo;
			this.ToolStripMenuItem_Memory_SetImage.Name = "ToolStripMenuItem_Memory_SetImage";
			this.ToolStripMenuItem_Memory_SetImage.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P;
			this.ToolStripMenuItem_Memory_SetImage.Size = new System.Drawing.Size(300, 22);
			this.ToolStripMenuItem_Memory_SetImage.Text = "写真の設定(&I)...";
			this.ToolStripMenuItem_Memory_SetImage.Click += new System.EventHandler(this.ToolStripMenuItem_Memory_SetImage_Click);
			// ToolStripMenuItem_Memory_RemoveImage
			this.ToolStripMenuItem_Memory_RemoveImage.Name = "ToolStripMenuItem_Memory_RemoveImage";
			this.ToolStripMenuItem_Memory_RemoveImage.Size = new System.Drawing.Size(300, 22);
			this.ToolStripMenuItem_Memory_RemoveImage.Text = "写真のクリア(&C)";
			this.ToolStripMenuItem_Memory_RemoveImage.Click += new System.EventHandler(this.ToolStripMenuItem_Memory_RemoveImage_Click);
			// ToolStripMenuItem_TextBox_SelectAll
			this.ToolStripMenuItem_TextBox_SelectAll.Name = "ToolStripMenuItem_TextBox_SelectAll";
			this.ToolStripMenuItem_TextBox_SelectAll.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A;
			this.ToolStripMenuItem_TextBox_SelectAll.Size = new System.Drawing.Size(300, 22);
			this.ToolStripMenuItem_TextBox_SelectAll.Text = "アクティブなテキストボックスですべて選択";
			this.ToolStripMenuItem_TextBox_SelectAll.Visible = false;
			this.ToolStripMenuItem_TextBox_SelectAll.Click += new System.EventHandler(this.ToolStripMenuItem_TextBox_SelectAll_Click);
			// toolStripSeparator13
			this.toolStripSeparator13.Name = "toolStripSeparator13";
			this.toolStripSeparator13.Size = new System.Drawing.Size(297, 6);
			// ToolStripMenuItem_Memory_Order
			this.ToolStripMenuItem_Memory_Order.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.ToolStripMenuItem_Memory_Order_Up,
				this.ToolStripMenuItem_Memory_Order_Down});
			this.ToolStripMenuItem_Memory_Order.Name = "ToolStripMenuItem_Memory_Order";
			this.ToolStripMenuItem_Memory_Order.Size = new System.Drawing.Size(300, 22);
			this.ToolStripMenuItem_Memory_Order.Text = "順序(&O)";
			// ToolStripMenuItem_Memory_Order_Up
			this.ToolStripMenuItem_Memory_Order_Up.Image = me.jp.Properties.Resources.move_up;
			this.ToolStripMenuItem_Memory_Order_Up.Name = "ToolStripMenuItem_Memory_Order_Up";
			this.ToolStripMenuItem_Memory_Order_Up.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Up;
			this.ToolStripMenuItem_Memory_Order_Up.Size = new System.Drawing.Size(202, 22);
			this.ToolStripMenuItem_Memory_Order_Up.Text = "上に移動(&U)";
			this.ToolStripMenuItem_Memory_Order_Up.Click += new System.EventHandler(this.ToolStripMenuItem_Memory_Order_Up_Click);
			// ToolStripMenuItem_Memory_Order_Down
			this.ToolStripMenuItem_Memory_Order_Down.Image = me.jp.Properties.Resources.move_down;
			this.ToolStripMenuItem_Memory_Order_Down.Name = "ToolStripMenuItem_Memory_Order_Down";
			this.ToolStripMenuItem_Memory_Order_Down.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Down;
			this.ToolStripMenuItem_Memory_Order_Down.Size = new System.Drawing.Size(202, 22);
			this.ToolStripMenuItem_Memory_Order_Down.Text = "下に移動(&D)";
			this.ToolStripMenuItem_Memory_Order_Down.Click += new System.EventHandler(this.ToolStripMenuItem_Memory_Order_Down_Click);
			// toolStripSeparator14
			this.toolStripSeparator14.Name = "toolStripSeparator14";
			this.toolStripSeparator14.Size = new System.Drawing.Size(297, 6);
			// ToolStripMenuItem_Memory_AddSchools
			this.ToolStripMenuItem_Memory_AddSchools.Image = me.jp.Properties.Resources.button_school;
			this.ToolStripMenuItem_Memory_AddSchools.Name = "ToolStripMenuItem_Memory_AddSchools";
			this.ToolStripMenuItem_Memory_AddSchools.Size = new System.Drawing.Size(300, 22);
			this.ToolStripMenuItem_Memory_AddSchools.Text = "時代のまとめ追加ウィザード(&S)...";
			this.ToolStripMenuItem_Memory_AddSchools.Click += new System.EventHandler(this.ToolStripMenuItem_Memory_AddSchools_Click);
			// ToolStripMenuItem_Go
			this.ToolStripMenuItem_Go.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.ToolStripMenuItem_Go_Back,
				this.ToolStripMenuItem_Go_Forward,
				this.toolStripSeparator6,
				this.ToolStripMenuItem_Go_Wikipedia,
				this.ToolStripMenuItem_Go_WikipediaGet,
				this.ToolStripMenuItem_Go_Google});
			this.ToolStripMenuItem_Go.Name = "ToolStripMenuItem_Go";
			this.ToolStripMenuItem_Go.Size = new System.Drawing.Size(61, 20);
			this.ToolStripMenuItem_Go.Text = "移動(&G)";
			// ToolStripMenuItem_Go_Back
			this.ToolStripMenuItem_Go_Back.Enabled = false;
			this.ToolStripMenuItem_Go_Back.Image = me.jp.Properties.Resources.back;
			this.ToolStripMenuItem_Go_Back.Name = "ToolStripMenuItem_Go_Back";
			this.ToolStripMenuItem_Go_Back.ShortcutKeys = System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.Left;
			this.ToolStripMenuItem_Go_Back.Size = new System.Drawing.Size(305, 22);
			this.ToolStripMenuItem_Go_Back.Text = "前に戻る(&B)";
			this.ToolStripMenuItem_Go_Back.Click += new System.EventHandler(this.ToolStripMenuItem_Go_Back_Click);
			// ToolStripMenuItem_Go_Forward
			this.ToolStripMenuItem_Go_Forward.Enabled = false;
			this.ToolStripMenuItem_Go_Forward.Image = me.jp.Properties.Resources.forward;
			this.ToolStripMenuItem_Go_Forward.Name = "ToolStripMenuItem_Go_Forward";
			this.ToolStripMenuItem_Go_Forward.ShortcutKeys = System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.Right;
			this.ToolStripMenuItem_Go_Forward.Size = new System.Drawing.Size(305, 22);
			this.ToolStripMenuItem_Go_Forward.Text = "次に進む(&F)";
			this.ToolStripMenuItem_Go_Forward.Click += new System.EventHandler(this.ToolStripMenuItem_Go_Forward_Click);
			// toolStripSeparator6
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(302, 6);
			// ToolStripMenuItem_Go_Wikipedia
			this.ToolStripMenuItem_Go_Wikipedia.Enabled = false;
			this.ToolStripMenuItem_Go_Wikipedia.Name = "ToolStripMenuItem_Go_Wikipedia";
			this.ToolStripMenuItem_Go_Wikipedia.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.W;
			this.ToolStripMenuItem_Go_Wikipedia.Size = new System.Drawing.Size(305, 22);
			this.ToolStripMenuItem_Go_Wikipedia.Text = "Wikipedia 検索(&W)...";
			this.ToolStripMenuItem_Go_Wikipedia.Click += new System.EventHandler(this.ToolStripMenuItem_Go_Wikipedia_Click);
			// ToolStripMenuItem_Go_WikipediaGet
			this.ToolStripMenuItem_Go_WikipediaGet.Enabled = false;
			this.ToolStripMenuItem_Go_WikipediaGet.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.ToolStripMenuItem_Go_WikipediaGet.Name = "ToolStripMenuItem_Go_WikipediaGet";
			this.ToolStripMenuItem_Go_WikipediaGet.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.I;
			this.ToolStripMenuItem_Go_WikipediaGet.Size = new System.Drawing.Size(305, 22);
			this.ToolStripMenuItem_Go_WikipediaGet.Text = "Wikipediaの記述をインポートする(Beta)";
			this.ToolStripMenuItem_Go_WikipediaGet.Click += new System.EventHandler(this.ToolStripMenuItem_Go_WikipediaGet_Click);
			// ToolStripMenuItem_Go_Google
			this.ToolStripMenuItem_Go_Google.Enabled = false;
			this.ToolStripMenuItem_Go_Google.Name = "ToolStripMenuItem_Go_Google";
			this.ToolStripMenuItem_Go_Google.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.G;
			this.ToolStripMenuItem_Go_Google.Size = new System.Drawing.Size(305, 22);
			this.ToolStripMenuItem_Go_Google.Text = "Google 検索(&G)...";
			this.ToolStripMenuItem_Go_Google.Click += new System.EventHandler(this.ToolStripMenuItem_Go_Google_Click);
			// ToolStripMenuItem_Help
			this.ToolStripMenuItem_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.ToolStripMenuItem_Help_Update,
				this.toolStripSeparator2,
				this.ToolStripMenuItem_Help_Language,
				this.toolStripSeparator4,
				this.ToolStripMenuItem_Help_About});
			this.ToolStripMenuItem_Help.Name = "ToolStripMenuItem_Help";
			this.ToolStripMenuItem_Help.Size = new System.Drawing.Size(66, 20);
			this.ToolStripMenuItem_Help.Text = "ヘルプ(&H)";
			// ToolStripMenuItem_Help_Update
			this.ToolStripMenuItem_Help_Update.Name = "ToolStripMenuItem_Help_Update";
			this.ToolStripMenuItem_Help_Update.Size = new System.Drawing.Size(177, 22);
			this.ToolStripMenuItem_Help_Update.Text = "ソフトウェア更新(&S)...";
			this.ToolStripMenuItem_Help_Update.Click += new System.EventHandler(this.ToolStripMenuItem_Help_Update_Click);
			// toolStripSeparator2
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(174, 6);
			// ToolStripMenuItem_Help_Language
			this.ToolStripMenuItem_Help_Language.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.ToolStripMenuItem_Help_Language_Japanese,
				this.ToolStripMenuItem_Help_Language_English});
			this.ToolStripMenuItem_Help_Language.Name = "ToolStripMenuItem_Help_Language";
			this.ToolStripMenuItem_Help_Language.Size = new System.Drawing.Size(177, 22);
			this.ToolStripMenuItem_Help_Language.Text = "Language(&L)";
			this.ToolStripMenuItem_Help_Language.Visible = false;
			// ToolStripMenuItem_Help_Language_Japanese
			this.ToolStripMenuItem_Help_Language_Japanese.Name = "ToolStripMenuItem_Help_Language_Japanese";
			this.ToolStripMenuItem_Help_Language_Japanese.Size = new System.Drawing.Size(139, 22);
			this.ToolStripMenuItem_Help_Language_Japanese.Text = "Japanese(&J)";
			// ToolStripMenuItem_Help_Language_English
			this.ToolStripMenuItem_Help_Language_English.Name = "ToolStripMenuItem_Help_Language_English";
			this.ToolStripMenuItem_Help_Language_English.Size = new System.Drawing.Size(139, 22);
			this.ToolStripMenuItem_Help_Language_English.Text = "English(&E)";
			// toolStripSeparator4
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(174, 6);
			this.toolStripSeparator4.Visible = false;
			// ToolStripMenuItem_Help_About
			this.ToolStripMenuItem_Help_About.Name = "ToolStripMenuItem_Help_About";
			this.ToolStripMenuItem_Help_About.Size = new System.Drawing.Size(177, 22);
			this.ToolStripMenuItem_Help_About.Text = "バージョン情報(&A)...";
			this.ToolStripMenuItem_Help_About.Click += new System.EventHandler(this.ToolStripMenuItem_Help_About_Click);
			// openFileDialog1
			this.openFileDialog1.DefaultExt = "mind";
			this.openFileDialog1.Filter = "zalrarenファイル(*.myn)|*.myn;*.mind|All files (*.*)|*.*";
			this.openFileDialog1.SupportMultiDottedExtensions = true;
			// saveFileDialog1
			this.saveFileDialog1.DefaultExt = "mind";
			this.saveFileDialog1.Filter = "zalrarenファイル(*.myn)|*.myn;*.mind";
			this.saveFileDialog1.SupportMultiDottedExtensions = true;
			// openFileDialog2
			this.openFileDialog2.DefaultExt = "mind";
			this.openFileDialog2.Filter = "zalrarenファイル(*.myn)|*.myn;*.mind|All files (*.*)|*.*";
			this.openFileDialog2.SupportMultiDottedExtensions = true;
			// contextMenuStripSystemDefineButton
			this.contextMenuStripSystemDefineButton.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.ToolStripMenuItem_SystemDefineButton_BeOnlyThisOn,
				this.ToolStripMenuItem_SystemDefineButton_BeOnlyThisOff,
				this.toolStripSeparator8,
				this.ToolStripMenuItem_SystemDefineButton_ShowAll,
				this.ToolStripMenuItem_SystemDefineButton_InvisibleAll});
			this.contextMenuStripSystemDefineButton.Name = "contextMenuStripSystemDefineButton";
			this.contextMenuStripSystemDefineButton.Size = new System.Drawing.Size(180, 98);
			// ToolStripMenuItem_SystemDefineButton_BeOnlyThisOn
			this.ToolStripMenuItem_SystemDefineButton_BeOnlyThisOn.Name = "ToolStripMenuItem_SystemDefineButton_BeOnlyThisOn";
			this.ToolStripMenuItem_SystemDefineButton_BeOnlyThisOn.Size = new System.Drawing.Size(179, 22);
			this.ToolStripMenuItem_SystemDefineButton_BeOnlyThisOn.Text = "この種類だけ表示(&A)";
			this.ToolStripMenuItem_SystemDefineButton_BeOnlyThisOn.Click += new System.EventHandler(this.ToolStripMenuItem_SystemDefineButton_BeOnlyThisOn_Click);
			// ToolStripMenuItem_SystemDefineButton_BeOnlyThisOff
			this.ToolStripMenuItem_SystemDefineButton_BeOnlyThisOff.Name = "ToolStripMenuItem_SystemDefineButton_BeOnlyThisOff";
			this.ToolStripMenuItem_SystemDefineButton_BeOnlyThisOff.Size = new System.Drawing.Size(179, 22);
			this.ToolStripMenuItem_SystemDefineButton_BeOnlyThisOff.Text = "この種類を非表示(&D)";
			this.ToolStripMenuItem_SystemDefineButton_BeOnlyThisOff.Click += new System.EventHandler(this.ToolStripMenuItem_SystemDefineButton_BeOnlyThisOff_Click);
			// toolStripSeparator8
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			this.toolStripSeparator8.Size = new System.Drawing.Size(176, 6);
			// ToolStripMenuItem_SystemDefineButton_ShowAll
			this.ToolStripMenuItem_SystemDefineButton_ShowAll.Name = "ToolStripMenuItem_SystemDefineButton_ShowAll";
			this.ToolStripMenuItem_SystemDefineButton_ShowAll.Size = new System.Drawing.Size(179, 22);
			this.ToolStripMenuItem_SystemDefineButton_ShowAll.Text = "すべて表示(&V)";
			this.ToolStripMenuItem_SystemDefineButton_ShowAll.Click += new System.EventHandler(this.ToolStripMenuItem_SystemDefineButton_ShowAll_Click);
			// ToolStripMenuItem_SystemDefineButton_InvisibleAll
			this.ToolStripMenuItem_SystemDefineButton_InvisibleAll.Name = "ToolStripMenuItem_SystemDefineButton_InvisibleAll";
			this.ToolStripMenuItem_SystemDefineButton_InvisibleAll.Size = new System.Drawing.Size(179, 22);
			this.ToolStripMenuItem_SystemDefineButton_InvisibleAll.Text = "すべて非表示(&I)";
			this.ToolStripMenuItem_SystemDefineButton_InvisibleAll.Click += new System.EventHandler(this.ToolStripMenuItem_SystemDefineButton_InvisibleAll_Click);
			// openFileDialogForImage
			this.openFileDialogForImage.Filter = "イメージファイル|*.bmp;*.ico;*.png;*.gif;*.jpeg;*.jpg|All files (*.*)|*.*";
			this.openFileDialogForImage.SupportMultiDottedExtensions = true;
			this.openFileDialogForImage.Title = "思い出に設定する写真を選択";
			// contextMenuStripImage
			this.contextMenuStripImage.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.ToolStripMenuItem_Memory_OpenFolderImageBe,
				this.toolStripSeparator11,
				this.ToolStripMenuItem_Memory_SetImage_2,
				this.ToolStripMenuItem_Memory_RemoveImage_2});
			this.contextMenuStripImage.Name = "contextMenuStripImage";
			this.contextMenuStripImage.Size = new System.Drawing.Size(199, 76);
			// ToolStripMenuItem_Memory_OpenFolderImageBe
			this.ToolStripMenuItem_Memory_OpenFolderImageBe.Name = "ToolStripMenuItem_Memory_OpenFolderImageBe";
			this.ToolStripMenuItem_Memory_OpenFolderImageBe.Size = new System.Drawing.Size(198, 22);
			this.ToolStripMenuItem_Memory_OpenFolderImageBe.Text = "この写真のフォルダを開く";
			this.ToolStripMenuItem_Memory_OpenFolderImageBe.Click += new System.EventHandler(this.ToolStripMenuItem_Memory_OpenFolderImageBe_Click);
			// toolStripSeparator11
			this.toolStripSeparator11.Name = "toolStripSeparator11";
			this.toolStripSeparator11.Size = new System.Drawing.Size(195, 6);
			// ToolStripMenuItem_Memory_SetImage_2
			this.ToolStripMenuItem_Memory_SetImage_2.Name = "ToolStripMenuItem_Memory_SetImage_2";
			this.ToolStripMenuItem_Memory_SetImage_2.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P;
			this.ToolStripMenuItem_Memory_SetImage_2.Size = new System.Drawing.Size(198, 22);
			this.ToolStripMenuItem_Memory_SetImage_2.Text = "写真の設定(&I)...";
			this.ToolStripMenuItem_Memory_SetImage_2.Click += new System.EventHandler(this.ToolStripMenuItem_Memory_SetImage_Click);
			// ToolStripMenuItem_Memory_RemoveImage_2
			this.ToolStripMenuItem_Memory_RemoveImage_2.Name = "ToolStripMenuItem_Memory_RemoveImage_2";
			this.ToolStripMenuItem_Memory_RemoveImage_2.Size = new System.Drawing.Size(198, 22);
			this.ToolStripMenuItem_Memory_RemoveImage_2.Text = "写真のクリア(&C)";
			this.ToolStripMenuItem_Memory_RemoveImage_2.Click += new System.EventHandler(this.ToolStripMenuItem_Memory_RemoveImage_Click);
			// contextMenuStripYears
			this.contextMenuStripYears.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.ToolStripMenuItem_Memory_Add_InThisYear,
				this.ToolStripMenuItem_Memory_AddItem_InThisYear,
				this.toolStripSeparator12,
				this.toolStripMenuItem2,
				this.toolStripMenuItem3});
			this.contextMenuStripYears.Name = "contextMenuStripYears";
			this.contextMenuStripYears.Size = new System.Drawing.Size(234, 98);
			// ToolStripMenuItem_Memory_Add_InThisYear
			this.ToolStripMenuItem_Memory_Add_InThisYear.Name = "ToolStripMenuItem_Memory_Add_InThisYear";
			this.ToolStripMenuItem_Memory_Add_InThisYear.Size = new System.Drawing.Size(233, 22);
			this.ToolStripMenuItem_Memory_Add_InThisYear.Text = "この年を思い出す(&A)...";
			this.ToolStripMenuItem_Memory_Add_InThisYear.Click += new System.EventHandler(this.ToolStripMenuItem_Memory_Add_InThisYear_Click);
			// ToolStripMenuItem_Memory_AddItem_InThisYear
			this.ToolStripMenuItem_Memory_AddItem_InThisYear.Name = "ToolStripMenuItem_Memory_AddItem_InThisYear";
			this.ToolStripMenuItem_Memory_AddItem_InThisYear.Size = new System.Drawing.Size(233, 22);
			this.ToolStripMenuItem_Memory_AddItem_InThisYear.Text = "既存の思い出をこの年に配置(&M)";
			this.ToolStripMenuItem_Memory_AddItem_InThisYear.Visible = false;
			this.ToolStripMenuItem_Memory_AddItem_InThisYear.DropDownOpening += new System.EventHandler(this.ToolStripMenuItem_Memory_AddItem_InThisYear_DropDownOpening);
			// toolStripSeparator12
			this.toolStripSeparator12.Name = "toolStripSeparator12";
			this.toolStripSeparator12.Size = new System.Drawing.Size(230, 6);
			this.toolStripSeparator12.Visible = false;
			// toolStripMenuItem2
			this.toolStripMenuItem2.Image = me.jp.Properties.Resources.button_photo;
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P;
			this.toolStripMenuItem2.Size = new System.Drawing.Size(233, 22);
			this.toolStripMenuItem2.Text = "写真の設定(&I)...";
			this.toolStripMenuItem2.Visible = false;
			// toolStripMenuItem3
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			this.toolStripMenuItem3.Size = new System.Drawing.Size(233, 22);
			this.toolStripMenuItem3.Text = "写真のクリア(&C)";
			this.toolStripMenuItem3.Visible = false;
			// FormMain
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(980, 524);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.menuStrip1);
			this.ForeColor = System.Drawing.Color.Black;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "FormMain";
			this.Text = "zalraren.jp";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
			this.Load += new System.EventHandler(this.FormMain_Load);
			this.tabControl1.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.splitContainer2.Panel1.ResumeLayout(false);
			this.splitContainer2.Panel2.ResumeLayout(false);
			this.splitContainer2.ResumeLayout(false);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel1.PerformLayout();
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxHistoryMenu)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxForward)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxBack)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxZoom)).EndInit();
			this.splitContainer3.Panel1.ResumeLayout(false);
			this.splitContainer3.Panel1.PerformLayout();
			this.splitContainer3.Panel2.ResumeLayout(false);
			this.splitContainer3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.splitContainer4.Panel1.ResumeLayout(false);
			this.splitContainer4.Panel2.ResumeLayout(false);
			this.splitContainer4.Panel2.PerformLayout();
			this.splitContainer4.ResumeLayout(false);
			this.tabPagePhoto.ResumeLayout(false);
			this.tabPageYears.ResumeLayout(false);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.contextMenuStripSystemDefineButton.ResumeLayout(false);
			this.contextMenuStripImage.ResumeLayout(false);
			this.contextMenuStripYears.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// メインフォーム
		/// </summary>
		public FormMain()
		{
			// Required for Windows Form Designer support
			InitializeComponent();
		}

		/// <summary>
		/// メインフォームが読み込まれたときの処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FormMain_Load(object sender, System.EventArgs e)
		{
			// このアプリケーションは ".mind" を開くことが出来るように拡張子に登録(ログオフ後に有効になる)
			Program.MakeAssociationRegistry();
			
			// Built-in categories, in the order they appear in the filter bar and type combo;
			// opening a file later replaces them with the definitions stored in that file.
			List<SystemDefine> list = new List<SystemDefine>();
			// 思い出に表示するアイコンの定義
			list.Add(new SystemDefine( "L", "define", "場所", "location" ));
			list.Add(new SystemDefine( "D", "define", "時代", "date" ));
			list.Add(new SystemDefine( "Y", "define", "年", "action" ));
			list.Add(new SystemDefine( "P", "define", "人物", "person" ));
			list.Add(new SystemDefine( "A", "define", "思い出", "action" ));
			list.Add(new SystemDefine( "W", "define", "Webサイト", "web" ));
			list.Add(new SystemDefine( "N", "define", "固有名詞", "noun" ));
			list.Add(new SystemDefine( "X", "define", "重大事件", "memory" ));
			list.Add(new SystemDefine( "URL", "define", "URL", "url" ));
			list.Add(new SystemDefine( "PATH", "define", "ファイル", "url" ));
			list.Add(new SystemDefine( "OFFICE", "define", "会社", "noun" ));
			list.Add(new SystemDefine( "WORK", "define", "仕事", "noun" ));
			// The setter renumbers Tags, resets the filters and fills the combo and the timeline
			// menu.
			this.SystemDefines = list.ToArray();
			
			this.IsEditing = false;
			
			// Hides the empty detail pane and disables per-entry commands before anything is
			// shown.
			this.SelectedItem = null;
			
			// Puts the placeholder back without running the search. RefreshListBoxSearched treats
			// this exact text as an empty query.
			isAvoidTextBoxSearch_TextChanged = true;
			this.textBoxSearch.Text = "思い出のキーワードを入力して絞り込みます...";
			isAvoidTextBoxSearch_TextChanged = false;
			
			// The window is shown before a file given on the command line is opened, so any
			// password or error dialog from OpenFile appears over a visible main window.
			this.Show();
			
			string[] args = Environment.GetCommandLineArgs();
			// Opens the file only when there is exactly one argument and it names an existing
			// file; other argument forms are not opened here.
			if (args.Length == 2 && File.Exists(args[1]))
			{
				this.RefreshSystemDefineButtonIcons();
				this.openFileDialog1.FileName = args[1];
				this.OpenFile(args[1]);
			}
			
			this.RefreshSystemDefineButtonIcons();
			
			this.RefreshListBoxSearched();
			
			this.listBoxLoadedData.Focus();
			
			// アップデート直後の起動
			if (args.Length > 2 && args[1].ToLower() == "/updatefinish")
			{
				// When the arguments are "/updatefinish" followed by a file name, that file,
				// resolved next to the executable, is deleted after a one-second pause. The text
				// that ToolStripMenuItem_Help_Update_Click wrote to history.txt is then shown, if
				// the file exists.
				string deleteExe = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), args[2]); // テンポラリファイル
				Thread.Sleep(1000);
				File.Delete(deleteExe);

				string strHistory = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "history.txt");
				if (File.Exists(strHistory))
				{
					string strHistoryLog = "";
					using (StreamReader sr = new StreamReader(strHistory))
					{
						strHistoryLog = sr.ReadToEnd();
					}
					
					FormHistory fh = new FormHistory();
					fh.textBoxHistory.Text = strHistoryLog;
					fh.textBoxHistory.Select(0, 0);
					fh.ShowDialog(this);
				}
			}
		}
		
		/// <summary>
		/// 思い出をクリックしたときの挙動
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void listBoxLoadedData_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Set while code rewrites or reselects list rows, so that the rebuild does not
				// rerun SelectedItem and disturb history.
				if (isAvoidListBoxLoadedData_SelectedIndexChanged)
				{
					return;
				}
				
				if (this.listBoxLoadedData.SelectedIndex == -1)
				{
					this.SelectedItem = null;
					return;
				}
				
				// Indexing loadedItems with the row index relies on rows and entries sharing
				// indices. Any exception is reported in a message box instead of ending the
				// program.
				this.SelectedItem = this.loadedItems[this.listBoxLoadedData.SelectedIndex];

			}
			catch(Exception ex)
			{
				MessageBox.Show("予期せぬエラーが発生しました。\r\n" + ex.ToString(), "予期せぬエラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		
		/// <summary>
		/// 関連項目をクリックしたときの挙動
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void relatedItemPicture_Click(object sender, System.EventArgs e)
		{
			// Thumbnails and icons carry their entry in Tag. The entry is located in loadedItems
			// with ItemBase.IndexOf and selected through the list, and the list tab is brought
			// forward when the click came from the photo or timeline tab.
			ItemBase itembase = ((PictureBox) sender).Tag as ItemBase;
			if (itembase == null)
			{
				return;
			}

			int index = ItemBase.IndexOf(this.loadedItems, itembase);
			if (index >= 0)
			{
				this.listBoxLoadedData.SelectedIndex = index;
				this.tabControl1.SelectedTab = this.tabPage3; // 思い出一覧へ
			}
		}
		
		/// <summary>
		/// 思い出切り替えボタンが押されたときの処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonEditMode_Click(object sender, System.EventArgs e)
		{
			EditMode = ! EditMode;
		}
		
		/// <summary>
		/// 検索窓の文字列が変化したときの挙動
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void textBoxSearch_TextChanged(object sender, EventArgs e)
		{
			// Suppressed while the Enter and Leave handlers swap the placeholder text in or out.
			if (isAvoidTextBoxSearch_TextChanged)
			{
				return;
			}
			
			this.RefreshListBoxSearched();
		}
		
		/// <summary>
		/// しばり込まれた思い出一覧を再表示
		/// </summary>
		public void RefreshListBoxSearched()
		{

			// Decides which list is visible. With every category on and no query, the full list
			// shows, the search list is emptied and its Tag is set to null, which the edit
			// handlers read as "not filtering". Otherwise the search list is rebuilt from the
			// matching rows.
			string text = textBoxSearch.Text.ToLower();
			
			if (text == "思い出のキーワードを入力して絞り込みます...")
			{
				text = "";
			}
			
			bool isShowAll = true;
			foreach (bool isDefineOn in this.systemDefinesOnFlags)
			{
				if (! isDefineOn)
				{
					isShowAll = false;
					break;
				}
			}
			
			if (isShowAll)
			{
				if (text.Length == 0 || text == "思い出のキーワードを入力して絞り込みます...".ToLower())
				{
					listBoxLoadedData.Visible = true;
					listBoxSearchResult.Visible = false;
					listBoxSearchResult.Items.Clear();
					listBoxSearchResult.Tag = null;
					
					return;
				}
			}
			
			listBoxSearchResult.Items.Clear();
			
			List<TaggedItem> list = new List<TaggedItem>();
			int selectedIndex = -1;
			// Walks the full list rows and loadedItems in step. A row is kept when its category's
			// filter is on and the lower-cased query occurs in the displayed row, the entry's Text
			// or its Description. For example, "kyoto" keeps "[L] Kyoto" and any entry that
			// mentions Kyoto in its description.
			for (int i = 0; i < listBoxLoadedData.Items.Count; i ++)
			{
				if (systemDefinesOnFlags[(int) this.loadedItems[i].TypeOfSystem.Tag])
				{
					if (text.Length == 0 || listBoxLoadedData.Items[i].ToString().ToLower().IndexOf(text) >= 0 || loadedItems[i].Text.ToLower().IndexOf(text) >= 0 || loadedItems[i].Description.ToLower().IndexOf(text) >= 0)
					{
						list.Add(loadedItems[i]);
						listBoxSearchResult.Items.Add(listBoxLoadedData.Items[i]);
						if (loadedItems[i].Equals(selectedItem))
						{
							// Remembers where the current entry lands so the selection survives
							// filtering; it stays -1 when that entry is filtered out.
							selectedIndex = listBoxSearchResult.Items.Count - 1;
						}
					}
				}
			}
			// The filtered entries are kept in Tag, aligned with the search rows. The edit
			// handlers find a search row by comparing each entry's Tag with the full-list index.
			listBoxSearchResult.Tag = list.ToArray();
			
			listBoxLoadedData.Visible = false;
			listBoxSearchResult.Visible = true;
			
			// Selecting here in code must not feed back into listBoxLoadedData or history.
			this.isAvoidListBoxSearchResult_SelectedIndexChanged = true;
			this.listBoxSearchResult.SelectedIndex = selectedIndex;
			this.isAvoidListBoxSearchResult_SelectedIndexChanged = false;
		}
		
		/// <summary>
		/// 思い出絞り込み一覧をクリックしたときの挙動
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void listBoxSearchResult_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Maps a search row back to the full list by finding the first full-list row with the
			// same display text and selecting it there, which then runs SelectedItem.
			if (this.isAvoidListBoxSearchResult_SelectedIndexChanged)
			{
				return;
			}
			
			// Clearing the search selection clears the detail pane but leaves the full list's
			// selection unchanged.
			if (this.listBoxSearchResult.SelectedIndex == -1)
			{
				this.SelectedItem = null;
				return;
			}

			for (int i = 0; i < listBoxLoadedData.Items.Count; i ++)
			{
				if (listBoxLoadedData.Items[i].Equals(this.listBoxSearchResult.SelectedItem))
				{
					this.listBoxLoadedData.SelectedIndex = i;
					return;
				}
			}
		}
		
		/// <summary>
		/// Wikipediaへのリンクをクリックしたときの挙動
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void linkLabelWikipedia_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (this.selectedItem != null)
			{
				string query = selectedItem.NoTaggedText;
				// The entry's plain text is URL-encoded into a Japanese Wikipedia article path and
				// handed to Process.Start, which opens the address with the system's default
				// handler.
				string url = "http://ja.wikipedia.org/wiki/" + HttpUtility.UrlEncode(query);
				Process.Start(url);
			}
		}
		
		/// <summary>
		/// Googleへのリンクをクリックしたときの挙動
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void linkLabelGoogle_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (this.selectedItem != null)
			{
				string query = selectedItem.NoTaggedText;
				// Same pattern for a Google search query; the hl=ja parameter asks for the
				// Japanese interface.
				string url = "http://www.google.com/search?hl=ja&q=" + HttpUtility.UrlEncode(query);
				Process.Start(url);
			}
		}
		
		/// <summary>
		/// Wikipediaから自動取得ボタンをクリックしたときの挙動
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void linkLabelWikipediaGet_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Downloads the entry's Wikipedia article and reduces it to plain text. The entry's
			// description is replaced with the article title, a line break and that text, and the
			// file is marked changed. A download failure shows a warning and leaves the entry
			// untouched.
			if (this.selectedItem != null)
			{
				string query = selectedItem.NoTaggedText;
				string url = "http://ja.wikipedia.org/wiki/" + HttpUtility.UrlEncode(query);
				string source = "";
				try
				{
					source = WebTool.GetHtml(url, Encoding.UTF8);
				}
				catch
				{
					MessageBox.Show("Wikipediaの取得に失敗しました。\r\nネットワーク接続、ファイアウォールの設定を確認してください。", "zalraren.jp - 私の記憶、私のすべて", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				
				// タイトルを取得
				int x = 0; int y = source.Length - 1;
				// ParseClip searches between x and y, both passed by reference. x is reset to 0
				// before the second call, so the body search starts from the top again.
				string title = WebTool.ParseClip(source, ref x, ref y, "<title>", "<title>", " - Wikipedia</title>");
				
				// 実際のコンテンツだけを取得
				x = 0;
				string wkContent = WebTool.ParseClip(source, ref x, ref y, "<div id=\"bodyContent\">", null, "<div class=\"printfooter\">");
				// The clipped fragment lacks its opening tag, so it is wrapped again to form a
				// single root element that XmlDocument can parse.
				wkContent = "<div id=\"bodyContent\">" + wkContent + "</div>";
				
				// タグを取り除く、かつURLを補正
				XmlDocument doc = new XmlDocument();
				// With no resolver, external DTDs and entities referenced by the page are not
				// fetched during parsing.
				doc.XmlResolver = null;
				StringBuilder buf = new StringBuilder();
				try
				{
					// Well-formed markup is flattened by GetNodeText. Anything XmlDocument rejects
					// falls back to removing each tag by regex and decoding character references,
					// so "<b>A&amp;B</b>" becomes "A&B".
					doc.LoadXml(wkContent);
					foreach (XmlNode node in doc.ChildNodes)
					{
						GetNodeText(node, buf);
					}
				}
				catch (XmlException)
				{
					// XMLとして読めないHTMLはタグを取り除き、文字参照を戻す
					buf.Append(HttpUtility.HtmlDecode(Regex.Replace(wkContent, "<[^>]*>", "")));
				}
				
				wkContent = buf.ToString();
				// Removes fixed navigation and edit-link strings that the page markup leaves in
				// the plain text.
				wkContent = wkContent.Replace("移動: ナビゲーション, 検索", "");
				wkContent = wkContent.Replace("[編集]", "");
				
				// 取り除いた部分を追記
				string result = string.Format("{0}\r\n{1}", title, wkContent);
				// Update is called with the unchanged text and type and the new description,
				// followed by the definitions; the description label and box are then refreshed
				// from the entry.
				this.selectedItem.Update(selectedItem.Text, selectedItem.Type, result, this.systemDefines);
				this.selectedItem.SetDescriptionToLinkLabel(linkLabelDescription);
				textBoxSelectedItemDescription.Text = selectedItem.Description;
				this.IsEditing = true;
			}
		}
		
		/// <summary>
		/// Depth-first walk that appends only Text nodes in document order. Element names,
		/// attributes, comments and CDATA sections add nothing, so
		/// "&lt;p&gt;a&lt;i&gt;b&lt;/i&gt;c&lt;/p&gt;" yields "abc".
		/// </summary>
		public void GetNodeText(XmlNode node, StringBuilder sb)
		{
			if (node.NodeType == XmlNodeType.Text) sb.Append(node.Value);
			if (node.HasChildNodes)
			{
				foreach (XmlNode child in node.ChildNodes)
				{
					GetNodeText(child, sb);
				}
			}
		}
		
		/// <summary>
		/// 思いだす材料をクリックしたときの挙動
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void linkLabelSelectedItem_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Links carry an ItemBase in LinkData. When its Type maps to a definition whose
			// SystemType is "url", its Text is opened with Process.Start and any failure is
			// ignored. Otherwise the matching loaded entry is selected and the list tab brought
			// forward.
			ItemBase itembase = e.Link.LinkData as ItemBase;
			if (itembase == null)
			{
				return;
			}
			
			if (SystemDefine.Find(systemDefines, itembase.Type).SystemType == "url")
			{
				// URLの場合はブラウザで開く
				try
				{
					Process.Start(itembase.Text);
				}
				catch
				{
				}
				return;
			}
			
			int index = ItemBase.IndexOf(this.loadedItems, itembase);
			if (index >= 0)
			{
				this.listBoxLoadedData.SelectedIndex = index;
				this.tabControl1.SelectedTab = this.tabPage3; // 思い出一覧へ
			}
		}

		/// <summary>
		/// 項目をテキストボックスから直接編集したときの挙動
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void textBoxSelectedItemText_TextChanged(object sender, EventArgs e)
		{
			// Shared by the title and description boxes. It acts only in edit mode and only when
			// either box differs from the entry, so the fill done by SelectedItem with editMode
			// off never counts as an edit.
			if (this.EditMode)
			{
				if (! selectedItem.Text.Equals(textBoxSelectedItemText.Text) || ! selectedItem.Description.Equals(textBoxSelectedItemDescription.Text))
				{
					selectedItem.Update(this.textBoxSelectedItemText.Text, this.selectedItem.Type, this.textBoxSelectedItemDescription.Text, this.systemDefines);
					this.IsEditing = true;
					int selectedIndex = this.listBoxLoadedData.SelectedIndex;
					selectedItem.SetTextToLinkLabel(this.linkLabelSelectedItem);
					selectedItem.SetDescriptionToLinkLabel(this.linkLabelDescription);
	
					// 編集した思い出が一覧と合致しなくなったら正しい位置に移動
					if (string.Format("[{0}] {1}", selectedItem.Type, selectedItem.NoTaggedText) != this.listBoxLoadedData.SelectedItem.ToString())
					{
						// The display row "[Type] text" no longer matches, so it is replaced in
						// place: the new text is inserted after the old row and the old row
						// removed, keeping indices and alignment with loadedItems. The guard stops
						// the reselection from rerunning SelectedItem.
						this.isAvoidListBoxLoadedData_SelectedIndexChanged = true;
						this.listBoxLoadedData.Items.Insert(selectedIndex + 1, string.Format("[{0}] {1}", selectedItem.Type, selectedItem.NoTaggedText));
						this.listBoxLoadedData.Items.RemoveAt(selectedIndex);
						this.listBoxLoadedData.SelectedIndex = selectedIndex;
						this.isAvoidListBoxLoadedData_SelectedIndexChanged = false;
	
						// Redraws the large picture without animation so its caption shows the new
						// text.
						this.SetPictureBoxImage(this.pictureBoxImage, selectedItem.Image, selectedItem.NoTaggedText, false);

						// 絞り込みちゅ～」だったら置き換え
						if (listBoxSearchResult.Tag != null)
						{
							// While a filter is active, the matching search row is found through
							// the entry's Tag, which equals its full-list index, and replaced the
							// same way under its own guard.
							TaggedItem[] arrSearched = (TaggedItem[]) listBoxSearchResult.Tag;
							for (int i = 0; i < arrSearched.Length; i ++)
							{
								if (selectedIndex == (int) arrSearched[i].Tag)
								{
									this.isAvoidListBoxSearchResult_SelectedIndexChanged = true;
									this.listBoxSearchResult.Items.Insert(i + 1, string.Format("[{0}] {1}", arrSearched[i].Type, arrSearched[i].NoTaggedText));
									this.listBoxSearchResult.Items.RemoveAt(i);
									this.listBoxSearchResult.SelectedIndex = i;
									this.isAvoidListBoxSearchResult_SelectedIndexChanged = false;
									break;
								}
							}
						}
					}
	
					// Restarting the 2000 ms timer delays the related-entry refresh until two
					// seconds pass without another edit.
					timer1.Stop();
					timer1.Start();
				}
			}
		}
		
		/// <summary>
		/// 入力が途絶えたら自動的に関連項目を更新
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void timer1_Tick(object sender, EventArgs e)
		{
			// Runs once after each pause in editing. Every cached related list is cleared, because
			// the edited text may change which entries relate to which. The current entry's list
			// is rebuilt now, and the others are rebuilt lazily when next shown.
			if (this.EditMode)
			{
				// 関連項目の取得
				timer1.Stop();
				foreach (TaggedItem ti in loadedItems)
				{
					ti.RelatedTags = null;
				}
				selectedItem.RelatedTags = null;

				#region 関連項目の取得
				// 関連項目の取得
				List<TaggedItem> list = new List<TaggedItem>();
				foreach (TaggedItem ti in loadedItems)
				{
					if (! ti.Equals(selectedItem))
					{
						if (selectedItem.IsRelated(ti))
						{
							list.Add(ti);
						}
					}
				}
				selectedItem.RelatedTags = list.ToArray();
				
				// 関連項目の定義
				flowLayoutPanel1.Controls.Clear();
				// Same panel layout as in the SelectedItem setter.
				foreach (TaggedItem rti in selectedItem.RelatedTags)
				{
					Panel panel = new Panel();
					PictureBox pb = new PictureBox();
					if (rti.Image != null)
					{
						pb.SizeMode = PictureBoxSizeMode.Zoom;
						pb.Size = new Size(rti.Image.Width, rti.Image.Height);
						
						pb.BackColor = Color.White;
						
						SetPictureBoxImage(pb, rti.Image, rti.NoTaggedText, false);
						if (rti.NoTaggedDescription.Length == 0)
						{
							toolTip1.SetToolTip(pb, "(説明がありません)");
						}
						else
						{
							toolTip1.SetToolTip(pb, rti.NoTaggedDescription);
						}
						panel.Controls.Add(pb);
						pb.Tag = rti;
						pb.Cursor = Cursors.Hand;
						pb.Click += new EventHandler(this.relatedItemPicture_Click);
						panel.Size = new Size(pb.Width, pb.Height);
					}
					else
					{
						pb.SizeMode = PictureBoxSizeMode.AutoSize;
						pb.Image = (Bitmap) Properties.Resources.ResourceManager.GetObject(rti.TypeOfSystem.SystemType);
						toolTip1.SetToolTip(pb, rti.TypeOfSystem.Description);
						panel.Controls.Add(pb);
						pb.Location = new Point(0, 0);
						pb.Tag = rti;
						pb.Click += new EventHandler(this.relatedItemPicture_Click);
						pb.Cursor = Cursors.Hand;

						LinkLabel linkLabel = new LinkLabel();
						rti.SetTextToLinkLabel(linkLabel);
						linkLabel.AutoSize = true;
						linkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabelSelectedItem_LinkClicked);
						panel.Controls.Add(linkLabel);
						linkLabel.Location = new Point(pb.Right + 2, 0);
						linkLabel.ActiveLinkColor = Color.Blue;
						linkLabel.BackColor = Color.White;
						linkLabel.LinkBehavior = LinkBehavior.HoverUnderline;
						linkLabel.LinkColor = Color.Black;
						linkLabel.VisitedLinkColor = Color.Black;

						panel.Size = new Size(linkLabel.Right, pb.Height);
					}

					flowLayoutPanel1.Controls.Add(panel);
				}
				#endregion
			}
		}
		
		/// <summary>
		/// Shows the about box modally.
		/// </summary>
		private void ToolStripMenuItem_Help_About_Click(object sender, EventArgs e)
		{
			FormAbout formAbout = new FormAbout();
			formAbout.ShowDialog(this);
		}
		
		/// <summary>
		/// Adds one entry per non-empty line of the dialog text in the chosen category, skipping
		/// any whose "[Type] Text" key already exists. It then selects the last row and refreshes
		/// the filter bar counts and the search list. Unlike the timeline variant, the third
		/// constructor argument is empty and the timeline is not rebuilt.
		/// </summary>
		private void ToolStripMenuItem_Memory_AddMemory_Click(object sender, EventArgs e)
		{
			// 追加ウィンドウの表示
			FormAddMemory formAddMemory = new FormAddMemory();
			SystemDefine.SetToComboBox(this.systemDefines, formAddMemory.comboBoxAddItemType);
			formAddMemory.comboBoxAddItemType.SelectedIndex = 0;
			
			// 思い出の追加
			if (formAddMemory.ShowDialog(this) == DialogResult.OK)
			{
				SystemDefine sd = this.systemDefines[formAddMemory.comboBoxAddItemType.SelectedIndex];
				string addText = formAddMemory.textBoxAddItems.Text;

				// 項目リストを作成
				List<TaggedItem> currentItems = new List<TaggedItem>();
				currentItems.AddRange(loadedItems); // 現在のアイテムリスト
				Hashtable hashListLoadedTags = new Hashtable();  // 同一アイテムチェック用ハッシュテーブル (key: 文字列 value: TaggedItemオブジェクト)
				foreach (TaggedItem ti in loadedItems)
				{
					string key = string.Format("[{0}] {1}", ti.Type, ti.Text);
					hashListLoadedTags.Add(key, ti);
				}
				
				foreach (string strName in addText.Split(new string[]{"\r\n", "\n"}, StringSplitOptions.RemoveEmptyEntries))
				{
					string key = string.Format("[{0}] {1}", sd.Text, strName);
					if (! hashListLoadedTags.Contains(key))
					{
						// An empty string goes where the timeline command passes the period text.
						TaggedItem newTI = new TaggedItem(strName, sd.Text, "", this.systemDefines);
						hashListLoadedTags.Add(key, newTI);
						currentItems.Add(newTI);
						listBoxLoadedData.Items.Add(string.Format("[{0}] {1}", newTI.Type, newTI.NoTaggedText)); 
	
					}
				}
				// 現在のアイテムリストを更新
				loadedItems = currentItems.ToArray();
				
				// 各アイテムのタグをリフレッシュ
				for (int i = 0; i < loadedItems.Length; i ++)
				{
					loadedItems[i].RelatedTags = null;
					loadedItems[i].Tag = i;
				}
				
				listBoxLoadedData.SelectedIndex = listBoxLoadedData.Items.Count - 1;
				
				this.IsEditing = true;
				this.RefreshSystemDefineButtonIcons();
				this.RefreshListBoxSearched();
			}

		}
		
		/// <summary>
		/// 区分を変更したときの挙動
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void comboBoxSelectedItemType_SelectedIndexChanged(object sender, EventArgs e)
		{
			// When no row is selected, the icon and its tooltip are cleared.
			if (comboBoxSelectedItemType.SelectedIndex == -1 )
			{
				this.pictureBox1.Image = null;
				toolTip1.SetToolTip(pictureBox1, "");
				return;
			}
			// Returns when nothing is selected, or when the chosen definition is already the
			// entry's type, which is the case when the SelectedItem setter picks the row itself.
			if (this.selectedItem == null || this.selectedItem.TypeOfSystem == this.systemDefines[comboBoxSelectedItemType.SelectedIndex])
			{
				return;
			}

			this.IsEditing = true;
			
			// Type is set directly and then again through Update with the new category's Text.
			this.selectedItem.Type = this.systemDefines[comboBoxSelectedItemType.SelectedIndex].Text;
			this.selectedItem.Update(this.selectedItem.Text, this.systemDefines[comboBoxSelectedItemType.SelectedIndex].Text, this.selectedItem.Description, systemDefines);

			// アイコンのセット
			this.pictureBox1.Image = (Bitmap) Properties.Resources.ResourceManager.GetObject(selectedItem.TypeOfSystem.SystemType);
			toolTip1.SetToolTip(pictureBox1, selectedItem.TypeOfSystem.Description);
			
			if (this.listBoxLoadedData.SelectedIndex == -1)
			{
				return;
			}
			
			// Rewrites the entry's list row under the guard when its "[Type] text" changed; for
			// example "[P] Kyoto" becomes "[L] Kyoto" after switching to the "L" category.
			// Inserting before removing keeps the same index.
			this.isAvoidListBoxLoadedData_SelectedIndexChanged = true;
			int selectedIndex = this.listBoxLoadedData.SelectedIndex;
			this.selectedItem.SetTextToLinkLabel(this.linkLabelSelectedItem);
			
			// 編集した思い出が一覧と合致しなくなったら正しい位置に移動
			string selectedItemText = string.Format("[{0}] {1}", selectedItem.Type, selectedItem.NoTaggedText);
			if (this.listBoxLoadedData.SelectedItem.ToString() != selectedItemText)
			{
				this.listBoxLoadedData.Items.Insert(selectedIndex + 1, selectedItemText);
				this.listBoxLoadedData.Items.RemoveAt(selectedIndex);
				this.listBoxLoadedData.SelectedIndex = selectedIndex;
			}
			this.isAvoidListBoxLoadedData_SelectedIndexChanged = false;
			
			// 絞り込みちゅ～」だったら置き換え
			if (listBoxSearchResult.Tag != null)
			{
				// Finds the filtered row through each entry's Tag, as
				// textBoxSelectedItemText_TextChanged does.
				TaggedItem[] arrSearched = (TaggedItem[]) listBoxSearchResult.Tag;
				for (int i = 0; i < arrSearched.Length; i ++)
				{
					if (selectedIndex == (int) arrSearched[i].Tag)
					{
						this.isAvoidListBoxSearchResult_SelectedIndexChanged = true;
						this.listBoxSearchResult.Items.Insert(i + 1, string.Format("[{0}] {1}", arrSearched[i].Type, arrSearched[i].NoTaggedText));
						this.listBoxSearchResult.Items.RemoveAt(i);
						this.listBoxSearchResult.SelectedIndex = i;
						this.isAvoidListBoxSearchResult_SelectedIndexChanged = false;
						return;
					}
				}
			}
		}
		
		/// <summary>
		/// 終了時の挙動
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FormMain_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// With unsaved changes the user chooses Yes, No or Cancel. Cancel keeps the window
			// open. Yes on an untitled file asks for a name, and cancelling that Save dialog also
			// keeps the window open.
			if (this.IsEditing)
			{
				string fileName = "(無題)";
				if (saveFileDialog1.FileName.Length > 0)
				{
					fileName = saveFileDialog1.FileName;
				}
				DialogResult dr = MessageBox.Show(string.Format("{0} への変更を保存しますか?", fileName), "zalraren.jp - 私の記憶、私のすべて", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

				switch (dr)
				{
					case DialogResult.No:
						break;
					case DialogResult.Cancel:
						e.Cancel = true;
						break;
					case DialogResult.Yes:
						if (saveFileDialog1.FileName.Length == 0)
						{
							DialogResult dr2 = saveFileDialog1.ShowDialog(this);
							if (dr2 == DialogResult.OK)
							{
								this.SaveFile(saveFileDialog1.FileName);
							}
							else
							{
								e.Cancel = true;
							}
						}
						else
						{
							this.SaveFile(saveFileDialog1.FileName);
						}
						break;
				}
			}
		}

		/// <summary>
		/// 「思い出の編集モード」のクリックで発生するイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToolStripMenuItem_Memory_EditMode_Click(object sender, EventArgs e)
		{
			// Inverts the current check mark, matching what the edit button does.
			EditMode = ! ToolStripMenuItem_Memory_EditMode.Checked;
		}

		/// <summary>
		/// Wikipediaをクリックしたときの挙動
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToolStripMenuItem_Go_Wikipedia_Click(object sender, EventArgs e)
		{
			// The link handlers do not read their event arguments, so passing null is enough; the
			// Go menu commands reuse them directly.
			this.linkLabelWikipedia_LinkClicked(this.linkLabelWikipedia, null);
		}

		/// <summary>
		/// Wikipediaから自動取得をクリックしたときの挙動
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToolStripMenuItem_Go_WikipediaGet_Click(object sender, EventArgs e)
		{
			this.linkLabelWikipediaGet_LinkClicked(this.linkLabelWikipedia, null);
		}

		/// <summary>
		/// Googleをクリックしたときの挙動
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToolStripMenuItem_Go_Google_Click(object sender, EventArgs e)
		{
			this.linkLabelGoogle_LinkClicked(this.linkLabelWikipedia, null);
		}

		/// <summary>
		/// 検索ボックスに入力カーソルが合ったときの挙動
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void textBoxSearch_Enter(object sender, EventArgs e)
		{
			// On focus, the grey placeholder or an empty box is cleared without triggering a
			// search, and the text switches to black for typing.
			if (textBoxSearch.Text.Equals("思い出のキーワードを入力して絞り込みます...") || textBoxSearch.Text.Length == 0)
			{
				this.isAvoidTextBoxSearch_TextChanged = true;
				textBoxSearch.Text = "";
				this.isAvoidTextBoxSearch_TextChanged = false;
				textBoxSearch.ForeColor = Color.Black;
			}
		}

		/// <summary>
		/// 検索ボックスに入力カーソルが離れたときの挙動
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void textBoxSearch_Leave(object sender, EventArgs e)
		{
			// Leaving an empty box restores the grey placeholder, again without filtering.
			if (textBoxSearch.Text.Length == 0)
			{
				this.isAvoidTextBoxSearch_TextChanged = true;
				textBoxSearch.Text = "思い出のキーワードを入力して絞り込みます...";
				this.isAvoidTextBoxSearch_TextChanged = false;
				textBoxSearch.ForeColor = Color.DarkGray;
			}
		}
		
		/// <summary>
		/// 思い出を削除
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToolStripMenuItem_Memory_Delete_Click(object sender, EventArgs e)
		{
			// ＜自主規制＞
			// 思い出と項目の関係が一対多になったことで、この機能の実装方法が難しい
		}

		/// <summary>
		/// 思い出を上に移動
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToolStripMenuItem_Memory_Order_Up_Click(object sender, EventArgs e)
		{
			// The entry's Tag is its array index, and the first entry cannot move up.
			if (selectedItem == null)
			{
				return;
			}
			
			int selectedIndex = (int) selectedItem.Tag;
			if (selectedIndex <= 0)
			{
				return;
			}
			
			List<TaggedItem> list = new List<TaggedItem>();
			// Rebuilds the order with the entry swapped with the one before it; for example,
			// moving index 3 in A,B,C,D,E gives A,B,D,C,E.
			for (int i = 0; i <= selectedIndex - 2; i ++)
			{
				list.Add(loadedItems[i]);
			}
			list.Add(selectedItem);
			list.Add(loadedItems[selectedIndex - 1]);
			for (int i = selectedIndex + 1; i < loadedItems.Length; i ++)
			{
				list.Add(loadedItems[i]);
			}
			
			this.loadedItems = list.ToArray();
			
			// インデックスをクリアして再定義
			for (int i = 0; i < loadedItems.Length; i ++)
			{
				// Tags are renumbered after the move so they again equal array indices.
				loadedItems[i].Tag = i;
			}
			
			// 表示要素をクリアして再定義
			this.listBoxLoadedData.BeginUpdate();
			// The list is refilled under the guard and selected at the new index, so SelectedItem
			// does not run again and selectedItem keeps pointing at the moved entry.
			isAvoidListBoxLoadedData_SelectedIndexChanged = true;
			this.listBoxLoadedData.Items.Clear();
			foreach (TaggedItem ti in loadedItems)
			{
				listBoxLoadedData.Items.Add(string.Format("[{0}] {1}", ti.Type, ti.NoTaggedText));
			}
			this.listBoxLoadedData.SelectedIndex = selectedIndex - 1;
			isAvoidListBoxLoadedData_SelectedIndexChanged = false;
			this.listBoxLoadedData.EndUpdate();
			this.listBoxLoadedData.Refresh();
			
			// Search rows are rebuilt so that a filtered view follows the new order.
			this.RefreshListBoxSearched();
			
			this.IsEditing = true;
		}
		
		/// <summary>
		/// 思い出を下に移動
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToolStripMenuItem_Memory_Order_Down_Click(object sender, EventArgs e)
		{
			if (selectedItem == null)
			{
				return;
			}
			
			// The last entry cannot move down.
			int selectedIndex = (int) selectedItem.Tag;
			if (selectedIndex >= loadedItems.Length - 1)
			{
				return;
			}
			
			List<TaggedItem> list = new List<TaggedItem>();
			// Swaps the entry with the next one; for example, moving index 1 in A,B,C,D gives
			// A,C,B,D.
			for (int i = 0; i <= selectedIndex - 1; i ++)
			{
				list.Add(loadedItems[i]);
			}
			list.Add(loadedItems[selectedIndex + 1]);
			list.Add(selectedItem);
			for (int i = selectedIndex + 2; i < loadedItems.Length; i ++)
			{
				list.Add(loadedItems[i]);
			}
			
			this.loadedItems = list.ToArray();
			
			// インデックスをクリアして再定義
			for (int i = 0; i < loadedItems.Length; i ++)
			{
				loadedItems[i].Tag = i;
			}
			
			// 表示要素をクリアして再定義
			this.listBoxLoadedData.BeginUpdate();
			isAvoidListBoxLoadedData_SelectedIndexChanged = true;
			this.listBoxLoadedData.Items.Clear();
			foreach (TaggedItem ti in loadedItems)
			{
				listBoxLoadedData.Items.Add(string.Format("[{0}] {1}", ti.Type, ti.NoTaggedText));
			}
			this.listBoxLoadedData.SelectedIndex = selectedIndex + 1;
			isAvoidListBoxLoadedData_SelectedIndexChanged = false;
			this.listBoxLoadedData.EndUpdate();
			this.listBoxLoadedData.Refresh();

			this.RefreshListBoxSearched();
			
			this.IsEditing = true;
		}

		/// <summary>
		/// 時代の一覧追加ウィザードの動作
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToolStripMenuItem_Memory_AddSchools_Click(object sender, EventArgs e)
		{
			// Starts from default definitions for periods, places and years. Each is replaced by
			// any loaded definition that Equals it, so the wizard builds entries against the
			// definitions already in use.
			FormAddSchools f = new FormAddSchools();
			
			// システム定義はデフォルトで依存
			SystemDefine sdDate = new SystemDefine("D", "define", "時代", "date");
			SystemDefine sdLocation = new SystemDefine("L", "define", "場所", "location");
			SystemDefine sdYear = new SystemDefine("Y", "define", "年", "action");
			
			// 現在の区分から 時代 場所 年 のシステム定義を探す
			foreach (SystemDefine sd in systemDefines)
			{
				if (sd.Equals(sdDate))
				{
					sdDate = sd;
				}
				if (sd.Equals(sdLocation))
				{
					sdLocation = sd;
				}
				if (sd.Equals(sdYear))
				{
					sdYear = sd;
				}
			}
			
			f.DateDefine = sdDate;
			f.LocationDefine = sdLocation;
			f.YearDefine = sdYear;
			
			if (f.ShowDialog(this) == DialogResult.OK)
			{
				// 思い出のアイテムリストから、重複するものを除く
				List<TaggedItem> items = new List<TaggedItem>();
				items.AddRange(loadedItems);

				Hashtable hs = new Hashtable();  // 同一アイテムチェック用ハッシュテーブル (key: 文字列 value: TaggedItemオブジェクト)
				foreach (TaggedItem ti in loadedItems)
				{
					string key = string.Format("[{0}] {1}", ti.Type, ti.Text);
					hs.Add(key, ti);
				}

				// Each resulting entry, and each entry in its AllTags, is added when its "[Type]
				// Text" key is new; duplicates of existing entries are skipped.
				foreach (TaggedItem ti in f.ResultItems)
				{
					string key = string.Format("[{0}] {1}", ti.Type, ti.Text);
					if (! hs.Contains(key))
					{
						hs.Add(key, ti);
						items.Add(ti);
						listBoxLoadedData.Items.Add(string.Format("[{0}] {1}", ti.Type, ti.NoTaggedText));
					}
					
					foreach (TaggedItem childItem in ti.AllTags)
					{
						string key2 = string.Format("[{0}] {1}", childItem.Type, childItem.Text);
						if (! hs.Contains(key2))
						{
							hs.Add(key2, childItem);
							items.Add(childItem);
							listBoxLoadedData.Items.Add(string.Format("[{0}] {1}", childItem.Type, childItem.NoTaggedText));
						}
					}
				}
				
				this.loadedItems = items.ToArray();

				// 思い出の関連項目をクリアする
				for (int i = 0; i < loadedItems.Length; i ++)
				{
					loadedItems[i].RelatedTags = null;
				}

				// 思い出と項目のIDを再定義
				for (int i = 0; i < loadedItems.Length; i ++)
				{
					loadedItems[i].Tag = i;
				}

				// システム定義の変更
				bool isDateExist = false;
				bool isLocationExist = false;
				bool isYearExist = false;
				foreach (SystemDefine sd in systemDefines)
				{
					if (sd.Equals(sdDate))
					{
						isDateExist = true;
					}
					if (sd.Equals(sdLocation))
					{
						isLocationExist = true;
					}
					if (sd.Equals(sdYear))
					{
						isYearExist = true;
					}
				}

				// Definitions the wizard used but the loaded set lacks are appended. Assigning
				// SystemDefines then renumbers Tags and turns every filter back on.
				List<SystemDefine> list = new List<SystemDefine>();
				list.AddRange(systemDefines);
				if (! isDateExist) list.Add(f.DateDefine);
				if (! isLocationExist) list.Add(f.LocationDefine);
				if (! isYearExist) list.Add(f.YearDefine);

				this.SystemDefines = list.ToArray();

				this.RefreshSystemDefineButtonIcons();
				
				// Selects the last added row, as the other add commands do.
				this.listBoxLoadedData.SelectedIndex = listBoxLoadedData.Items.Count - 1;

				this.IsEditing = true;
			}
		}
		
		/// <summary>
		/// タブを切り替えたときの挙動
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The photo and timeline tabs are rebuilt from loadedItems each time they are
			// selected, so they show current data.
			if (tabControl1.SelectedTab.Equals(tabPagePhoto))
			{
				this.RefreshPhotoTab();
			}
			else if (tabControl1.SelectedTab.Equals(tabPageYears))
			{
				this.RefreshYearsTab();
			}
		}

		/// <summary>
		/// ファイルを開く
		/// </summary>
		/// <param name="filePath"></param>
		public void OpenFile(string filePath)
		{
			// Loads a file and replaces the current data. The document must contain a MyData
			// element; a load or format error shows a warning and returns with the current data
			// untouched.
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			try
			{
				doc.Load(filePath);
				if (! doc.HasChildNodes || doc.GetElementsByTagName("MyData").Count == 0)
				{
					throw new Exception();
				}
			}
			catch
			{
				MessageBox.Show("ファイルが開けませんでした。\r\nファイル形式が間違っている可能性があります。", "zalraren.jp - 私の記憶、私のすべて", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			List<SystemDefine> systemDefinesNew = new List<SystemDefine>();
			List<TaggedItem> loadedItemsTemp = new List<TaggedItem>();
			XmlElement mydataRoot = (XmlElement) doc.GetElementsByTagName("MyData")[0];
			
			bool passLock = false;
			string passWord = "";
			DateTime passLockDateTime = DateTime.MinValue;
			// A locked attribute marks a password-protected file. The user is asked for the
			// password and Cancel aborts; the attribute's time stamp is kept to be written back on
			// save.
			if (mydataRoot.Attributes["locked"] != null)
			{
				// パスワードロック
				FormPassword formPassword = new FormPassword();
				formPassword.Text = "パスワードロックされたファイルを開く";
				formPassword.labelMessage.Text = "※ 正しいパスワードを入力してください!";
				formPassword.buttonOK.Text = "解除(&U)";
				formPassword.Icon = Properties.Resources._unlock;
				DialogResult dpwd = formPassword.ShowDialog(this);
				if (dpwd == DialogResult.Cancel)
				{
					return;
				}
				passLock = true;
				passWord = formPassword.textBoxPassword.Text;
				passLockDateTime = Convert.ToDateTime(mydataRoot.Attributes["locked"].Value);
			}
			else
			{
				// 鍵情報を初期化
				passLock = false;
				passWord = "";
				passLockDateTime = DateTime.MinValue;
			}
			
			// Makes two passes over the "i" elements. The first collects the definitions, those
			// for which IsSystem returns true, passing only their "d" attribute through 暗号化.復号化する
			// when locked. The second builds entries against those definitions, passing text,
			// description, image and imagePath through 暗号化.復号化する when locked. Any exception aborts
			// with a warning, and no data is changed.
			try
			{
				// システム定義を一時保存
				foreach (XmlNode node in mydataRoot.ChildNodes)
				{
					if (node.NodeType == XmlNodeType.Element)
					{
						if (node.Name == "i")
						{
							ItemBase t = new ItemBase(node.InnerText,
							                          node.Attributes["t"] != null ? node.Attributes["t"].Value : "",
							                          node.Attributes["d"] != null ? (passLock ? 暗号化.復号化する(node.Attributes["d"].Value, passWord) : node.Attributes["d"].Value) : "",
							                          node.Attributes["system"] != null ? node.Attributes["system"].Value : "");
							if (t.IsSystem())
							{
								systemDefinesNew.Add(new SystemDefine(t));
							}
						}
					}
				}
	
				SystemDefine[] systemDefinesNewArray = systemDefinesNew.ToArray();
				
				// 思い出を一時保存
				foreach (XmlNode node in mydataRoot.ChildNodes)
				{
					if (node.NodeType == XmlNodeType.Element)
					{
						if (node.Name == "i")
						{
							ItemBase t = new ItemBase(node.InnerText,
							                          node.Attributes["t"] != null ? node.Attributes["t"].Value : "",
							                          node.Attributes["d"] != null ? node.Attributes["d"].Value : "",
							                          node.Attributes["system"] != null ? node.Attributes["system"].Value : "");
							if (! t.IsSystem())
							{
								if (passLock)
								{
									t.Text = 暗号化.復号化する(t.Text, passWord);
									t.Description = 暗号化.復号化する(t.Description, passWord);
								}
								TaggedItem ti = new TaggedItem(t, systemDefinesNewArray);
								if (passLock)
								{
									ti.ImageBase64 = node.Attributes["image"] != null ? 暗号化.復号化する(node.Attributes["image"].Value, passWord) : "";
									ti.ImagePath = node.Attributes["imagePath"] != null ? 暗号化.復号化する(node.Attributes["imagePath"].Value, passWord) : "";
								}
								else
								{
									ti.ImageBase64 = node.Attributes["image"] != null ? node.Attributes["image"].Value : "";
									ti.ImagePath = node.Attributes["imagePath"] != null ? node.Attributes["imagePath"].Value : "";
								}
								loadedItemsTemp.Add(ti);
							}
						}
					}
				}
			}
			catch
			{
				if (passLock)
				{
					MessageBox.Show("ファイルが開けませんでした。\r\n入力されたパスワードが間違っている可能性があります。", "zalraren.jp - 私の記憶、私のすべて", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else
				{
					MessageBox.Show("ファイルが開けませんでした。\r\nファイル形式が間違っている可能性があります。", "zalraren.jp - 私の記憶、私のすべて", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				return;
			}

			// Definitions are applied only after both passes have succeeded.
			this.SystemDefines = systemDefinesNew.ToArray();

			TaggedItem[] loadedItemsTempArray = loadedItemsTemp.ToArray();
			
			// 項目リストを作成
			Hashtable hashListLoadedTags = new Hashtable();  // 同一アイテムチェック用ハッシュテーブル (key: 文字列 value: TaggedItemオブジェクト)
			// Merges repeats of the same "[Type] Text" key. The first occurrence is kept; when it
			// lacks a description or an image, a later copy's non-empty description and non-empty
			// image replace its own. Entries listed in each entry's AllTags are added as separate
			// entries when their key is new.
			List<TaggedItem> currentItems = new List<TaggedItem>();
			for (int i = 0; i < loadedItemsTempArray.Length; i ++)
			{
				TaggedItem ti = loadedItemsTempArray[i];
				string key = string.Format("[{0}] {1}", ti.Type, ti.Text);
				if (! hashListLoadedTags.Contains(key))
				{
					hashListLoadedTags.Add(key, ti);
					currentItems.Add(ti);
				}
				else
				{
					TaggedItem tiBefore = (TaggedItem) hashListLoadedTags[key];
					if (tiBefore.Description.Length == 0 || tiBefore.ImageBase64.Length == 0)
					{
						if (ti.Description.Length > 0)
						{
							tiBefore.Description = ti.Description;
						}
						if (ti.ImageBase64.Length > 0)
						{
							tiBefore.ImageBase64 = ti.ImageBase64;
							tiBefore.ImagePath = ti.ImagePath;
						}
					}
				}
				foreach (TaggedItem ti2 in ti.AllTags)
				{
					string key2 = string.Format("[{0}] {1}", ti2.Type, ti2.Text);
					if (! hashListLoadedTags.Contains(key2))
					{
						hashListLoadedTags.Add(key2, ti2);
						currentItems.Add(ti2);
					}
				}
			}
			this.listBoxLoadedData.Items.Clear();
			
			// 現在のアイテムリストを更新(現在のアイテムリストを、それぞれTaggedItemのコンストラクトを実行しなおして作成する)
			loadedItems = new TaggedItem[currentItems.Count];
			// Each entry is built again against systemDefines as just applied.
			int loadedItemsIndex = 0;
			foreach (TaggedItem ti in currentItems)
			{
				loadedItems[loadedItemsIndex ++] = new TaggedItem(ti, systemDefines);
			}
			
			// Sets Tag to the array index, clears the related caches and adds the matching list
			// row, restoring the row-to-entry alignment.
			for (int i = 0; i < loadedItems.Length; i ++)
			{
				loadedItems[i].RelatedTags = null;
				loadedItems[i].Tag = i;
				listBoxLoadedData.Items.Add(string.Format("[{0}] {1}", loadedItems[i].Type, loadedItems[i].NoTaggedText));
			}
			isAvoidTextBoxSearch_TextChanged = true;
			this.textBoxSearch.Text = "思い出のキーワードを入力して絞り込みます...";
			isAvoidTextBoxSearch_TextChanged = false;
			// The opened path becomes the save target. IsEditing is cleared after it, so the title
			// shows the new file name without the change marker.
			this.saveFileDialog1.FileName = filePath;
			this.IsEditing = false;
			// The lock state comes from the file, so the next save writes it again with the same
			// password and time stamp.
			this.IsLocked = passLock;
			this.lockingPassword = passWord;
			this.lockingDateTime = passLockDateTime;
			listBoxLoadedData.Focus();

			this.RefreshSystemDefineButtonIcons();
			
			this.RefreshListBoxSearched();
		}
		
		/// <summary>
		/// ファイルをインポートする(現在読み込まれているファイルと重複する項目がある場合はマージする)
		/// </summary>
		/// <param name="filePath"></param>
		public void ImportFile(string filePath)
		{
			// Merges another file into the current data instead of replacing it. Parsing, the
			// password prompt and the two-pass read work as in OpenFile.
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			try
			{
				doc.Load(filePath);
				if (! doc.HasChildNodes || doc.GetElementsByTagName("MyData").Count == 0)
				{
					throw new Exception();
				}
			}
			catch
			{
				MessageBox.Show("ファイルが開けませんでした。\r\nファイル形式が間違っている可能性があります。", "zalraren.jp - 私の記憶、私のすべて", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			List<SystemDefine> systemDefinesNew = new List<SystemDefine>();
			List<TaggedItem> loadedItemsTemp = new List<TaggedItem>();
			XmlElement mydataRoot = (XmlElement) doc.GetElementsByTagName("MyData")[0];
			
			bool passLock = false;
			string passWord = "";
			DateTime passLockDateTime = DateTime.MinValue;
			if (mydataRoot.Attributes["locked"] != null)
			{
				// パスワードロック
				FormPassword formPassword = new FormPassword();
				formPassword.Text = "パスワードロックされたファイルを開く";
				formPassword.labelMessage.Text = "※ 正しいパスワードを入力してください!";
				formPassword.buttonOK.Text = "解除(&U)";
				formPassword.Icon = Properties.Resources._unlock;
				DialogResult dpwd = formPassword.ShowDialog(this);
				if (dpwd == DialogResult.Cancel)
				{
					return;
				}
				passLock = true;
				passWord = formPassword.textBoxPassword.Text;
				passLockDateTime = Convert.ToDateTime(mydataRoot.Attributes["locked"].Value);
			}
			else
			{
				// 鍵情報を初期化
				passLock = false;
				passWord = "";
				passLockDateTime = DateTime.MinValue;
			}
			
			List<SystemDefine> list = new List<SystemDefine>();
			try
			{
				// システム定義を一時保存
				foreach (XmlNode node in mydataRoot.ChildNodes)
				{
					if (node.NodeType == XmlNodeType.Element)
					{
						if (node.Name == "i")
						{
							ItemBase t = new ItemBase(node.InnerText,
							                          node.Attributes["t"] != null ? node.Attributes["t"].Value : "",
							                          node.Attributes["d"] != null ? (passLock ? 暗号化.復号化する(node.Attributes["d"].Value, passWord) : node.Attributes["d"].Value) : "",
							                          node.Attributes["system"] != null ? node.Attributes["system"].Value : "");
							if (t.IsSystem())
							{
								systemDefinesNew.Add(new SystemDefine(t));
							}
						}
					}
				}
	
				// 存在しているシステム定義は除去
				List<SystemDefine> willBeRemovedDefine = new List<SystemDefine>();
				// Incoming definitions whose Text matches an existing one are dropped. The rest
				// are appended after the current definitions, so incoming entries are built
				// against the combined set.
				foreach (SystemDefine d in systemDefinesNew)
				{
					foreach (SystemDefine d2 in systemDefines)
					{
						if (d.Text.Equals(d2.Text))
						{
							willBeRemovedDefine.Add(d);
							break;
						}
					}
				}
				foreach (SystemDefine d in willBeRemovedDefine)
				{
					systemDefinesNew.Remove(d);
				}
				
				list.AddRange(this.systemDefines);
				list.AddRange(systemDefinesNew);
				SystemDefine[] systemDefinesNewArray = list.ToArray();
				
				// 思い出を一時保存
				foreach (XmlNode node in mydataRoot.ChildNodes)
				{
					if (node.NodeType == XmlNodeType.Element)
					{
						if (node.Name == "i")
						{
							ItemBase t = new ItemBase(node.InnerText,
							                          node.Attributes["t"] != null ? node.Attributes["t"].Value : "",
							                          node.Attributes["d"] != null ? node.Attributes["d"].Value : "",
							                          node.Attributes["system"] != null ? node.Attributes["system"].Value : "");
							if (! t.IsSystem())
							{
								if (passLock)
								{
									t.Text = 暗号化.復号化する(t.Text, passWord);
									t.Description = 暗号化.復号化する(t.Description, passWord);
								}
								TaggedItem ti = new TaggedItem(t, systemDefinesNewArray);
								if (passLock)
								{
									ti.ImageBase64 = node.Attributes["image"] != null ? 暗号化.復号化する(node.Attributes["image"].Value, passWord) : "";
									ti.ImagePath = node.Attributes["imagePath"] != null ? 暗号化.復号化する(node.Attributes["imagePath"].Value, passWord) : "";
								}
								else
								{
									ti.ImageBase64 = node.Attributes["image"] != null ? node.Attributes["image"].Value : "";
									ti.ImagePath = node.Attributes["imagePath"] != null ? node.Attributes["imagePath"].Value : "";
								}
								loadedItemsTemp.Add(ti);
							}
						}
					}
				}
			}
			catch
			{
				if (passLock)
				{
					MessageBox.Show("ファイルが開けませんでした。\r\n入力されたパスワードが間違っている可能性があります。", "zalraren.jp - 私の記憶、私のすべて", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else
				{
					MessageBox.Show("ファイルが開けませんでした。\r\nファイル形式が間違っている可能性があります。", "zalraren.jp - 私の記憶、私のすべて", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				return;
			}

			this.SystemDefines = list.ToArray();

			TaggedItem[] loadedItemsTempArray = loadedItemsTemp.ToArray();
			
			// 項目リストを作成
			Hashtable hashListLoadedTags = new Hashtable();  // 同一アイテムチェック用ハッシュテーブル (key: 文字列 value: TaggedItemオブジェクト)
			List<TaggedItem> currentItems = new List<TaggedItem>();
			// Merges duplicates within the imported file the same way as OpenFile.
			for (int i = 0; i < loadedItemsTempArray.Length; i ++)
			{
				TaggedItem ti = loadedItemsTempArray[i];
				string key = string.Format("[{0}] {1}", ti.Type, ti.Text);
				if (! hashListLoadedTags.Contains(key))
				{
					hashListLoadedTags.Add(key, ti);
					currentItems.Add(ti);
				}
				else
				{
					TaggedItem tiBefore = (TaggedItem) hashListLoadedTags[key];
					if (tiBefore.Description.Length == 0 || tiBefore.ImageBase64.Length == 0)
					{
						if (ti.Description.Length > 0)
						{
							tiBefore.Description = ti.Description;
						}
						if (ti.ImageBase64.Length > 0)
						{
							tiBefore.ImageBase64 = ti.ImageBase64;
							tiBefore.ImagePath = ti.ImagePath;
						}
					}
				}
				foreach (TaggedItem ti2 in ti.AllTags)
				{
					string key2 = string.Format("[{0}] {1}", ti2.Type, ti2.Text);
					if (! hashListLoadedTags.Contains(key2))
					{
						hashListLoadedTags.Add(key2, ti2);
						currentItems.Add(ti2);
					}
				}
			}
			// The selected row index is remembered and reapplied after the list is rebuilt.
			// Existing entries keep their positions because imported ones are appended after them.
			int idx = this.listBoxLoadedData.SelectedIndex;
			this.listBoxLoadedData.Items.Clear();
			
			// 現在のアイテムリストにMergingするためのアイテムリストを作成
			List<TaggedItem> mergedItems = new List<TaggedItem>();
			foreach (TaggedItem ti in currentItems)
			{
				mergedItems.Add(new TaggedItem(ti, systemDefines));
			}
			
			#region 現在のアイテムリストにマージ
			List<TaggedItem> mergedOverlapItems = new List<TaggedItem>();
			// Each imported entry whose Text and Type equal a loaded entry is merged into it
			// instead of being added. An identical description is left as it is, a different one
			// is appended after a line break, and a picture is copied only when the loaded entry
			// has none. Only the first loaded match is used, and unmatched entries are appended at
			// the end.
			foreach (TaggedItem mergingItem in mergedItems)
			{
				foreach (TaggedItem loadedItem in loadedItems)
				{
					if (mergingItem.Text.Equals(loadedItem.Text) && mergingItem.Type.Equals(loadedItem.Type))
					{
						if (mergingItem.Description.Equals(loadedItem.Description))
						{
							// 重複する場合は追加しない
							mergedOverlapItems.Add(mergingItem);
						}
						else
						{
							// 項目は同じで、説明が異なる場合は追加する
							loadedItem.Update(loadedItem.Text, loadedItem.Type, loadedItem.Description + "\r\n" + mergingItem.Description, systemDefines);
							mergedOverlapItems.Add(mergingItem);
						}
						if (mergingItem.ImageBase64.Length > 0 && loadedItem.ImageBase64.Length == 0)
						{
							loadedItem.ImageBase64 = mergingItem.ImageBase64;
							loadedItem.ImagePath = mergingItem.ImagePath;
						}
						break;
					}
				}
			}
			foreach (TaggedItem mergingItem in mergedOverlapItems)
			{
				mergedItems.Remove(mergingItem);
			}
			
			#endregion
			
			#region 現在編集中のアイテムリストにマージした結果を反映
			List<TaggedItem> temp = new List<TaggedItem>();
			temp.AddRange(this.loadedItems);
			temp.AddRange(mergedItems);
			this.loadedItems = temp.ToArray();
			
			for (int i = 0; i < loadedItems.Length; i ++)
			{
				loadedItems[i].RelatedTags = null;
				loadedItems[i].Tag = i;
			}
			
			this.listBoxLoadedData.Items.Clear();
			foreach (TaggedItem ti in loadedItems)
			{
				listBoxLoadedData.Items.Add(string.Format("[{0}] {1}", ti.Type, ti.NoTaggedText));
			}
			// Selecting again runs SelectedItem; an index of -1 clears the selection.
			this.listBoxLoadedData.SelectedIndex = idx;
			
			#endregion
			
			// The search handler and RefreshListBoxSearched both rebuild the filtered list against
			// the merged data.
			this.textBoxSearch_TextChanged(this.textBoxSearch, null);
			
			this.RefreshSystemDefineButtonIcons();
			
			this.RefreshListBoxSearched();
			
			// Imported data has not been saved, so the file is marked changed.
			this.IsEditing = true;
		}
		
		/// <summary>
		/// ファイルを保存する
		/// </summary>
		/// <param name="filePath"></param>
		public void SaveFile(string filePath)
		{
			// 表示ちゅ～」で読み込んでいるファイルを確実にセットするため
			openFileDialog1.FileName = filePath;

			// Writes an XML declaration, a version comment and a MyData root in its namespace. The
			// root holds one "i" element per definition followed by one per entry, which is the
			// layout OpenFile reads back.
			XmlDocument doc = new XmlDocument();
			XmlDeclaration dec = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
			doc.AppendChild(dec);
			
			const string beginTitle = " this data is created by http://zalraren.jp/ ";
			// The running application's ProductVersion is stamped into the comment.
			string verTitle = string.Format("Version {0}", Application.ProductVersion);
			const string endTitle = " (©2007 zalraren.jp / DALDATO Dai) ";
			XmlComment comment = doc.CreateComment(string.Format("{0}{1}{2}", beginTitle, verTitle, endTitle));
			doc.AppendChild(comment);
			
			XmlElement mydataRoot = doc.CreateElement("MyData", "http://zalraren.jp/namespace/MyData");
			// The lock time stamp is written as "yyyy/MM/dd HH:mm:ss", which OpenFile parses with
			// Convert.ToDateTime.
			if (this.IsLocked)
			{
				// パスワードロック
				mydataRoot.Attributes.Append(doc.CreateAttribute("locked")).Value = lockingDateTime.ToString("yyyy/MM/dd HH:mm:ss");
			}
			doc.AppendChild(mydataRoot);
			
			// システム定義も含めて保存
			foreach (SystemDefine item in systemDefines)
			{
				// Definitions are written with t="define". When locked, only their description
				// goes through 暗号化.暗号化する; the system type and text stay plain.
				XmlElement i = (XmlElement) mydataRoot.AppendChild(doc.CreateElement("i", "http://zalraren.jp/namespace/MyData"));
				i.Attributes.Append(doc.CreateAttribute("t")).Value = "define";
				
				if (IsLocked)
				{
					i.Attributes.Append(doc.CreateAttribute("d")).Value = 暗号化.暗号化する(item.Description, this.lockingPassword);
					i.Attributes.Append(doc.CreateAttribute("system")).Value = item.SystemType;
					i.AppendChild(doc.CreateTextNode(item.Text));
				}
				else
				{
					i.Attributes.Append(doc.CreateAttribute("d")).Value = item.Description;
					i.Attributes.Append(doc.CreateAttribute("system")).Value = item.SystemType;
					i.AppendChild(doc.CreateTextNode(item.Text));
				}
			}
			
			// 思い出を保存
			foreach (TaggedItem item in loadedItems)
			{
				// Entries store their Type in "t", their description in "d" and their text as
				// element content. The image and imagePath attributes appear only when non-empty.
				// When locked, every value except the type goes through 暗号化.暗号化する with
				// lockingPassword.
				XmlElement i = (XmlElement) mydataRoot.AppendChild(doc.CreateElement("i", "http://zalraren.jp/namespace/MyData"));
				i.Attributes.Append(doc.CreateAttribute("t")).Value = item.Type;
				
				if (IsLocked)
				{
					i.Attributes.Append(doc.CreateAttribute("d")).Value = 暗号化.暗号化する(item.Description, lockingPassword);
					if (item.ImageBase64.Length > 0)
					{
						i.Attributes.Append(doc.CreateAttribute("image")).Value = 暗号化.暗号化する(item.ImageBase64, lockingPassword);
					}
					if (item.ImagePath.Length > 0)
					{
						i.Attributes.Append(doc.CreateAttribute("imagePath")).Value = 暗号化.暗号化する(item.ImagePath, lockingPassword);
					}
					i.AppendChild(doc.CreateTextNode(暗号化.暗号化する(item.Text, lockingPassword)));
				}
				else
				{
					i.Attributes.Append(doc.CreateAttribute("d")).Value = item.Description;
					if (item.ImageBase64.Length > 0)
					{
						i.Attributes.Append(doc.CreateAttribute("image")).Value = item.ImageBase64;
					}
					if (item.ImagePath.Length > 0)
					{
						i.Attributes.Append(doc.CreateAttribute("imagePath")).Value = item.ImagePath;
					}
					i.AppendChild(doc.CreateTextNode(item.Text));
				}
			}
			
			// Overwrites the target file. If saving throws, the exception reaches the caller and
			// IsEditing stays set.
			doc.Save(filePath);
			this.IsEditing = false;
		}
		
		private void ToolStripMenuItem_File_New_Click(object sender, EventArgs e)
		{
			// Starts another instance of the program with no arguments; the current window and its
			// data are left alone.
			Process.Start(Application.ExecutablePath);
		}

		private void ToolStripMenuItem_File_Quit_Click(object sender, EventArgs e)
		{
			// Closing runs FormMain_FormClosing and its save prompt.
			this.Close();
		}

		private void ToolStripMenuItem_File_Open_Click(object sender, EventArgs e)
		{
			// Shows the same save prompt as closing. Cancel, or cancelling the Save dialog, stops
			// the open; No lets the unsaved changes be lost once another file is opened.
			if (this.IsEditing)
			{
				string fileName = "(無題)";
				if (saveFileDialog1.FileName.Length > 0)
				{
					fileName = saveFileDialog1.FileName;
				}
				
				DialogResult dr = MessageBox.Show(string.Format("他のファイルを開く前に編集中のファイルを保存する必要があります。\r\n{0} への変更を保存しますか?", fileName), "zalraren.jp - 私の記憶、私のすべて", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
				switch (dr)
				{
					case DialogResult.No:
						break;
					case DialogResult.Cancel:
						return;
					case DialogResult.Yes:
						if (saveFileDialog1.FileName.Length == 0)
						{
							DialogResult dr2 = saveFileDialog1.ShowDialog(this);
							if (dr2 == DialogResult.OK)
							{
								this.SaveFile(saveFileDialog1.FileName);
							}
							else
							{
								return;
							}
						}
						else
						{
							this.SaveFile(saveFileDialog1.FileName);
						}
						break;
				}
			}
			
			DialogResult drOpen = openFileDialog1.ShowDialog(this);
			if (drOpen == DialogResult.OK)
			{
				this.OpenFile(openFileDialog1.FileName);
			}
		}
		
		private void ToolStripMenuItem_File_SaveAs_Click(object sender, EventArgs e)
		{
			DialogResult dr = saveFileDialog1.ShowDialog(this);
			if (dr == DialogResult.OK)
			{
				this.SaveFile(saveFileDialog1.FileName);
			}
		}

		private void ToolStripMenuItem_File_Save_Click(object sender, EventArgs e)
		{
			// Falls back to the last opened or saved path when no save name is set yet.
			if (saveFileDialog1.FileName.Length == 0)
			{
				saveFileDialog1.FileName = openFileDialog1.FileName;
			}
			this.SaveFile(saveFileDialog1.FileName);
		}

		private void ToolStripMenuItem_File_Import_Click(object sender, EventArgs e)
		{
			// Import uses its own dialog, so the current file's save name is not replaced.
			DialogResult dr = openFileDialog2.ShowDialog(this);
			if (dr == DialogResult.OK)
			{
				this.ImportFile(openFileDialog2.FileName);
			}
		}


		/// <summary>
		/// ファイルをパスワードロックするとき
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToolStripMenuItem_File_LockPassword_Click(object sender, EventArgs e)
		{
			// Locking changes only in-memory state and marks the file changed; the protected
			// values are written at the next save. The lock time is taken in UTC.
			if (IsLocked)
			{
				return;
			}
			
			FormPassword formPassword = new FormPassword();
			formPassword.Text = "ファイルをパスワードでロック";
			formPassword.labelMessage.Text = "※ ファイル全体を暗号化して保存します。\r\n※ パスワードを忘れるとどのような方法を用いてもファイルを読み込むことができなくなります!";
			formPassword.buttonOK.Text = "ロック(&L)";
			formPassword.Icon = Properties.Resources._lock;
			DialogResult dr = formPassword.ShowDialog(this);
			if (dr == DialogResult.OK)
			{
				// IsEditing is set before IsLocked, because the IsLocked setter rebuilds the title
				// from the current IsEditing value.
				this.IsEditing = true;
				this.IsLocked = true;
				this.lockingPassword = formPassword.textBoxPassword.Text;
				this.lockingDateTime = DateTime.UtcNow;
			}
		}

		/// <summary>
		/// ファイルのパスワードロックを解除するとき
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToolStripMenuItem_File_UnlockPassword_Click(object sender, EventArgs e)
		{
			// After confirmation, the password and lock time are cleared, and the next save writes
			// plain values.
			if (! IsLocked)
			{
				return;
			}
			
			DialogResult dr = MessageBox.Show("このファイルのパスワードロックを解除しますか?\r\nパスワードを解除すると誰でもこのファイルを読むことができるようになります。", "zalraren.jp - 私の記憶、私のすべて", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
			if (dr == DialogResult.Yes)
			{
				this.IsEditing = true;
				this.IsLocked = false;
				this.lockingPassword = "";
				this.lockingDateTime = DateTime.MinValue;
			}
		}
		
		
		/// <summary>
		/// システム定義ボタンを再定義
		/// </summary>
		public void RefreshSystemDefineButtonIcons()
		{
			// Rebuilds the filter bar. Each definition gets its icon and a link label
			// "Description(count)", where count is the number of entries whose Type equals the
			// definition's Text, for example "人物(3)". A switched-off category hides its icon and
			// shows its label struck through in light grey. A switched-on category with no entries
			// shows grey text.
			this.flowLayoutPanel2.Controls.Clear();
			// idx walks systemDefinesOnFlags in step with systemDefines.
			int idx = 0;
			foreach (SystemDefine sd in this.systemDefines)
			{
				Panel p = new Panel();
				PictureBox pb = new PictureBox();
				pb.SizeMode = PictureBoxSizeMode.AutoSize;
				pb.Image = (Bitmap) Properties.Resources.ResourceManager.GetObject(sd.SystemType);
				toolTip1.SetToolTip(pb, sd.Description);
				p.Controls.Add(pb);
				pb.Location = new Point(0, 0);
				pb.Tag = sd;
				pb.MouseClick += new MouseEventHandler(this.systemDefineButtonIconPicture_MouseClick);
				pb.Cursor = Cursors.Hand;
				int count = 0;
				foreach (TaggedItem ti in loadedItems)
				{
					if (ti.Type == sd.Text)
					{
						count ++;
					}
				}

				string message = string.Format("{0}({1})", sd.Description, count);
				
				LinkLabel linkLabel = new LinkLabel();
				// The label text is wrapped in an ItemBase of type "cdata" and passed to the
				// definition's SetLinkLabel. systemDefineButtonIconText_LinkClicked reads a
				// SystemDefine back from the clicked link's LinkData and ignores the click when
				// there is none.
				sd.SetLinkLabel(linkLabel, new ItemBase[] { new ItemBase(message, "cdata") }, true);
				linkLabel.AutoSize = true;
				linkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.systemDefineButtonIconText_LinkClicked);
				p.Controls.Add(linkLabel);
				
				if (systemDefinesOnFlags[idx])
				{
					linkLabel.Location = new Point(pb.Right + 2, 0);
				}
				else
				{
					linkLabel.Location = new Point(0, 0);
				}
				
				linkLabel.ActiveLinkColor = Color.Blue;
				linkLabel.BackColor = Color.White;
				linkLabel.LinkBehavior = LinkBehavior.HoverUnderline;
				linkLabel.LinkColor = Color.Black;
				linkLabel.VisitedLinkColor = Color.Black;
				if (systemDefinesOnFlags[idx])
				{
					if (count > 0)
					{
						linkLabel.LinkColor = Color.Black;
						linkLabel.VisitedLinkColor = Color.Black;
					}
					else
					{
						linkLabel.LinkColor = Color.Gray;
						linkLabel.VisitedLinkColor = Color.Gray;
					}
				}
				else
				{
					linkLabel.Font = new Font(linkLabel.Font, FontStyle.Strikeout);
					linkLabel.LinkColor = Color.LightGray;
					linkLabel.VisitedLinkColor = Color.LightGray;
					pb.Visible = false;
				}

				// The panel width ends at the label's right edge, which sits further left when the
				// icon is hidden.
				p.Size = new Size(linkLabel.Right, pb.Height);
				flowLayoutPanel2.Controls.Add(p);
				
				idx ++;
			}
			flowLayoutPanel2.Focus();
		}
		
		/// <summary>
		/// システム定義アイコンが押されたときのイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void systemDefineButtonIconPicture_MouseClick(object sender, MouseEventArgs e)
		{
			// Icons carry their definition in Tag. Clicks on an icon or a label both go to
			// systemDefineButtonIcon_Click with the mouse button that was used.
			this.systemDefineButtonIcon_Click(sender, ((PictureBox) sender).Tag as SystemDefine, e.Button);
		}

		/// <summary>
		/// システム定義アイコンの項目がクリックされたときのイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void systemDefineButtonIconText_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			this.systemDefineButtonIcon_Click(sender, e.Link.LinkData as SystemDefine, e.Button);
		}

		/// <summary>
		/// A right click opens the category menu, with item texts naming the category and its
		/// definition stored in each item's Tag; hiding is offered only while the category is
		/// shown. A left click when every category is on switches all the others off, so only this
		/// one shows. Otherwise only this category toggles. For example, with all on, clicking "場所"
		/// shows only places, and clicking "人物" next adds persons.
		/// </summary>
		private void systemDefineButtonIcon_Click(object sender, SystemDefine clickedItem, MouseButtons button)
		{
			if (clickedItem == null)
			{
				return;
			}
			int idx = (int) clickedItem.Tag;
			
			if (button == MouseButtons.Right)
			{
				string defineText = clickedItem.Description;
				ToolStripMenuItem_SystemDefineButton_BeOnlyThisOn.Text = string.Format("\"{0}\" だけ表示(&A)", defineText);
				ToolStripMenuItem_SystemDefineButton_BeOnlyThisOn.Enabled = true;
				ToolStripMenuItem_SystemDefineButton_BeOnlyThisOn.Tag = clickedItem;
				ToolStripMenuItem_SystemDefineButton_BeOnlyThisOff.Text = string.Format("\"{0}\" を非表示(&D)", defineText);
				ToolStripMenuItem_SystemDefineButton_BeOnlyThisOff.Enabled = systemDefinesOnFlags[idx];
				ToolStripMenuItem_SystemDefineButton_BeOnlyThisOff.Tag = clickedItem;
				// The menu opens below the middle of a label, or to the right of an icon.
				LinkLabel linkLabel = sender as LinkLabel;
				if (linkLabel != null)
				{
					contextMenuStripSystemDefineButton.Show(linkLabel, linkLabel.Width / 2, linkLabel.Bottom);
					return;
				}
				PictureBox pictureBox = sender as PictureBox;
				contextMenuStripSystemDefineButton.Show(pictureBox, pictureBox.Width * 2, pictureBox.Bottom);
				return;
			}
			
			bool isAllOn = true;
			for (int i = 0; i < systemDefinesOnFlags.Length; i ++)
			{
				if (! systemDefinesOnFlags[i])
				{
					isAllOn = false;
					break;
				}
			}
			if (isAllOn)
			{
				for (int i = 0; i < systemDefinesOnFlags.Length; i ++)
				{
					if (i != idx)
					{
						systemDefinesOnFlags[i] = false;
					}
				}
			}
			else
			{
				systemDefinesOnFlags[idx] = !systemDefinesOnFlags[idx];
			}

			// Both the bar and the search list are rebuilt from the flags.
			this.RefreshSystemDefineButtonIcons();
			RefreshListBoxSearched();
		}

		/// <summary>
		/// システム定義コンテキストメニューの表示
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void flowLayoutPanel2_MouseUp(object sender, MouseEventArgs e)
		{
			// A right click on empty bar space shows the same menu with the per-category items
			// disabled and their Tag cleared, leaving show all and hide all usable.
			if (e.Button == MouseButtons.Right)
			{
				ToolStripMenuItem_SystemDefineButton_BeOnlyThisOn.Text = "この種類だけ表示(&A)";
				ToolStripMenuItem_SystemDefineButton_BeOnlyThisOff.Text = "この種類を非表示(&D)";
				ToolStripMenuItem_SystemDefineButton_BeOnlyThisOn.Enabled = false;
				ToolStripMenuItem_SystemDefineButton_BeOnlyThisOff.Enabled = false;
				ToolStripMenuItem_SystemDefineButton_BeOnlyThisOn.Tag = null;
				ToolStripMenuItem_SystemDefineButton_BeOnlyThisOff.Tag = null;
				contextMenuStripSystemDefineButton.Show(this.flowLayoutPanel2, e.X, e.Y);
			}
		}

		/// <summary>
		/// 押されたシステム定義だけ表示
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToolStripMenuItem_SystemDefineButton_BeOnlyThisOn_Click(object sender, EventArgs e)
		{
			// Turns on only the category in the menu's Tag, matched through its Tag index, and
			// turns every other category off.
			SystemDefine sd = ToolStripMenuItem_SystemDefineButton_BeOnlyThisOn.Tag as SystemDefine;
			for (int i = 0; i < systemDefinesOnFlags.Length; i ++)
			{
				if (i == (int) sd.Tag)
				{
					systemDefinesOnFlags[i] = true;
				}
				else
				{
					systemDefinesOnFlags[i] = false;
				}
			}
			this.RefreshSystemDefineButtonIcons();
			RefreshListBoxSearched();
		}

		/// <summary>
		/// 押されたシステム定義だけ非表示
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToolStripMenuItem_SystemDefineButton_BeOnlyThisOff_Click(object sender, EventArgs e)
		{
			// Turns off just the category in the menu's Tag and leaves the other flags as they
			// are.
			SystemDefine sd = ToolStripMenuItem_SystemDefineButton_BeOnlyThisOff.Tag as SystemDefine;
			for (int i = 0; i < systemDefinesOnFlags.Length; i ++)
			{
				if (i == (int) sd.Tag)
				{
					systemDefinesOnFlags[i] = false;
				}
			}
			this.RefreshSystemDefineButtonIcons();
			RefreshListBoxSearched();
		}

		/// <summary>
		/// すべてのシステム定義を表示
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToolStripMenuItem_SystemDefineButton_ShowAll_Click(object sender, EventArgs e)
		{
			// Switches every category back on; with no query this shows the full list again.
			for (int i = 0; i < systemDefinesOnFlags.Length; i ++)
			{
				systemDefinesOnFlags[i] = true;
			}
			this.RefreshSystemDefineButtonIcons();
			RefreshListBoxSearched();
		}

		/// <summary>
		/// すべてのシステム定義を非表示
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToolStripMenuItem_SystemDefineButton_InvisibleAll_Click(object sender, EventArgs e)
		{
			// Switches every category off, which leaves the search list empty.
			for (int i = 0; i < systemDefinesOnFlags.Length; i ++)
			{
				systemDefinesOnFlags[i] = false;
			}
			this.RefreshSystemDefineButtonIcons();
			RefreshListBoxSearched();
		}
		
		/// <summary>
		/// 履歴メニューのクリックイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void pictureBoxHistoryMenu_Click(object sender, EventArgs e)
		{
			// Lists up to 21 history entries around the current one, shifting the window when it
			// hits either end. For example, index 3 of 30 gives -7..13, shifted to 0..20; index 28
			// of 30 gives 18..38, shifted to 9..29; with only 5 entries it clamps to 0..4. The
			// current entry is marked and bold, and each item's Tag is its history index.
			contextMenuStripHistory.Items.Clear();
			int start = this.historyIndex - 10;
			int end =  this.historyIndex + 10;
			if (start < 0)
			{
				end += -start;
				start = 0;
			}
			if (end > this.history.Count - 1)
			{
				start -= end - (this.history.Count - 1);
				end = this.history.Count - 1;
			}
			if (start < 0) start = 0;
			
			for (int i = start; i <= end; i ++)
			{
				TaggedItem ti = this.history[i];
				contextMenuStripHistory.Items.Add((i == historyIndex ? "» " : "") + ti.NoTaggedText,
				                                  (Bitmap) Properties.Resources.ResourceManager.GetObject(ti.TypeOfSystem.SystemType),
				                                  new EventHandler(this.contextMenuStripHistory_Click)).Tag = i;
				if (i == historyIndex)
				{
					Font f = contextMenuStripHistory.Items[contextMenuStripHistory.Items.Count - 1].Font;
					contextMenuStripHistory.Items[contextMenuStripHistory.Items.Count - 1].Font = new Font(f, FontStyle.Bold);
				}
			}
			contextMenuStripHistory.Show(this.pictureBoxBack, new Point(0, this.pictureBoxBack.Bottom));
		}
		
		/// <summary>
		/// 履歴メニューのイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void contextMenuStripHistory_Click(object sender, EventArgs e)
		{
			// Sets historyIndex first and then selects the entry. The SelectedItem setter finds
			// the entry already at that index and leaves history intact, so the later entries
			// survive. An entry that is no longer loaded is not selected.
			ToolStripItem s = sender as ToolStripItem;
			this.historyIndex = (int) s.Tag;
			int idx = ItemBase.IndexOf(this.loadedItems, this.history[this.historyIndex]);
			if (idx >= 0)
			{
				this.listBoxLoadedData.SelectedIndex = idx;
			}
		}
		
		/// <summary>
		/// 戻るボタンのクリック挙動
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void pictureBoxBack_Click(object sender, EventArgs e)
		{
			// Moves one step back, clamped at 0, and selects that entry, leaving history unchanged
			// as the history menu does. For example, history A,B,C at index 2 selects B at index
			// 1.
			this.historyIndex --;
			if (this.history.Count > 0)
			{
				if (this.historyIndex < 0) { this.historyIndex = 0; }
				int idx = ItemBase.IndexOf(this.loadedItems, this.history[this.historyIndex]);
				if (idx >= 0)
				{
					this.listBoxLoadedData.SelectedIndex = idx;
				}
			}
			else
			{
				this.historyIndex = -1;
			}
		}

		/// <summary>
		/// 進むボタンのクリック挙動
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void pictureBoxForward_Click(object sender, EventArgs e)
		{
			// Moves one step forward, clamped at the last entry, and selects it the same way.
			this.historyIndex ++;
			if (this.history.Count > 0)
			{
				if (this.historyIndex > this.history.Count - 1) { this.historyIndex = this.history.Count - 1; }
				int idx = ItemBase.IndexOf(this.loadedItems, this.history[this.historyIndex]);
				if (idx >= 0)
				{
					this.listBoxLoadedData.SelectedIndex = idx;
				}
			}
			else
			{
				this.historyIndex = -1;
			}
		}
		
		/// <summary>
		/// The Go menu's Back and Forward commands reuse the picture-box handlers, which do not
		/// read their event arguments.
		/// </summary>
		private void ToolStripMenuItem_Go_Back_Click(object sender, EventArgs e)
		{
			this.pictureBoxBack_Click(this.pictureBoxBack, null);
		}

		private void ToolStripMenuItem_Go_Forward_Click(object sender, EventArgs e)
		{
			this.pictureBoxForward_Click(this.pictureBoxForward, null);
		}
		
	    /// <summary>
	    /// Scales the image so its longer side equals its maximum, using integer arithmetic.
	    /// Landscape images fit the width, and portrait or square images fit the height. For
	    /// example, 600x400 with 150,150 gives 150x100, and 300x600 gives 75x150. The result is a
	    /// new bitmap on white, so transparent areas come out white; the caller still owns the
	    /// source image.
	    /// </summary>
	    private Image ResizeImage(
	    Image image,
	    int maxWidth,
	    int maxHeight)
	    {
	        int orgW = image.Width;
	        int orgH = image.Height;
	        if (orgW > orgH)
	        {
	            orgH = orgH * maxWidth / orgW;
	            orgW = maxWidth;
	        }
	        else
	        {
	            orgW = orgW * maxHeight / orgH;
	            orgH = maxHeight;
	        }
	
	        Image result = new Bitmap(orgW, orgH);
	        using (Graphics gp = Graphics.FromImage(result))
	        {
	            gp.FillRectangle(Brushes.White, new Rectangle(0, 0, orgW, orgH));
	            gp.DrawImage(
	                image,
	                new Rectangle(0, 0, orgW, orgH));
	        }
	
	        return result;
	    }

		/// <summary>
		/// 選択された項目の写真を追加・変更するとき
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToolStripMenuItem_Memory_SetImage_Click(object sender, EventArgs e)
		{
			// The chosen file is shrunk to fit 150x150, and only that thumbnail is stored on the
			// entry. The original path is remembered for the zoom view and for opening its folder.
			// A load error shows a warning and changes nothing.
			DialogResult dr = openFileDialogForImage.ShowDialog(this);
			if (dr == DialogResult.OK)
			{
				Image image = null;
				try
				{
					Image full = Image.FromFile(openFileDialogForImage.FileName, true);
					image = ResizeImage(full, 150, 150);
					// Image.FromFile keeps the file locked until the image is disposed, so the
					// full-size image is released once the thumbnail exists.
					full.Dispose();
				}
				catch
				{
					MessageBox.Show("写真が読み込めません。\r\nサポートしていない形式です。", "zalraren.jp - 私の記憶、私のすべて", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				
				selectedItem.Image = image;
				selectedItem.ImagePath = openFileDialogForImage.FileName;
				this.SetPictureBoxImage(this.pictureBoxImage, selectedItem.Image, selectedItem.NoTaggedText, true);
				
				this.IsEditing = true;
				ToolStripMenuItem_Memory_RemoveImage.Enabled = true;
			}
		}
		
		/// <summary>
		/// Draws the image into a framed card with a layered shadow and a caption and shows it in
		/// pictureBox. A null image shows the no_image resource instead.
		/// </summary>
		private void SetPictureBoxImage(PictureBox pictureBox, Image image, string text, bool doAnimation)
		{
			if (image == null)
			{
				pictureBox.Image = (Bitmap) Properties.Resources.ResourceManager.GetObject("no_image");
				return;
			}

			int width = image.Width;
			int height = image.Height;
			int x = 6; // 横幅マージン
			int y = 6; // 縦幅マージン
			int sdColumnWidth = 6;
			int sdRowHeight = 6;
			const int sdVirtualWidth = 10;
			const int sdVirtualHeight = 10;
			const int sdTrans1 = 8;
			const int sdTrans2 = 6;
			const int sdTrans3 = 4;
			// The caption strip is 30 pixels wide at the right for portrait images and 30 pixels
			// tall below for others, with a 6 pixel margin on the other side. The canvas adds
			// margins, caption strip and 10 shadow pixels; a 150x100 image gives 172x146.
			if (height > width)
			{
				sdColumnWidth = 30;
			}
			else
			{
				sdRowHeight = 30;
			}
			Image result = new Bitmap(x + sdColumnWidth + width + sdVirtualWidth, y + sdRowHeight + height + sdVirtualHeight);
			const int endDegrees = 380;
			float step = 4;
			
			// With animation, the card is redrawn at 270, 274 … 350, 354, 357, 360, 363, 365, 367,
			// 369, 371, 372 … 380 degrees, slowing near the end. Without animation, only the 380
			// frame is drawn. Each frame is assigned and refreshed immediately, so the animation
			// plays synchronously on the UI thread.
			float startDegrees = doAnimation ? 270 : endDegrees;
			for (float deg = startDegrees; deg <= endDegrees; deg += step)
			{
				if (deg > 350){ step = 3; }
				if (deg > 360){ step = 2; }
				if (deg > 370){ step = 1; }

				using (Graphics g = Graphics.FromImage(result))
				{
					using (Pen shadowGrayL = new Pen(Color.FromArgb(200, 200, 200)))
					{
						using (Pen shadowGrayM = new Pen(Color.FromArgb(150, 150, 150)))
						{
							using (Pen shadowGrayM2 = new Pen(Color.FromArgb(120, 120, 120)))
							{
								using (Pen shadowGrayS = new Pen(Color.FromArgb(80, 80, 80)))
								{
									using (Pen penBackGround = new Pen(pictureBox.BackColor))
									{
										using (Font font = new Font("Tahoma", 11))
										{
											using (StringFormat sf = new StringFormat())
											{
												g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
												sf.Alignment = StringAlignment.Center;
												sf.FormatFlags = StringFormatFlags.NoWrap;
												
	 											// 背景(画像の背後)を出力
	 											g.FillRectangle(penBackGround.Brush, new Rectangle(0, 0, result.Width, result.Height));
	 											
	 											// 影を90度回転(維持)させる
	 											float degTrue = deg;
												// Angles above 370 are mirrored back, so 375 becomes
												// 365 and 380 becomes 360, and the swing settles at
												// a full turn, upright. The transform stays in force
												// for all drawing in this frame, so the card,
												// picture and caption rotate together about the
												// top-left corner.
												if (degTrue >= 370) { degTrue = 370 + (370 - degTrue); }
												g.RotateTransform(degTrue);
	 	
	 											// 影を背景色でベースに塗る
	 											g.FillRectangle(penBackGround.Brush, new Rectangle(0, 0, result.Width, result.Height));
	 											
												// 影を出力
												g.FillRectangle(shadowGrayL.Brush, new Rectangle(sdVirtualWidth, sdVirtualHeight, x + sdColumnWidth + width, y + sdRowHeight + height));
												// Three darker rectangles, each 2 pixels smaller
												// than the last, are drawn over the light one from
												// the same corner, giving a graded shadow offset 10
												// pixels right and down.
												g.FillRectangle(shadowGrayM.Brush, new Rectangle(sdVirtualWidth, sdVirtualHeight, x + sdColumnWidth + width + sdTrans1 - sdVirtualWidth, y + sdRowHeight + height + sdTrans1 - sdVirtualHeight));
												g.FillRectangle(shadowGrayM2.Brush, new Rectangle(sdVirtualWidth, sdVirtualHeight, x + sdColumnWidth + width + sdTrans2 - sdVirtualWidth, y + sdRowHeight + height + sdTrans2 - sdVirtualHeight));
												g.FillRectangle(shadowGrayS.Brush, new Rectangle(sdVirtualWidth, sdVirtualHeight, x + sdColumnWidth + width + sdTrans3 - sdVirtualWidth, y + sdRowHeight + height + sdTrans3 - sdVirtualHeight));
												
												// 画像台紙の出力
												g.FillRectangle(Brushes.White, new Rectangle(0, 0, x + sdColumnWidth + width + 1, y + sdRowHeight + height + 1));
												g.DrawRectangle(Pens.Black, new Rectangle(0, 0, x + sdColumnWidth + width + 1, y + sdRowHeight + height + 1));
												
												// 画像を出力
												g.DrawImage(image, new Rectangle(x, y, width, height));
												g.DrawRectangle(Pens.Gray, new Rectangle(x, y, width, height));
												
												// 説明文の出力
												if (height > width)
												{
													// 画像が縦長の場合は説明文を削除影に収める
													// TextDirectionが効かないので手動でなんとか・・・。
													g.TranslateTransform(result.Width - sdColumnWidth - sdVirtualWidth + x, result.Height - y - sdVirtualHeight);
													// For portrait images, the origin is moved to the
													// lower end of the right caption strip and rotated
													// by 270 degrees, so the caption runs upward along
													// the image height.
													g.RotateTransform(270);
													g.DrawString(text, font, Brushes.Black, new RectangleF(0, 0, height, sdColumnWidth), sf);
												}
												else
												{
													// 画像が横長の場合は説明文を下側に書く
													g.DrawString(text, font, Brushes.Black, new RectangleF(x, y + height + y, width, sdRowHeight), sf);
												}
											}
										}
									}
								}
							}
						}
					}
				}
				pictureBox.Image = result;
				pictureBox.Refresh();
			}
		}

		/// <summary>
		/// 選択された項目の写真をクリアするとき
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToolStripMenuItem_Memory_RemoveImage_Click(object sender, EventArgs e)
		{
			// Removes the picture and its path from the entry, shows the placeholder and marks the
			// file changed.
			selectedItem.Image = null;
			selectedItem.ImagePath = "";
			
			pictureBoxImage.Image = (Bitmap) Properties.Resources.ResourceManager.GetObject("no_image");
			
			this.IsEditing = true;
			ToolStripMenuItem_Memory_RemoveImage.Enabled = false;
		}
		
		/// <summary>
		/// アクティブなテキストボックスを全選択する
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToolStripMenuItem_TextBox_SelectAll_Click(object sender, EventArgs e)
		{
			// Follows the ActiveControl chain through up to three nested SplitContainers, which
			// matches where the title and description boxes sit in the layout, and selects all
			// text in the first TextBox found.
			if (this.ActiveControl is SplitContainer)
			{
				if ((this.ActiveControl as SplitContainer).ActiveControl is SplitContainer)
				{
					TextBox tb = (((this.ActiveControl as SplitContainer).ActiveControl as SplitContainer).ActiveControl as TextBox);
					if (tb == null)
					{
						if (((this.ActiveControl as SplitContainer).ActiveControl as SplitContainer).ActiveControl is SplitContainer)
						{
							tb = ((((this.ActiveControl as SplitContainer).ActiveControl as SplitContainer).ActiveControl as SplitContainer).ActiveControl as TextBox);
						}
					}
					if (tb != null)
					{
						tb.SelectAll();
					}
				}
			}
		}
		
		private void pictureBoxImage_MouseHover(object sender, EventArgs e)
		{
			// On hover, the zoom box appears. When the original file still exists, it is reloaded
			// and scaled to the zoom box; otherwise the stored thumbnail is shown. A failing
			// reload is ignored and the zoom box stays hidden.
			if (selectedItem.Image != null)
			{
				Image image = selectedItem.Image;
				if (File.Exists(selectedItem.ImagePath))
				{
					try
					{
						Image full = Image.FromFile(selectedItem.ImagePath, true);
						image = ResizeImage(full, this.pictureBoxZoom.Width, this.pictureBoxZoom.Height);
						full.Dispose();
						pictureBoxZoom.Image = null;
						this.pictureBoxZoom.Visible = true;
						this.SetPictureBoxImage(this.pictureBoxZoom, image, selectedItem.NoTaggedText, true);
					}
					catch
					{
					}
				}
				else
				{
					pictureBoxZoom.Image = null;
					this.pictureBoxZoom.Visible = true;
					this.SetPictureBoxImage(this.pictureBoxZoom, image, selectedItem.NoTaggedText, true);
				}
			}
		}

		private void pictureBoxImage_MouseLeave(object sender, EventArgs e)
		{
			// Hides the zoom box as soon as the pointer leaves the picture.
			this.pictureBoxZoom.Visible = false;
		}
		
		private void RefreshPhotoTab()
		{
			// Rebuilds the photo tab with one 170x170 card per entry that has a picture, in list
			// order, each with its description as tooltip. Clicking a card selects the entry and
			// returns to the list tab.
			this.Cursor = Cursors.WaitCursor;
			
			flowLayoutPanelPhoto.SuspendLayout();
			flowLayoutPanelPhoto.Controls.Clear();
			foreach (TaggedItem item in this.loadedItems)
			{
				if (item.Image != null)
				{
					PictureBox pb = new PictureBox();
					pb.SizeMode = PictureBoxSizeMode.Zoom;
					pb.Size = new Size(170, 170);
					pb.BackColor = Color.White;
					
					this.SetPictureBoxImage(pb, item.Image, item.NoTaggedText, false);
					if (item.NoTaggedDescription.Length == 0)
					{
						toolTip2.SetToolTip(pb, "(説明がありません)");
					}
					else
					{
						toolTip2.SetToolTip(pb, item.NoTaggedDescription);
					}
					flowLayoutPanelPhoto.Controls.Add(pb);
					pb.Tag = item;
					pb.Cursor = Cursors.Hand;
					pb.Click += new EventHandler(relatedItemPicture_Click);
				}
			}
			
			flowLayoutPanelPhoto.ResumeLayout(true);
			flowLayoutPanelPhoto.Focus();
			
			this.Cursor = Cursors.Default;
		}

		private void pictureBoxImage_MouseUp(object sender, MouseEventArgs e)
		{
			// A right click offers the picture menu, with clear and open-folder enabled only when
			// the entry has a picture. Any other button opens the picture chooser directly.
			if (e.Button == MouseButtons.Right)
			{
				PictureBox pictureBox = sender as PictureBox;
				ToolStripMenuItem_Memory_SetImage_2.Enabled = true;
				ToolStripMenuItem_Memory_RemoveImage_2.Enabled = selectedItem.Image != null;
				ToolStripMenuItem_Memory_OpenFolderImageBe.Enabled = selectedItem.Image != null;
				contextMenuStripImage.Tag = selectedItem;
				contextMenuStripImage.Show(pictureBox, e.X, e.Y);
			}
			else
			{
				this.ToolStripMenuItem_Memory_SetImage_Click(ToolStripMenuItem_Memory_SetImage, null);
			}
		}
		
		private void ToolStripMenuItem_Memory_OpenFolderImageBe_Click(object sender, EventArgs e)
		{
			// Starts Explorer with "/select," and the quoted image path, which opens the folder
			// with the file highlighted. A missing path or folder gets a warning naming the
			// folder.
			if (selectedItem == null || selectedItem.Image == null)
			{
				return;
			}
			if (selectedItem.ImagePath.Length == 0 || ! Directory.Exists(Path.GetDirectoryName(selectedItem.ImagePath)))
			{
				MessageBox.Show(string.Format("フォルダ \"{0}\" が存在しません。\r\nフォルダは削除されたか、他のコンピュータに存在します。", Path.GetDirectoryName(selectedItem.ImagePath)), "zalraren.jp - 私の記憶、私のすべて", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			Process.Start("explorer.exe", string.Format("/select,\"{1}\"", Path.GetDirectoryName(selectedItem.ImagePath), selectedItem.ImagePath));
		}
		
		/// <summary>
		/// ソフトウェア更新
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToolStripMenuItem_Help_Update_Click(object sender, EventArgs e)
		{
			// Shows the same save prompt as Open before updating; Cancel, or cancelling the Save
			// dialog, stops the update.
			if (this.IsEditing)
			{
				string fileName = "(無題)";
				if (saveFileDialog1.FileName.Length > 0)
				{
					fileName = saveFileDialog1.FileName;
				}
				
				DialogResult dr = MessageBox.Show(string.Format("ソフトウェア更新の前に編集中のファイルを保存する必要があります。\r\n{0} への変更を保存しますか?", fileName), "zalraren.jp - 私の記憶、私のすべて", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
				switch (dr)
				{
					case DialogResult.No:
						break;
					case DialogResult.Cancel:
						return;
					case DialogResult.Yes:
						if (saveFileDialog1.FileName.Length == 0)
						{
							DialogResult dr2 = saveFileDialog1.ShowDialog(this);
							if (dr2 == DialogResult.OK)
							{
								this.SaveFile(saveFileDialog1.FileName);
							}
							else
							{
								return;
							}
						}
						else
						{
							this.SaveFile(saveFileDialog1.FileName);
						}
						break;
				}
			}

			
			// Asks for confirmation before contacting the update server; Cancel stops here.
			DialogResult drOK = MessageBox.Show("ソフトウェアを最新バージョンに更新しますか?", "zalraren.jp - 私の記憶、私のすべて", MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
			if (drOK == DialogResult.Cancel)
			{
				return;
			}

			// A download failure shows a warning and stops. The reply is an XML list of "i"
			// elements whose "t" attribute selects the version, the download link or the history
			// text.
			string serverVersionXml = "";
			try
			{
				serverVersionXml = WebTool.GetHtml("http://zalraren.jp/download/version.xml", Encoding.UTF8);
			}
			catch
			{
				MessageBox.Show("更新情報の取得に失敗しました。\r\nネットワーク接続、ファイアウォールの設定を確認してください。", "zalraren.jp - 私の記憶、私のすべて", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			
			XmlDocument version = new XmlDocument();
			version.XmlResolver = null;
			version.LoadXml(serverVersionXml);

			//バージョン
			string strServerVersion = "0.0.0";
			string strHistory = "";
			string strExeFileName = "";
			foreach (XmlNode node in version.GetElementsByTagName("i"))
			{
				if (node.Attributes != null && node.Attributes.Count > 0)
				{
					if (node.Attributes["t"].Value == "version")
					{
						strServerVersion = node.InnerText;
					}
					if (node.Attributes["t"].Value == "link")
					{
						strExeFileName = node.InnerText;
					}
					if (node.Attributes["t"].Value == "history")
					{
						strHistory = node.InnerText;
					}
				}
			}

			// The history text is written next to the executable, where FormMain_Load shows it
			// after a "/updatefinish" start. This happens even when no download follows.
			string strHistoryFile = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "history.txt");
			StreamWriter swHistory = new StreamWriter(strHistoryFile);
			try
			{
				swHistory.Write(strHistory);
				swHistory.Flush();
			}
			finally
			{
				swHistory.Dispose();
			}

			string appVersion = Application.ProductVersion;

			// Any difference from ProductVersion counts as an update, not only a newer server
			// version.
			if (strServerVersion == appVersion)
			{
				MessageBox.Show("お使いのソフトウェアは最新バージョンです。", "zalraren.jp - 私の記憶、私のすべて", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			else
			{
				// The download goes to the executable path plus ".downloaded.exe". Invoke called
				// on the form's own thread runs WebTool.GetFile directly, so this method waits
				// until the download ends while progress goes to the progress form.
				string exeNameTemplate = Application.ExecutablePath + ".downloaded.exe";

				FormUpdateProgress form = new FormUpdateProgress();
				formUpdateProgress = form;
				form.TopLevel = true;
				form.Show(this);
				this.Cursor = Cursors.WaitCursor;
				
				WebTool.GetFileDelegate getFileDelegate = new WebTool.GetFileDelegate(WebTool.GetFile);
				this.Invoke(getFileDelegate, new object[] { strExeFileName, exeNameTemplate, new ProgressEventHandler(this.UpdateProgressEvent) });
				
				form.Close();
				this.Cursor = Cursors.Default;
				formUpdateProgress = null;
				
				// Starts the downloaded program with "/Update" and this executable's file name,
				// then closes this window, which runs the closing handler.
				Process.Start(exeNameTemplate, "/Update " + Path.GetFileName(Application.ExecutablePath));
				Close();
			}
		}

		private void UpdateProgressEvent(object sender, ProgressEventArgs e)
		{
			// Progress arriving when no progress form is open is dropped. Otherwise the values are
			// copied into new arguments and passed through Invoke, which runs
			// UpdateProgressEventForInvoke on the form's thread.
			if (formUpdateProgress == null)
			{
				return;
			}
			ProgressEventHandler handler = new ProgressEventHandler(this.UpdateProgressEventForInvoke);
			this.Invoke(handler, new object[] {null, new ProgressEventArgs(e.Max, e.Current)});
		}
		
		private void UpdateProgressEventForInvoke(object sender, ProgressEventArgs e)
		{
			// Runs on the form's thread, so the progress form's controls can be updated directly.
			formUpdateProgress.SetProgress(e.Max, e.Current);
		}
		
	}
}
