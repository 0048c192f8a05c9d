using System;

/// <summary>
/// The start: builds the scene, then runs the typed commands one a line until the input ends.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scene.Load();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string output = Host.Run(line);
            if (output.Length > 0)
                Console.WriteLine(output);
        }
    }
}
