/*
 * Drives edit, delete and delete all (main menu item 0, submenu items 0, 1, 2) on the December
 * lists of the sample base. ZapRedForm's controls are filled by name through Fill. Each test then
 * checks the saved XML, the shown rows and the painted sums.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace xml.Tests
{
	// Issue 3: edit, delete and delete all, with the edit dialog ZapRedForm.
	public class EntryTests
	{
		/// <summary>
		/// XPath of December in the first year; list[1] and list[2] below it are the two lists.
		/// </summary>
		const string Dec = "/base/years/year[1]/month[12]";

		/// <summary>
		/// Takes name/value pairs. A radio button is just checked and its value ignored, a combo
		/// box gets the value as an index, and any other control gets it as text. Job.Answer runs
		/// the returned action on the newest dialog before taking the next step.
		/// </summary>
		static Action<Form> Fill(params string[] pairs)
		{
			return dlg => {
				for (int i = 0; i < pairs.Length; i += 2) {
					Control c = Job.Get<Control>(dlg, pairs[i]);
					// Checking one radio button clears the other in its group, so a name with an
					// empty value is enough.
					if (c is RadioButton) { ((RadioButton)c).Checked = true; }
					else if (c is ComboBox) { ((ComboBox)c).SelectedIndex = int.Parse(pairs[i + 1]); }
					else { c.Text = pairs[i + 1]; }
				}
			};
		}

		static void Edit(MainForm f, string row, params object[] steps)
		{
			Job.Select(f, row);
			Job.Answer(() => f.Menu.MenuItems[0].MenuItems[0].PerformClick(), steps);
		}

		[Fact]
		public void EditDirectlyWritesFieldsHistoryAndTotal()
		{
			MainForm f = Job.Start();
			Job.December(f, 0);
			// Bonus's actual becomes 250, so December's doh is 1500 + 250 = 1750.
			Edit(f, "Bonus", Fill("textBox2", "Bonus Q4", "textBox4", "250"), "OK");
			XmlNode zap = Job.Saved(f, Dec + "/list[1]/zap[@merk='2']");
			Assert.Equal("Bonus Q4", zap.Attributes["nam"].Value);
			Assert.Equal("250.00", zap.Attributes["n2"].Value);
			XmlNode hist = zap.SelectSingleNode("histoty");
			Assert.Equal("Bonus Q4", hist.Attributes["nam"].Value);
			Assert.Equal("250.00", hist.Attributes["n2"].Value);
			Assert.Equal("1750", Job.Saved(f, Dec).Attributes["doh"].Value);
			Assert.Equal("Bonus Q4", Job.Get<ListView>(f, "listView1").SelectedItems[0].SubItems[2].Text);
			f.Close();
		}

		[Fact]
		public void EditByAnAmountConvertsWithTheCurrencyRate()
		{
			MainForm f = Job.Start();
			Job.December(f, 0);
			// Changes the actual by 100 in currency choice 1, adding because radioButton3 stays
			// checked. The recorded delt gives 92, so n2 goes from 1500 to 1592.
			Edit(f, "Salary", Fill("radioButton2", "", "comboBox1", "1", "textBox5", "100"), "OK");
			XmlNode zap = Job.Saved(f, Dec + "/list[1]/zap[@merk='1']");
			Assert.Equal("1,592.00", zap.Attributes["n2"].Value);
			// Index 1: the edit adds a second histoty record after the entry's first.
			XmlNode hist = zap.SelectNodes("histoty")[1];
			Assert.Equal("+", hist.Attributes["akt"].Value);
			Assert.Equal("100*0.92(USD)=92", hist.Attributes["delt"].Value);
			Assert.Equal("1592", Job.Saved(f, Dec).Attributes["doh"].Value);
			f.Close();
		}

		[Fact]
		public void SubtractingMoreThanTheActualKeepsTheTotalEqualToTheEntries()
		{
			MainForm f = Job.Start();
			Job.December(f, 1);
			// Subtracting 500 with radioButton4 floors n2 at 0.00 while delt still records 500.
			// rash falls from 950.5 to 830, that is by Food's former actual rather than by 500.
			Edit(f, "Food", Fill("radioButton2", "", "radioButton4", "", "textBox5", "500"), "OK");
			Assert.Equal("0.00", Job.Saved(f, Dec + "/list[2]/zap[@merk='4']").Attributes["n2"].Value);
			Assert.Equal("500", Job.Saved(f, Dec + "/list[2]/zap[@merk='4']/histoty").Attributes["delt"].Value);
			Assert.Equal("830", Job.Saved(f, Dec).Attributes["rash"].Value);
			f.Close();
		}

		[Fact]
		public void WrongValuesAreRefusedAndCancelChangesNothing()
		{
			MainForm f = Job.Start();
			Job.December(f, 0);
			string before = File.ReadAllText(f.filebase);
			Job.Select(f, "Bonus");
			// Day 32 is refused and its warning closed; then day 5 with sum "x" is refused the
			// same way; Cancel ends the edit. Both warnings are myL[214], and the file stays byte
			// for byte the same.
			var said = Job.Answer(() => f.Menu.MenuItems[0].MenuItems[0].PerformClick(),
				Fill("textBox1", "32"), "OK", "OK", Fill("textBox1", "5", "textBox3", "x"), "OK", "OK", "Cancel");
			Assert.Equal(new[] { f.myL[214], f.myL[214] }, said);
			Assert.Equal(before, File.ReadAllText(f.filebase));
			f.Close();
		}

		[Fact]
		public void DeleteAsksAndTakesTheEntryOffTheTotal()
		{
			MainForm f = Job.Start();
			Job.December(f, 1);
			// A subtotal row is no entry: nothing is asked.
			Job.Select(f, "+800.00");
			// No steps are given, so any dialog would be recorded as "unexpected" and fail the
			// Empty check.
			Assert.Empty(Job.Answer(() => f.Menu.MenuItems[0].MenuItems[1].PerformClick()));
			Job.Select(f, "Rent");
			// Answering "No" keeps all three entries of list[2].
			Job.Answer(() => f.Menu.MenuItems[0].MenuItems[1].PerformClick(), "No");
			Assert.Equal(3, Job.Saved(f, Dec + "/list[2]").ChildNodes.Count);
			Job.Select(f, "Rent");
			Assert.Equal(new[] { "Delete the selected entry?" }, Job.Answer(() => f.Menu.MenuItems[0].MenuItems[1].PerformClick(), "Yes"));
			Assert.Null(Job.Saved(f, Dec + "/list[2]/zap[@merk='3']"));
			// Removing Rent's 800 leaves rash at 950.5 - 800 = 150.5.
			Assert.Equal("150.5", Job.Saved(f, Dec).Attributes["rash"].Value);
			Assert.DoesNotContain("Rent", Job.Rows(f));
			f.Close();
		}

		[Fact]
		public void DeleteAllEmptiesTheShownList()
		{
			MainForm f = Job.Start();
			Job.December(f, 1);
			// "Yes" answers myL[79] and "OK" closes myL[80]. Only the shown list[2] is emptied;
			// list[1] keeps its two entries.
			var said = Job.Answer(() => f.Menu.MenuItems[0].MenuItems[2].PerformClick(), "Yes", "OK");
			Assert.Equal(new[] { f.myL[79], f.myL[80] }, said);
			Assert.Equal(0, Job.Saved(f, Dec + "/list[2]").ChildNodes.Count);
			Assert.Equal("0", Job.Saved(f, Dec).Attributes["rash"].Value);
			Assert.Equal(2, Job.Saved(f, Dec + "/list[1]").ChildNodes.Count);
			Assert.Empty(Job.Rows(f));
			// The sums still show the other list's actual.
			Assert.Equal(1500.0, f.DohReal);
			f.Close();
		}
	}
}
