/*
 * Starts the program as a separate process through App and checks what it leaves behind. One test
 * checks that the file given on the command line opens, and that the file type is registered under
 * the home folder passed in. The other checks that the new-window shortcut starts a second
 * untitled window.
 */
using System;
using System.IO;
using Xunit;

namespace me.jp.Tests
{
	/// <summary>起動に関わる仕事(プログラムを別のプロセスとして起動する)</summary>
	public class ProgramTests
	{
		const string Untitled = "(無題) - zalraren.jp - 私の記憶、私のすべて";

		[Fact]
		public void J01_StartOpensTheFileGivenAndRegistersMind() {
			string path = Ui.Copy("sample.mind");
			string home = Ui.TempDir();
			using (App app = new App()) {
				app.Start("\"" + path + "\"", home: home);
				Assert.NotNull(App.Window("sample.mind - zalraren.jp - 私の記憶、私のすべて"));
				// Under Mono the current-user registry is kept as values.xml files below
				// home/.mono/registry, so the test reads those files directly. Values in them are
				// XML-escaped, which is why the command is matched with &quot; around the exe and
				// %1.
				string classes = Path.Combine(home, ".mono", "registry", "CurrentUser", "software", "classes");
				Assert.Contains(">zalraren.mind<", File.ReadAllText(Path.Combine(classes, ".mind", "values.xml")));
				Assert.Contains("&quot;" + app.Exe + "&quot; &quot;%1&quot;", File.ReadAllText(Path.Combine(classes, "zalraren.mind", "shell", "open", "command", "values.xml")));
			}
		}

		[Fact]
		public void J04_NewStartsAnotherWindowOfTheProgram() {
			using (App app = new App()) {
				app.Start("");
				App.Keys(App.Window(Untitled), "ctrl+n");
				// Ui.Wait returns quietly when time runs out, so the following Assert is what
				// fails if the second window never appears.
				Ui.Wait(() => App.Count(Untitled) == 2, 30000);
				Assert.Equal(2, App.Count(Untitled));
			}
		}
	}
}
