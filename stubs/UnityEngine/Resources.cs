// Stand-in for UnityEngine (Unity 4), written for this project: Resources, the host's asset store.
// A GameObject registered here is a prefab: out of the scene, never run, copied by Instantiate.
using System.Collections.Generic;

namespace UnityEngine {

public sealed class Resources {
	internal static readonly Dictionary<string, Object> registry = new Dictionary<string, Object>();

	public static Object Load(string path) { return registry.TryGetValue(path, out var o) ? o : null; }
	public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

	// host side
	public static void Register(string path, Object asset) {
		registry[path] = asset;
		if (asset is GameObject g) MakeAsset(g);
	}
	static void MakeAsset(GameObject g) {
		g.asset = true;
		Host.scene.Remove(g);
		foreach (var c in g.tr.children) MakeAsset(c.go);
	}
}
}
