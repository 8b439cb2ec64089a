/*
 * Fetches web content. GetHtml downloads a page as text in a given encoding. ParseClip walks
 * through such text, pulling out successive pieces that lie between markers. GetFile streams a
 * download to disk in 8 KB chunks and reports byte counts through a progress callback, the same
 * signature the delegate type describes.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace me.jp
{
	/// <summary>Webからの取得</summary>
	public static class WebTool
	{
		/// <summary>ファイルを取得するデリゲート</summary>
		/// <param name="url">取得するURL</param>
		/// <param name="filePath">保存先のファイル</param>
		/// <param name="progress">経過の通知先</param>
		public delegate void GetFileDelegate(string url, string filePath, ProgressEventHandler progress);

		/// <summary>HTMLを取得する(失敗したときは例外を投げる)</summary>
		/// <param name="url">取得するURL</param>
		/// <param name="encoding">文字コード</param>
		/// <returns>取得した文字列</returns>
		public static string GetHtml(string url, Encoding encoding) {
			using (WebClient client = new WebClient()) {
				client.Encoding = encoding;
				return client.DownloadString(url);
			}
		}

		/// <summary>文字列の一部を切り出す</summary>
		/// <param name="source">元の文字列</param>
		/// <param name="x">探し始める位置(切り出した終わりの次の位置に進む)</param>
		/// <param name="y">探す範囲の最後の位置</param>
		/// <param name="search">切り出す場所の目印</param>
		/// <param name="begin">目印から探す切り出しの開始文字列(nullの時は目印の直後から)</param>
		/// <param name="end">切り出しの終了文字列</param>
		/// <returns>開始文字列と終了文字列の間の文字列_見つからない時は空文字列</returns>
		public static string ParseClip(string source, ref int x, ref int y, string search, string begin, string end) {
			// Every search is confined to x..y inclusive, hence the count y - x + 1; on success x
			// moves past the end marker, so repeated calls scan forward. Example: source
			// "a<b>c</b>", x 0, y 8, search "<b>", begin null, end "</b>": start is 4, last is 5,
			// it returns "c" and sets x to 9.
			int mark = source.IndexOf(search, x, y - x + 1);
			if (mark < 0) { return ""; }
			if (begin == null) { begin = search; }
			int start = source.IndexOf(begin, mark, y - mark + 1);
			if (start < 0) { return ""; }
			start += begin.Length;
			int last = source.IndexOf(end, start, y - start + 1);
			if (last < 0) { return ""; }
			x = last + end.Length;
			return source.Substring(start, last - start);
		}

		/// <summary>ファイルを取得して保存する(経過をイベントで通知する)</summary>
		/// <param name="url">取得するURL</param>
		/// <param name="filePath">保存先のファイル</param>
		/// <param name="progress">経過の通知先</param>
		public static void GetFile(string url, string filePath, ProgressEventHandler progress) {
			WebRequest request = WebRequest.Create(url);
			using (WebResponse response = request.GetResponse())
			using (Stream input = response.GetResponseStream())
			using (FileStream output = new FileStream(filePath, FileMode.Create)) {
				// ContentLength is -1 when the length is unknown; it is passed to the callback
				// unchanged, with null as sender.
				int max = (int)response.ContentLength;
				int current = 0;
				byte[] buff = new byte[8192];
				int size;
				while ((size = input.Read(buff, 0, buff.Length)) > 0) {
					output.Write(buff, 0, size);
					current += size;
					if (progress != null) { progress(null, new ProgressEventArgs(max, current)); }
				}
			}
		}
	}
}
