/*
 * Drives the main form the way a user would: clicking menu items, setting control values and
 * raising control events. Each test then checks the listed lines, item fields, the window title or
 * the XML written to disk. Dialogs and message boxes the form opens are answered by an Answers
 * chain built before the action, in the order they are expected. Tests assert that no answer is
 * left pending when all of them should have been used.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace me.jp.Tests
{
	/// <summary>メインフォームの仕事(メニューとコントロールから、ユーザーと同じ順で)</summary>
	public class MainFormTests
	{
		/// <summary>
		/// List line of the sample's trip memory: the type code in brackets, then the text with its
		/// inline tags removed; the stored text is the tagged form used in J03.
		/// </summary>
		const string Trip = "[A] 山田太郎と大阪へ行った";

		/// <summary>
		/// Opening through the menu loads the nine items in file order and puts the file name first
		/// in the title; the file's six type definitions are not listed.
		/// </summary>
		[Fact]
		public void J02_OpenLoadsAMemoryFile() {
			Ui.Run(() => {
				FormMain form = Ui.Main();
				using (Answers answers = new Answers().File(Ui.Get<OpenFileDialog>(form, "openFileDialog1"), Ui.Data("sample.mind"))) {
					Ui.Click(form, "ToolStripMenuItem_FileOpen");
					Assert.Equal(0, answers.Pending);
				}
				Assert.Equal(new[] { "[P] 山田太郎", "[L] 東京", "[D] 1984-1990 小学校", "[Y] 1984", "[Y] 1990", "[L] 小学校", Trip, "[L] 大阪", "[URL] http://example.com/" }, Ui.List(form));
				Assert.StartsWith("sample.mind - ", form.Text);
			});
		}

		/// <summary>
		/// Both plain text and XML with another root are refused with exactly one message, and the
		/// sample loaded before stays in the list.
		/// </summary>
		[Theory]
		[InlineData("これはXMLではありません")]
		[InlineData("<?xml version=\"1.0\"?><OtherData><i t=\"P\">x</i></OtherData>")]
		public void J02_OpenRefusesAFileThatIsNotAMemoryFile(string content) {
			string path = Path.Combine(Ui.TempDir(), "other.mind");
			File.WriteAllText(path, content);
			Ui.Run(() => {
				FormMain form = Ui.Main(Ui.Data("sample.mind"));
				using (Answers answers = new Answers().Message(DialogResult.OK)) {
					form.OpenFile(path);
					Assert.StartsWith("ファイルが開けませんでした。", answers.Messages.Single());
				}
				Assert.Contains(Trip, Ui.List(form));
			});
		}

		/// <summary>
		/// Save As writes a MyData root with the six definitions and nine items as i elements: type
		/// in t, description in d, and an image attribute for the item given a bitmap. A later
		/// plain Save then rewrites the same path without any queued dialog answer and drops the
		/// unsaved mark from the title.
		/// </summary>
		[Fact]
		public void J03_SaveAsAndSaveWriteTheMyDataXml() {
			string path = Path.Combine(Ui.TempDir(), "saved.mind");
			Ui.Run(() => {
				FormMain form = Ui.Main(Ui.Data("sample.mind"));
				Ui.Item(form, "山田太郎").Image = new Bitmap(8, 6);
				using (Answers answers = new Answers().File(Ui.Get<SaveFileDialog>(form, "saveFileDialog1"), path)) {
					Ui.Click(form, "ToolStripMenuItem_File_SaveAs");
					Assert.Equal(0, answers.Pending);
				}
				Assert.StartsWith("saved.mind - ", form.Text);
				XmlElement[] saved = Items(path);
				Assert.Equal(6, saved.Count(i => i.GetAttribute("t") == "define"));
				Assert.Equal(9, saved.Count(i => i.GetAttribute("t") != "define"));
				XmlElement taro = saved.Single(i => i.InnerText == "山田太郎");
				Assert.Equal("[L:東京]で生まれた", taro.GetAttribute("d"));
				Assert.NotEmpty(taro.GetAttribute("image"));

				TaggedItem trip = Ui.Item(form, "[P:山田太郎]と[L:大阪]へ行った");
				trip.Update(trip.Text, trip.Type, "楽しかった", Ui.Get<SystemDefine[]>(form, "systemDefines"));
				form.IsEditing = true;
				Ui.Click(form, "ToolStripMenuItem_File_Save");
				Assert.Equal("楽しかった", Items(path).Single(i => i.InnerText == trip.Text).GetAttribute("d"));
				Assert.DoesNotContain("*", form.Text);
			});
		}

		/// <summary>
		/// Loads a saved file, checks that its root is MyData and returns every i element in
		/// document order, definitions included.
		/// </summary>
		static XmlElement[] Items(string path) {
			XmlDocument doc = new XmlDocument();
			doc.Load(path);
			Assert.Equal("MyData", doc.DocumentElement.Name);
			return doc.GetElementsByTagName("i").Cast<XmlElement>().ToArray();
		}

		/// <summary>
		/// The merge does not duplicate items already present. A differing description is appended
		/// after the existing one on a new line, a new item goes to the end, and the title gets the
		/// unsaved mark.
		/// </summary>
		[Fact]
		public void J05_ImportMergesAnotherFile() {
			string other = Path.Combine(Ui.TempDir(), "other.mind");
			// The imported file brings its own P and L definitions, one person and one place that
			// the sample already has, and one new person.
			File.WriteAllText(other, "<MyData><i t=\"define\" d=\"人物\" system=\"person\">P</i><i t=\"define\" d=\"場所\" system=\"location\">L</i>" +
				"<i t=\"P\" d=\"俳優\">山田太郎</i><i t=\"L\" d=\"\">東京</i><i t=\"P\" d=\"\">鈴木花子</i></MyData>");
			Ui.Run(() => {
				FormMain form = Ui.Main(Ui.Data("sample.mind"));
				using (Answers answers = new Answers().File(Ui.Get<OpenFileDialog>(form, "openFileDialog2"), other)) {
					Ui.Click(form, "ToolStripMenuItem_File_Import");
					Assert.Equal(0, answers.Pending);
				}
				string[] list = Ui.List(form);
				Assert.Equal("[P] 鈴木花子", list.Last());
				Assert.Single(list, "[L] 東京");
				Assert.Single(list, "[P] 山田太郎");
				Assert.Equal("[L:東京]で生まれた\r\n俳優", Ui.Item(form, "山田太郎").Description);
				Assert.EndsWith(" * - zalraren.jp - 私の記憶、私のすべて", form.Text);
			});
		}

		/// <summary>
		/// Locking keeps asking until a password is accepted, and the first three are each refused
		/// with the warning. The saved file then has a locked attribute and no readable item text.
		/// A wrong password fails and loads nothing, while the right one loads the data and marks
		/// the title. Unlocking returns the file to plain XML.
		/// </summary>
		[Fact]
		public void J06_LockedFileIsEncryptedAndOpensOnlyWithThePassword() {
			string path = Ui.Copy("sample.mind");
			Ui.Run(() => {
				FormMain form = Ui.Main(path);
				// Answers are used in order: each refused password produces a warning box,
				// answered OK before the dialog appears again.
				using (Answers answers = new Answers()
					.Form<FormPassword>(f => { f.textBoxPassword.Text = ""; f.buttonOK.PerformClick(); })
					.Message(DialogResult.OK)
					.Form<FormPassword>(f => { f.textBoxPassword.Text = "abc"; f.buttonOK.PerformClick(); })
					.Message(DialogResult.OK)
					.Form<FormPassword>(f => { f.textBoxPassword.Text = "secret12"; f.buttonOK.PerformClick(); }) // 三つ目の DES キーが弱いキーになる
					.Message(DialogResult.OK)
					.Form<FormPassword>(f => { f.textBoxPassword.Text = "secret123"; f.buttonOK.PerformClick(); })) {
					Ui.Click(form, "ToolStripMenuItem_File_LockPassword");
					Assert.Equal(0, answers.Pending);
					Assert.All(answers.Messages, m => Assert.StartsWith("このパスワードは使用できません。", m));
				}
				Ui.Click(form, "ToolStripMenuItem_File_Save");
				string saved = File.ReadAllText(path);
				Assert.Contains("locked=", saved);
				Assert.DoesNotContain("山田太郎", saved);

				// A fresh form given a wrong password shows one message about a possibly wrong
				// password and ends with an empty list.
				FormMain wrong = Ui.Main();
				using (Answers answers = new Answers()
					.Form<FormPassword>(f => { f.textBoxPassword.Text = "wrongpass1"; f.buttonOK.PerformClick(); })
					.Message(DialogResult.OK)) {
					wrong.OpenFile(path);
					Assert.Contains("入力されたパスワードが間違っている可能性があります。", answers.Messages.Single());
				}
				Assert.Empty(Ui.List(wrong));

				FormMain right = Ui.Main();
				using (new Answers().Form<FormPassword>(f => { f.textBoxPassword.Text = "secret123"; f.buttonOK.PerformClick(); })) {
					right.OpenFile(path);
				}
				Assert.Contains(Trip, Ui.List(right));
				Assert.StartsWith("[パスワードでロック中]sample.mind", right.Text);

				// Unlocking asks for confirmation; Yes removes the lock, so the next Save writes
				// readable XML.
				using (new Answers().Message(DialogResult.Yes)) {
					Ui.Click(right, "ToolStripMenuItem_File_UnlockPassword");
				}
				Ui.Click(right, "ToolStripMenuItem_File_Save");
				saved = File.ReadAllText(path);
				Assert.DoesNotContain("locked=", saved);
				Assert.Contains("山田太郎", saved);
			});
		}

		/// <summary>
		/// Moving an item marks the file as changed, so Quit asks about saving. Cancel keeps the
		/// form open, and Yes saves before closing, leaving the moved place as the file's first
		/// item.
		/// </summary>
		[Fact]
		public void J07_QuitAsksAboutUnsavedChanges() {
			string path = Ui.Copy("sample.mind");
			Ui.Run(() => {
				FormMain form = Ui.Main(path);
				Ui.Select(form, "[L] 東京");
				Ui.Click(form, "ToolStripMenuItem_Memory_Order_Up");
				using (Answers answers = new Answers().Message(DialogResult.Cancel)) {
					Ui.Click(form, "ToolStripMenuItem_File_Quit");
					// Only the file-name part is compared, because the message begins with the
					// full path.
					Assert.Equal("sample.mind への変更を保存しますか?", Path.GetFileName(answers.Messages.Single()));
				}
				Assert.True(form.Visible);
				using (new Answers().Message(DialogResult.Yes)) {
					Ui.Click(form, "ToolStripMenuItem_File_Quit");
				}
				Assert.False(form.Visible);
				Assert.Equal("東京", Items(path).First(i => i.GetAttribute("t") != "define").InnerText);
			});
		}

		/// <summary>
		/// Each non-empty line becomes one item of the chosen type. A line matching an existing
		/// item is skipped, the trailing empty line adds nothing, and the last new item ends up
		/// selected.
		/// </summary>
		[Fact]
		public void J08_AddMemoryAddsOneItemALineAndSkipsExistingOnes() {
			Ui.Run(() => {
				FormMain form = Ui.Main(Ui.Data("sample.mind"));
				using (Answers answers = new Answers().Form<FormAddMemory>(f => {
					f.comboBoxAddItemType.SelectedIndex = 3; // 人物
					f.textBoxAddItems.Text = "鈴木一郎\n山田太郎\r\n佐藤花子\n"; // Mono の TextBox は改行を "\n" で返す
					Ui.Click(f, "buttonOK");
				})) {
					Ui.Click(form, "ToolStripMenuItem_Memory_AddMemory");
					Assert.Equal(0, answers.Pending);
				}
				string[] list = Ui.List(form);
				Assert.Equal(new[] { "[P] 鈴木一郎", "[P] 佐藤花子" }, list.Skip(9));
				Assert.Equal(list.Length - 1, Ui.Get<ListBox>(form, "listBoxLoadedData").SelectedIndex);
			});
		}

		/// <summary>
		/// Selecting an item fills the text with its tags as links, the description, the picture
		/// and the related panel. Following a link or clicking a related picture selects that item.
		/// </summary>
		[Fact]
		public void J09_BrowsingShowsTheItemAndFollowsLinks() {
			Ui.Run(() => {
				FormMain form = Ui.Main(Ui.Data("sample.mind"));
				Ui.Select(form, "[L] 東京");
				// 説明のない思い出の説明欄の上でマウスが動いても落ちない
				Ui.Raise(Ui.Get<LinkLabel>(form, "linkLabelDescription"), "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 5, 5, 0));
				Ui.Select(form, Trip);
				LinkLabel text = Ui.Get<LinkLabel>(form, "linkLabelSelectedItem");
				Assert.Equal("山田太郎と大阪へ行った", text.Text);
				Assert.Equal(2, text.Links.Count);
				Assert.Equal("http://example.com/", Ui.Get<LinkLabel>(form, "linkLabelDescription").Text);
				Assert.NotNull(Ui.Get<PictureBox>(form, "pictureBox1").Image);
				Assert.Contains("大阪", Related(form));

				// The first link is the tagged person, so clicking it moves the list selection
				// there.
				Ui.Raise(text, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(text.Links[0]));
				Assert.Equal("[P] 山田太郎", Ui.Get<ListBox>(form, "listBoxLoadedData").SelectedItem);

				// After the jump, the person's description names the place, so it appears among
				// the related pictures, each holding its item in Tag.
				PictureBox tokyo = Ui.Get<FlowLayoutPanel>(form, "flowLayoutPanel1").Controls.Cast<Control>()
					.Select(p => (PictureBox)p.Controls[0]).Single(pb => ((TaggedItem)pb.Tag).Text == "東京");
				Ui.Raise(tokyo, "OnClick", EventArgs.Empty);
				Assert.Equal("[L] 東京", Ui.Get<ListBox>(form, "listBoxLoadedData").SelectedItem);
			});
		}

		/// <summary>関連項目の一覧に表示された思い出</summary>
		static string[] Related(FormMain form) {
			return Ui.Get<FlowLayoutPanel>(form, "flowLayoutPanel1").Controls.Cast<Control>()
				.Select(p => ((TaggedItem)p.Controls[0].Tag).NoTaggedText).ToArray();
		}

		/// <summary>
		/// In edit mode, a text or type change updates the list line and the title link at once.
		/// Related items from a description edit are absent right after the edit and checked again
		/// later. Both the named place and the era item named after it then appear, and the title
		/// carries the unsaved mark.
		/// </summary>
		[Fact]
		public void J10_EditModeUpdatesTheItemAndTheList() {
			Ui.Run(() => {
				FormMain form = Ui.Main(Ui.Data("sample.mind"));
				Ui.Select(form, "[P] 山田太郎");
				Ui.Click(form, "ToolStripMenuItem_Memory_EditMode");
				Assert.True(Ui.Get<TextBox>(form, "textBoxSelectedItemText").Visible);
				Ui.Get<TextBox>(form, "textBoxSelectedItemText").Text = "山田次郎";
				Ui.Get<ComboBox>(form, "comboBoxSelectedItemType").SelectedIndex = 4; // 思い出
				Assert.Equal("[A] 山田次郎", Ui.List(form)[0]);
				Assert.Equal("山田次郎", Ui.Get<LinkLabel>(form, "linkLabelSelectedItem").Text);

				Ui.Get<TextBox>(form, "textBoxSelectedItemDescription").Text = "[L:小学校]の友達";
				Assert.DoesNotContain("小学校", Related(form));
				Ui.Wait(() => Related(form).Contains("小学校"));
				Assert.Contains("1984-1990 小学校", Related(form));
				Assert.EndsWith(" * - zalraren.jp - 私の記憶、私のすべて", form.Text);
			});
		}

		/// <summary>
		/// A search term swaps the full list for a result list of the items containing it, in list
		/// order; clearing the term shows the full list again.
		/// </summary>
		[Fact]
		public void J11_SearchNarrowsTheList() {
			Ui.Run(() => {
				FormMain form = Ui.Main(Ui.Data("sample.mind"));
				TextBox search = Ui.Get<TextBox>(form, "textBoxSearch");
				search.Text = "大阪";
				Assert.True(Ui.Get<ListBox>(form, "listBoxSearchResult").Visible);
				Assert.Equal(new[] { Trip, "[L] 大阪" }, Ui.List(form, "listBoxSearchResult"));
				search.Text = "";
				Assert.True(Ui.Get<ListBox>(form, "listBoxLoadedData").Visible);
			});
		}

		/// <summary>
		/// From the full list, a left click lists only that button's type and each further click
		/// adds its type. The right-click menu offers only-this, show-all (back to the full list),
		/// hide-this and hide-all.
		/// </summary>
		[Fact]
		public void J12_TypeButtonsChooseWhichTypesAreListed() {
			Ui.Run(() => {
				FormMain form = Ui.Main(Ui.Data("sample.mind"));
				Func<string, PictureBox> button = type => Ui.Get<FlowLayoutPanel>(form, "flowLayoutPanel2").Controls.Cast<Control>()
					.Select(p => (PictureBox)p.Controls[0]).Single(pb => ((SystemDefine)pb.Tag).Text == type);
				Func<string[]> listed = () => Ui.List(form, "listBoxSearchResult");

				Ui.Raise(button("P"), "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
				Assert.Equal(new[] { "[P] 山田太郎" }, listed());
				Ui.Raise(button("Y"), "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
				Assert.Equal(new[] { "[P] 山田太郎", "[Y] 1984", "[Y] 1990" }, listed());

				// The menu text names the right-clicked type by its definition's description.
				Ui.Raise(button("L"), "OnMouseClick", new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
				Assert.Equal("\"場所\" だけ表示(&A)", Ui.Get<ToolStripMenuItem>(form, "ToolStripMenuItem_SystemDefineButton_BeOnlyThisOn").Text);
				Ui.Click(form, "ToolStripMenuItem_SystemDefineButton_BeOnlyThisOn");
				Assert.Equal(new[] { "[L] 東京", "[L] 小学校", "[L] 大阪" }, listed());
				Ui.Click(form, "ToolStripMenuItem_SystemDefineButton_ShowAll");
				Assert.True(Ui.Get<ListBox>(form, "listBoxLoadedData").Visible);
				Ui.Raise(button("L"), "OnMouseClick", new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
				Ui.Click(form, "ToolStripMenuItem_SystemDefineButton_BeOnlyThisOff");
				// Hiding only the place type leaves the six non-place items.
				Assert.Equal(6, listed().Length);
				Ui.Click(form, "ToolStripMenuItem_SystemDefineButton_InvisibleAll");
				Assert.Empty(listed());
			});
		}

		/// <summary>
		/// Back and Forward move through the selection history, and Back is disabled at the oldest
		/// entry. The history menu lists the visited items in order, marks the current one with »,
		/// and selects an entry when clicked.
		/// </summary>
		[Fact]
		public void J13_BackForwardAndHistoryMenu() {
			Ui.Run(() => {
				FormMain form = Ui.Main(Ui.Data("sample.mind"));
				ListBox list = Ui.Get<ListBox>(form, "listBoxLoadedData");
				Ui.Select(form, Trip);
				Ui.Select(form, "[P] 山田太郎");
				Ui.Select(form, "[L] 東京");
				Ui.Click(form, "ToolStripMenuItem_Go_Back");
				Assert.Equal("[P] 山田太郎", list.SelectedItem);
				Ui.Click(form, "ToolStripMenuItem_Go_Back");
				Assert.Equal(Trip, list.SelectedItem);
				Assert.False(Ui.Get<ToolStripMenuItem>(form, "ToolStripMenuItem_Go_Back").Enabled);
				Ui.Click(form, "ToolStripMenuItem_Go_Forward");
				Assert.Equal("[P] 山田太郎", list.SelectedItem);

				Ui.Raise(Ui.Get<PictureBox>(form, "pictureBoxHistoryMenu"), "OnClick", EventArgs.Empty);
				ToolStripItemCollection history = Ui.Get<ContextMenuStrip>(form, "contextMenuStripHistory").Items;
				Assert.Equal(new[] { "山田太郎と大阪へ行った", "» 山田太郎", "東京" }, history.Cast<ToolStripItem>().Select(i => i.Text));
				history[2].PerformClick();
				Assert.Equal("[L] 東京", list.SelectedItem);
			});
		}

		/// <summary>
		/// Setting a photo stores its path and a 150x100 image from the 300x200 file. Hover shows
		/// the zoom box and leaving hides it. Open folder runs explorer with "/select," and the
		/// path, which the stub on PATH records. Remove clears the image and disables itself.
		/// </summary>
		[Fact]
		public void J14_PhotoIsSetZoomedShownInItsFolderAndCleared() {
			string dir = Ui.TempDir();
			string photo = Path.Combine(dir, "photo.png");
			using (Bitmap bmp = new Bitmap(300, 200)) { bmp.Save(photo); }
			string log = Path.Combine(dir, "explorer.log");
			// Both variables are set in this process before the form runs, so the explorer process
			// it starts inherits them.
			Environment.SetEnvironmentVariable("EXPLORER_LOG", log);
			Environment.SetEnvironmentVariable("PATH", Ui.Stubs() + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
			Ui.Run(() => {
				FormMain form = Ui.Main(Ui.Data("sample.mind"));
				Ui.Select(form, "[P] 山田太郎");
				using (Answers answers = new Answers().File(Ui.Get<OpenFileDialog>(form, "openFileDialogForImage"), photo)) {
					Ui.Click(form, "ToolStripMenuItem_Memory_SetImage");
					Assert.Equal(0, answers.Pending);
				}
				TaggedItem taro = Ui.Item(form, "山田太郎");
				Assert.Equal(new Size(150, 100), taro.Image.Size);
				Assert.Equal(photo, taro.ImagePath);

				PictureBox picture = Ui.Get<PictureBox>(form, "pictureBoxImage");
				Ui.Raise(picture, "OnMouseHover", EventArgs.Empty);
				Assert.True(Ui.Get<PictureBox>(form, "pictureBoxZoom").Visible);
				Ui.Raise(picture, "OnMouseLeave", EventArgs.Empty);
				Assert.False(Ui.Get<PictureBox>(form, "pictureBoxZoom").Visible);

				Ui.Click(form, "ToolStripMenuItem_Memory_OpenFolderImageBe");
				Ui.Wait(() => File.Exists(log));
				Assert.Equal("/select," + photo, File.ReadAllText(log).Trim());

				Ui.Click(form, "ToolStripMenuItem_Memory_RemoveImage");
				Assert.Null(taro.Image);
				Assert.False(Ui.Get<ToolStripMenuItem>(form, "ToolStripMenuItem_Memory_RemoveImage").Enabled);
			});
		}

		/// <summary>
		/// The photo tab shows a picture for each item with an image, in list order, with the item
		/// as Tag; clicking one selects it and switches to tabPage3.
		/// </summary>
		[Fact]
		public void J15_PhotoTabShowsEveryItemThatHasAPhoto() {
			Ui.Run(() => {
				FormMain form = Ui.Main(Ui.Data("sample.mind"));
				Ui.Item(form, "東京").Image = new Bitmap(40, 30);
				Ui.Item(form, "大阪").Image = new Bitmap(30, 40);
				TabControl tabs = Ui.Get<TabControl>(form, "tabControl1");
				tabs.SelectedTab = Ui.Get<TabPage>(form, "tabPagePhoto");
				PictureBox[] photos = Ui.Get<FlowLayoutPanel>(form, "flowLayoutPanelPhoto").Controls.Cast<PictureBox>().ToArray();
				Assert.Equal(new[] { "東京", "大阪" }, photos.Select(pb => ((TaggedItem)pb.Tag).Text));
				Ui.Raise(photos[1], "OnClick", EventArgs.Empty);
				Assert.Equal("[L] 大阪", Ui.Get<ListBox>(form, "listBoxLoadedData").SelectedItem);
				Assert.Equal(Ui.Get<TabPage>(form, "tabPage3"), tabs.SelectedTab);
			});
		}

		/// <summary>
		/// The years tab has one panel per era: the first control is its label and the rest are its
		/// items, three in the sample. Memories added from the era's right-click menu get the era's
		/// place as description and join the panel, making five.
		/// </summary>
		[Fact]
		public void J16_YearsTabShowsEachEraAndAddsMemoriesForIt() {
			Ui.Run(() => {
				FormMain form = Ui.Main(Ui.Data("sample.mind"));
				Ui.Get<TabControl>(form, "tabControl1").SelectedTab = Ui.Get<TabPage>(form, "tabPageYears");
				FlowLayoutPanel era = Ui.Get<FlowLayoutPanel>(form, "flowLayoutYears").Controls.Cast<FlowLayoutPanel>().Single();
				Assert.Equal("1984-1990 小学校", era.Controls[0].Text);
				Assert.Equal(3, era.Controls.Count - 1);

				Ui.Raise(era, "OnMouseClick", new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
				Assert.Equal("1984-1990 小学校 を思い出す(&A)...", Ui.Get<ToolStripMenuItem>(form, "ToolStripMenuItem_Memory_Add_InThisYear").Text);
				using (Answers answers = new Answers().Form<FormAddMemory>(f => {
					f.comboBoxAddItemType.SelectedIndex = 4; // 思い出
					f.textBoxAddItems.Text = "遠足\n運動会";
					Ui.Click(f, "buttonOK");
				})) {
					Ui.Click(form, "ToolStripMenuItem_Memory_Add_InThisYear");
					Assert.Equal(0, answers.Pending);
				}
				Assert.Equal("小学校", Ui.Item(form, "運動会").Description);
				era = Ui.Get<FlowLayoutPanel>(form, "flowLayoutYears").Controls.Cast<FlowLayoutPanel>().Single();
				Assert.Equal(5, era.Controls.Count - 1);
			});
		}

		/// <summary>
		/// Up swaps the selection with the item above and keeps it selected; two moves down put it
		/// third, and its Tag then holds 2.
		/// </summary>
		[Fact]
		public void J17_OrderUpAndDown() {
			Ui.Run(() => {
				FormMain form = Ui.Main(Ui.Data("sample.mind"));
				Ui.Select(form, "[L] 東京");
				Ui.Click(form, "ToolStripMenuItem_Memory_Order_Up");
				Assert.Equal(new[] { "[L] 東京", "[P] 山田太郎" }, Ui.List(form).Take(2));
				Assert.Equal(0, Ui.Get<ListBox>(form, "listBoxLoadedData").SelectedIndex);
				Ui.Click(form, "ToolStripMenuItem_Memory_Order_Down");
				Ui.Click(form, "ToolStripMenuItem_Memory_Order_Down");
				Assert.Equal(new[] { "[P] 山田太郎", "[D] 1984-1990 小学校", "[L] 東京" }, Ui.List(form).Take(3));
				Assert.Equal(2, (int)Ui.Item(form, "東京").Tag);
			});
		}

		/// <summary>
		/// The wizard runs twice with the same answers, yet each era, year and place appears once.
		/// A year shared by two eras, 2016, is added once, and the cleared elementary row adds no
		/// era.
		/// </summary>
		[Fact]
		public void J18_SchoolYearsWizardAddsErasWithTheirYearsAndPlacesOnce() {
			Ui.Run(() => {
				FormMain form = Ui.Main(Ui.Data("sample.mind"));
				Action<FormAddSchools> answer = f => {
					Ui.Get<DateTimePicker>(f, "dateTimePickerBirth").Value = new DateTime(2000, 5, 10);
					Ui.Get<DateTimePicker>(f, "dateTimePickerSchoolStart").Value = new DateTime(1999, 1, 1); // 生年月日の後に変えた年が残る
					f.Controls.OfType<Panel>().ElementAt(1).Controls[2].Text = ""; // 小学校の行は追加しない
					Ui.Click(f, "buttonOK");
				};
				using (Answers answers = new Answers().Form(answer).Form(answer)) {
					Ui.Click(form, "ToolStripMenuItem_Memory_AddSchools");
					Ui.Click(form, "ToolStripMenuItem_Memory_AddSchools");
					Assert.Equal(0, answers.Pending);
				}
				Assert.Equal(new[] {
					"[D] 1999-2007 幼稚園/保育園/児童施設", "[Y] 1999", "[Y] 2007", "[L] 幼稚園/保育園/児童施設",
					"[D] 2013-2016 中学校", "[Y] 2013", "[Y] 2016", "[L] 中学校",
					"[D] 2016-2019 高校", "[Y] 2019", "[L] 高校",
					"[D] 2019-2023 専門学校/大学", "[Y] 2023", "[L] 専門学校/大学" }, Ui.List(form).Skip(9));
			});
		}

		/// <summary>
		/// The about box shows the two-line title and "Version " plus the assembly's informational
		/// version; the history link is enabled only when history.txt sits beside the executable.
		/// </summary>
		[Fact]
		public void J22_AboutShowsTitleVersionAndHistoryLink() {
			Ui.Run(() => {
				FormMain form = Ui.Main();
				string title = null, version = null;
				bool history = false;
				using (Answers answers = new Answers().Form<FormAbout>(f => {
					title = f.labelApplicationTitle.Text;
					version = f.labelVersion.Text;
					history = Ui.Get<LinkLabel>(f, "linkLabelHistory").Enabled;
					Ui.Click(f, "buttonOK");
				})) {
					Ui.Click(form, "ToolStripMenuItem_Help_About");
					Assert.Equal(0, answers.Pending);
				}
				Assert.Equal("zalraren.jp\r\n - 私の記憶、私のすべて", title);
				Assert.Equal("Version " + typeof(FormMain).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion, version);
				Assert.Equal(File.Exists(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "history.txt")), history);
			});
		}

		/// <summary>
		/// Select All acts on whichever text box has focus; each edit box is focused with an empty
		/// selection first, so a full selection proves the command worked.
		/// </summary>
		[Fact]
		public void J23_CtrlASelectsAllInTheActiveTextBox() {
			Ui.Run(() => {
				FormMain form = Ui.Main(Ui.Data("sample.mind"));
				Ui.Select(form, "[P] 山田太郎");
				Ui.Click(form, "ToolStripMenuItem_Memory_EditMode");
				foreach (string name in new[] { "textBoxSelectedItemText", "textBoxSelectedItemDescription" }) {
					TextBox box = Ui.Get<TextBox>(form, name);
					box.Select();
					box.Select(0, 0);
					Ui.Click(form, "ToolStripMenuItem_TextBox_SelectAll");
					Assert.Equal(box.Text.Length, box.SelectionLength);
				}
			});
		}
	}
}
