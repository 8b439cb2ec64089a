/*
 * Checks the rules the program's work rests on. These are how bracketed tags split into links and
 * text, when two items count as related, and the school start years and birthday status line that
 * FormAddSchools computes from a birth date. The form tests run on an STA thread through Ui.Run
 * and read private controls by field name.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace me.jp.Tests
{
	/// <summary>仕事が頼る規則: タグの分解、関連、時代のまとめの計算</summary>
	public class RulesTests
	{
		/// <summary>
		/// Only L, P and Y are defined, so any other tag letter, such as X below, is not recognised
		/// as a tag.
		/// </summary>
		static readonly SystemDefine[] Defines = {
			new SystemDefine("L", "define", "場所", "location"),
			new SystemDefine("P", "define", "人物", "person"),
			new SystemDefine("Y", "define", "年", "action") };

		[Fact]
		public void TagsOfDefinedTypesBecomeLinksAndTheRestStaysText() {
			ItemBase[] parts = ItemBase.Decompose(Defines, "昔[P:山田太郎]と[L:東京]へ[X:不明]");
			// X is not among Defines, so "[X:不明]" is not split off and stays in one text part with
			// the "へ" before it.
			Assert.Equal(new[] { "cdata:昔", "P:山田太郎", "cdata:と", "L:東京", "cdata:へ[X:不明]" }, parts.Select(p => p.Type + ":" + p.Text));

			// Text, type letter, description and the defines; tags in both text and description
			// are stripped for the NoTagged values and collected into AllTags in order.
			TaggedItem item = new TaggedItem("[P:山田太郎]と[L:東京]へ", "L", "[Y:1984]年", Defines);
			Assert.Equal("山田太郎と東京へ", item.NoTaggedText);
			Assert.Equal("1984年", item.NoTaggedDescription);
			Assert.Equal(new[] { "山田太郎", "東京", "1984" }, item.AllTags.Select(t => t.Text));
			// The type letter "L" is looked up in Defines, giving the description of that define.
			Assert.Equal("場所", item.TypeOfSystem.Description);
		}

		[Fact]
		public void ItemsAreRelatedWhenOneHoldsTheOthersTextEitherWay() {
			TaggedItem tokyo = new TaggedItem("東京", "L", "", Defines);
			TaggedItem taro = new TaggedItem("山田太郎", "P", "[L:東京]で生まれた", Defines);
			TaggedItem hanako = new TaggedItem("山田花子", "P", "[L:大阪]", Defines);
			Assert.True(taro.IsRelated(tokyo));
			Assert.True(tokyo.IsRelated(taro));
			Assert.False(hanako.IsRelated(tokyo));
			Assert.False(hanako.IsRelated(taro));
		}

		[Fact]
		public void SchoolsStartAYearEarlierForBirthsUpToTheFirstOfApril() {
			Ui.Run(() => {
				FormAddSchools f = new FormAddSchools();
				f.Show();
				// A birth one day later than the next case puts every school from the second
				// onward one year later, e.g. 1984 against 1983.
				Assert.Equal(new[] { 1977, 1984, 1990, 1993, 1996, 2000, 2000 }, Starts(f, new DateTime(1977, 4, 2)));
				Assert.Equal(new[] { 1977, 1983, 1989, 1992, 1995, 1999, 1999 }, Starts(f, new DateTime(1977, 4, 1)));
				// The second picker of the last panel holds an end year, expected to be the
				// current year.
				Assert.Equal(DateTime.Today.Year, ((DateTimePicker)f.Controls.OfType<Panel>().Last().Controls[1]).Value.Year);
			});
		}

		/// <summary>
		/// Sets the birth date, then reads the year from the first picker of each panel, in control
		/// order.
		/// </summary>
		static int[] Starts(FormAddSchools f, DateTime birth) {
			Ui.Get<DateTimePicker>(f, "dateTimePickerBirth").Value = birth;
			return f.Controls.OfType<Panel>().Select(p => ((DateTimePicker)p.Controls[0]).Value.Year).ToArray();
		}

		[Fact]
		public void StatusLineCountsAgeDaysMonthsAndDaysToTheNextBirthday() {
			DateTime today = DateTime.Today;
			// Because the birthday was yesterday, this year's birthday has passed: full age equals
			// the year difference, and the next birthday falls next year.
			DateTime birth = today.AddYears(-20).AddDays(-1); // 誕生日は昨日(今年の分は過ぎた)
			DateTime next = new DateTime(today.Year, birth.Month, birth.Day);
			// Subtract one from the year difference only while this year's birthday is still
			// ahead.
			int full = today.Year - birth.Year - (next > today ? 1 : 0);
			if (next < today) { next = next.AddYears(1); }
			int months = 12 * (today.Year - birth.Year) + today.Month - birth.Month;
			Ui.Run(() => {
				FormAddSchools f = new FormAddSchools();
				f.Show();
				Ui.Get<DateTimePicker>(f, "dateTimePickerBirth").Value = birth;
				Assert.Equal(string.Format("今年{0}歳(満{1}歳) /  経過: {2}日({3}ヶ月) / 誕生日まであと {4}日",
					today.Year - birth.Year, full, (today - birth).Days, months, (next - today).Days), Ui.Get<Label>(f, "labelStatus").Text);
				Assert.True(Ui.Get<Label>(f, "labelHappyBirthday").Visible);
			});
		}
	}
}
