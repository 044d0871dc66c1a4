using System;
using System.IO.IsolatedStorage;
using System.Windows;
using System.Windows.Controls;
using GuruguruEirin;
using SilverlightStandIn;
using Xunit;

// The stand-in's runtime and the stored high score are shared by all tests.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GuruguruEirin.Tests
{
    // Starts the game as the plug-in does and reads what its pages show.
    public static class Game
    {
        // Stores a high score as the game does, or removes it when null.
        public static void StoreHighScore(string score)
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                store.DeleteFile(HighScore._fileName);
            }
            if (score != null)
            {
                HighScore.ReadHighScore();
                HighScore._highestScore = score;
                HighScore.WriteOutHighScore();
            }
        }

        public static void Start(string source = "http://localhost/GuruguruEirin.xap")
        {
            Plugin.Start(new App(), new Uri(source));
        }

        // Above, right, below and left of Eirin at (240, 240).
        public static readonly Point[] Checkpoints = { new Point(240, 100), new Point(400, 240), new Point(240, 400), new Point(100, 240) };

        public static void MoveTo(Point p)
        {
            Plugin.MoveMouse(p.X, p.Y);
            Plugin.RunFrame();
        }

        // Circles Eirin one checkpoint a frame; returns the frames run.
        private static int Circle(int laps)
        {
            for (int i = 0; i < laps * 4; i++)
            {
                MoveTo(Checkpoints[i % 4]);
            }
            return laps * 4;
        }

        // From Title: 60 start frames, the laps, the rest of the minute and 60 frames to GameOver.
        public static void PlayRound(int laps)
        {
            Plugin.Click("StartButton");
            Plugin.RunFrames(60);
            Plugin.RunFrames(3660 - Circle(laps));
        }

        public static string Text(string name)
        {
            FrameworkElement element = Plugin.Find(name);
            return element is TextBox ? ((TextBox)element).Text : ((TextBlock)element).Text;
        }
    }
}
