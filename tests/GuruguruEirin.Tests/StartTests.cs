/*
 * Starts with no stored high score and checks that the Title page, shown inside a PageSwitcher,
 * displays 60 with the frame rate capped at 60. It then restarts with a stored "1,234" and expects
 * that text exactly.
 */
using System.Windows.Controls;
using SilverlightStandIn;
using Xunit;

namespace GuruguruEirin.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsTitleWithStoredHighScore()
        {
            Game.StoreHighScore(null);
            Game.Start();
            Assert.IsType<PageSwitcher>(Plugin.App.RootVisual);
            Assert.IsType<Title>(Plugin.Page);
            Assert.Equal("60", Game.Text("TextBlockHighScore"));
            Assert.Equal(60, Plugin.App.Host.Settings.MaxFrameRate);

            Game.StoreHighScore("1,234");
            Game.Start();
            Assert.Equal("1,234", Game.Text("TextBlockHighScore"));
        }
    }
}
