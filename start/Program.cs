// The program's start: does the engine player's part on the engine stand-in (see README.md).
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        Console.WriteLine("start: the engine stand-in is not in the build yet");
        return 0;
    }
}
