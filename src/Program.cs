/*
 * Entry point with two modes. Normally it runs the main form. Given "/Update" and a file name, it
 * waits, copies its own executable over that file in its own folder and starts the copy with
 * "/updatefinish" and its own file name. A second method registers the ".mind" extension for the
 * current user.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

namespace me.jp
{
	/// <summary>アプリケーション</summary>
	static class Program
	{
		/// <summary>アプリケーションのメイン エントリ ポイント</summary>
		/// <param name="args">コマンドライン引数</param>
		[STAThread]
		static void Main(string[] args) {
			// ソフトウェア更新: ダウンロードしたプログラム(自分)で元のプログラムを置き換えて起動する
			if (args.Length == 2 && args[0] == "/Update") {
				string target = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), args[1]);
				Thread.Sleep(1000); // 元のプログラムが終了するのを待つ
				File.Copy(Application.ExecutablePath, target, true);
				Process.Start(target, "/updatefinish " + Path.GetFileName(Application.ExecutablePath));
				return;
			}
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new FormMain());
		}

		/// <summary>拡張子 ".mind" をこのプログラムで開くように登録する(ユーザーごと)</summary>
		public static void MakeAssociationRegistry() {
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Classes\.mind")) {
				key.SetValue("", "zalraren.mind");
			}
			// The open command runs this executable with the opened file's path as its single
			// quoted argument (%1).
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Classes\zalraren.mind\shell\open\command")) {
				key.SetValue("", string.Format("\"{0}\" \"%1\"", Application.ExecutablePath));
			}
		}
	}
}
