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
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException)
            {
                // A line that can't run: the error, then the screen as it stands.
                Console.WriteLine("? " + e.Message);
                Console.Write(Host.Screen());
            }
            Console.WriteLine("--");
        }
        return 0;
    }
}
