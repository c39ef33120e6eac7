/*
 * Checks the level data: one LevelData is exported to a JSON string and parsed back with every
 * field equal, and the text files level1 to level60 are each read and checked for shape.
 */
using System.Linq;
using Xunit;

public class LevelTests
{
    [Fact]
    public void LevelDataIsWrittenAsJsonAndReadBack()
    {
        var data = new LevelData { level = 7, description = "Stage 7", mode = 1, IsBoss = true, levels = new[] { new[] { 1, 0, 3 }, new[] { 2 } } };

        var read = LevelLoader.ParserDataFromJsonString<LevelData>(LevelLoader.ExportDataString(data));

        Assert.Equal((7, "Stage 7", 1, true), (read.level, read.description, read.mode, read.IsBoss));
        Assert.Equal(data.levels, read.levels);
    }

    [Fact]
    public void EveryLevelFileHoldsFiveRowsOfSevenKnownIdsAndEveryTenthIsABoss()
    {
        for (int n = 1; n <= 60; n++)
        {
            var data = LevelLoader.ParserDataFromTxtFile<LevelData>("level" + n);

            // Stages 10, 20, ..., 60 must be bosses and no other stage, and every id must lie in 0
            // to 3.
            Assert.Equal(n % 10 == 0, data.IsBoss);
            Assert.Equal(new[] { 7, 7, 7, 7, 7 }, data.levels.Select(row => row.Length));
            Assert.All(data.levels.SelectMany(row => row), id => Assert.InRange(id, 0, 3));
        }
    }
}
