/// <summary>
/// The game loop's states, cast to int and compared with DeadHunter.status_game.
/// </summary>
public static class GameLoopManager {
	public enum GAME_STATUS { PLAYING = 2 }
}
