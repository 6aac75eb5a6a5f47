// The host's start: builds the scene, then reads one command a line until end of input or Application.Quit().
using System;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        public static void Main()
        {
            Console.OutputEncoding = System.Text.Encoding.UTF8;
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
        }
    }
}
