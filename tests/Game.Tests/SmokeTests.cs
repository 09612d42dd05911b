using Xunit;

namespace Game.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void PlayerLoadsASceneAndShowsIt()
        {
            Play.Scene("Shop");
            var shown = Play.Run("show");
            Assert.Contains("\nShop", "\n" + shown);
            Assert.Contains("unknown command", Play.Run("fly"));
        }
    }
}
