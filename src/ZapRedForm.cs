/*
 * Edits one entry in a dialog. On load, the dialog captions its controls from myT in a fixed order
 * and fills them from the string fields. OK checks the day and three numbers, writes the parsed
 * values and choices into the public result fields and closes with DialogResult.OK. Cancel closes
 * through its DialogResult without touching those fields. The caller must set myT, valS and the R
 * fields before the dialog is shown.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace xml
{
	/// <summary>
	/// The edit dialog of one entry. The caller sets the captions (myT), the message for a wrong
	/// value (bolsh), the entry's fields (statusR ... number2R) and the currency choices (valS);
	/// after OK it reads the new values (statusNew ... plusminusNew).
	/// </summary>
	public class ZapRedForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Needs at least 15 items, one per control in the load's caption array; any further items
		/// are ignored.
		/// </summary>
		public ArrayList myT;
		public string bolsh;
		public string statusR;
		public string dayR;
		public string nameR;
		public string number1R;
		public string number2R;
		/// <summary>
		/// Its items become the combo box choices. It must hold at least one item, because the load
		/// selects index 0.
		/// </summary>
		public ArrayList valS;
		
		/// <summary>
		/// Meaningful only after DialogResult is OK. A refused OK may already have overwritten some
		/// of the numeric ones through TryParse.
		/// </summary>
		public int statusNew;
		public int dataNew;
		public string textNew;
		public double summaNew;
		public int regimNew;
		public double izmenenNew;
		public int valutaNew;
		public int plusNew;
		public double plusminusNew;
		
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.TextBox textBox3;
		private System.Windows.Forms.TextBox textBox4;
		private System.Windows.Forms.TextBox textBox5;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.RadioButton radioButton3;
		private System.Windows.Forms.RadioButton radioButton4;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		
		public ZapRedForm()
		{
			InitializeComponent();
		}
		
		private void InitializeComponent()
		{
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.textBox3 = new System.Windows.Forms.TextBox();
			this.textBox4 = new System.Windows.Forms.TextBox();
			this.textBox5 = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.radioButton3 = new System.Windows.Forms.RadioButton();
			this.radioButton4 = new System.Windows.Forms.RadioButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// checkBox1
			// 
			this.checkBox1.Location = new System.Drawing.Point(12, 10);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(200, 24);
			// 
			// label1, textBox1: the day
			// 
			this.label1.Location = new System.Drawing.Point(12, 42);
			this.label1.Size = new System.Drawing.Size(100, 20);
			this.textBox1.Location = new System.Drawing.Point(120, 40);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(60, 20);
			// 
			// label2, textBox2: the name
			// 
			this.label2.Location = new System.Drawing.Point(12, 70);
			this.label2.Size = new System.Drawing.Size(100, 20);
			this.textBox2.Location = new System.Drawing.Point(120, 68);
			this.textBox2.Name = "textBox2";
			this.textBox2.Size = new System.Drawing.Size(228, 20);
			// 
			// label3, textBox3: the plan
			// 
			this.label3.Location = new System.Drawing.Point(12, 98);
			this.label3.Size = new System.Drawing.Size(100, 20);
			this.textBox3.Location = new System.Drawing.Point(120, 96);
			this.textBox3.Name = "textBox3";
			this.textBox3.Size = new System.Drawing.Size(100, 20);
			// 
			// groupBox1: the actual, typed directly or changed by an amount
			// 
			this.groupBox1.Controls.Add(this.radioButton1);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.textBox4);
			this.groupBox1.Controls.Add(this.radioButton2);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.comboBox1);
			this.groupBox1.Controls.Add(this.panel1);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.textBox5);
			this.groupBox1.Location = new System.Drawing.Point(12, 126);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(336, 176);
			this.radioButton1.Checked = true;
			this.radioButton1.Location = new System.Drawing.Point(8, 16);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(300, 22);
			this.label4.Location = new System.Drawing.Point(24, 42);
			this.label4.Size = new System.Drawing.Size(90, 20);
			this.textBox4.Location = new System.Drawing.Point(120, 40);
			this.textBox4.Name = "textBox4";
			this.textBox4.Size = new System.Drawing.Size(100, 20);
			this.radioButton2.Location = new System.Drawing.Point(8, 66);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(300, 22);
			this.label5.Location = new System.Drawing.Point(24, 92);
			this.label5.Size = new System.Drawing.Size(90, 20);
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.Location = new System.Drawing.Point(120, 90);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(200, 21);
			this.panel1.Controls.Add(this.radioButton3);
			this.panel1.Controls.Add(this.radioButton4);
			this.panel1.Location = new System.Drawing.Point(116, 114);
			this.panel1.Size = new System.Drawing.Size(210, 26);
			this.radioButton3.Checked = true;
			this.radioButton3.Location = new System.Drawing.Point(4, 2);
			this.radioButton3.Name = "radioButton3";
			this.radioButton3.Size = new System.Drawing.Size(95, 22);
			this.radioButton4.Location = new System.Drawing.Point(104, 2);
			this.radioButton4.Name = "radioButton4";
			this.radioButton4.Size = new System.Drawing.Size(100, 22);
			this.label6.Location = new System.Drawing.Point(24, 146);
			this.label6.Size = new System.Drawing.Size(90, 20);
			this.textBox5.Location = new System.Drawing.Point(120, 144);
			this.textBox5.Name = "textBox5";
			this.textBox5.Size = new System.Drawing.Size(100, 20);
			this.textBox5.Text = "0";
			// 
			// button1, button2: OK and Cancel
			// 
			this.button1.Location = new System.Drawing.Point(172, 312);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(84, 24);
			this.button1.Click += new System.EventHandler(this.Button1Click);
			this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button2.Location = new System.Drawing.Point(264, 312);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(84, 24);
			// 
			// ZapRedForm
			// 
			this.AcceptButton = this.button1;
			this.CancelButton = this.button2;
			this.ClientSize = new System.Drawing.Size(360, 348);
			this.Controls.Add(this.checkBox1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.textBox2);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.textBox3);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.button2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ZapRedForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Load += new System.EventHandler(this.ZapRedFormLoad);
			this.panel1.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		
		void ZapRedFormLoad(object sender, EventArgs e)
		{
			// The captions come in the order of myT: the dialog's title first, Cancel last.
			Control[] cap = {this, checkBox1, label1, label2, label3, label4, groupBox1, radioButton1,
				radioButton2, label5, radioButton3, radioButton4, label6, button1, button2};
			// Indexes myT by position, so fewer than cap.Length (15) items throws here.
			for (int i = 0; i < cap.Length; i++)
			{
				cap[i].Text = myT[i].ToString();
			}
			// Only the exact string "1" checks the box; "0", null or any other text leaves it
			// clear.
			checkBox1.Checked = (statusR == "1");
			textBox1.Text = dayR;
			textBox2.Text = nameR;
			textBox3.Text = number1R;
			textBox4.Text = number2R;
			comboBox1.Items.AddRange(valS.ToArray());
			// With the first choice preselected, valutaNew is 0 unless the user picks another
			// currency.
			comboBox1.SelectedIndex = 0;
		}
		
		void Button1Click(object sender, EventArgs e)
		{
			// A day outside 1..31 or a sum that is not a number keeps the dialog open.
			if (!int.TryParse(textBox1.Text, out dataNew) || dataNew < 1 || dataNew > 31
			    || !double.TryParse(textBox3.Text, out summaNew)
			    || !double.TryParse(textBox4.Text, out izmenenNew)
			    || !double.TryParse(textBox5.Text, out plusminusNew))
			{
				// Returning without setting DialogResult keeps the modal dialog open for another
				// try. For example, a day of "32" fails the range check and lands here.
				MessageBox.Show(bolsh, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			if (checkBox1.Checked) { statusNew = 1; } else { statusNew = 0; }
			textNew = textBox2.Text;
			// regimNew is 1 when radioButton2 is chosen. Both textBox4 and textBox5 are parsed in
			// either mode, so each must hold a number even when only one is used.
			if (radioButton2.Checked) { regimNew = 1; } else { regimNew = 0; }
			valutaNew = comboBox1.SelectedIndex;
			// radioButton3 and radioButton4 sit in panel1, so they form a group apart from
			// radioButton1 and radioButton2.
			if (radioButton3.Checked) { plusNew = 1; } else { plusNew = 0; }
			// Setting DialogResult on a modal form closes it and makes ShowDialog return OK.
			this.DialogResult = DialogResult.OK;
		}
	}
}
