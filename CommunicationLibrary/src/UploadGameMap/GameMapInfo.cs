using System.Collections.Generic;

namespace CommunicationLibrary.UploadGameMap
{
    /// <summary>
    /// 类名:GameMapInfo.cs
    /// 类描述:游戏地图信息
    /// </summary>
    [System.Serializable]
    public class GameMapInfo
    {
        /// <summary>
        /// Backing fields are hidden in the debugger; inspect the public properties instead.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _gameName;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _mapDataStructVerion;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _gameIndexNum;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _gameVersion;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<MapNodeInfo> _nodeList;

        /// <summary>
        /// Initializes a new instance of the <see cref="GameMapInfo"/> class.
        /// </summary>
		public GameMapInfo()
        {
			// Without an explicit version, the default structure version string is used, the same
			// one the name, index and version constructor sets.
			MapDataStructVerion = StringTable.Decoder.GetString(64);
            // Every constructor creates an empty node list so callers can add nodes without a null
            // check.
            NodeList = new List<MapNodeInfo>();
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="GameMapInfo"/> class.
		/// </summary>
		/// <param name="gameName">Game name.</param>
		/// <param name="dataStruVer">Data stru ver.</param>
		public GameMapInfo(string gameName,string dataStruVer)
        {
            GameName = gameName;
            // The supplied version is stored as given, even when null.
            MapDataStructVerion = dataStruVer;
            NodeList = new List<MapNodeInfo>();
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="GameMapInfo"/> class.
		/// </summary>
		/// <param name="gameName">Game name.</param>
		/// <param name="dataStruVer">Data stru ver.</param>
		/// <param name="gameIndex">Game index.</param>
		/// <param name="gameVer">Game ver.</param>
		public GameMapInfo(string gameName, string dataStruVer, int gameIndex, string gameVer)
        {
            GameName = gameName;
            MapDataStructVerion = dataStruVer;
            // GameIndexNum stays 0 and GameVersion stays null in the constructors that do not take
            // them.
            GameIndexNum = gameIndex;
            GameVersion = gameVer;
            NodeList = new List<MapNodeInfo>();
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="GameMapInfo"/> class.
		/// </summary>
		/// <param name="gameName">Game name.</param>
		/// <param name="gameIndex">Game index.</param>
		/// <param name="gameVer">Game ver.</param>
		public GameMapInfo(string gameName, int gameIndex, string gameVer)
        {
            GameName = gameName;
			// Uses the same default structure version as the parameterless constructor.
			MapDataStructVerion = StringTable.Decoder.GetString(64);
            GameIndexNum = gameIndex;
            GameVersion = gameVer;
            NodeList = new List<MapNodeInfo>();
        }

		/// <summary>
		/// Gets or sets the name of the game.
		/// </summary>
		/// <value>The name of the game.</value>
		public string GameName
        {
            get { return _gameName; }
            set { _gameName = value; }
        }

		/// <summary>
		/// Gets or sets the map data struct verion.
		/// </summary>
		/// <value>The map data struct verion.</value>
        public string MapDataStructVerion
        {
            get { return _mapDataStructVerion; }
            set { _mapDataStructVerion = value; }
        }

		/// <summary>
		/// Gets or sets the index of the game index num.
		/// </summary>
		/// <value>The index of the game index num.</value>
        public int GameIndexNum
        {
            get { return _gameIndexNum; }
            set { _gameIndexNum = value; }
        }

		/// <summary>
		/// Gets or sets the game version.
		/// </summary>
		/// <value>The game version.</value>
        public string GameVersion
        {
            get { return _gameVersion; }
            set { _gameVersion = value; }
        }

		/// <summary>
		/// Gets or sets the node list.
		/// </summary>
		/// <value>The node list.</value>
        public List<MapNodeInfo> NodeList
        {
            // The setter accepts null, so NodeList can be null after deserialization or assignment
            // even though the constructors never leave it so.
            get { return _nodeList; }
            set { _nodeList = value; }
        }
    }
}
