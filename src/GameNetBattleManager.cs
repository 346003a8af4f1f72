
/// <summary>
/// Empty class: no fields, and its constructor does nothing.
/// </summary>
public class GameNetBattleManager {
	
	public GameNetBattleManager() {}
}
