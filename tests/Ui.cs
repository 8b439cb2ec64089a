/*
 * Runs test bodies on their own STA thread and reaches into forms through reflection. Run collects
 * exceptions, both thrown by the body and raised inside event handlers, rethrows them on the
 * calling thread, and disposes every form seen. Answers answers modal dialogs: its timer keeps
 * ticking inside their message loops and handles queued steps one at a time, in order. Wait pumps
 * messages so such timers and queued invokes get to run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace me.jp.Tests
{
	/// <summary>テストを UI スレッドで動かし、フォームの部品に手を伸ばす</summary>
	static class Ui
	{
		/// <summary>
		/// Lets reflection reach private instance fields and methods of forms and controls.
		/// </summary>
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>イベントの中で起きた例外(Mono はこれでアプリケーションを終了する)</summary>
		[ThreadStatic] static Exception eventException;

		/// <summary>テスト中に開いたフォーム</summary>
		[ThreadStatic] public static HashSet<Form> Seen;

		/// <summary>
		/// The handler runs on the thread raising the event, so the exception lands in that
		/// thread's ThreadStatic field, where Run picks it up after the body.
		/// </summary>
		static Ui() {
			Application.ThreadException += (s, e) => eventException = e.Exception;
		}

		/// <summary>テストデータのフォルダ</summary>
		public static string Data(string name) {
			return Path.Combine(Path.GetDirectoryName(typeof(Ui).Assembly.Location), "data", name);
		}

		/// <summary>リポジトリの stubs フォルダ</summary>
		public static string Stubs() {
			string dir = Path.GetDirectoryName(typeof(Ui).Assembly.Location);
			// Walks up parent folders from the test assembly until one contains a stubs folder.
			while (! Directory.Exists(Path.Combine(dir, "stubs"))) { dir = Path.GetDirectoryName(dir); }
			return Path.Combine(dir, "stubs");
		}

		/// <summary>新しい一時フォルダ</summary>
		public static string TempDir() {
			// The "N" format gives a GUID without dashes, so each call gets a new folder.
			string dir = Path.Combine(Path.GetTempPath(), "zalraren-tests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		/// <summary>本体を STA スレッドで動かし、終わったら開いたフォームを破棄する</summary>
		public static void Run(Action body) {
			// Exceptions on the UI thread would not reach the caller, so they are kept here and
			// rethrown after Join.
			Exception error = null;
			Thread thread = new Thread(() => {
				Seen = new HashSet<Form>();
				try {
					body();
					if (eventException != null) { throw eventException; }
				} catch (Exception ex) {
					error = ex;
				} finally {
					// 閉じたダイアログも持ち主より先にここで破棄する(Mono はファイナライザーで
					// 破棄済みの持ち主をレイアウトし直そうとしてプロセスごと落ちる)
					Seen.UnionWith(Application.OpenForms.Cast<Form>());
					// Owned forms sort first (false before true), so dialogs are disposed before
					// their owners.
					foreach (Form f in Seen.OrderBy(f => f.Owner == null).ToArray()) { f.Dispose(); }
				}
			});
			// Windows Forms dialogs need a single-threaded apartment.
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			// The error is wrapped so the UI thread's stack trace survives as the inner exception.
			if (! thread.Join(120000)) { throw new TimeoutException("UI thread did not finish"); }
			if (error != null) { throw new Exception("UI thread failed", error); }
		}

		/// <summary>メインフォームを開く(起動と同じく Load が走る)。path があればそのファイルを開く</summary>
		public static FormMain Main(string path = null) {
			FormMain form = new FormMain();
			form.Show();
			if (path != null) { form.OpenFile(path); }
			return form;
		}

		public static T Get<T>(object o, string field) {
			// Reads an instance field by name on the runtime type, private fields included.
			return (T)o.GetType().GetField(field, Members).GetValue(o);
		}

		/// <summary>コントロールのイベントを起こす(OnClick、OnMouseClick など)</summary>
		public static void Raise(Control control, string onEvent, EventArgs e) {
			control.GetType().GetMethod(onEvent, Members).Invoke(control, new object[] { e });
		}

		/// <summary>テストデータを一時フォルダに写す</summary>
		public static string Copy(string name) {
			string path = Path.Combine(TempDir(), name);
			File.Copy(Data(name), path);
			return path;
		}

		/// <summary>読み込まれた思い出</summary>
		public static TaggedItem Item(FormMain form, string text) {
			return Get<TaggedItem[]>(form, "loadedItems").First(i => i.Text == text);
		}

		/// <summary>メニュー項目やボタンをクリックする</summary>
		public static void Click(object form, string item) {
			object o = form.GetType().GetField(item, Members).GetValue(form);
			// Anything that is not a ToolStripItem is taken to be a Button.
			if (o is ToolStripItem) { ((ToolStripItem)o).PerformClick(); } else { ((Button)o).PerformClick(); }
		}

		/// <summary>思い出一覧の表示文字列</summary>
		public static string[] List(FormMain form, string listBox = "listBoxLoadedData") {
			return Get<ListBox>(form, listBox).Items.Cast<object>().Select(o => o.ToString()).ToArray();
		}

		/// <summary>思い出一覧で選択する(ユーザーのクリックと同じく SelectedIndexChanged が走る)</summary>
		public static void Select(FormMain form, string text) {
			ListBox list = Get<ListBox>(form, "listBoxLoadedData");
			// IndexOf gives -1 for text not in the list, which clears the selection.
			list.SelectedIndex = list.Items.IndexOf(text);
		}

		/// <summary>モーダルループの中でタイマーを回して待つ</summary>
		public static void Wait(Func<bool> done, int milliseconds = 10000) {
			DateTime limit = DateTime.Now.AddMilliseconds(milliseconds);
			// Returns quietly when the limit passes, so callers must check the condition
			// themselves.
			while (! done() && DateTime.Now < limit) {
				Application.DoEvents();
				Thread.Sleep(20);
			}
		}
	}

	/// <summary>操作が開くダイアログに順に答える(モーダルループの中でタイマーが動く)</summary>
	class Answers : IDisposable
	{
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		/// <summary>
		/// Each step looks at a form and returns the action to run, or null when that form is not
		/// the one it waits for.
		/// </summary>
		readonly Queue<Func<Form, Action>> steps = new Queue<Func<Form, Action>>();
		readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

		/// <summary>答えたメッセージボックスの本文</summary>
		public readonly List<string> Messages = new List<string>();

		public Answers() {
			timer.Interval = 50;
			timer.Tick += (s, e) => {
				if (steps.Count == 0) { return; }
				// Newest forms are looked at first; only the step at the head of the queue is
				// tried, so dialogs are answered in the order the steps were added.
				foreach (Form f in Application.OpenForms.Cast<Form>().Reverse().ToArray()) {
					// Recorded so Ui.Run disposes the dialog even after it has closed.
					Ui.Seen.Add(f);
					Action answer = f.Visible ? steps.Peek()(f) : null;
					if (answer != null) {
						steps.Dequeue();
						// タイマーの外で答える(答えが別のダイアログを開くことがある)
						f.BeginInvoke(answer);
						// At most one step is answered per tick.
						return;
					}
				}
			};
			timer.Start();
		}

		/// <summary>まだ開かれていないダイアログの数</summary>
		public int Pending { get { return steps.Count; } }

		/// <summary>T のダイアログが開いたら answer を実行する</summary>
		public Answers Form<T>(Action<T> answer) where T : Form {
			steps.Enqueue(f => f is T ? () => answer((T)f) : (Action)null);
			return this;
		}

		/// <summary>メッセージボックスが開いたら本文を記録して result で閉じる</summary>
		public Answers Message(DialogResult result) {
			// Mono's message box is a form named MessageBoxForm that keeps its text in the private
			// field msgbox_text.
			steps.Enqueue(f => f.GetType().Name != "MessageBoxForm" ? (Action)null : () => {
				Messages.Add((string)f.GetType().GetField("msgbox_text", Members).GetValue(f));
				f.DialogResult = result;
			});
			return this;
		}

		/// <summary>ファイルダイアログが開いたらファイル名を入力して開く/保存ボタンを押す</summary>
		public Answers File(FileDialog dialog, string path) {
			// Matches only the form behind this FileDialog, read from its private form field.
			steps.Enqueue(f => f != typeof(FileDialog).GetField("form", Members).GetValue(dialog) ? (Action)null : () => {
				((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Members).GetValue(dialog)).Text = path;
				((Button)typeof(FileDialog).GetField("openSaveButton", Members).GetValue(dialog)).PerformClick();
			});
			return this;
		}

		public void Dispose() {
			timer.Dispose();
		}
	}
}
