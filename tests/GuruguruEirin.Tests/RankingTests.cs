/*
 * Runs each test against a RankingServer.Server bound to a new loopback port, and starts the game
 * from that server's address so its requests go there. Register posts a form straight to
 * ranking.cgi as another player would. Replies arrive asynchronously, so WaitFor runs frames until
 * a condition holds, and Rows reads the DataGridRanking items, or null before they exist. The
 * constructor starts the server and Dispose stops it, so no test sees another test's entries.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Controls;
using GameHelper;
using SilverlightStandIn;
using Xunit;

namespace GuruguruEirin.Tests
{
    // Each test runs the ranking server stand-in on a free loopback port.
    public class RankingTests : IDisposable
    {
        private readonly string address;
        private readonly RankingServer.Server server;

        public RankingTests()
        {
            // Port 0 lets the system choose a free port; the probe is stopped before the server
            // binds the same address.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            address = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            server = new RankingServer.Server(address);
            server.Start();
        }

        public void Dispose()
        {
            server.Stop();
        }

        // A registration made by another player.
        private void Register(string form)
        {
            using (var http = new HttpClient())
            {
                // The test blocks on the reply, and a non-success status fails it at this point.
                http.PostAsync(address + "ranking.cgi", new StringContent(form, Encoding.UTF8)).Result.EnsureSuccessStatusCode();
            }
        }

        // Starts the game from the server's address and ends a round of one lap on GameOver.
        private void GameOverWithNewHighScore()
        {
            // A stored 0 makes a one-lap score of 1 a new high score, which brings up the submit
            // form.
            Game.StoreHighScore("0");
            Game.Start(address + "ClientBin/GuruguruEirin.xap");
            Game.PlayRound(1);
            Assert.IsType<GameOver>(Plugin.Page);
        }

        // Runs frames until the answer has come back.
        private static void WaitFor(Func<bool> done)
        {
            var clock = Stopwatch.StartNew();
            // The wait is capped at 10 s, and the final assertion fails the test if the condition
            // never held.
            while (!done() && clock.ElapsedMilliseconds < 10000)
            {
                Plugin.RunFrame();
                Thread.Sleep(10);
            }
            Assert.True(done());
        }

        private static List<RankingData> Rows()
        {
            var grid = (DataGrid)Plugin.Find("DataGridRanking");
            // Null while the grid is absent or not yet filled, which is what WaitFor polls on.
            return grid == null || grid.ItemsSource == null ? null : ((IEnumerable<RankingData>)grid.ItemsSource).ToList();
        }

        [Fact]
        public void ANewHighScoreIsPostedAndTheRankingShown()
        {
            Register("name=Bob&score=12345&mode=regist&hoge=x");
            GameOverWithNewHighScore();
            // Submitting with an empty name only shows a prompt and leaves the button usable.
            Assert.True(Plugin.Click("BtnSubmit"));
            Assert.Equal(new[] { "Input your name." }, Plugin.Messages);
            // The ampersand must survive the form encoding, since the name comes back whole in the
            // ranking.
            Plugin.Type("TextName", "Tom & Jerry");
            Assert.True(Plugin.Click("BtnSubmit"));
            // Right after a valid submit, a further click is refused.
            Assert.False(Plugin.Click("BtnSubmit"));
            WaitFor(() => Rows() != null);
            // Rows are ordered by score, and scores are grouped with commas, so 12345 shows as
            // 12,345.
            Assert.Equal(new[] { "1 12,345 Bob", "2 1 Tom & Jerry" }, Rows().Select(r => r.Rank + " " + r.Score + " " + r.Name));
            Assert.Null(Plugin.Find("BtnSubmit"));
            // The one message is the earlier name prompt; the successful post added none.
            Assert.Single(Plugin.Messages);
            Assert.True(Plugin.Click("ButtonClose"));
            Assert.Null(Plugin.Find("HighScoreControl"));
        }

        [Fact]
        public void HighScoreButtonShowsTheRanking()
        {
            Register("name=Bob&score=7&mode=regist&hoge=x");
            // Carol's 1234 ranks above Bob's 7 whatever the registration order.
            Register("name=Carol&score=1234&mode=regist&hoge=x");
            Game.Start(address + "ClientBin/GuruguruEirin.xap");
            Assert.True(Plugin.Click("HighScoreButton"));
            // A second click while the first request is pending is no error.
            Assert.True(Plugin.Click("HighScoreButton"));
            WaitFor(() => Rows() != null);
            Assert.Equal(new[] { "1 1,234 Carol", "2 7 Bob" }, Rows().Select(r => r.Rank + " " + r.Score + " " + r.Name));
            // No error script reached the page during either request.
            Assert.Empty(Plugin.Scripts);
        }

        [Fact]
        public void AFailedPostShowsWhyAndEnablesSubmitAgain()
        {
            GameOverWithNewHighScore();
            // The real server is stopped so that a bare listener can take its address and choose
            // the reply.
            server.Stop();
            // A server at the same address that refuses the entry.
            using (var refusing = new HttpListener())
            {
                refusing.Prefixes.Add(address);
                refusing.Start();
                // The wait for a request is started before submitting, so the game's post is
                // caught.
                var request = refusing.GetContextAsync();
                Plugin.Type("TextName", "Alice");
                Plugin.Click("BtnSubmit");
                WaitFor(() => request.IsCompleted);
                byte[] answer = Encoding.UTF8.GetBytes("<response><result>NO_NAME</result></response>");
                request.Result.Response.OutputStream.Write(answer, 0, answer.Length);
                request.Result.Response.Close();
                WaitFor(() => Plugin.Messages.Count == 1);
            }
            // The result text of the refusal is shown as the message, and no ranking is loaded.
            Assert.Equal("NO_NAME", Plugin.Messages[0]);
            Assert.Null(Rows());

            // Submit is usable again; with nothing listening now, the post fails and the message
            // names a WebException.
            Assert.True(Plugin.Click("BtnSubmit"));
            WaitFor(() => Plugin.Messages.Count == 2);
            Assert.Contains("WebException", Plugin.Messages[1]);
            Assert.True(Plugin.Click("BtnCancel"));
            Assert.Null(Plugin.Find("HighScoreControl"));
        }
    }
}
