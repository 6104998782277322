/// <summary>
/// The six play modes: normal, inverted and series, each casual or challenge.
/// </summary>
public enum GameMode
{
	NormalCasual,
	NormalChallenge,
	InvertedCasual,
	InvertedChallenge,
	SeriesCasual,
	SeriesChallenge,
}
