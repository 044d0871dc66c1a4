/*
 * Plays rounds through the Game helpers and reads the pages for score, time, arm pictures, Eirin's
 * rotation and sound elements. Sounds counts the MediaElements under LayoutRoot. Every test first
 * stores a high score, because the stored value carries over between tests and decides whether a
 * round's score counts as a new high.
 */
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SilverlightStandIn;
using Xunit;

namespace GuruguruEirin.Tests
{
    public class RoundTests
    {
        private static int Sounds()
        {
            return ((Canvas)Plugin.Find("LayoutRoot")).Children.OfType<MediaElement>().Count();
        }

        [Fact]
        public void ARoundScoresLapsInOrderAndEndsOnGameOver()
        {
            Game.StoreHighScore("60");
            Game.Start();
            Assert.True(Plugin.Click("StartButton"));
            Assert.IsType<GameScreen>(Plugin.Page);
            Plugin.RunFrames(60);
            string time = Game.Text("TimeText");

            Game.MoveTo(Game.Checkpoints[0]);
            // The timer has not moved during the 60 start frames, and it changes on the first
            // frame after them.
            Assert.NotEqual(time, Game.Text("TimeText"));
            // Reaching the top box adds one sound element, and by the next checkpoint's frame
            // there is none.
            Assert.Equal(1, Sounds());
            Assert.NotNull(Plugin.Find("ImageArm1"));
            Assert.Null(Plugin.Find("ImageArm2"));
            // The rotation follows the pointer: 360 at the top and 90 at the right, compared to
            // six places.
            Assert.Equal(360, ((RotateTransform)Plugin.Find("ImageEirin").RenderTransform).Angle, 6);
            Game.MoveTo(Game.Checkpoints[1]);
            Assert.Equal(0, Sounds());
            Assert.NotNull(Plugin.Find("ImageArm2"));
            Assert.Equal(90, ((RotateTransform)Plugin.Find("ImageEirin").RenderTransform).Angle, 6);
            Game.MoveTo(Game.Checkpoints[2]);
            Assert.Equal(1, Sounds());
            Assert.NotNull(Plugin.Find("ImageArm3"));
            Game.MoveTo(Game.Checkpoints[3]);
            // Four checkpoints visited in order complete one lap.
            Assert.Equal("1", Game.Text("ScoreText"));
            Assert.NotNull(Plugin.Find("ImageArm2"));

            // Skipping the right box leaves the lap unfinished.
            Game.MoveTo(Game.Checkpoints[0]);
            Game.MoveTo(Game.Checkpoints[2]);
            Game.MoveTo(Game.Checkpoints[3]);
            Game.MoveTo(Game.Checkpoints[0]);
            Assert.Equal("1", Game.Text("ScoreText"));

            // After 60 start frames and 8 moves, 3651 more frames leave the time at zero; the next
            // frame, the 3720th after Start, shows GameOver.
            Plugin.RunFrames(3660 - 8 - 1);
            Assert.IsType<GameScreen>(Plugin.Page);
            Assert.Equal("0:00.00", Game.Text("TimeText"));
            Plugin.RunFrame();
            Assert.IsType<GameOver>(Plugin.Page);
            Assert.Equal("1", Game.Text("ScoreText"));
            Assert.Empty(Plugin.Scripts);
        }

        [Fact]
        public void OnlyABetterScoreIsKeptAndOffered()
        {
            Game.StoreHighScore("2");
            Game.Start();
            // Three laps beat the stored 2, so the submit form and the first game-over picture
            // appear, and the new best is kept for Title.
            Game.PlayRound(3);
            Assert.Equal("3", Game.Text("TextBlockScore"));
            Assert.NotNull(Plugin.Find("BtnSubmit"));
            Assert.NotNull(Plugin.Find("GameOver01Image"));
            Plugin.Click("BtnToTitle");
            Assert.Equal("3", Game.Text("TextBlockHighScore"));

            Game.Start();
            Assert.Equal("3", Game.Text("TextBlockHighScore"));
            // Two laps do not beat 3, so no form appears and the stored 3 stays after a restart.
            Game.PlayRound(2);
            Assert.Equal("2", Game.Text("ScoreText"));
            Assert.Null(Plugin.Find("HighScoreControl"));
            Game.Start();
            Assert.Equal("3", Game.Text("TextBlockHighScore"));
        }

        [Fact]
        public void FiveHundredHidesTheContinuePictureAndStoredSeparatorsParse()
        {
            // The stored "1,234" reads as 1234 even under de-DE, so a score of 500 is not a new
            // high and no form appears.
            Game.StoreHighScore("1,234");
            Game.Start();
            // The stored separators parse the same where the locale groups digits with a dot.
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Game.PlayRound(500);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
            Assert.Equal("500", Game.Text("ScoreText"));
            Assert.Null(Plugin.Find("GameOver01Image"));
            Assert.NotNull(Plugin.Find("GameOver02Image"));
            Assert.Null(Plugin.Find("HighScoreControl"));
            Assert.Empty(Plugin.Scripts);
        }

        [Fact]
        public void GameOverGoesBackToTitleByButtonOrClick()
        {
            Game.StoreHighScore("60");
            Game.Start();
            // Zero laps still end on GameOver, and either the button or a press anywhere returns
            // to Title.
            Game.PlayRound(0);
            Assert.True(Plugin.Click("BtnToTitle"));
            Assert.IsType<Title>(Plugin.Page);
            Game.PlayRound(0);
            Plugin.PressMouse(10, 10);
            Assert.IsType<Title>(Plugin.Page);
        }

        [Fact]
        public void AnErrorInAFrameIsHandledAndReportedToThePage()
        {
            Game.StoreHighScore("not a number");
            Game.Start();
            // The unparsable stored score keeps the round from reaching GameOver; the next frame
            // reports the error to the page, with the bad value quoted.
            Game.PlayRound(0);
            Assert.IsType<GameScreen>(Plugin.Page);
            Assert.Empty(Plugin.Scripts);
            Plugin.RunFrame();
            Assert.Single(Plugin.Scripts);
            Assert.Contains("Unhandled Error", Plugin.Scripts[0]);
            Assert.Contains("'not a number'", Plugin.Scripts[0]);
        }
    }
}
