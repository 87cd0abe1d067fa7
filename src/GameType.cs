/// <summary>
/// Order fixes the underlying ints 0, 1, 2; reordering changes serialized values.
/// </summary>
public enum GameType
{
    Puzzle,
    Endless,
    Surival
}
