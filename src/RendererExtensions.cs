/*
 * Tests whether a renderer's world bounding box overlaps a camera's view frustum, ignoring
 * occlusion, and recomputes the planes on each call.
 */
using UnityEngine;

public static class RendererExtensions
{
    public static bool IsVisibleFrom(this Renderer renderer, Camera camera)
    {
        Plane[] planes = GeometryUtility.CalculateFrustumPlanes(camera);
        return GeometryUtility.TestPlanesAABB(planes, renderer.bounds);
    }
}
