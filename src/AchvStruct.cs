/// <summary>
/// The achievement that unlocks a dot: the mode and the achievement level within it.
/// </summary>
public struct AchvStruct {
	public GameType gtype;
	public int level;

	public AchvStruct(GameType gtype, int level) {
		this.gtype = gtype;
		this.level = level;
	}
}
