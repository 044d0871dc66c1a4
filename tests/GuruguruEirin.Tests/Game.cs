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

        public static string Text(string name)
        {
            FrameworkElement element = Plugin.Find(name);
            return element is TextBox ? ((TextBox)element).Text : ((TextBlock)element).Text;
        }
    }
}
