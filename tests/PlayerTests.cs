/*
 * Runs one whole typed session, from privacy consent on Startscreen through Choice into Game,
 * where a single press takes the bar from 20 to 15.
 */
using Xunit;

public class PlayerTests : Session
{
    [Fact]
    public void ATypedSessionGoesFromStartscreenToGameWhereAPressSpendsEnergy()
    {
        Player.Start("Startscreen");
        string session = Run("wait 0.1", "click Toggle", "click Apply", "click Start", "click Easy", "click Next", "press 360 640", "release", "show");
        Assert.Contains("Screen: Choice", session);
        Assert.Contains("Screen: Game", session);
        Assert.Contains("Bar/Count: text=\"15/20\"", session);
    }
}
