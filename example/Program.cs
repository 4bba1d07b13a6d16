// The start's console: reads typed commands and prints what the game shows.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string data = "playdata";
        var language = SystemLanguage.English;
        // Arguments are read in pairs, and a trailing lone argument is ignored. "--lang ko"
        // selects Korean, and any other value selects English.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--data") data = args[i + 1];
            else if (args[i] == "--lang") language = args[i + 1] == "ko" ? SystemLanguage.Korean : SystemLanguage.English;
        }
        using (var start = new GameStart(Path.GetFullPath(data), language))
        {
            Console.Write(GameStart.Show());
            string line, opened = null;
            // The loop ends at end of input, on "quit", or when the engine asks to quit.
            while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "quit") break;
                try { Console.Write(start.Execute(line)); }
                catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
                // An "opened" line prints only when the engine's last opened URL has changed since
                // the previous check.
                if (EngineHost.LastOpenedUrl != opened) Console.WriteLine("opened " + (opened = EngineHost.LastOpenedUrl));
            }
        }
        return 0;
    }
}
