/*
 * Enumerates tool events as consecutive integer codes starting at 100.
 */
namespace CommunicationLibrary.SocketCommunication
{
	public enum BuryingPointType
	{
		ToolLogin = 100,
		ToolRegist,
		/// <summary>
		/// Alias for ToolRegist (101), so ToolNewProject continues at 102.
		/// </summary>
		注册打开 = ToolRegist,
		ToolNewProject,
		ToolGameRelease,
		ToolNoneData,
		ToolLogout,
		ToolReLogin,
		ToolContributeDetails,
		ToolOpen,
		ToolClose
	}
}
