// Stand-in for the browser plug-in that loads the game. Its argument is the address the app was
// loaded from. It runs frames in real time at the app's MaxFrameRate and takes the player's input as
// lines on standard input between frames: move X Y, press X Y, click NAME, type NAME TEXT, wait N
// (frames before the next line) and show. At the end of the input it raises Exit.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using SilverlightStandIn;

namespace SilverlightHost
{
    public static class Program
    {
        private static Type page;
        private static int messages;
        private static int scripts;

        public static void Main(string[] args)
        {
            Uri source = new Uri(args.Length > 0 ? args[0] : "http://localhost:8080/GuruguruEirin.xap");
            var lines = new BlockingCollection<string>();
            new Thread(() =>
            {
                string read;
                while ((read = Console.ReadLine()) != null)
                {
                    lines.Add(read);
                }
                lines.CompleteAdding();
            }) { IsBackground = true }.Start();

            var app = new GuruguruEirin.App();
            Plugin.Start(app, source);
            Report();
            var clock = Stopwatch.StartNew();
            long frames = 0;
            int wait = 0;
            while (wait > 0 || !lines.IsCompleted)
            {
                string line;
                while (wait == 0 && lines.TryTake(out line))
                {
                    wait = Apply(line.Trim());
                    Report();
                }
                Plugin.RunFrame();
                Report();
                frames++;
                if (wait > 0)
                {
                    wait--;
                }
                long ahead = frames * 1000 / app.Host.Settings.MaxFrameRate - clock.ElapsedMilliseconds;
                if (ahead > 0)
                {
                    Thread.Sleep((int)ahead);
                }
            }
            Plugin.Exit();
        }

        // Applies one input line; returns the frames to wait before the next.
        private static int Apply(string line)
        {
            string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            switch (words.Length > 0 ? words[0] : "")
            {
                case "":
                    break;
                case "move":
                    Plugin.MoveMouse(Number(words[1]), Number(words[2]));
                    break;
                case "press":
                    Plugin.PressMouse(Number(words[1]), Number(words[2]));
                    break;
                case "click":
                    if (!Plugin.Click(words[1]))
                    {
                        Console.WriteLine("no enabled button " + words[1]);
                    }
                    break;
                case "type":
                    if (!Plugin.Type(words[1], words.Length > 2 ? words[2] : ""))
                    {
                        Console.WriteLine("no text box " + words[1]);
                    }
                    break;
                case "wait":
                    return int.Parse(words[1], CultureInfo.InvariantCulture);
                case "show":
                    foreach (string shown in Plugin.Show())
                    {
                        Console.WriteLine(shown);
                    }
                    break;
                default:
                    Console.WriteLine("unknown input: " + line);
                    break;
            }
            return 0;
        }

        private static double Number(string text)
        {
            return double.Parse(text, CultureInfo.InvariantCulture);
        }

        // Prints a new page's class and each message and script as they come.
        private static void Report()
        {
            if (Plugin.Page.GetType() != page)
            {
                page = Plugin.Page.GetType();
                Console.WriteLine("page " + page.FullName);
            }
            for (; messages < Plugin.Messages.Count; messages++)
            {
                Console.WriteLine("message: " + Plugin.Messages[messages]);
            }
            for (; scripts < Plugin.Scripts.Count; scripts++)
            {
                Console.WriteLine("eval: " + Plugin.Scripts[scripts]);
            }
        }
    }
}
