/*
 * Checks what the main window shows at start and after tab, list button, column, year menu and
 * language menu actions. All tests use the sample base, whose year is 2026, through the Job
 * helpers, which run the form on a temporary file.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace xml.Tests
{
	// Issue 2: start, month and list, sort, year menu, language menu.
	public class ViewTests
	{
		[Fact]
		public void StartShowsCurrentMonthOfListZeroAndTheFigures()
		{
			MainForm f = Job.Start();
			StatusBar sb = Job.Get<StatusBar>(f, "statusBar1");
			// The starting tab is the current month minus one, so this expectation follows the
			// clock.
			Assert.Equal(DateTime.Now.Month - 1, Job.Get<TabControl>(f, "tabControl1").SelectedIndex);
			Assert.Equal(0, f.NAkt);
			Assert.Equal("5", sb.Panels[0].Text);
			Assert.Equal("5", sb.Panels[1].Text);
			Assert.StartsWith("2026 / ", sb.Panels[4].Text);
			// Panels 5 to 7 are expected to satisfy 1,500.00 - 950.50 = 549.50.
			Assert.Equal("1,500.00", sb.Panels[5].Text);
			Assert.Equal("950.50", sb.Panels[6].Text);
			Assert.Equal("549.50", sb.Panels[7].Text);
			Assert.Equal("Entries in all years", sb.Panels[0].ToolTipText);
			Assert.Equal("Balance, all years", sb.Panels[7].ToolTipText);
			f.Close();
		}

		[Fact]
		public void MonthTabAndListButtonShowThatList()
		{
			MainForm f = Job.Start();
			Job.December(f, 0);
			// Each group of entries is followed by a "+" subtotal row, and the button names the
			// list that is not shown.
			Assert.Equal(new[] { "Bonus", "+0.00", "Salary", "+1,500.00" }, Job.Rows(f));
			Assert.Equal("Expenses", Job.Get<Button>(f, "button1").Text);
			Assert.Equal("2", Job.Get<StatusBar>(f, "statusBar1").Panels[3].Text);
			Job.Get<Button>(f, "button1").PerformClick();
			// Three entries plus two subtotal rows.
			Assert.Equal(5, Job.Rows(f).Count);
			Assert.Equal("Income", Job.Get<Button>(f, "button1").Text);
			// The painted sums: this list's plan and actual, the other list's actual, the year.
			Assert.Equal(1300.0, f.RashPlan);
			Assert.Equal(950.5, f.RashReal);
			Assert.Equal(1500.0, f.DohReal);
			Assert.Equal(1500.0, f.DohRealYear);
			Assert.Equal(950.5, f.RashRealYear);
			Job.Get<TabControl>(f, "tabControl1").SelectedIndex = 0;
			Assert.Empty(Job.Rows(f));
			f.Close();
		}

		static void ClickColumn(MainForm f, int column)
		{
			// Raises ColumnClick through the protected OnColumnClick, as a header click would,
			// because the test has no mouse.
			typeof(ListView).GetMethod("OnColumnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
				.Invoke(Job.Get<ListView>(f, "listView1"), new object[] { new ColumnClickEventArgs(column) });
		}

		[Fact]
		public void GroupColumnSortsWithSubtotalsAndOtherColumnsTurnRound()
		{
			MainForm f = Job.Start();
			Job.December(f, 1);
			// Groups descending at start: group 1 (Food, Cafe), its subtotal, then group 0 (Rent).
			Assert.Equal("+150.50", Job.Rows(f)[2]);
			Assert.Equal(new[] { "Rent", "+800.00" }, Job.Rows(f).GetRange(3, 2));
			// Clicking column 0 turns the group order ascending, so Rent's group with its 800.00
			// subtotal comes first.
			ClickColumn(f, 0);
			Assert.Equal(new[] { "Rent", "+800.00" }, Job.Rows(f).GetRange(0, 2));
			Assert.Equal("+150.50", Job.Rows(f)[4]);
			// Sorting by another column leaves no subtotal rows. A second click on the same column
			// reverses the order.
			ClickColumn(f, 3);
			Assert.Equal(new[] { "Rent", "Food", "Cafe" }, Job.Rows(f));
			ClickColumn(f, 3);
			Assert.Equal(new[] { "Cafe", "Food", "Rent" }, Job.Rows(f));
			// Column 2 and column 5 give their own orders over the same three entries, each
			// checked right after the previous click.
			ClickColumn(f, 2);
			Assert.Equal(new[] { "Cafe", "Food", "Rent" }, Job.Rows(f));
			ClickColumn(f, 5);
			Assert.Equal(new[] { "Food", "Cafe", "Rent" }, Job.Rows(f));
			f.Close();
		}

		[Fact]
		public void YearMenuShowsTheYearAndChecksOnlyIt()
		{
			// Appends a deep copy of the first year renamed 2030, so the year menu has two items.
			MainForm f = Job.Start(d => {
				var y = d.DocumentElement.ChildNodes[0];
				var copy = y.ChildNodes[0].CloneNode(true);
				copy.Attributes[0].Value = "2030";
				y.AppendChild(copy);
			});
			MenuItem years = f.Menu.MenuItems[2];
			Assert.Equal(new[] { "2026", "2030" }, new[] { years.MenuItems[0].Text, years.MenuItems[1].Text });
			// Choosing a year checks only its item and moves status panel 4 to that year.
			years.MenuItems[1].PerformClick();
			Assert.True(years.MenuItems[1].Checked);
			Assert.False(years.MenuItems[0].Checked);
			Assert.StartsWith("2030 / ", Job.Get<StatusBar>(f, "statusBar1").Panels[4].Text);
			years.MenuItems[0].PerformClick();
			Assert.True(years.MenuItems[0].Checked);
			Assert.False(years.MenuItems[1].Checked);
			f.Close();
		}

		[Fact]
		public void LanguageMenuRelabelsTheWindowAndTurnsBack()
		{
			MainForm f = Job.Start();
			MenuItem lang = f.Menu.MenuItems[3];
			Assert.Equal("Русский", lang.MenuItems[1].Text);
			// Switching to item 1 relabels the form, menu, tabs, columns, button and tooltips, and
			// replaces the texts in myL. Item 0 turns them back.
			lang.MenuItems[1].PerformClick();
			Assert.Equal("Книга бюджета", f.Text);
			Assert.Equal("Перенос", f.Menu.MenuItems[1].Text);
			Assert.Equal("Декабрь", Job.Get<TabControl>(f, "tabControl1").TabPages[11].Text);
			Assert.Equal("День", Job.Get<ListView>(f, "listView1").Columns[1].Text);
			Assert.Equal("Расходы", Job.Get<Button>(f, "button1").Text);
			Assert.Equal("Записей за все годы", Job.Get<StatusBar>(f, "statusBar1").Panels[0].ToolTipText);
			Assert.Equal("Доходы по плану", f.myL[30]);
			lang.MenuItems[0].PerformClick();
			Assert.Equal("Budget book", f.Text);
			Assert.Equal("Expenses", Job.Get<Button>(f, "button1").Text);
			f.Close();
		}
	}
}
