/// <summary>
/// The five main menu entries, in the order of the scene's menu texts.
/// </summary>
public enum MainMenu
{
	Play,
	Highscores,
	ToggleMusic,
	ToggleSounds,
	MoreGames,
}
