using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace xml.Tests
{
	/// <summary>
	/// Starts the program on a temporary copy of base.xml and answers its dialogs as a user does.
	/// </summary>
	static class Job
	{
		public static MainForm Start(Action<XmlDocument> change = null)
		{
			XmlDocument d = new XmlDocument();
			d.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "base.xml"));
			if (change != null) { change(d); }
			MainForm f = new MainForm();
			f.filebase = Path.GetTempFileName();
			d.Save(f.filebase);
			f.Show();
			return f;
		}

		// The year of the base becomes the given one.
		public static Action<XmlDocument> Year(int god)
		{
			return d => d.DocumentElement.ChildNodes[0].ChildNodes[0].Attributes[0].Value = god.ToString();
		}

		/// <summary>
		/// Runs act while a timer answers the newest dialog step by step: a string clicks its
		/// button of that text, an Action fills the dialog first. Returns the texts of the message
		/// boxes answered; a dialog that no step expects is closed and returns "unexpected".
		/// </summary>
		public static List<string> Answer(Action act, params object[] steps)
		{
			List<string> said = new List<string>();
			Queue<object> q = new Queue<object>(steps);
			Form last = null;
			Timer t = new Timer();
			t.Interval = 50;
			t.Tick += delegate {
				Form top = null;
				foreach (Form f in Application.OpenForms) {
					if (!(f is MainForm) && f.Visible && f != last) { top = f; }
				}
				if (top == null) { return; }
				if (q.Count == 0) { said.Add("unexpected"); top.Close(); return; }
				Action<Form> fill = q.Peek() as Action<Form>;
				if (fill != null) { q.Dequeue(); fill(top); return; }
				Button b = Find<Button>(top, c => c.Text == (string)q.Peek());
				if (b == null) { return; }
				FieldInfo text = top.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
				if (text != null) { said.Add((string)text.GetValue(top)); }
				q.Dequeue();
				last = top;
				// Clicked after this tick, so that a dialog the click opens is answered too.
				top.BeginInvoke((MethodInvoker)b.PerformClick);
			};
			t.Start();
			try { act(); } finally { t.Stop(); t.Dispose(); }
			Assert.Empty(q);
			return said;
		}

		public static T Find<T>(Control c, Predicate<T> fits) where T : Control
		{
			foreach (Control k in c.Controls) {
				T hit = k as T;
				if (hit != null && fits(hit)) { return hit; }
				hit = Find<T>(k, fits);
				if (hit != null) { return hit; }
			}
			return null;
		}

		public static T Get<T>(Control c, string name) where T : Control
		{
			return (T)c.Controls.Find(name, true)[0];
		}

		// The rows as a user reads them: the entry's name, or "+" and the subtotal.
		public static List<string> Rows(MainForm f)
		{
			List<string> rows = new List<string>();
			foreach (ListViewItem i in Get<ListView>(f, "listView1").Items) {
				rows.Add(i.Tag.ToString() == "+" ? "+" + i.SubItems[4].Text : i.SubItems[2].Text);
			}
			return rows;
		}

		public static void Select(MainForm f, string row)
		{
			ListView lv = Get<ListView>(f, "listView1");
			ListViewItem i = lv.Items[Rows(f).IndexOf(row)];
			i.Selected = true;
			i.Focused = true;
		}

		// December of the shown year, list 0 or 1.
		public static void December(MainForm f, int list)
		{
			Get<TabControl>(f, "tabControl1").SelectedIndex = 11;
			if (f.NAkt != list) { Get<Button>(f, "button1").PerformClick(); }
		}

		public static XmlNode Saved(MainForm f, string xpath)
		{
			XmlDocument d = new XmlDocument();
			d.Load(f.filebase);
			return d.SelectSingleNode(xpath);
		}
	}
}
