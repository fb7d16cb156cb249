/*
 * Keeps a static map from Feature to an availability flag.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class GameFeature
{
	private static Dictionary<Feature, bool> featureAvailability;
	
	public static void Init()
	{
		// Each call replaces the map with a new empty one, discarding any earlier entries.
		featureAvailability = new Dictionary<Feature, bool>();
	}
	
	public static bool IsFeatureAvailable(Feature feature)
	{
		// The dictionary indexer throws KeyNotFoundException for a feature that has no entry.
		return featureAvailability[feature];
	}	
}
