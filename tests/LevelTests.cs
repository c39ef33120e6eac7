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
}
