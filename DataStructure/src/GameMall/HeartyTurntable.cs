/*
 * Holds the serializable data for one shop item: its name, price, description and screen positions
 * for the picture, text, buy button and a further text, plus the picture and buy button
 * themselves. An item owns a GameMallButtonModel and a MallResourceModel, and that button owns its
 * own MallResourceModel, so a new item builds a small tree of objects whose image byte arrays are
 * never null.
 */
using System;

namespace DataStructure.GameMall
{
	//商城内商品数据
	[Serializable]
	public class GameMallItemModel
	{
		private string itemName;
		private int price;
		private string description;
		private int picX;
		private int picY;
		private int textX;
		private int textY;
		private int btnBuyX;
		private int btnBuyY;
		private int systxtX;
		private int systxtY;
		private MallResourceModel image;
		private string userTargetImagePath;
		private GameMallButtonModel btnBuy;

		/// <summary>
		/// Every reference member is filled here, so a fresh item can be read without null checks
		/// on Image, BtnBuy or the path; the position defaults are fixed placeholders (picture 0,0,
		/// text 10,10, button 20,20, system text 40,40).
		/// </summary>
		public GameMallItemModel ()
		{
			ItemName = "默认英雄";
			Price = 1;
			Description = "简介信息";
			PicX = 0;
			PicY = 0;
			TextX = 10;
			TextY = 10;
			BtnBuyX = 20;
			BtnBuyY = 20;
			SystxtX = 40;
			SystxtY = 40;
			Image = new MallResourceModel ();
			UserTargetImagePath = string.Empty;
			BtnBuy = new GameMallButtonModel ();
		}

		public string ItemName {
			get {
				return itemName;
			}
			set {
				itemName = value;
			}
		}

		public int Price {
			get {
				return price;
			}
			set {
				price = value;
			}
		}

		public string Description {
			get {
				return description;
			}
			set {
				description = value;
			}
		}

		public int PicX {
			get {
				return picX;
			}
			set {
				picX = value;
			}
		}

		public int PicY {
			get {
				return picY;
			}
			set {
				picY = value;
			}
		}

		public int TextX {
			get {
				return textX;
			}
			set {
				textX = value;
			}
		}

		public int TextY {
			get {
				return textY;
			}
			set {
				textY = value;
			}
		}

		public int BtnBuyX {
			get {
				return btnBuyX;
			}
			set {
				btnBuyX = value;
			}
		}

		public int BtnBuyY {
			get {
				return btnBuyY;
			}
			set {
				btnBuyY = value;
			}
		}

		public int SystxtX {
			get {
				return systxtX;
			}
			set {
				systxtX = value;
			}
		}

		public int SystxtY {
			get {
				return systxtY;
			}
			set {
				systxtY = value;
			}
		}

		public MallResourceModel Image {
			get {
				return image;
			}
			set {
				image = value;
			}
		}

		public string UserTargetImagePath {
			get {
				return userTargetImagePath;
			}
			set {
				userTargetImagePath = value;
			}
		}

		/// <summary>
		/// The X and Y inside BtnBuy are separate from BtnBuyX and BtnBuyY on the item, and nothing
		/// here keeps the two pairs in step.
		/// </summary>
		public GameMallButtonModel BtnBuy {
			get {
				return btnBuy;
			}
			set {
				btnBuy = value;
			}
		}
	}

	//商城 购买按钮数据
	[Serializable]
	public class GameMallButtonModel
	{
		private int x;
		private int y;
		private MallResourceModel image;


		public GameMallButtonModel ()
		{
			X = 0;
			Y = 0;
			Image = new MallResourceModel ();
		}

		public int X {
			get {
				return x;
			}
			set {
				x = value;
			}
		}

		public int Y {
			get {
				return y;
			}
			set {
				y = value;
			}
		}

		public MallResourceModel Image {
			get {
				return image;
			}
			set {
				image = value;
			}
		}
	}

	//商城内本地资源数据
	[Serializable]
	public class MallResourceModel
	{
		private byte[] file;
		private string fileName;

		public MallResourceModel ()
		{
			FileName = string.Empty;
			File = new byte[1];
		}

		public string FileName {
			get {
				return fileName;
			}
			set {
				fileName = value;
			}
		}

		/// <summary>
		/// A null assignment is swapped for a new one-byte array, so File never returns null; a
		/// length of one therefore does not by itself show that real file content was loaded.
		/// </summary>
		public byte[] File {
			get {
				return file;
			}
			set {
				if (value == null) {
					file = new byte[1];
				} else {
					file = value;
				}
			}
		}
	}
}
