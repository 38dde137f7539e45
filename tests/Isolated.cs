using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs each test in a fresh load context, so the game's static state starts anew as in a
/// fresh start of the program, with its own empty data folder.</summary>
public static class Isolated
{
	static readonly string[] Fresh = { "Game", "Stubs", "Player", "Tests", "GameServer", "ICSharpCode.SharpZipLib", "BouncyCastle.Cryptography" };
	public static string DataPath { get { return Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH"); } }
	/// <summary>Where GAME_SERVER points while no stand-in server runs: a closed loopback port, so no test
	/// reaches the addresses written in the code.</summary>
	public const string NoServer = "http://127.0.0.1:9";

	/// <summary>Outside: runs the calling test again inside a fresh context and answers true.
	/// Inside: answers false, and the test goes on.</summary>
	public static bool Run(object test, [CallerMemberName] string method = null)
	{
		if (AssemblyLoadContext.GetLoadContext(typeof(Isolated).Assembly) != AssemblyLoadContext.Default) return false;
		string data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"), "files");
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", data);
		if (Environment.GetEnvironmentVariable("GAME_SERVER") == null) Environment.SetEnvironmentVariable("GAME_SERVER", NoServer);
		Context ctx = new Context();
		try
		{
			Assembly tests = ctx.LoadFromAssemblyPath(typeof(Isolated).Assembly.Location);
			Type type = tests.GetType(test.GetType().FullName);
			type.GetMethod(method).Invoke(Activator.CreateInstance(type), null);
		}
		catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		finally { ctx.Unload(); }
		return true;
	}

	class Context : AssemblyLoadContext
	{
		public Context() : base(true) { }
		protected override Assembly Load(AssemblyName name)
		{
			if (Array.IndexOf(Fresh, name.Name) < 0) return null;
			return LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll"));
		}
	}
}
