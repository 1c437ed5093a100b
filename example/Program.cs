using System;

/// <summary>
/// dotnet run --project example -- &lt;Scene&gt;: composes the scene, runs a few frames, then reads commands from standard
/// input (send, click, frames, screen) until its end.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string scene = args.Length > 0 ? args[0] : "SelectHero";
        Console.WriteLine("== scene " + scene);
        Host.Start(scene);
        Host.Frames(2);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            if (!Host.Run(line)) Console.WriteLine("unknown command: " + line);
        }
        Console.WriteLine("== end");
        return 0;
    }
}
