// The host's table for the match: the hardcourt scene and the prefabs it loads.
using UnityEngine;

static partial class Table
{
	static Node[] Match() { return new Node[0]; }
	static Node MatchPrefab(string path) { return null; }
}
