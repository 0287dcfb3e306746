/*
 * Lets the user edit, delete or clear records in an XML ledger shown in listView1, then saves the
 * document and redraws the list. Records sit under root child 0, then year NGod, month NMes and
 * register NAkt. The month node keeps one running total per register in attributes 0 and 1, and
 * every edit or delete adjusts it. Edits also append a change-history child to the record, listing
 * only the fields that changed. After each change the file at filebase is saved and ListVid
 * rebuilds the list.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Collections;

namespace xml
{
public partial class MainForm : System.Windows.Forms.Form {	  
 
//-------------------------------
 void ZapRedaktor()
  {
  int y1=NGod;
  int m1=NMes;
  int a1=NAkt;
  // Runs only when the list has items and exactly one is selected; the focused item's Tag holds
  // the record's index.
  int k1=listView1.Items.Count;
   if(k1>0)
   {
    int k2=listView1.SelectedItems.Count; 
    if(k2==1)
    {
     string st=listView1.FocusedItem.Tag.ToString();
     int i=-1;
      // A Tag of "+" leaves i at -1, so that row opens no editor.
      if(st!="+"){i=int.Parse(st);}
      if(i>=0)
      {   
      ZapRedForm frm=new ZapRedForm(); 
      ArrayList ar=new ArrayList();  
      // Passes the fifteen dialog labels at myL positions 47 through 61.
      for(int i2=47;i2<=61;i2++){ar.Add(myL[i2].ToString());}
      frm.myT=ar;      
      frm.bolsh=myL[214].ToString();    
      // n is the register node holding the records; m is its month node, whose attributes 0 and 1
      // hold the totals for registers 0 and 1.
      XmlNode n=doc.DocumentElement.ChildNodes[0].ChildNodes[y1].ChildNodes[m1].ChildNodes[a1];
      XmlNode m=doc.DocumentElement.ChildNodes[0].ChildNodes[y1].ChildNodes[m1];
 
      // Record attributes by position are status, day, name, first number and second number; the
      // originals are kept to tell what the dialog changed.
      string ss=n.ChildNodes[i].Attributes[0].Value;
      string sd=n.ChildNodes[i].Attributes[1].Value;
      string sn=n.ChildNodes[i].Attributes[2].Value;
      string s1=n.ChildNodes[i].Attributes[3].Value;
      string s2=n.ChildNodes[i].Attributes[4].Value;    
      frm.statusR=ss;
      frm.dayR=sd;
      frm.nameR=sn;
      frm.number1R=s1;
      frm.number2R=s2;       
      ArrayList ar1=new ArrayList();
      ar1.Add(myL[82].ToString());      
      XmlNode n1=doc.DocumentElement.ChildNodes[2];
       if(n1.HasChildNodes)
       {
        int k3=n1.ChildNodes.Count;
        for(int i3=0;i3<k3;i3++)
        {
         // Each currency under root child 2 is shown as "(rate) name", from attributes 1 and 0.
         string ms="("+n1.ChildNodes[i3].Attributes[1].Value+") "+n1.ChildNodes[i3].Attributes[0].Value;
         ar1.Add(ms);
        }
       }  
     frm.valS=ar1;              
     ar1=null;
//-------------------
    if(frm.ShowDialog()==DialogResult.OK)
    {		
      DateTime dt=DateTime.Now; 
      int d=dt.Day; int m2=dt.Month; int y=dt.Year; 
      int h=dt.Hour; int mi=dt.Minute; 
      // The timestamp is built without zero padding, so a minute of 7 is written as ":7".
      string sv=y+"-"+m2+"-"+d+" "+h+":"+mi;
      XmlNode sub2=doc.DocumentElement.ChildNodes[0].ChildNodes[y1].ChildNodes[m1].ChildNodes[a1].ChildNodes[i]; 
      // History attributes by position: 0 d, 1 den, 2 stat, 3 nam, 4 akt, 5 n1, 6 n2, 7 delt.
      // Later lines fill them by index, so this order must stay.
      XmlElement chil=doc.CreateElement("histoty");
      chil.SetAttribute("d",sv);
      chil.SetAttribute("den","");
      chil.SetAttribute("stat","");
      chil.SetAttribute("nam","");
      chil.SetAttribute("akt","");
      chil.SetAttribute("n1","");
      chil.SetAttribute("n2","");
      chil.SetAttribute("delt","");
    
//---определ сумму в акту    
   string sa="";
     if(NAkt==0)
     {sa=m.Attributes[0].Value;}
     if(NAkt==1)
     {sa=m.Attributes[1].Value;}
   // da starts as the current register's month total; only the currency branch below uses it.
   double da=Convert.ToDouble(sa);
//-------------------
if(frm.statusNew.ToString()!=ss)
{
n.ChildNodes[i].Attributes[0].Value=frm.statusNew.ToString();
chil.Attributes[2].Value=frm.statusNew.ToString();
}
if(frm.dataNew.ToString()!=sd)
{
n.ChildNodes[i].Attributes[1].Value=frm.dataNew.ToString();
chil.Attributes[1].Value=frm.dataNew.ToString();
}
if(frm.textNew!=sn)
{
n.ChildNodes[i].Attributes[2].Value=frm.textNew;
chil.Attributes[3].Value=frm.textNew;
}
if(frm.summaNew!=Convert.ToDouble(s1))
{
n.ChildNodes[i].Attributes[3].Value=frm.summaNew.ToString("n");
chil.Attributes[5].Value=frm.summaNew.ToString("n");
}
//---------обычная операция
    if(frm.regimNew==0)
     {
     // Plain mode puts the new second number in place and moves the total by the difference. If
     // the total is 500 and the number goes from 100 to 130, the total becomes 530.
     if(frm.izmenenNew!=Convert.ToDouble(s2))
      {
       n.ChildNodes[i].Attributes[4].Value=frm.izmenenNew.ToString("n");
       chil.Attributes[6].Value=frm.izmenenNew.ToString("n");
       if(NAkt==0)
        {double da1=Convert.ToDouble(s2);
         double da2=Convert.ToDouble(m.Attributes[0].Value);
         double da3=da2-da1;
         double da4=da3+frm.izmenenNew;
         m.Attributes[0].Value=da4.ToString();}
       if(NAkt==1)
        {double da1=Convert.ToDouble(s2);
         double da2=Convert.ToDouble(m.Attributes[1].Value);
         double da3=da2-da1;
         double da4=da3+frm.izmenenNew;
         m.Attributes[1].Value=da4.ToString();}
      }
     }
//---------валютная операция
   if(frm.regimNew==1)
    {    
     double da0=Convert.ToDouble(s2);
     double da1=0;
     string st1="";
      // Choice 0 is the base entry with rate 1; any other choice reads that currency's rate and
      // name.
      if(frm.valutaNew==0){da1=1;}else
      {
       da1=Convert.ToDouble(n1.ChildNodes[frm.valutaNew-1].Attributes[1].Value);
       st1=n1.ChildNodes[frm.valutaNew-1].Attributes[0].Value;
      }
      if(frm.plusNew==1)
      {
       chil.Attributes[4].Value="+";
       // The delta is logged as a bare amount at rate 1, otherwise as "amount*rate(name)=product".
       if(da1==1){chil.Attributes[7].Value=frm.plusminusNew.ToString(); } else
       {
        double da5=frm.plusminusNew*da1;   
        chil.Attributes[7].Value=frm.plusminusNew.ToString()+"*"+da1.ToString()+"("+st1+")="+da5.ToString();}
      
      // Adding 30 at rate 2 to a second number of 100 gives 160, and the register total grows by
      // the same 60.
      double da2=da0+frm.plusminusNew*da1;
      n.ChildNodes[i].Attributes[4].Value=da2.ToString("n");
      da=da+frm.plusminusNew*da1;
      if(NAkt==0)
      {m.Attributes[0].Value=da.ToString();}
      if(NAkt==1)
      {m.Attributes[1].Value=da.ToString();}
  //---------------------------------------
  }//----if(frm.plusNew==1)
      if(frm.plusNew==0)
      {
       chil.Attributes[4].Value="-";
       if(da1==1){chil.Attributes[7].Value=frm.plusminusNew.ToString(); } else
       {
        double da5=frm.plusminusNew*da1;   
        chil.Attributes[7].Value=frm.plusminusNew.ToString()+"*"+da1.ToString()+"("+st1+")="+da5.ToString();}
      
      // When subtracting, the record's second number is clamped at zero, and the register total
      // is lowered only by what the record really lost, so it keeps matching the sum of the records.
      double da2=da0-frm.plusminusNew*da1;
      // With 100 on the record, subtracting 30 at rate 2 leaves 40 and lowers the total by 60;
      // subtracting 80 at rate 2 clamps to 0 and lowers the total by 100.
      if(da2<=0){da2=0;}
      n.ChildNodes[i].Attributes[4].Value=da2.ToString("n");
      da=da-(da0-da2);
      if(da<0){da=0;}
      if(NAkt==0)
      {m.Attributes[0].Value=da.ToString();}
      if(NAkt==1)
      {m.Attributes[1].Value=da.ToString();}
 //---------------------------------------
     }//(frm.plusNew==0)
  }//------if(frm.regimNew==1)
// sub2 is the record node just edited, so its history grows by one entry per confirmed edit.
sub2.AppendChild(chil);
doc.Save(filebase);
ListVid();
      // ListVid rebuilds the rows, so the edited record is found again by its Tag and selected and
      // scrolled into view.
      for(int i3=0;i3<listView1.Items.Count;i3++)
      {
        if(listView1.Items[i3].Tag.ToString()==st)
        {
          listView1.Focus();
          listView1.Items[i3].Selected=true;
          listView1.Items[i3].Focused=true;
          listView1.EnsureVisible(i3);
          
          break;
        }
      }
 }//-----if(frm.ShowDialog()==DialogResult.OK)
 frm=null;
 ar=null;
 n1=null;   
 }//-----if(i>=0)  
 } //----if(k2==1)*           
} //----if(k1>0)
}//----void ZapRedaktor()
//----------------------------
void ZapRed(object obj, System.EventArgs ea)
  {
  ZapRedaktor(); 
  }//----void ZapRed()
//---------------------------------------
 void ZapDelete()
  {
  int y1=NGod;
  int m1=NMes;
  int a1=NAkt;
  int k1=listView1.Items.Count;
   if(k1>0)
   {
    int k2=listView1.SelectedItems.Count; 
    if(k2==1)
    {
     string st=listView1.FocusedItem.Tag.ToString();
     int i=-1;
      if(st!="+"){i=int.Parse(st);}
      if(i>=0)
      { 
      string st1=myL[175].ToString();
      string st2=myL[176].ToString();  

      DialogResult res;
      // Asks a yes/no confirmation using the myL[176] message and the myL[175] title.
      res = MessageBox.Show(st2,st1, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
      if(res==DialogResult.Yes)
       {
      XmlNode n=doc.DocumentElement.ChildNodes[0].ChildNodes[y1].ChildNodes[m1].ChildNodes[a1];
      XmlNode m=doc.DocumentElement.ChildNodes[0].ChildNodes[y1].ChildNodes[m1];
      double da=0;
      // Deleting a record takes its second number off the register total, with the total floored
      // at zero.
      double da1=Convert.ToDouble(n.ChildNodes[i].Attributes[4].Value);
      if(NAkt==0)
       {
       da=Convert.ToDouble(m.Attributes[0].Value)-da1;
       if(da<0){da=0;}
        m.Attributes[0].Value=da.ToString();}
      if(NAkt==1) {
       da=Convert.ToDouble(m.Attributes[1].Value)-da1;
       if(da<0){da=0;}
       m.Attributes[1].Value=da.ToString();}
      n.RemoveChild(n.ChildNodes[i]);
      doc.Save(filebase);
      ListVid();
      n=null;m=null;
     }
     }//-----if(i>=0)  
   } //----if(k2==1)*           
  } //----if(k1>0)
  }//----void ZapDelete()
//----------------------------
void ZapDell(object obj, System.EventArgs ea)
  {
  ZapDelete(); 
  }//----void ZapDell()
//--------------------------------
void ZapDellAll(object obj, System.EventArgs ea)
  {
  // NGod of -1 means no year is selected, so nothing is cleared.
  if(NGod>-1)
   {
  int y1=NGod;
  int m1=NMes;
  int a1=NAkt;     
      string st=myL[78].ToString();
      string st1=myL[79].ToString();
      string st2=myL[80].ToString();

      DialogResult res;
      res = MessageBox.Show(st1,st, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
      if(res==DialogResult.Yes)
       {
      XmlNode n=doc.DocumentElement.ChildNodes[0].ChildNodes[y1].ChildNodes[m1].ChildNodes[a1];
      XmlNode m=doc.DocumentElement.ChildNodes[0].ChildNodes[y1].ChildNodes[m1];
      // Removes every record under the current register, and that register's month total is reset
      // to "0".
      n.RemoveAll();    
      if(NAkt==0)
       {m.Attributes[0].Value="0";}
      if(NAkt==1) {m.Attributes[1].Value="0";}
      doc.Save(filebase);
      ListVid();
      // A confirmation message is shown only after the save and the list rebuild.
      MessageBox.Show(st2,st, MessageBoxButtons.OK, MessageBoxIcon.Information);
      Invalidate();
     }
    }
  }//----void ZapDellAll()
//--------------------------------
 void TabRes()
  {
   // The five fixed columns take 310 pixels and column 3 gets the rest. At a list width of 600,
   // d11 is 578 and column 3 gets 266.
   int d11=listView1.Width-22;
   columnHeader1.Width=20;
   columnHeader2.Width=50;
   columnHeader3.Width=d11-312;
   columnHeader4.Width=80;
   columnHeader5.Width=80;
   columnHeader6.Width=80;
  }//----void TabRes()
private void ListView1Resize(object sender, EventArgs e)
{
// Resizing the list recomputes column widths so column 3 absorbs the change.
TabRes();
}
private void ListView1DoubleClick(object sender, EventArgs e)
{
// Double-clicking a row opens the same editor as the ZapRed menu handler.
ZapRedaktor();
}
private void ListView1KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
{
}
}//----------------
}//----namespace
