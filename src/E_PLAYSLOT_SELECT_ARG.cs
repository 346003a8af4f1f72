/// <summary>
/// The id argument of LobbyScene.CreateUI when a start screen opens the hero list to set its
/// party.
/// </summary>
public static class E_PLAYSLOT_SELECT_ARG
{
	public const int SET = 0;
}
