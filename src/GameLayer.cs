/*
 * Fills static layer masks and nav mesh layer indices when this component wakes. Other code can
 * then read them by name instead of looking them up. Until this Awake runs, every field holds its
 * default of zero.
 */
using UnityEngine;

//------------------------------------------------------------------------------
// GameLayer  -  Classe contenant les different types de layers du jeu
//------------------------------------------------------------------------------
public class GameLayer : MonoBehaviour
{
	public struct Layer
	{
		public LayerMask NONE;
		public LayerMask DEFAULT;
		public LayerMask TRANSPARENT_FX;
		public LayerMask IGNORE_RAYCAST;
		public LayerMask WATER;
		public LayerMask ENEMY;
		public LayerMask ALL;
		public LayerMask ENVIRONMENT;
		public LayerMask PLAYER;
	}

	public struct NavMeshLayer
	{
		public int DEFAULT;
		public int NOT_WALKABLE;
		public int JUMP;
	}
	
	/// <summary>
	/// These are static fields, not properties, so assignments such as layers.NONE write into the
	/// stored struct rather than into a copy.
	/// </summary>
	public static Layer layers = new Layer();
	public static NavMeshLayer navMeshLayers = new NavMeshLayer();
 
    private void Awake()
    {
    	// Each mask is a single bit at the layer's index; for example, a layer at index 8 gives 1
    	// << 8, which is 256.
    	layers.NONE = (LayerMask) 0;
    	layers.DEFAULT = (LayerMask) (1 << LayerMask.NameToLayer("Default"));
    	layers.TRANSPARENT_FX = (LayerMask) (1 << LayerMask.NameToLayer("TransparentFX"));
    	layers.IGNORE_RAYCAST = (LayerMask) (1 << LayerMask.NameToLayer("Ignore Raycast"));
    	layers.WATER = (LayerMask) (1 << LayerMask.NameToLayer("Water"));
		layers.ENEMY = (LayerMask) (1 << LayerMask.NameToLayer("Enemy"));
		layers.ENVIRONMENT = (LayerMask) (1 << LayerMask.NameToLayer("Environment"));
		layers.PLAYER = (LayerMask) (1 << LayerMask.NameToLayer("Player"));
		// With every bit set, this mask matches all layers.
		layers.ALL = (LayerMask) ~0;

		// These are plain nav mesh layer indices, not bit masks.
		navMeshLayers.DEFAULT = NavMesh.GetNavMeshLayerFromName("Default");
		navMeshLayers.NOT_WALKABLE = NavMesh.GetNavMeshLayerFromName("Not Walkable");
		navMeshLayers.JUMP = NavMesh.GetNavMeshLayerFromName("Jump");
    }
}
