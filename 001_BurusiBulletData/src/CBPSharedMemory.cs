using SolteZo;

/// <summary>The game's shared memory: the framework's, kept in the file it is named with while the app is paused.</summary>
public class CBPSharedMemory : CBaseSharedMemory
{
	public CBPSharedMemory(string temporaryFileName) : base(temporaryFileName) { }
}
