using UnityEngine;

/// <summary>
/// Just a small class that handle the isVisible state on any target gameObject.
/// Great to avoid redundant tasks...
/// </summary>
public static class RendererExtensions
{
    /// <summary>
    /// True when the bounds box meets the camera frustum; objects hidden behind others still count.
    /// </summary>
    public static bool IsVisibleFrom(this Renderer renderer, Camera camera)
    {
        // The frustum planes are recomputed on every call.
        Plane[] planes = GeometryUtility.CalculateFrustumPlanes(camera);
        return GeometryUtility.TestPlanesAABB(planes, renderer.bounds);
    }
	
	public static bool IsSkinVisibleFrom(this SkinnedMeshRenderer renderer, Camera camera)
    {
        Plane[] planes = GeometryUtility.CalculateFrustumPlanes(camera);
        return GeometryUtility.TestPlanesAABB(planes, renderer.bounds);
    }
}
