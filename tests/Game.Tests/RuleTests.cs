/*
 * Checks, without loading any scene, how OverArgs sets the first-pass award, how a map's sheet
 * texts are read, and how seconds are formatted.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Rules the game rests on that need no scene.
public class RuleTests
{
    [Fact]
    public void FirstPassAwardOnlyWithoutBestTimeAndWithAStar()
    {
        OverArgs won = new OverArgs(null, null, 2, 0, false, "", 2);
        won.SetInfo(false, 0, 40f, 500, 100);
        Assert.Equal(500, won.firstPassAward);
        // When the first SetInfo argument is true, the first-pass award is 0 but record still
        // takes 100.
        won.SetInfo(true, 50f, -3f, 500, 100);
        Assert.Equal(0, won.firstPassAward);
        Assert.Equal(100, won.record);

        // This case differs from the won one only in its third and last arguments, and it gets no
        // award and a false winorlose.
        OverArgs lost = new OverArgs(null, null, 0, 0, false, "", 6);
        lost.SetInfo(false, 0, 40f, 500, 100);
        Assert.Equal(0, lost.firstPassAward);
        Assert.False(lost.winorlose);
    }

    [Fact]
    public void TheSheetsTextsOfAMapAreAllTranslatedAtOnce()
    {
        // A new, empty temporary folder means no earlier save can change what is read.
        Engine.Reset(Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N")));
        MapData exam = new GameDataGet().GetMapdata(3);
        Assert.Equal(("南欧", "1-新赛车手的出现", "考试 - 获得第一名.", "考试 1"), (exam.level_name, exam.episode_name, exam.desc, exam.scene_name));
    }

    [Fact]
    public void SecondsFormatAsMinutesSecondsHundredths()
    {
        // 83.456 s is 1 minute 23.456 s, and the hundredths are cut off rather than rounded, so
        // .456 shows as .45.
        Assert.Equal("01:23.45", Help.FormatSeconds(83.456f));
    }
}
