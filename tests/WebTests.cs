/*
 * Exercises the work that reaches the Web, with StubWeb serving stored responses through a proxy.
 * The Wikipedia test runs FormMain in process and points the default proxy at the stub. The update
 * tests start the program as a process with the proxy, drive it by keys and check requests, files
 * and windows.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace me.jp.Tests
{
	/// <summary>Web に届く仕事(stubs/webproxy.py が Web の代わりをする)</summary>
	public class WebTests
	{
		const string VersionXml = "http://zalraren.jp/download/version.xml";

		[Fact]
		public void J20_WikipediaImportPutsTheTitleAndTextIntoTheDescription() {
			string root = Ui.TempDir();
			StubWeb.Put(root, "http://ja.wikipedia.org/wiki/東京", Encoding.UTF8.GetBytes(
				"<html><head><title>東京 - Wikipedia</title></head><body><div id=\"bodyContent\"><h3>出典</h3>" +
				"<p>東京は日本の<a href=\"/wiki/首都\">首都</a>。[編集]</p><div class=\"printfooter\">footer</div></div></body></html>"));
			StubWeb.Put(root, "http://ja.wikipedia.org/wiki/小学校", Encoding.UTF8.GetBytes(
				"<html><head><title>小学校 - Wikipedia</title></head><body><div id=\"bodyContent\"><p>初等教育&amp;義務教育<br>6年間</p>" +
				"<div class=\"printfooter\">footer</div></div></body></html>"));
			using (StubWeb web = new StubWeb(root)) {
				// Requests made inside this test process go through the stub instead of the
				// network.
				WebRequest.DefaultWebProxy = new WebProxy(web.Proxy);
				Ui.Run(() => {
					FormMain form = Ui.Main(Ui.Data("sample.mind"));
					Ui.Select(form, "[L] 東京");
					Ui.Click(form, "ToolStripMenuItem_Go_WikipediaGet");
					// The title, with its " - Wikipedia" suffix removed, comes first, then CRLF
					// and the body text. Markup, "[編集]" and the printfooter block are dropped.
					Assert.Equal("東京\r\n出典東京は日本の首都。", Ui.Item(form, "東京").Description);
					Assert.Equal("東京\r\n出典東京は日本の首都。", Ui.Get<TextBox>(form, "textBoxSelectedItemDescription").Text);
					// The " * " in the title marks unsaved changes after the import.
					Assert.EndsWith(" * - zalraren.jp - 私の記憶、私のすべて", form.Text);

					// XML として読めない HTML(<br>、文字参照)も取り込む
					Ui.Select(form, "[L] 小学校");
					Ui.Click(form, "ToolStripMenuItem_Go_WikipediaGet");
					Assert.Equal("小学校\r\n初等教育&義務教育6年間", Ui.Item(form, "小学校").Description);

					// No page is stored for 大阪, so the fetch fails, the error message is answered
					// with OK and the description stays empty.
					Ui.Select(form, "[L] 大阪");
					using (Answers answers = new Answers().Message(DialogResult.OK)) {
						Ui.Click(form, "ToolStripMenuItem_Go_WikipediaGet");
						Assert.StartsWith("Wikipediaの取得に失敗しました。", answers.Messages.Single());
					}
					Assert.Equal("", Ui.Item(form, "大阪").Description);
				});
			}
		}

		/// <summary>ダウンロードサイトの version.xml とプログラムを置いた Web を用意する</summary>
		static string Site(string version, byte[] program) {
			string root = Ui.TempDir();
			StubWeb.Put(root, VersionXml, Encoding.UTF8.GetBytes(string.Format(
				"<?xml version=\"1.0\" encoding=\"utf-8\"?><versions><i t=\"version\">{0}</i>" +
				"<i t=\"link\">http://zalraren.jp/download/zalraren.exe</i><i t=\"history\">{0} の変更</i></versions>", version)));
			StubWeb.Put(root, "http://zalraren.jp/download/zalraren.exe", program);
			return root;
		}

		[Fact]
		public void J21_UpdateSaysLatestWhenTheVersionsMatch() {
			// Three parts, so the result matches the version text the site serves.
			string version = typeof(FormMain).Assembly.GetName().Version.ToString(3);
			using (App app = new App())
			using (StubWeb web = new StubWeb(Site(version, new byte[] { 1 }))) {
				app.Start("", web.Proxy);
				App.Keys(App.Window("(無題) - zalraren.jp - 私の記憶、私のすべて"), "alt+h", "s", "Return");
				// 確認のメッセージが閉じ、更新履歴を書いてから「最新バージョンです」が開く
				string history = Path.Combine(app.Dir, "history.txt");
				Ui.Wait(() => File.Exists(history) && App.Count("zalraren.jp - 私の記憶、私のすべて") == 1, 30000);
				// Only version.xml is fetched when the versions match; the program is not
				// downloaded.
				Assert.Equal(new[] { VersionXml }, web.Requests);
				Assert.Equal(1, App.Count("zalraren.jp - 私の記憶、私のすべて"));
				Assert.Equal(version + " の変更", File.ReadAllText(history));
				Assert.False(File.Exists(app.Exe + ".downloaded.exe"));
			}
		}

		[Fact]
		public void J21_UpdateDownloadsRestartsIntoTheNewProgramAndShowsTheHistory() {
			using (App app = new App()) {
				// Appending "NEW" makes the served program differ from the running one, so the
				// byte comparison shows the exe was replaced.
				byte[] program = File.ReadAllBytes(app.Exe).Concat(Encoding.ASCII.GetBytes("NEW")).ToArray();
				using (StubWeb web = new StubWeb(Site("9.9.9", program))) {
					app.Start("", web.Proxy);
					App.Keys(App.Window("(無題) - zalraren.jp - 私の記憶、私のすべて"), "alt+h", "s", "Return");
					// Waits up to 60 for the history window that appears after the restart.
					Assert.NotNull(App.Window("改版履歴", 60));
					Assert.Equal(program, File.ReadAllBytes(app.Exe));
					Assert.False(File.Exists(app.Exe + ".downloaded.exe"));
					Assert.Equal("9.9.9 の変更", File.ReadAllText(Path.Combine(app.Dir, "history.txt")));
				}
			}
		}
	}
}
