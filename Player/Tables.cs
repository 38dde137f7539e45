using UnityEngine;

/// <summary>The scene table (scene name -> root objects and their components) and the prefab table
/// (resource path -> root components), each naming only what the code looks up and cannot run without.</summary>
public static partial class Tables
{
	public static void Register()
	{
		Engine.Scenes["Splash"] = () => new GameObject("Splash").AddComponent<csSplash>();
		GameCoreTables.Register();
	}
}
