/*
 * Holds the proxy layer's fixed defaults: base address, version and resolution strings, the
 * editor's local endpoint, and relative URL templates. Each template is appended to BaseUrl and
 * filled with string.Format, so its numbered placeholders must match the order in which the caller
 * passes its arguments.
 */
namespace Material.Proxy.Properties
{
	/// <summary>
	/// Default settings of the material browser: the server (this machine; urlTemplate.Config in
	/// the working folder or the editor's URL argument replaces it), the URL templates relative to
	/// BaseUrl, and the editor's UDP endpoint that UiFunctions.SendMessage writes to.
	/// </summary>
	internal class Resources
	{
		/// <summary>
		/// Every template below starts with a slash, so joining relies on BaseUrl not ending in
		/// one.
		/// </summary>
		internal static string BaseUrl { get { return "http://127.0.0.1:8765/material"; } }
		internal static string Version { get { return "1.0.0"; } }
		internal static string Resolution { get { return "960*540"; } }
		internal static string LocalIP { get { return "127.0.0.1"; } }
		/// <summary>
		/// Kept as text, so a caller that needs a port number has to parse it.
		/// </summary>
		internal static string LocalPort { get { return "10088"; } }

		/// <summary>
		/// The top-level list takes only uid and session ID; Category2 adds the parent ID as {2}
		/// and the level as {3}.
		/// </summary>
		internal static string Category1 { get { return "/tool/goods_category/get_top_category_list?uid={0}&sessionid={1}"; } }
		internal static string Category2 { get { return "/tool/goods_category/get_child_category_list?uid={0}&sessionid={1}&cid={2}&level={3}"; } }
		/// <summary>
		/// Placeholder order is uid, session ID, page, limit, select type, then cid, so the
		/// caller's arguments must follow that order.
		/// </summary>
		internal static string GoodsByCID { get { return "/tool/goods_belongto_category/get_goodsinfo_by_categoryid?uid={0}&sessionid={1}&page={2}&limit={3}&select_type={4}&cid={5}"; } }
		internal static string GoodsCountByCID { get { return "/tool/goods_belongto_category/get_goodsnum_by_categoryid?uid={0}&sessionid={1}&cid={2}&select_type={3}"; } }
		/// <summary>
		/// This template has no uid: {0} is the session ID, {1} the gids value as passed and {2}
		/// the level.
		/// </summary>
		internal static string GoodsCategoryID { get { return "/tool/goods_baseinfo/get_goods_cid?sessionid={0}&gids={1}&level={2}"; } }
		internal static string SearchGoodsCount { get { return "/tool/goods_search/get_search_count?uid={0}&sessionid={1}&search={2}&belong_type={3}&cid={4}&lang={5}"; } }
		internal static string SearchGoodsList { get { return "/tool/goods_search/get_search_list?uid={0}&sessionid={1}&search={2}&belong_type={3}&cid={4}&limit={5}&page={6}&lang={7}"; } }
		/// <summary>
		/// page_count is a page size, matching the countByOnePage argument of GetPageIndex.
		/// </summary>
		internal static string GoodsInPage { get { return "/tool/goods_belongto_category/get_goods_page_postion?uid={0}&sessionid={1}&gid={2}&cid={3}&page_count={4}"; } }
		internal static string GoodsByHistory { get { return "/tool/goods_baseinfo/get_baseinfo_list?uid={0}&sessionid={1}&gids={2}"; } }
		internal static string GoodsByRelated { get { return "/tool/goods_related_goods/get_goods_related_list?uid={0}&sessionid={1}&gid={2}"; } }
		/// <summary>
		/// The two .php templates put the session ID at different positions, {1} here and {0} in
		/// UpdateResDownCount, and op selects the operation.
		/// </summary>
		internal static string GoodsByResource { get { return "/oapi_goods_resource.php?gid={0}&sessionid={1}&op=2"; } }
		internal static string UpdateResDownCount { get { return "/oapi_goods_resource.php?sessionid={0}&op=5&rid={1}"; } }
		internal static string SignIn { get { return "/o_login.php?username={0}&password={1}"; } }
		internal static string UserFace { get { return "/get_user_face?uid={0}&sessionid={1}"; } }
		/// <summary>
		/// MiniOss and DownloadGoods take no placeholders and are used as plain suffixes.
		/// </summary>
		internal static string MiniOss { get { return "/get_file_host"; } }
		internal static string DownloadGoods { get { return "/shareres"; } }
	}
}
