/*
 * Runs the built program as a separate mono process from a private temp copy and drives it through
 * X tools. Windows are found by name in xwininfo's tree output, keys are sent with xdotool, and
 * Dispose ends every process whose command line contains the copy's folder. StubWeb starts a
 * Python proxy on a free loopback port, waits until it accepts connections and keeps each line it
 * prints.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace me.jp.Tests
{
	/// <summary>プログラムを別のプロセスとして(ユーザーが起動するように)動かし、X のウィンドウ越しに操作する</summary>
	class App : IDisposable
	{
		/// <summary>プログラムを写した一時フォルダ</summary>
		public readonly string Dir = Ui.TempDir();

		public App() {
			string build = Path.GetDirectoryName(typeof(FormMain).Assembly.Location);
			// Copies the DLLs and each file whose name begins with the executable's; File.Copy
			// without overwrite throws if Dir already holds one of them.
			foreach (string file in Directory.GetFiles(build, "*.dll").Concat(Directory.GetFiles(build, "zalraren.exe*"))) {
				File.Copy(file, Path.Combine(Dir, Path.GetFileName(file)));
			}
		}

		public string Exe { get { return Path.Combine(Dir, "zalraren.exe"); } }

		/// <summary>mono でプログラムを起動する</summary>
		public void Start(string arguments, string proxy = null, string home = null) {
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Exe + "\" " + arguments);
			start.UseShellExecute = false;
			if (proxy != null) { start.EnvironmentVariables["http_proxy"] = proxy; }
			if (home != null) { start.EnvironmentVariables["HOME"] = home; }
			Process.Start(start);
		}

		/// <summary>その名前のウィンドウが開くのを待ち、ID を返す(開かなければ null)</summary>
		public static string Window(string name, int seconds = 30) {
			DateTime limit = DateTime.Now.AddSeconds(seconds);
			do {
				// Polls every 200 ms until the deadline, checking at least once; the ID is the
				// first field of the line where the quoted name is followed by a colon.
				string line = Windows().FirstOrDefault(l => l.Contains(" \"" + name + "\": "));
				if (line != null) { return line.Trim().Split(' ')[0]; }
				Thread.Sleep(200);
			} while (DateTime.Now < limit);
			return null;
		}

		/// <summary>その名前のウィンドウの数</summary>
		public static int Count(string name) {
			return Windows().Count(l => l.Contains(" \"" + name + "\": "));
		}

		/// <summary>ウィンドウにキーを送る(xdotool の書き方)</summary>
		public static void Keys(string window, params string[] keys) {
			// 見つかったばかりのウィンドウはまだ表示されていないことがある
			for (int i = 0; i < 50 && Run("xdotool", "windowfocus " + window) != 0; i++) { Thread.Sleep(200); }
			foreach (string key in keys) {
				Thread.Sleep(500);
				Run("xdotool", "key " + key);
			}
		}

		static int Run(string file, string arguments) {
			string output;
			return Run(file, arguments, out output);
		}

		static int Run(string file, string arguments, out string output) {
			ProcessStartInfo start = new ProcessStartInfo(file, arguments);
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			start.RedirectStandardError = true;
			// Output is read to the end before WaitForExit, so the child cannot stall on a full
			// output pipe.
			using (Process p = Process.Start(start)) {
				output = p.StandardOutput.ReadToEnd();
				p.WaitForExit();
				return p.ExitCode;
			}
		}

		/// <summary>開いているウィンドウの一覧(xwininfo の行)</summary>
		static string[] Windows() {
			string output;
			Run("xwininfo", "-root -tree", out output);
			return output.Split('\n');
		}

		/// <summary>このフォルダのプログラムをすべて終わらせる</summary>
		public void Dispose() {
			// pkill -f matches whole command lines, so the mono processes started by Start are
			// included.
			Run("pkill", "-f " + Dir);
		}
	}

	/// <summary>stubs/webproxy.py(Web の代わり)を空いているポートで動かす</summary>
	class StubWeb : IDisposable
	{
		readonly Process process;
		readonly List<string> requests = new List<string>();

		/// <summary>プロキシの URL(http_proxy に渡す)</summary>
		public readonly string Proxy;

		public StubWeb(string root) {
			// Port 0 lets the system choose a free port, which is released and passed to the
			// proxy.
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			ProcessStartInfo start = new ProcessStartInfo("python3", string.Format("\"{0}\" {1} \"{2}\"", Path.Combine(Ui.Stubs(), "webproxy.py"), port, root));
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			process = Process.Start(start);
			// Lines arrive on another thread, so both this handler and Requests take the list
			// lock.
			process.OutputDataReceived += (s, e) => { if (e.Data != null) { lock (requests) { requests.Add(e.Data); } } };
			process.BeginOutputReadLine();
			Proxy = "http://127.0.0.1:" + port;
			// Up to 100 connection attempts 100 ms apart; the constructor returns on the first
			// success.
			for (int i = 0; i < 100; i++) {
				try { using (new TcpClient("127.0.0.1", port)) { return; } } catch (SocketException) { Thread.Sleep(100); }
			}
			throw new Exception("the stub web did not start");
		}

		/// <summary>受け付けた URL</summary>
		public string[] Requests { get { lock (requests) { return requests.ToArray(); } } }

		/// <summary>ROOT/host/path にファイルを置く</summary>
		public static void Put(string root, string url, byte[] content) {
			Uri uri = new Uri(url);
			string path = Path.Combine(root, uri.Host, Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/'));
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllBytes(path, content);
		}

		public void Dispose() {
			process.Kill();
			process.Dispose();
		}
	}
}
