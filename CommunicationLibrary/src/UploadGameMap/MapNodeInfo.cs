using System;

namespace CommunicationLibrary.UploadGameMap
{
    /// <summary>
    /// 类名:MapNodeInfo.cs
    /// 类描述:地图单节点对象
    /// </summary>
    [System.Serializable]
    public class MapNodeInfo
    {
        /// <summary>
        /// Backing fields are hidden in the debugger; all four values are plain strings with no
        /// validation.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _nodeId;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _storyName;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _NodeContent;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _NodeType;

		/// <summary>
		/// Parameterless constructor leaves every field null, for serializers and object
		/// initializers.
		/// </summary>
		public MapNodeInfo()
        {
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="MapNodeInfo"/> class.
		/// </summary>
		/// <param name="nodeId">Node identifier.</param>
		/// <param name="storyName">Story name.</param>
		/// <param name="nodeContont">Node contont.</param>
		/// <param name="typeInfo">Type info.</param>
		public MapNodeInfo(string nodeId,string storyName,string nodeContont,string typeInfo)
        {
            // Values are stored as given, with no trimming or null check; nodeContont is the
            // content argument despite its spelling.
            NodeId = nodeId;
            StoryName = storyName;
            NodeContent = nodeContont;
            NodeType = typeInfo;
        }

		/// <summary>
		/// Gets or sets the node identifier.
		/// </summary>
		/// <value>The node identifier.</value>
        public string NodeId
        {
            get { return _nodeId; }
            set { _nodeId = value; }
        }

		/// <summary>
		/// Gets or sets the name of the story.
		/// </summary>
		/// <value>The name of the story.</value>
        public string StoryName
        {
            get { return _storyName; }
            set { _storyName = value; }
        }

		/// <summary>
		/// Gets or sets the content of the node.
		/// </summary>
		/// <value>The content of the node.</value>
        public string NodeContent
        {
            get { return _NodeContent; }
            set { _NodeContent = value; }
        }

		/// <summary>
		/// Gets or sets the type of the node.
		/// </summary>
		/// <value>The type of the node.</value>
        public string NodeType
        {
            get { return _NodeType; }
            set { _NodeType = value; }
        }
    }
}
