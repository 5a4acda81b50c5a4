/*
 * Checks that a fresh game, started in a new temporary save folder, opens on the Login scene
 * showing FacebookButton and GuestButton.
 */
using Xunit;

namespace Tests
{
    public class LoginTests
    {
        [Fact]
        public void StartsAtLoginWithItsTwoButtons()
        {
            using (var play = new Play())
            {
                var shown = play.Run("show");
                Assert.Contains("scene: Login", shown);
                Assert.Contains("button FacebookButton", shown);
                Assert.Contains("button GuestButton", shown);
            }
        }
    }
}
