using System;
using System.IO;

public static class Program
{
    /// <summary>
    /// Reads the commands from the file named on the command line, or else from standard input.
    /// </summary>
    public static void Main(string[] args)
    {
        TextReader commands = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
        new GameHost(Console.Out).Run(commands);
    }
}
