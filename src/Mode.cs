/// <summary>
/// Which wall is in play: the two menus, More Games or the game itself.
/// </summary>
public enum Mode
{
	MainMenu,
	GameMenu,
	MoreGames,
	Game,
}
