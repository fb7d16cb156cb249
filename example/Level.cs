// The host's part of a level scene (engine scenes are not written): the objects that the scripts find by name when a
// level loads, as blank placeholders with the components and references that their code uses.
using UnityEngine;

public static class Level
{
	public static void Build(string level)
	{
	}
}
