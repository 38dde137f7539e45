using System;

/// <summary>dotnet run --project Player -- [scene]: starts the scene (Splash by default), then reads one
/// command a line from standard input until quit or end of input.</summary>
public static class Program
{
	public static int Main(string[] args)
	{
		Host.Start(args.Length > 0 ? args[0] : "Splash");
		string line;
		while ((line = Console.ReadLine()) != null)
			if (!Host.Command(line)) break;
		return 0;
	}
}
