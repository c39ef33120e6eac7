using UnityEngine;

/// <summary>
/// select area in map.
/// </summary>
public class SelectArea : MonoBehaviour
{
    /// <summary>
    /// Matched against levels[row][column] in SpawnerManager.LoadLevel, where rows run 0 to 4 and
    /// columns 0 to 6.
    /// </summary>
    public int row;
    public int column;
}
