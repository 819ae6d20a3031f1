// The start of the game here: `dotnet run --project stubs/Player -- [scene]`. Reads commands from standard
// input, one a line, and prints the screen after each (see Host).
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Host host = new Host();
        host.Start(args.Length > 0 ? args[0] : Scenes.First);
        string line;
        while (!host.HasQuit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Console.Write(host.Run(line));
                Console.WriteLine("--");
            }
            catch (ArgumentException e)
            {
                Console.WriteLine("? " + e.Message);
            }
        }
        return 0;
    }
}
