/// <summary>
/// Values of DeadHunter.status_game by name; 2 is a round being played.
/// </summary>
public static class GAME_STATUS {
	public const int GAMEPLAY = 2;
}
