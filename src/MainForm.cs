/*
 * Runs a Windows Forms window over an XML base file whose first top-level child holds year nodes,
 * each with twelve month nodes that carry two totals and two record lists, and shows one list of
 * one month of one year. NGod, NMes and NAkt select that list; each handler changes them and then
 * calls ListVid, which rebuilds the list view, the status bar and the totals that MainFormPaint
 * draws below the list. ZapPer and ZapPerMes carry one or all records of the shown list into the
 * next month through ZapPerenos, which saves the file after each carried record. In December,
 * HistPerYear first finds or creates the next year through NewGod. All captions come from a
 * line-numbered language file loaded by Lang, so every myL index used by the form must exist in
 * each language file.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

namespace xml
{

	public partial class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Loaded once in MainFormLoad. Every method walks it by position as
		/// DocumentElement.ChildNodes[0], then year, month, list and record, so node order in the
		/// file matters.
		/// </summary>
		public System.Xml.XmlDocument doc;
		/// <summary>
		/// Read at load and rewritten by ZapPerenos and NewGod.
		/// </summary>
		public string filebase = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "base.xml");
		public string langdir = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "lang");
		/// <summary>
		/// Number of the language file in langdir; "0" makes 0.txt the file loaded at start.
		/// </summary>
		public string langFD = "0";
		/// <summary>
		/// Lines of the current language file. ListVid reads indices up to 210, so a shorter file
		/// throws there.
		/// </summary>
		public ArrayList myL = new ArrayList();
		/// <summary>
		/// Positions of the shown year, month (0 to 11) and list (0 or 1) in doc. They must be
		/// valid indices before ListVid runs.
		/// </summary>
		public int NGod = 0;
		public int NMes = 0;
		public int NAkt = 0;
		/// <summary>
		/// Column the list is sorted by. It never becomes 2, because ListView1ColumnClick returns
		/// early for that column.
		/// </summary>
		public int Kolonka = 0;
		/// <summary>
		/// Per-column direction flags that flip between 0 and 1; ListVid applies them when it
		/// decides whether to reverse the sort.
		/// </summary>
		public int Sort0 = 0;
		public int Sort1 = 0;
		public int Sort3 = 0;
		public int Sort4 = 0;
		public int Sort5 = 0;
		/// <summary>
		/// Totals drawn by MainFormPaint, recomputed on each ListVid.
		/// </summary>
		public double DohPlan = 0;
		public double DohReal = 0;
		public double RashPlan = 0;
		public double RashReal = 0;
		public double DohRealYear = 0;
		public double RashRealYear = 0;
		/// <summary>
		/// Index, inside the shown list, of the record ZapPerenos carries.
		/// </summary>
		public int strS = 0;
		/// <summary>
		/// 1 while ZapPerMes carries the whole list, 0 for a single carry. It switches ZapPerenos
		/// between showing messages and counting results.
		/// </summary>
		public int PerMes = 0;
		/// <summary>
		/// In bulk mode, 1 keeps the child nodes of carried records and 0 drops them.
		/// </summary>
		public int HistPerMes = 0;
		/// <summary>
		/// Bulk-carry counters: records carried, records skipped because nothing remained, and
		/// records skipped because the target already has one with the same attribute 8.
		/// </summary>
		public int HistPerMesKol = 0;
		public int HistNePerMesKol = 0;
		public int HistPerRanMesKol = 0;
		/// <summary>
		/// -1 means carry into the next month of the same year. Any other value is the index of the
		/// year whose month 0 receives the records.
		/// </summary>
		public int HistPerNewYear = -1;
		public int NewYearAuto = 0;
		public string NewYearName = "";
		
		[STAThread]
		public static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.Run(new MainForm());
		}
		
		public MainForm()
		{
			InitializeComponent();
		}
		
		/// <summary>
		/// Rebuilds the view from doc for NGod, NMes and NAkt: file-wide counts and sums in the
		/// status bar, sorted record rows with subtotal rows, and the totals. It then calls
		/// Invalidate so that MainFormPaint draws those totals.
		/// </summary>
		public void ListVid() 
		{
			int YN = NGod;
			int MN = NMes;
			int AN = NAkt;

			// Setting the tab raises TabControl1SelectedIndexChanged, which does nothing here
			// because the index already equals NMes.
			tabControl1.SelectedIndex = NMes;
			// The button shows the caption of the other list (myL[29] while list 0 is shown),
			// while the status bar shows the caption of the shown list.
			if (NAkt == 0) {
				button1.Text = myL[29].ToString();
			}
			if (NAkt == 1) {
				button1.Text = myL[28].ToString();
			}
			
			DohPlan = 0;
			DohReal = 0;
			RashPlan = 0;
			RashReal = 0;
			DohRealYear = 0;
			RashRealYear = 0;

			listView1.Items.Clear();
			
			System.Xml.XmlNode years = doc.DocumentElement.ChildNodes[0];
			
			int NZap = 0;
			int NZapYear = 0;
			int NZapMes = 0;
			double DRReal = 0;
			double RRReal = 0;
	
			// Makes one pass over every month of every year. Month attributes 0 and 1 are summed
			// file-wide, and also into the year totals for the selected year. Record counts of
			// both lists are summed for the file, the year and the month.
			for (int ni=0; ni < years.ChildNodes.Count; ni++) 
			{
				System.Xml.XmlNode o=doc.DocumentElement.ChildNodes[0].ChildNodes[ni];
					for (int nk=0; nk < o.ChildNodes.Count; nk++) 
					{
						if (ni == NGod) 
						{

						DohRealYear += double.Parse(o.ChildNodes[nk].Attributes[0].Value);
					    DRReal += double.Parse(o.ChildNodes[nk].Attributes[0].Value);
						RashRealYear += double.Parse(o.ChildNodes[nk].Attributes[1].Value);
						RRReal += double.Parse(o.ChildNodes[nk].Attributes[1].Value);

						}
						else
						{
						
						DRReal += double.Parse(o.ChildNodes[nk].Attributes[0].Value);
						RRReal += double.Parse(o.ChildNodes[nk].Attributes[1].Value);
						
						}
						
						int dohil = o.ChildNodes[nk].ChildNodes[0].ChildNodes.Count;
						int rashil = o.ChildNodes[nk].ChildNodes[1].ChildNodes.Count;
						NZap = NZap + rashil + dohil;
						if (ni == NGod)
						{NZapYear = NZapYear + rashil + dohil;}
						if (ni == NGod && nk == NMes)
						{NZapMes = NZapMes + rashil + dohil;}
					}
				
				o = null;
			}
		
			// Records of the selected list; the rows' Tag values are indices into these children.
			System.Xml.XmlNode shownList = doc.DocumentElement.ChildNodes[0].ChildNodes[YN].ChildNodes[MN].ChildNodes[AN];
			
			string NZapAll = shownList.ChildNodes.Count.ToString();
			statusBar1.Panels[0].Text = NZap.ToString();
			statusBar1.Panels[0].ToolTipText = myL[203].ToString();
			statusBar1.Panels[1].Text = NZapYear.ToString();
			statusBar1.Panels[1].ToolTipText = myL[204].ToString();
			statusBar1.Panels[2].Text = NZapMes.ToString();
			statusBar1.Panels[2].ToolTipText = myL[205].ToString();
			statusBar1.Panels[3].Text = NZapAll;
			statusBar1.Panels[3].ToolTipText = myL[206].ToString();
			statusBar1.Panels[4].ToolTipText = myL[207].ToString();
			statusBar1.Panels[5].ToolTipText = myL[208].ToString();
			statusBar1.Panels[5].Text = DRReal.ToString("n");
			statusBar1.Panels[6].ToolTipText = myL[209].ToString();
			statusBar1.Panels[6].Text = RRReal.ToString("n");
			statusBar1.Panels[7].ToolTipText = myL[210].ToString();
			double OstReal = DRReal - RRReal;
			statusBar1.Panels[7].Text = OstReal.ToString("n");

			// mes holds myL[16..29]. Indices 0 to 11 are the month captions also used on the tabs,
			// and 12 and 13 are the two list captions.
			ArrayList mes = new ArrayList();
			for (int i=16;i<=29;i++) 
			{
				mes.Add(myL[i]);
			}
			string god=doc.DocumentElement.ChildNodes[0].ChildNodes[NGod].Attributes[0].InnerText;
			string MesN=mes[NMes].ToString();
			string fdk=doc.DocumentElement.ChildNodes[0].ChildNodes[NGod].Attributes["komment"].InnerText;
			string dorlist="";
			if (NAkt == 0) { dorlist = mes[12].ToString(); }
			else { dorlist = mes[13].ToString(); }			
			statusBar1.Panels[4].Text = god + " / " + MesN + " / " + dorlist;

			// An empty list skips the rows and the sort, which leaves the plan and actual totals
			// of the shown list at zero.
			if (shownList.HasChildNodes) 
			{ 
			int vidS = shownList.ChildNodes.Count;
			int[] arInts = new int[vidS];
			int[] arInd = new int[vidS];
			// Builds one integer key per record next to its index. Column 0 uses attribute 5 and
			// column 1 uses attribute 1. Columns 3 and 4 use attributes 3 and 4 times 100,
			// rounded, and column 5 uses their difference times 100; plan 12.34 with actual 10
			// gives the key 234.
			for (int n=0; n < shownList.ChildNodes.Count; n++) 
				{
				if (Kolonka == 0) 
					{
						int zn6 = int.Parse(shownList.ChildNodes[n].Attributes[5].Value);
						arInts[n] = zn6;
						arInd[n] = n;
					}
				if (Kolonka == 1) 
					{
						int zn0 = int.Parse(shownList.ChildNodes[n].Attributes[1].Value);
						arInts[n] = zn0;
						arInd[n] = n;
					}
				if (Kolonka == 3) 
					{
						double zn2 = double.Parse(shownList.ChildNodes[n].Attributes[3].Value);
						double znr2 = zn2 * 100;
						int znri2=(int)Math.Round(znr2);
						arInts[n] = znri2;
						arInd[n] = n;
					}
				if (Kolonka == 4) 
					{
						double zn3 = double.Parse(shownList.ChildNodes[n].Attributes[4].Value);
						double znr3 = zn3 * 100;
						int znri3=(int)Math.Round(znr3);
						arInts[n] = znri3;
						arInd[n] = n;
					}
				if (Kolonka == 5) 
					{
						double zn2 = double.Parse(shownList.ChildNodes[n].Attributes[3].Value);
						double znr2 = zn2 * 100;
						double zn3 = double.Parse(shownList.ChildNodes[n].Attributes[4].Value);
						double znr3 = zn3 * 100;
						double znrs5 = znr2 - znr3;
						int znri=(int)Math.Round(znrs5);
						arInts[n] = znri;
						arInd[n] = n;
					}
				}
			// Sorts the keys ascending and moves the record indices along with them, so arInd
			// becomes the display order.
			System.Array.Sort(arInts, arInd);
			// Column 0 is descending while Sort0 is 0, and every other column is descending while
			// its flag is 1. The first click on column 0 therefore makes it ascending.
			if (Kolonka == 0 && Sort0 == 0) {
				System.Array.Reverse(arInts);
				System.Array.Reverse(arInd);
			}
			if (Kolonka == 1 && Sort1 == 1) {
				System.Array.Reverse(arInts);
				System.Array.Reverse(arInd);
			}
			if (Kolonka == 3 && Sort3 == 1) {
				System.Array.Reverse(arInts);
				System.Array.Reverse(arInd);
			}
			if (Kolonka == 4 && Sort4 == 1) {
				System.Array.Reverse(arInts);
				System.Array.Reverse(arInd);
			}
			if (Kolonka == 5 && Sort5 == 1) {
				System.Array.Reverse(arInts);
				System.Array.Reverse(arInd);
			}
			
			// Attribute 5 of the first displayed record opens the first subtotal group.
			int dsz6=int.Parse(shownList.ChildNodes[arInd[0]].Attributes[5].Value);
			double itcolumdob = 0;
			int calc = 0;
			
			for (int n=0; n < arInd.Length; n++) 
				{
					int nvidS = arInd[n];
					string ndata = shownList.ChildNodes[nvidS].Attributes[0].Value;
					string nttl = shownList.ChildNodes[nvidS].Attributes[1].Value;
					string nspr = shownList.ChildNodes[nvidS].Attributes[2].Value;
					string nstr0 = shownList.ChildNodes[nvidS].Attributes[3].Value;
					double nstr = double.Parse(nstr0);
					string nstr1 = shownList.ChildNodes[nvidS].Attributes[4].Value;
					string nzn6 = shownList.ChildNodes[nvidS].Attributes[5].Value;
					double nstr2 = double.Parse(nstr1);
					double nstr3 = nstr - nstr2;
					int nzn6i=int.Parse(nzn6);
					string nmov=shownList.ChildNodes[nvidS].Attributes[6].Value;
					
					// nmovt0 ends as the number in attribute 6, or -1 when that attribute is
					// empty.
					int nmovt0 = -1;
					int nmovt = -1;					
					if (nmov != "") 
					{
						nmovt = int.Parse(nmov);
					}
					
					if (nmovt0 < nmovt) 
					{
						nmovt0 = nmovt;
					}
					// Attribute 3 feeds the plan total and attribute 4 the actual total of the
					// shown list.
					if (AN == 0) 
					{
					   DohPlan = DohPlan + nstr;
					   DohReal = DohReal + nstr2;
					}
					if (AN == 1) 
					{
					   RashPlan = RashPlan + nstr;
					   RashReal = RashReal + nstr2;
					}

					// When sorted by column 0, records with equal attribute 5 sit together. A "+"
					// row with the summed attribute 4 of the finished group is inserted before
					// each new group. For keys 2, 2, 5 with actuals a, b, c, the rows become a, b,
					// [a+b], c, and calc adds a final [c] row after the last record.
					if (Kolonka == 0) 
						{
						int nzn6i0=int.Parse(nzn6);
							if (dsz6 != nzn6i0) 
							{
							ListViewItem svod = new ListViewItem("");
								svod.Tag = "+";
								svod.UseItemStyleForSubItems = false;
								listView1.Items.Add(svod);
								svod.SubItems.Add("");
								svod.SubItems.Add("");
								svod.SubItems.Add("");
								svod.SubItems.Add(itcolumdob.ToString("n"), Color.Black, Color.LightGoldenrodYellow, this.Font);
								svod.SubItems.Add("");
								itcolumdob = double.Parse(nstr1);
								dsz6=int.Parse(nzn6);
							}
							else
							{
							itcolumdob = itcolumdob + double.Parse(nstr1);
							}
							if (n == arInd.Length - 1)
							{
							calc = 1;
							}
						}

					// The last column shows the absolute gap between plan and actual. nstr4 marks
					// a plan not above the actual and swaps that cell to white text on a dark
					// color; plan 100 with actual 120 shows 20.00 in that style.
					nstr3 = Math.Abs(nstr3);
					
					int nstr4 = 0;
					if ( nstr <= nstr2) 
					{
						nstr4 = 1;
					}

					// List 0 uses imageList1 and list 1 uses imageList2. An attribute 5 value past
					// the chosen image list falls back to image 0.
					int nitif = 0;
					if (NAkt == 0) 
					{
						listView1.SmallImageList = imageList1;
						nitif = imageList1.Images.Count;
					}
					if (NAkt == 1) 
					{
						listView1.SmallImageList = imageList2;
						nitif = imageList2.Images.Count;
					}
					
					// A record carried from another month gets a prefix from that month's caption,
					// cut to three letters and a dot when longer; a caption such as "January"
					// gives "[Jan.] ".
					string pred = "";
					if (nmovt0 > -1) 
					{
						string preds = mes[nmovt0].ToString();
							if (preds.Length > 3)
							{
								pred = preds.Substring(0,3);
								pred = "["+pred+".] ";
							}
							else if (preds.Length <= 3)
							{
							pred = "["+preds+"] ";
							}
							else
							{
							pred = "["+preds+"] ";
							}
					}
					
					if (nzn6i >= nitif) 
					{
						nzn6i = 0;
					}
					ListViewItem itm = new ListViewItem("",nzn6i);
						// The row Tag is the record's position in shownList, which ZapPer parses
						// back into strS; subtotal rows carry "+" instead.
						itm.Tag = nvidS;
					    itm.UseItemStyleForSubItems = false;
						listView1.Items.Add(itm);
					
						// Each row holds title, prefixed text, plan, actual and gap. Attribute 0
						// equal to "1" shows the cells in black on green for list 0 or coral for
						// list 1; any other value shows them in gray on white.
						if (AN == 0) 
						{
							if (ndata == "1") 
							{
								itm.SubItems.Add(nttl, Color.Black, Color.DarkSeaGreen, this.Font);
							}
							else
							{
								itm.SubItems.Add(nttl, Color.Gray, Color.White, this.Font);
							}
							if (ndata == "1") 
							{
								itm.SubItems.Add(pred+nspr, Color.Black, Color.White, this.Font);
							}
							else
							{
								itm.SubItems.Add(pred+nspr, Color.Gray, Color.White, this.Font);
							}
							if (ndata == "1") 
							{
							itm.SubItems.Add(nstr0, Color.Black, Color.DarkSeaGreen, this.Font);
							}
							else
							{
							itm.SubItems.Add(nstr0, Color.Gray, Color.White, this.Font);
							}
							if (ndata == "1") 
							{
								itm.SubItems.Add(nstr1, Color.Black, Color.DarkSeaGreen, this.Font);
							}
							else
							{
								itm.SubItems.Add(nstr1, Color.Gray, Color.White, this.Font);
							}
							if (nstr4 == 0) 
							{
								itm.SubItems.Add(nstr3.ToString("n"), Color.DarkGreen, Color.White, this.Font);
							}
							else
							{
								itm.SubItems.Add(nstr3.ToString("n"), Color.White, Color.DarkGreen, this.Font);
							}
						}
						else
						{
							if (ndata == "1") 
							{
								itm.SubItems.Add(nttl, Color.Black, Color.LightCoral, this.Font);
							}
							else
							{
								itm.SubItems.Add(nttl, Color.Gray, Color.White, this.Font);
							}
							if (ndata == "1") 
							{
								itm.SubItems.Add(pred+nspr, Color.Black, Color.White, this.Font);
							}
							else
							{
								itm.SubItems.Add(pred+nspr, Color.Gray, Color.White, this.Font);
							}
							if (ndata == "1") 
							{
								itm.SubItems.Add(nstr0, Color.Black, Color.LightCoral, this.Font);
							}
							else
							{
								itm.SubItems.Add(nstr0, Color.Gray, Color.White, this.Font);
							}
							if (ndata == "1") 
							{
								itm.SubItems.Add(nstr1, Color.Black, Color.LightCoral, this.Font);
							}
							else
							{
								itm.SubItems.Add(nstr1, Color.Gray, Color.White, this.Font);
							}
							if (nstr4 == 0) 
							{
								itm.SubItems.Add(nstr3.ToString("n"), Color.DarkRed, Color.White, this.Font);
							}
							else
							{
								itm.SubItems.Add(nstr3.ToString("n"), Color.White, Color.DarkRed, this.Font);
							}
						}
						itm=null;
						if (calc == 1) 
						{
							ListViewItem svod = new ListViewItem("");
								svod.Tag = "+";
								svod.UseItemStyleForSubItems = false;
								listView1.Items.Add(svod);
								svod.SubItems.Add("");
								svod.SubItems.Add("");
								svod.SubItems.Add("");
								svod.SubItems.Add(itcolumdob.ToString("n"), Color.Black, Color.LightGoldenrodYellow, this.Font);
								svod.SubItems.Add("");
								itcolumdob = double.Parse(nstr1);
								dsz6=int.Parse(nzn6);
							svod=null;
						}
						nzn6=null;
						nstr1=null;
						nstr0=null;
						nspr=null;
						nttl=null;
						ndata=null;
						
						GC.Collect();
						GC.WaitForPendingFinalizers();
						GC.Collect();
				}
			
			arInts=null;
			arInd=null;
			shownList = null;
			
			}
			// For the list not shown, only the actual sum (attribute 4) is recomputed and replaces
			// its actual total. Its plan total keeps the zero set at the top.
			int otherAkt = 0;
			if (AN == 0) { otherAkt = 1; }
			else { otherAkt = 0; }
			System.Xml.XmlNode otherList = doc.DocumentElement.ChildNodes[0].ChildNodes[YN].ChildNodes[MN].ChildNodes[otherAkt];
			double OtherReal = 0;
			for (int n=0; n < otherList.ChildNodes.Count; n++) 
			{
					string nstr22 = otherList.ChildNodes[n].Attributes[4].Value;
					OtherReal = OtherReal + double.Parse(nstr22);
			}
			if (AN == 0) 
			{
				RashReal = OtherReal;
			}
			else
			{
				DohReal = OtherReal;
			}
			otherList = null;
			
			
			mes=null;
			
			// Raises MainFormPaint with the new totals.
			Invalidate();
			
			// Checks the year menu item at the shown year's index. GodMenu adds items in document
			// order, so the positions match.
			for (int nm=0; nm < menuItem8.MenuItems.Count; nm++) 
			{
			if (nm == YN) 
			{
			menuItem8.MenuItems[nm].Checked = true;
			}
			else
			{
			menuItem8.MenuItems[nm].Checked = false;
			}
			}
			
			GC.Collect();
			GC.WaitForPendingFinalizers();
			GC.Collect();
		
		} //	ListVid
		

			/// <summary>
			/// Copies record strS of the shown list into the same list of the next month, or of
			/// month 0 of year HistPerNewYear when that is set. The copy's plan becomes what
			/// remained and its actual becomes zero. Callers must set HistPerNewYear when NMes is
			/// 11, as there is no month 12 to target.
			/// </summary>
			public void ZapPerenos() {
				System.Xml.XmlNode vn2 = doc.DocumentElement.ChildNodes[0].ChildNodes[NGod].ChildNodes[NMes].ChildNodes[NAkt];
				
				int volmes = NMes + 1;
				
				int volNomGod = NGod;
				int volNomMes = volmes;
				if (HistPerNewYear == -1) 
				{
					volNomGod = NGod;
					volNomMes = volmes;
				}
				else
				{
					volNomGod = HistPerNewYear;
					volNomMes = 0;
				}
				
				System.Xml.XmlNode vn2yp = doc.DocumentElement.ChildNodes[0].ChildNodes[volNomGod].ChildNodes[volNomMes].ChildNodes[NAkt];
				
				// The remainder is plan minus actual and is never negative: plan 100 with actual
				// 30 gives 70, and with actual 130 it gives 0.
				double nstr = double.Parse(vn2.ChildNodes[strS].Attributes[3].Value);
				double nstr2 = double.Parse(vn2.ChildNodes[strS].Attributes[4].Value);
				double nstr3 = nstr - nstr2;
				if (nstr3 < 0) {
					nstr3 = 0;
				}
				
				int ok = 0;
				// In bulk mode a record with nothing remaining is skipped and counted. A single
				// carry goes ahead even with a zero remainder.
				if (PerMes == 1) {
					if (nstr3 == 0) {
						ok = 0;
						HistNePerMesKol = HistNePerMesKol + 1;
					}
					else
					{ok = 1;}
				}
				else
				{
				ok = 1;
				}

				if (ok == 1) {
					int mesn = NMes;
					// Year labels are "god (komment)", built from attributes 0 and 1, for both the
					// source and the target year.
					System.Xml.XmlNode gdc= doc.DocumentElement.ChildNodes[0].ChildNodes[NGod];
					string god = gdc.Attributes[0].Value;
					string pr = gdc.Attributes[1].Value;
					string god1 = god+" ("+pr+")";
					gdc=null;

					System.Xml.XmlNode gdc1= doc.DocumentElement.ChildNodes[0].ChildNodes[volNomGod];
					string god2 = gdc1.Attributes[0].Value;
					string pr2 = gdc1.Attributes[1].Value;
					string god3 = god2+" ("+pr2+")";
					gdc1=null;

					// The clone is not yet part of the document. Attributes 6 and 7 get the source
					// month index and year label only when empty, so a record carried again keeps
					// the month and year it first came from.
					System.Xml.XmlNode vn2clone = vn2.ChildNodes[strS].Clone();
					vn2clone.Attributes[1].Value = "1";
					vn2clone.Attributes[3].Value = nstr3.ToString("n");
					double nstr3n = 0;
					vn2clone.Attributes[4].Value = nstr3n.ToString("n");
					if (vn2clone.Attributes[6].Value == "")
					{
					vn2clone.Attributes[6].Value = mesn.ToString();
					}
					if (vn2clone.Attributes[7].Value == "")
					{
					vn2clone.Attributes[7].Value = god1;
					}
					
					// A target record with the same attribute 8 as the clone blocks the carry, so
					// carrying twice adds no duplicate.
					int OkZap = 1;
					int vnmerkz = vn2yp.ChildNodes.Count;
					string vnmerk = vn2clone.Attributes[8].Value;
					if (vnmerkz > 0) 
					{
					    for (int ik=0; ik < vnmerkz; ik++) 
						{
							string vnmerkyp = vn2yp.ChildNodes[ik].Attributes[8].Value;
							if ( vnmerkyp == vnmerk )
							{
								OkZap = 0;
								break;
							}
					    }
					}
					if (OkZap == 1) 
					{
						// Decides whether the clone keeps its child nodes, such as "mov" entries
						// from earlier carries. A single carry asks the user; a bulk carry uses
						// the one answer stored in HistPerMes.
						if (PerMes == 0) {
							DialogResult result = MessageBox.Show(myL[109].ToString(),myL[106].ToString(),MessageBoxButtons.YesNo,MessageBoxIcon.Question);
							if (result == DialogResult.No && vn2clone.HasChildNodes) 
							{ for (int c=vn2clone.ChildNodes.Count; c > 0; c--)
							{vn2clone.RemoveChild(vn2clone.ChildNodes[0]);}}
						}
						else if (PerMes == 1) {
							if (HistPerMes == 0 && vn2clone.HasChildNodes) { 
							for (int c=vn2clone.ChildNodes.Count; c > 0; c--)
							{vn2clone.RemoveChild(vn2clone.ChildNodes[0]);}
							}
						}
								
						// The "mov" child records the carry: an unpadded year-month-day
						// hour:minute time, the source month index and year label, and the target
						// month index and year label.
						System.Xml.XmlElement novElem = doc.CreateElement("mov"); 
								
						System.DateTime Xdata = System.DateTime.Now;
						int dD = Xdata.Day;
						int mD = Xdata.Month;
						int gD = Xdata.Year;
						int toD = Xdata.Hour;
						int mnN = Xdata.Minute;
						string journalValue = gD.ToString()+"-"+mD.ToString()+"-"+dD.ToString()+" "+toD.ToString()+":"+mnN.ToString();
						novElem.SetAttribute("d", journalValue);

						string xmln = NMes.ToString();
						novElem.SetAttribute("m1", xmln);
						novElem.SetAttribute("g1", god1);
						
						string xmln2 = volmes.ToString();
						if (HistPerNewYear != -1)
						{ xmln2 = "0"; }
						novElem.SetAttribute("m2", xmln2);
						novElem.SetAttribute("g2", god3);
						
						vn2clone.AppendChild(novElem);
						novElem=null;
						// The file is saved after every carried record.
						System.Xml.XmlNode novder=vn2yp.AppendChild(vn2clone);
						doc.Save(filebase);
						
						// A single carry reports by message box, while a bulk carry only counts so
						// that ZapPerMes can report once.
						if (PerMes == 0) {
							string text2 = myL[107].ToString();
							string txcap = myL[106].ToString();
							MessageBox.Show(text2,txcap,MessageBoxButtons.OK,MessageBoxIcon.Information);
						}
						else if (PerMes == 1) {
							HistPerMesKol = HistPerMesKol + 1;
						}
					}
					else
					{
						if (PerMes == 0) {
							string text2 = myL[108].ToString();
							string txcap = myL[106].ToString();
							MessageBox.Show(text2,txcap,MessageBoxButtons.OK,MessageBoxIcon.Stop);
						}
						else if (PerMes == 1) {
							HistPerRanMesKol = HistPerRanMesKol + 1;
						}
					}


				}

				vn2 = null;
				vn2yp = null;

			} //	ZapPerenos
	
	
	
			/// <summary>
			/// Carries every record of the shown list. The view's item count only guards against an
			/// empty view. The loop runs over the XML list's record count, read once before
			/// carrying starts.
			/// </summary>
			public void ZapPerMes(Object obj, EventArgs ea){
				int strC = listView1.Items.Count;
				if (strC > 0) 
				{
					PerMes = 1;
					HistPerMesKol = 0;
					HistNePerMesKol = 0;
					HistPerRanMesKol = 0;
					int okzp=0;
					// Months before December carry within the same year. In December the selected
					// year's number must not exceed the current calendar year; HistPerYear then
					// sets the target year, otherwise a message stops the carry.
					if (NMes < 11) {
						okzp=1;
					}
					else {

						System.DateTime dtgodhint = System.DateTime.Now; 
						int godhint = dtgodhint.Year;
						int godhintP = godhint+1;
					    System.Xml.XmlNode vyb = doc.DocumentElement.ChildNodes[0].ChildNodes[NGod];
						string vyb1 = vyb.Attributes[0].Value;
						int vyb2=int.Parse(vyb1);

						

						if (vyb2 < godhintP) {
							HistPerYear();
							okzp=1;
						}
						else {
							okzp=0;
							string caphestp = myL[106].ToString();
							string textstopp = myL[130].ToString()+"\n"+myL[131].ToString();
							MessageBox.Show(textstopp,caphestp,MessageBoxButtons.OK,MessageBoxIcon.Information);
						}

					}
					if (okzp==1) {
					    int NZapList = doc.DocumentElement.ChildNodes[0].ChildNodes[NGod].ChildNodes[NMes].ChildNodes[NAkt].ChildNodes.Count;
						// A single question decides for all records whether their child nodes are
						// kept.
						if (NZapList > 0) {
						DialogResult result = MessageBox.Show(myL[109].ToString(),myL[106].ToString(),MessageBoxButtons.YesNo,MessageBoxIcon.Question);
						if (result == DialogResult.No)
						{ HistPerMes = 0; }
						else { HistPerMes = 1; }
						}
						for (int ji=0; ji < NZapList; ji++)
						{
							strS = ji;
							ZapPerenos();
						}
						// The view follows the records, either to month 0 of the target year or to
						// the next month.
						if (HistPerNewYear > -1)
						{ 
						NGod = HistPerNewYear; NMes = 0;
						}
						if (HistPerNewYear == -1)
						{ NMes = NMes+1; }
						ListVid();
						string text = myL[117].ToString() +" "+ HistNePerMesKol.ToString()+"\n"+ myL[118].ToString() +" "+ HistPerRanMesKol.ToString()+"\n"+myL[116].ToString() + " "+ HistPerMesKol.ToString();
						string txcap = myL[106].ToString();
						MessageBox.Show(text,txcap,MessageBoxButtons.OK,MessageBoxIcon.Information);
							
						// Counters, mode and target year are reset so that a later single carry
						// starts from the defaults.
						HistPerMesKol = 0;
						HistNePerMesKol = 0;
						HistPerRanMesKol = 0;
						PerMes=0;
						HistPerNewYear=-1;
					}
				}
			
			} // ЗаписьПеренос



			/// <summary>
			/// Sets HistPerNewYear to the index of the year whose attribute 0 equals the selected
			/// year's number plus one; if several match, the last one wins. With no match it
			/// appends that year through NewGod, and the new node lands at index kolkh, the count
			/// taken before the append.
			/// </summary>
			public void HistPerYear() {

				System.Xml.XmlNode PeregodObr = doc.DocumentElement.ChildNodes[0];
				string godt1 = PeregodObr.ChildNodes[NGod].Attributes[0].Value;
				int godt = int.Parse(godt1);
				int godtost = godt+1;
				PeregodObr=null;

				System.Xml.XmlNode PeregodKh = doc.DocumentElement.ChildNodes[0];
				int kolkh = PeregodKh.ChildNodes.Count;
				int phkh = 1;
				int npost = -1;

				if (PeregodKh.HasChildNodes) {
						for (int ui=0; ui < kolkh; ui++) {

						string khg = PeregodKh.ChildNodes[ui].Attributes[0].Value;
						if (khg == godtost.ToString()) {
							phkh = 0;
							npost = ui;
						}
						}
					PeregodKh=null;
				}

				if (phkh == 0) {
					if (npost != -1) {
					HistPerNewYear = npost;
					return;
					}
				}

					// NewYearAuto is 1 only while NewGod runs here.
					NewYearAuto=1;
					NewYearName = godtost.ToString();
					HistPerNewYear = kolkh;
					NewGod();
					NewYearAuto=0;
			
			} // ИсторияВГодКонец
	

			/// <summary>
			/// Carries one selected record, whose index comes from the focused row's Tag. Subtotal
			/// rows tagged "+" leave nvid at -1, so nothing happens. The December rule and the view
			/// move match ZapPerMes.
			/// </summary>
			public void ZapPer(Object obj, EventArgs ea){
				PerMes = 0;
				int strC = listView1.Items.Count;
				if (strC > 0) 
				{ 
				
				int sr = listView1.SelectedItems.Count;
				if ( sr == 1 ) {
				
				string nv=listView1.FocusedItem.Tag.ToString();
				int nvid = -1;
				if ( nv != "+" ) {
				 nvid = int.Parse(nv);
				}

					if (nvid >= 0) {
					strS = nvid;

					int okzp=0;
					if (NMes < 11) {
						okzp=1;
					}
					else {

						System.DateTime dtgodh = System.DateTime.Now; 
						int godh = dtgodh.Year;
						int godhP = godh+1;
					    System.Xml.XmlNode vyb = doc.DocumentElement.ChildNodes[0].ChildNodes[NGod];
						string vyb1 = vyb.Attributes[0].Value;
						int vyb2=int.Parse(vyb1);

						

						if (vyb2 < godhP) {
							HistPerYear();
							okzp=1;
						}
						else {
							okzp=0;
							string captestp = myL[106].ToString();
							string textstop = myL[130].ToString()+"\n"+myL[131].ToString();
							MessageBox.Show(textstop,captestp,MessageBoxButtons.OK,MessageBoxIcon.Information);
						}

					}
					if (okzp==1) {
						ZapPerenos();
						if (HistPerNewYear > -1)
						{ 
						NGod = HistPerNewYear; NMes = 0;
						}
						if (HistPerNewYear == -1)
						{ NMes = NMes+1; }
						ListVid();
						HistPerNewYear=-1;
					}

					} // nv >= 0
				
				}
				
				}
			
			
			} // ЗаписьПеренос




		/// <summary>
		/// Opens the chosen year at the current calendar month's tab and list 0. mi.GodI is the
		/// year's index assigned by GodMenu.
		/// </summary>
		public void MenuYear(Object obj, EventArgs ea){
		MenIt mi = (MenIt)obj;
		NGod = mi.GodI;
		System.DateTime dt = System.DateTime.Now; 
		int month = dt.Month;
		NMes = month - 1;
		NAkt = 0;
		ListVid();
		mi = null;
		}




		/// <summary>
		/// Switches to the language file numbered LngI. ListVid then refreshes the captions that
		/// Lang does not set, such as the button and the status bar.
		/// </summary>
		public void MenuLang(Object obj, EventArgs ea){
		MenLng ml = (MenLng)obj;
		langFD = ml.LngI.ToString();
		Lang();
		ListVid();
		ml=null;
		GC.Collect();
		GC.WaitForPendingFinalizers();
		GC.Collect();
		}	
	
		/// <summary>
		/// Order matters: doc and myL must exist before GodMenu and MenuYear run, since MenuYear
		/// calls ListVid.
		/// </summary>
		void MainFormLoad(object sender, EventArgs e)
		{
			doc = new System.Xml.XmlDocument();
			doc.Load(filebase);
			Lang();
			// The year named like the current calendar year opens, else the last one.
			System.Xml.XmlNode years = doc.DocumentElement.ChildNodes[0];
			int godN = years.ChildNodes.Count - 1;
			for (int i = 0; i < years.ChildNodes.Count; i++)
			{
				GodMenu(i);
				if (years.ChildNodes[i].Attributes[0].Value == DateTime.Now.Year.ToString()) { godN = i; }
			}
			for (int i = 0; System.IO.File.Exists(System.IO.Path.Combine(langdir, i + ".txt")); i++)
			{
				MenLng ml = new MenLng();
				ml.LngI = i;
				ml.Text = System.IO.File.ReadAllLines(System.IO.Path.Combine(langdir, i + ".txt"))[0];
				ml.Click += new EventHandler(MenuLang);
				menuItem9.MenuItems.Add(ml);
			}
			// The item is a MenIt built by GodMenu, so the cast in MenuYear holds.
			MenuYear(menuItem8.MenuItems[godN], EventArgs.Empty);
		}
	
		/// <summary>
		/// Adds the year menu item for index i. Items must be added in document order, because
		/// ListVid checks them by position.
		/// </summary>
		void GodMenu(int i)
		{
			MenIt mi = new MenIt();
			mi.GodI = i;
			mi.Text = doc.DocumentElement.ChildNodes[0].ChildNodes[i].Attributes[0].Value;
			mi.Click += new EventHandler(MenuYear);
			menuItem8.MenuItems.Add(mi);
		}
	
		/// <summary>
		/// Loads lang/langFD.txt into myL, line N as myL[N], and sets the captions from it.
		/// </summary>
		public void Lang()
		{
			myL = new ArrayList(System.IO.File.ReadAllLines(System.IO.Path.Combine(langdir, langFD + ".txt"), System.Text.Encoding.UTF8));
			this.Text = myL[1].ToString();
			menuItem1.Text = myL[2].ToString();
			menuItem2.Text = myL[3].ToString();
			menuItem3.Text = myL[4].ToString();
			menuItem4.Text = myL[5].ToString();
			menuItem5.Text = myL[6].ToString();
			menuItem6.Text = myL[7].ToString();
			menuItem7.Text = myL[8].ToString();
			menuItem8.Text = myL[9].ToString();
			menuItem9.Text = myL[10].ToString();
			columnHeader2.Text = myL[11].ToString();
			columnHeader3.Text = myL[12].ToString();
			columnHeader4.Text = myL[13].ToString();
			columnHeader5.Text = myL[14].ToString();
			columnHeader6.Text = myL[15].ToString();
			for (int i = 0; i < 12; i++)
			{
				tabControl1.TabPages[i].Text = myL[16 + i].ToString();
			}
		}
	
		/// <summary>
		/// Appends the year NewYearName with 12 empty months at the end of the years, saves the
		/// base and adds the year to the year menu.
		/// </summary>
		public void NewGod()
		{
			// The attribute order god then komment, and doh then rash on each month, matches the
			// positional reads of Attributes[0] and [1] elsewhere. The first "list" child is list
			// 0 and the second is list 1.
			System.Xml.XmlElement god = doc.CreateElement("year");
			god.SetAttribute("god", NewYearName);
			god.SetAttribute("komment", "");
			for (int i = 0; i < 12; i++)
			{
				System.Xml.XmlElement mes = doc.CreateElement("month");
				mes.SetAttribute("doh", "0");
				mes.SetAttribute("rash", "0");
				mes.AppendChild(doc.CreateElement("list"));
				mes.AppendChild(doc.CreateElement("list"));
				god.AppendChild(mes);
			}
			doc.DocumentElement.ChildNodes[0].AppendChild(god);
			doc.Save(filebase);
			// The new year takes the last index, which is the value HistPerYear stores in
			// HistPerNewYear.
			GodMenu(doc.DocumentElement.ChildNodes[0].ChildNodes.Count - 1);
		}
	
		void TabControl1SelectedIndexChanged(object sender, EventArgs e)
		{
			// The comparison stops the loop with ListVid, which sets SelectedIndex itself.
			if (tabControl1.SelectedIndex != NMes)
			{
				NMes = tabControl1.SelectedIndex;
				ListVid();
			}
		}
	
		void Button1Click(object sender, EventArgs e)
		{
			if (NAkt == 0) { NAkt = 1; }
			else { NAkt = 0; }
			ListVid();
		}
	
		void ListView1ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// Column 2 has no sort key in ListVid, so clicks on it are ignored. A click flips that
			// column's flag even when the column was not the sort column before.
			if (e.Column == 2) { return; }
			Kolonka = e.Column;
			if (Kolonka == 0) { Sort0 = 1 - Sort0; }
			if (Kolonka == 1) { Sort1 = 1 - Sort1; }
			if (Kolonka == 3) { Sort3 = 1 - Sort3; }
			if (Kolonka == 4) { Sort4 = 1 - Sort4; }
			if (Kolonka == 5) { Sort5 = 1 - Sort5; }
			ListVid();
		}
	
		void MainFormPaint(object sender, PaintEventArgs e)
		{
			// Two rows between the list and the status bar: income, then expenses; plan, actual
			// and the actual of the whole year.
			int y = listView1.Bottom + 4;
			// Three columns of width w, with captions taken from myL[30..35].
			int w = ClientSize.Width / 3;
			e.Graphics.DrawString(myL[30] + ": " + DohPlan.ToString("n"), Font, Brushes.DarkGreen, 4, y);
			e.Graphics.DrawString(myL[31] + ": " + DohReal.ToString("n"), Font, Brushes.DarkGreen, 4 + w, y);
			e.Graphics.DrawString(myL[34] + ": " + DohRealYear.ToString("n"), Font, Brushes.DarkGreen, 4 + 2 * w, y);
			e.Graphics.DrawString(myL[32] + ": " + RashPlan.ToString("n"), Font, Brushes.DarkRed, 4, y + 20);
			e.Graphics.DrawString(myL[33] + ": " + RashReal.ToString("n"), Font, Brushes.DarkRed, 4 + w, y + 20);
			e.Graphics.DrawString(myL[35] + ": " + RashRealYear.ToString("n"), Font, Brushes.DarkRed, 4 + 2 * w, y + 20);
		}
	
	



	} // public class MainForm 
	
	/// <summary>
	/// Year menu item; GodI is the year's index in doc.
	/// </summary>
	public class MenIt : System.Windows.Forms.MenuItem
	{
		public int GodI;
	}
	
	/// <summary>
	/// Language menu item; LngI is the number of its file in langdir.
	/// </summary>
	public class MenLng : System.Windows.Forms.MenuItem
	{
		public int LngI;
	}
	
	
}
