/// <summary>
/// Starts the game and plays the commands read from standard input, one a line.
/// </summary>
public static class Program
{
    public static void Main()
    {
        var session = new Session();
        session.Start();
        string line;
        while ((line = System.Console.ReadLine()) != null)
        {
            session.Execute(line);
        }
    }
}
