/*
 * These tests build the Google Play plugin's result and data types directly. They check that
 * status strings parse to status codes, that IDs are carried through, that a connection counts as
 * a success only for the SUCCESS code, and that an event icon is read from its URL just once.
 */
using System.IO;
using Xunit;

public class PluginTests
{
	[Fact]
	public void RealTimeResultParsesItsStatusAndKeepsItsRoom()
	{
		// The status arrives as a numeric string, and "2" maps to the reconnect-required code.
		GP_RTM_Result result = new GP_RTM_Result("2", "room7");
		Assert.Equal(GP_GamesStatusCodes.STATUS_CLIENT_RECONNECT_REQUIRED, result.status);
		Assert.Equal("room7", result.roomId);
	}

	[Fact]
	public void ConnectionSucceedsOnlyOnSuccess()
	{
		Assert.True(new GooglePlayConnectionResult { code = GP_ConnectionResultCode.SUCCESS }.IsSuccess);
		// A sign-in result that has a resolution is still not a success.
		Assert.False(new GooglePlayConnectionResult { code = GP_ConnectionResultCode.SIGN_IN_REQUIRED, HasResolution = true }.IsSuccess);
	}

	[Fact]
	public void EventIconLoadsOnce()
	{
		string path = Path.GetTempFileName();
		File.WriteAllBytes(path, new byte[] { 137, 80, 78, 71 });
		GP_Event e = new GP_Event { IconImageUrl = "file://" + path };
		e.LoadIcon();
		UnityEngine.Texture2D first = e.icon;
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, first.data);
		File.WriteAllBytes(path, new byte[] { 1 });
		// The file is changed before the second load, so getting the same texture back shows the
		// icon is not read again.
		e.LoadIcon();
		Assert.Same(first, e.icon);
	}

	[Fact]
	public void ResultsCarryTheirIds()
	{
		// The string "0" parses to STATUS_OK.
		Assert.Equal(GP_GamesStatusCodes.STATUS_OK, new GP_GamesResult("0") { leaderboardId = "board" }.response);
		GP_QuestResult quest = new GP_QuestResult("1") { quest = new GP_Quest { Id = "q1" }, questId = "q1" };
		Assert.Equal("q1", quest.GetQuest().Id);
	}
}
