// The start: builds the boot scene (or the profile test scene) and reads one typed command a line.
using System;

public static class Program
{
	public static void Main(string[] args)
	{
		GameHost host = new GameHost();
		host.Boot(args.Length > 0 && args[0] == "profile");
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			try
			{
				Console.WriteLine(host.Execute(line).TrimEnd());
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
		}
	}
}
