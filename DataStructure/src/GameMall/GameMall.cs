/*
 * Describes the layout of an in-game mall across three screens: a main page with item slots and
 * buttons, a confirm-purchase page, and a message page shown after buying. GameMallModel owns one
 * of each. Every constructor builds all of its nested models, so a freshly created tree has no
 * null members. The classes hold data only, with no methods, and each is marked Serializable.
 */
namespace DataStructure.GameMall
{
	[System.Serializable]
	public class GameMallModel
	{
		//游戏商城主页面
		private GameMallMainModel main;
		public GameMallMainModel Main { get => main; set => main = value; }
		//确认购买页面
		private GameMallSureBuyModel sureBuy;
		public GameMallSureBuyModel SureBuy { get => sureBuy; set => sureBuy = value; }
		//购买后的提示页面
		private GameMallShowModel showAfterBuy;
		public GameMallShowModel ShowAfterBuy { get => showAfterBuy; set => showAfterBuy = value; }
		/// <summary>
		/// Builds all three pages with their own defaults. Replacing a page through its setter
		/// swaps the whole page object.
		/// </summary>
		public GameMallModel()
		{
			Main = new GameMallMainModel();
			SureBuy = new GameMallSureBuyModel();
			ShowAfterBuy = new GameMallShowModel();
		}
	}
	[System.Serializable]
	public class GameMallMainModel
	{
		//游戏商品开始横坐标
		private int itemsStartX;
		public int ItemsStartX { get => itemsStartX; set => itemsStartX = value; }
		//游戏商品开始纵坐标
		private int itemsStartY;
		public int ItemsStartY { get => itemsStartY; set => itemsStartY = value; }
		//每行最大游戏商品数
		private int maxLine;
		public int MaxLine { get => maxLine; set => maxLine = value; }
		//游戏商品间隔
		private int itemsSpace;
		public int ItemsSpace { get => itemsSpace; set => itemsSpace = value; }
		//背景图片
		private MallResourceModel backImage;
		public MallResourceModel BackImage { get => backImage; set => backImage = value; }
		//商品集（目前支持最大6件商品）
		private GameMallItemModel[] mallItems;
		public GameMallItemModel[] MallItems { get => mallItems; set => mallItems = value; }

		//退出商城按钮
		private GameMallButtonModel btnExitMall;
		public GameMallButtonModel BtnExitMall { get => btnExitMall; set => btnExitMall = value; }
		//充鲜花按钮
		private GameMallButtonModel btnFlowerRecharge;
		public GameMallButtonModel BtnFlowerRecharge { get => btnFlowerRecharge; set => btnFlowerRecharge = value; }
		//打赏作者按钮
		private GameMallButtonModel btnRewardAuthor;
		public GameMallButtonModel BtnRewardAuthor { get => btnRewardAuthor; set => btnRewardAuthor = value; }
		/// <summary>
		/// By default, items are placed from (0,0), two per row, with 10 between items.
		/// </summary>
		public GameMallMainModel()
		{
			ItemsStartX = 0;
			ItemsStartY = 0;
			MaxLine = 2;
			ItemsSpace = 10;
			BackImage = new MallResourceModel();
			// Six slots match the six-item limit noted above. The setter takes an array of any
			// length, so the six only holds for objects built by this constructor.
			MallItems = new GameMallItemModel[]
			{
				new GameMallItemModel(),
				new GameMallItemModel(),
				new GameMallItemModel(),
				new GameMallItemModel(),
				new GameMallItemModel(),
				new GameMallItemModel()
			};
			BtnExitMall = new GameMallButtonModel();
			BtnFlowerRecharge = new GameMallButtonModel();
			BtnRewardAuthor = new GameMallButtonModel();
		}
	}
	[System.Serializable]
	public class GameMallSureBuyModel
	{
		//确认购买信息文字x坐标
		private int messageX;
		public int MessageX { get => messageX; set => messageX = value; }
		//确认购买信息文字y坐标
		private int messageY;
		public int MessageY { get => messageY; set => messageY = value; }
		//背景图片
		private MallResourceModel backgroundImage;
		public MallResourceModel BackgroundImage { get => backgroundImage; set => backgroundImage = value; }
		//当前选中的购买商品
		private GameMallItemModel orderItem;
		public GameMallItemModel OrderItem { get => orderItem; set => orderItem = value; }
		//退出购买按钮
		private GameMallButtonModel btnExitBuy;
		public GameMallButtonModel BtnExitBuy { get => btnExitBuy; set => btnExitBuy = value; }
		//确认购买按钮
		private GameMallButtonModel btnSureBuy;
		public GameMallButtonModel BtnSureBuy { get => btnSureBuy; set => btnSureBuy = value; }
		public GameMallSureBuyModel()
		{
			// The message position starts at (0,0), and the background and both buttons are new
			// default objects.
			MessageX = 0;
			MessageY = 0;
			BackgroundImage = new MallResourceModel();
			// OrderItem starts as its own empty item, not one of Main.MallItems. Assigning a slot
			// later stores that same object, so an edit made through either reference shows in
			// both.
			OrderItem = new GameMallItemModel();
			BtnExitBuy = new GameMallButtonModel();
			BtnSureBuy = new GameMallButtonModel();
		}
	}
	[System.Serializable]
	public class GameMallShowModel
	{
		//提示信息文字x坐标
		private int messageX;
		public int MessageX { get => messageX; set => messageX = value; }
		//提示信息文字y坐标
		private int messageY;
		public int MessageY { get => messageY; set => messageY = value; }
		//文本框变量索引文字x坐标
		private int textX;
		public int TextX { get => textX; set => textX = value; }
		//文本框变量索引文字y坐标
		private int textY;
		public int TextY { get => textY; set => textY = value; }
		//购买失败文本
		private string failText;
		public string FailText { get => failText; set => failText = value; }
		//成功购买文本
		private string successText;
		public string SuccessText { get => successText; set => successText = value; }
		//充值文本
		private string rechargeText;
		public string RechargeText { get => rechargeText; set => rechargeText = value; }
		//打赏文本
		private string rewardAuthorText;
		public string RewardAuthorText { get => rewardAuthorText; set => rewardAuthorText = value; }
		//背景图片
		private MallResourceModel backgroundImage;
		public MallResourceModel BackgroundImage { get => backgroundImage; set => backgroundImage = value; }
		//按钮：好
		private GameMallButtonModel btnOk;
		public GameMallButtonModel BtnOk { get => btnOk; set => btnOk = value; }
		/// <summary>
		/// The four texts start as fixed messages for failure, success, recharge and rewarding the
		/// author, and each can be replaced on its own. Message and text-box positions start at
		/// (0,0).
		/// </summary>
		public GameMallShowModel()
		{
			MessageX = 0;
			MessageY = 0;
			TextX = 0;
			TextY = 0;
			FailText = "购买失败";
			SuccessText = "购买成功";
			RechargeText = "充值成功";
			RewardAuthorText = "打赏作者成功";
			BackgroundImage = new MallResourceModel();
			BtnOk = new GameMallButtonModel();
		}
	}


}
