/// <summary>
/// Lists the three game modes, which are numbered 0, 1 and 2 by default.
/// </summary>
public enum GameType
{
    Puzzle,
    Endless,
    Surival
}
