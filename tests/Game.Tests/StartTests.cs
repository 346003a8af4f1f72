using System.IO;
using Xunit;

namespace Game.Tests
{
	/// <summary>Launch, patch download and login, through the program's own start.</summary>
	public class StartTests
	{
		[Fact]
		public void RegisteredPlayerReachesTheLobbyWithTheServersAccount()
		{
			using (PlayerSession p = new PlayerSession("Hero"))
			{
				string strScreen = p.LoginToLobby();
				Assert.Contains("LobbyUI(Clone)/NickNameLabel \"Hero\"", strScreen);
				Assert.Contains("LobbyUI(Clone)/LevelLabel \"8\"", strScreen);
				Assert.Contains("LobbyUI(Clone)/GoldLabel \"25000\"", strScreen);
				Assert.Contains("LobbyUI(Clone)/GemLabel \"300\"", strScreen);
				Assert.True(File.Exists(Path.Combine(p.m_strPersistent, "ds", "CharacterData.bytes")));
			}
		}
	}
}
