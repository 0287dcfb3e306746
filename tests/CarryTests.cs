/*
 * Drives the carry submenu (main menu item 1) against a temporary copy of the base. Carry clicks
 * item 0 for the selected entry or item 1 for the whole shown list, answers the dialogs in order,
 * and returns the message-box texts. The assertions then reread the saved file through Job.Saved.
 * Each test sets the base year to this year or the next, so a December carry either creates year
 * Now+1 or is refused.
 */
using System;
using System.Linq;
using System.Xml;
using Xunit;

namespace xml.Tests
{
	// Issue 4: carry an entry or a whole month, out of December into the next year.
	public class CarryTests
	{
		/// <summary>
		/// Read from the clock once, so these tests follow the real current year.
		/// </summary>
		static readonly int Now = DateTime.Now.Year;

		static System.Collections.Generic.List<string> Carry(MainForm f, int item, params object[] steps)
		{
			// steps are consumed strictly in order by Job.Answer, which also asserts that none are
			// left over.
			return Job.Answer(() => f.Menu.MenuItems[1].MenuItems[item].PerformClick(), steps);
		}

		[Fact]
		public void CarryTheEntryOutOfDecemberIntoANewYear()
		{
			MainForm f = Job.Start(Job.Year(Now));
			Job.December(f, 0);
			Job.Select(f, "Salary");
			// "Yes" answers the question myL[109] and "OK" closes myL[107]. The list compares
			// texts in the order they were shown.
			Assert.Equal(new[] { f.myL[109], f.myL[107] }, Carry(f, 0, "Yes", "OK"));
			Assert.Equal((Now + 1).ToString(), Job.Saved(f, "/base/years/year[2]").Attributes["god"].Value);
			// The new year is created with all 12 month nodes, even though only January receives
			// the copy.
			Assert.Equal(12, Job.Saved(f, "/base/years/year[2]").ChildNodes.Count);
			Assert.True(f.Menu.MenuItems[2].MenuItems[1].Checked);
			// After the carry the view moves to the new year (menu item 1 is checked) and to month
			// index 0.
			Assert.Equal(new[] { 1, 0 }, new[] { f.NGod, f.NMes });
			XmlNode zap = Job.Saved(f, "/base/years/year[2]/month[1]/list[1]/zap");
			// The copy gets den 1, keeps n1 500.00 and has n2 reset to 0.00; mes 11 and god record
			// the source month index and year.
			Assert.Equal(new[] { "1", "500.00", "0.00", "11", Now + " ()", "1" },
				new[] { "den", "n1", "n2", "mes", "god", "merk" }.Select(a => zap.Attributes[a].Value));
			Assert.Equal(new[] { "histoty", "mov" }, new[] { zap.ChildNodes[0].Name, zap.ChildNodes[1].Name });
			XmlNode mov = zap.ChildNodes[1];
			// m1 and g1 give the source, m2 and g2 the target: month 0 of Now+1.
			Assert.Equal(new[] { "11", Now + " ()", "0", (Now + 1) + " ()" },
				new[] { "m1", "g1", "m2", "g2" }.Select(a => mov.Attributes[a].Value));
			// Without history the copy keeps only its mov record; a second carry is refused.
			f.Menu.MenuItems[2].MenuItems[0].PerformClick();
			Job.December(f, 0);
			Job.Select(f, "Bonus");
			Carry(f, 0, "No", "OK");
			Assert.Equal("mov", Job.Saved(f, "/base/years/year[2]/month[1]/list[1]/zap[@merk='2']/*").Name);
			Assert.Single(Job.Saved(f, "/base/years/year[2]/month[1]/list[1]/zap[@merk='2']").ChildNodes);
			f.Menu.MenuItems[2].MenuItems[0].PerformClick();
			Job.December(f, 0);
			Job.Select(f, "Salary");
			// Salary was already carried, so only myL[108] is shown. The January list keeps two
			// entries and no third year appears.
			Assert.Equal(new[] { f.myL[108] }, Carry(f, 0, "OK"));
			Assert.Equal(2, Job.Saved(f, "/base/years/year[2]/month[1]/list[1]").ChildNodes.Count);
			Assert.Equal(2, Job.Saved(f, "/base/years").ChildNodes.Count);
			f.Close();
		}

		[Fact]
		public void CarryAgainKeepsWhereTheEntryFirstStarted()
		{
			MainForm f = Job.Start(Job.Year(Now));
			Job.December(f, 0);
			Job.Select(f, "Bonus");
			Carry(f, 0, "No", "OK");
			// The carried copy is listed with a "[Dec.]" prefix; carrying it again from January
			// places it in month[2].
			Job.Select(f, "[Dec.] Bonus");
			Carry(f, 0, "Yes", "OK");
			XmlNode zap = Job.Saved(f, "/base/years/year[2]/month[2]/list[1]/zap");
			// mes and god keep the first carry's source (11, Now), not January's, and the entry
			// gains a second mov.
			Assert.Equal(new[] { "11", Now + " ()" }, new[] { zap.Attributes["mes"].Value, zap.Attributes["god"].Value });
			Assert.Equal(2, zap.SelectNodes("mov").Count);
			Assert.Equal(new[] { 1, 1 }, new[] { f.NGod, f.NMes });
			f.Close();
		}

		[Fact]
		public void CarryTheWholeMonthCountsCarriedEmptyAndPresent()
		{
			MainForm f = Job.Start(Job.Year(Now));
			Job.December(f, 1);
			// The three counts fill {0}, {1} and {2} in that order. The first carry expects 1, 0,
			// 2; the repeat expects 1, 2, 0.
			string counts = f.myL[117] + " {0}\n" + f.myL[118] + " {1}\n" + f.myL[116] + " {2}";
			Assert.Equal(new[] { f.myL[109], string.Format(counts, 1, 0, 2) }, Carry(f, 1, "Yes", "OK"));
			XmlNode jan = Job.Saved(f, "/base/years/year[2]/month[1]/list[2]");
			Assert.Equal(new[] { "279.50", "70.00" }, new[] { jan.ChildNodes[0].Attributes["n1"].Value, jan.ChildNodes[1].Attributes["n1"].Value });
			f.Menu.MenuItems[2].MenuItems[0].PerformClick();
			Job.December(f, 1);
			Assert.Equal(string.Format(counts, 1, 2, 0), Carry(f, 1, "No", "OK")[1]);
			Assert.Equal(2, Job.Saved(f, "/base/years").ChildNodes.Count);
			f.Close();
		}

		[Fact]
		public void CarryFromDecemberPastNextYearIsRefused()
		{
			// The base year is Now+1, so a December carry would need year Now+2. Both the item
			// carry and the list carry expect myL[130] and myL[131], no new year, and NMes still
			// 11.
			MainForm f = Job.Start(Job.Year(Now + 1));
			Job.December(f, 0);
			string refused = f.myL[130] + "\n" + f.myL[131];
			Job.Select(f, "Salary");
			Assert.Equal(new[] { refused }, Carry(f, 0, "OK"));
			Assert.Equal(new[] { refused }, Carry(f, 1, "OK"));
			Assert.Equal(1, Job.Saved(f, "/base/years").ChildNodes.Count);
			Assert.Equal(11, f.NMes);
			f.Close();
		}
	}
}
