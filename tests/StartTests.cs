/*
 * Builds the tutorial level, runs two seconds, and expects no errors and a locked cursor.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void TheTutorialLevelStartsWithoutErrors()
    {
        Level level = Level.Build();
        Host.Run(2f);
        Assert.Empty(Host.Errors);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }
}
