// The host's start: loads PlayerPrefs from their file, builds the scene, reads one command a line until end of
// input or Application.Quit(), then saves PlayerPrefs.
using System;
using System.IO;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        public static void Main()
        {
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            PlayerPrefs.file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "SlideRace", "prefs");
            PlayerPrefs.Load();
            Scene.Build();
            Engine.Frame();
            string line;
            while (!Engine.quit && (line = Console.ReadLine()) != null)
            {
                try
                {
                    Console.Write(Commands.Do(line));
                }
                catch (ArgumentException e)
                {
                    Console.WriteLine(e.Message);
                }
            }
            PlayerPrefs.Save();
        }
    }
}
