/*
 * A list row for one floating-button element. It holds editable copies of the element's fields
 * (type code, position, image path, string and variable indices as text, colour) together with
 * ElementInfo, the data element it mirrors. A click makes it the only selected row among the
 * MainList siblings. A double-click opens the editor dialog matching its Type. Paint draws an
 * orange-red or white background with a numbered kind label, a detail line and ElementInfo's
 * position.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MelvoBex.Root;
using DataStructure;
namespace MelvoBex.FloatButton
{
	[Serializable]
	public partial class FBItemElement : UserControl
	{
		/// <summary>
		/// The element kind as an int holding one of the type enum values. -1 means unset: Paint
		/// shows its default text for it, and a double-click opens no editor.
		/// </summary>
		public int Type = -1;
		public enum type{
			Null = -1,
			Pic = 0,
			Str = 1,
			Var = 2,
			Bar = 3}
		public int Index;
		public bool IsSelect = false;
		public int X; //横
		public int Y = 0; //纵

		//value of other
		public int ValueX;
		public int ValueY = 0;
		public int eWidth;
		public int eHeight;

		public string Image = "";

		public bool isStrImage = false;  //字符串图片
		public int IndexOfStr = 0;   //字符串编号  
		
		/// <summary>
		/// String and variable indices are kept as text and converted with Convert.ToInt32 wherever
		/// they are used; btnOk_Click treats an empty string as 0.
		/// </summary>
		public string StrIndex = "";
		public string StrName = "";
		public string VarIndex = "";
		public string VarName = "";
		public string FontColor = "0,0,0";
		public FBItemEditForm Main;
		public List<FBItemElement> MainList = new List<FBItemElement>();
		/// <summary>
		/// The data element this row mirrors. Selection, spinner loading and the position line in
		/// Paint read their coordinates from it rather than from X and Y.
		/// </summary>
		public FloatButtonElementData ElementInfo = null;
		public FBItemElement(List<FBItemElement> mainlist,FBItemEditForm main)
		{
			InitializeComponent();
			this.MainList = mainlist;
			this.Main = main;
		}
		public FBItemElement(FloatButtonElementData ElementData,FBItemEditForm main,List<FBItemElement> mainlist)
		{
			InitializeComponent();
			this.ElementInfo = ElementData;
			this.Main = main;
			this.MainList = mainlist;
		}
		/// <summary>
		/// Makes this the only selected row among MainList and loads its data element's coordinates
		/// into the owning form's spinners.
		/// </summary>
		void FBItemElement_Click(object sender, EventArgs e)
		{
			foreach(FBItemElement m in this.MainList)
			{
				m.IsSelect = false;
				m.Refresh();
			}
			this.IsSelect = true;
			Main.numericUpDownX.Value = ElementInfo.X;
			Main.numericUpDownY.Value = ElementInfo.Y;
			this.Refresh();
		}
		void FBItemElement_DoubleClick(object sender, EventArgs e)
		{
			switch(this.Type)
			{
				case 0:
					EPic ep = new EPic(this);
					ep.ShowDialog();
					break;
				case 1:
					EStr es = new EStr(this);
					es.ShowDialog();
					break;
				case 2:
					EVa ev = new EVa(this);
					ev.ShowDialog();
					break;
				case 3:
					EBar eb = new EBar(this);
					eb.ShowDialog();
					break;
			}
			this.Refresh();
			Main.EditControlpictureBox.Refresh();
		}
		void FBItemElement_Paint(object sender, PaintEventArgs e)
		{
			if(this.IsSelect)
			{
				e.Graphics.Clear(Color.OrangeRed);
			}
			else
			{
				e.Graphics.Clear(Color.White);
			}
			// Builds the zero prefix for the one-based number: Index 0 gives 001 and Index 12
			// gives 013. Index 9 takes the separate branch and gives 010.
			int bb = Index.ToString().Length<3?3-Index.ToString().Length:Index.ToString().Length;
			string qwe="";
			
			if(Index!=9)
			{
				for(int i=0;i<bb;i++)
				{
					qwe += "0";
				}
			}
			else
			{
				qwe += "0";
			}
			switch(this.Type)
			{
				case 0:
					e.Graphics.DrawString(qwe+(Index+1).ToString()+":图片",new Font("宋体",11,FontStyle.Bold),new SolidBrush(Color.Black),new PointF(5,5));
					e.Graphics.DrawString(isStrImage?"字符串["+(Convert.ToInt32(IndexOfStr)+1).ToString()+"]指定的图片":Path.GetFileName(this.Image),new Font("宋体",9),new SolidBrush(Color.Black),new Point(72,6));
					break;
				case 1:
					e.Graphics.DrawString(qwe+(Index+1).ToString()+":字符串",new Font("宋体",11,FontStyle.Bold),new SolidBrush(Color.Black),new PointF(5,5));
					e.Graphics.DrawString("["+ (Convert.ToInt32(this.StrIndex)+1).ToString() +":"+this.StrName+"]",new Font("宋体",9),new SolidBrush(Color.Black),new Point(85,6));
					break;
				case 2:
					e.Graphics.DrawString(qwe+(Index+1).ToString()+":变量",new Font("宋体",11,FontStyle.Bold),new SolidBrush(Color.Black),new PointF(5,5));
					e.Graphics.DrawString("["+ (Convert.ToInt32(this.VarIndex)+1).ToString() +":"+this.VarName+"]",new Font("宋体",9),new SolidBrush(Color.Black),new Point(72,6));
					break;
				case 3:
					e.Graphics.DrawString(qwe+(Index+1).ToString()+":数值条",new Font("宋体",11,FontStyle.Bold),new SolidBrush(Color.Black),new PointF(5,5));
					e.Graphics.DrawString("[当前值] / [最大值]",new Font("宋体",9),new SolidBrush(Color.Black),new Point(85,6));
					break;
				default:
					e.Graphics.DrawString("未设置",new Font("宋体",11,FontStyle.Bold),new SolidBrush(Color.Black),new PointF(5,5));
					e.Graphics.DrawString("未设置",new Font("宋体",9),new SolidBrush(Color.Black),new Point(72,6));
					break;
			}
			e.Graphics.DrawString("X:"+this.ElementInfo.X+"  Y:"+this.ElementInfo.Y,new Font("宋体",9),new SolidBrush(Color.Black),new Point(5,22));
		}
	}
}
