/// <summary>
/// States of the highscore overlay, from hidden to its three choice menus.
/// </summary>
public enum HighscoreMode
{
	Hidden,
	Highscores,
	Submit,
	MenuDifficulty,
	MenuMode,
	MenuTime,
}
