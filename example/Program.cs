// Starts the game at its first scene and carries out the commands read from standard input, one a
// line, until "quit", the end of the input, or the game quitting itself.
using System;
using UnityEngine;

static class Program
{
    static void Main()
    {
        Host.Boot();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!Host.Run(line)) break;
        }
        PlayerPrefs.Save();
    }
}
