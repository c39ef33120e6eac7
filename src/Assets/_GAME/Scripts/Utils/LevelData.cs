/// <summary>
/// Shape of a level file: the enemy grid, a boss flag and descriptive fields.
/// </summary>
public class LevelData
{
    public int level;
    public string description;
    public int mode;
    public bool IsBoss;
    public int[][] levels;
}
