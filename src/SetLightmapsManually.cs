/*
 * Applies one lightmap index and scale-offset to this object's renderer and to every renderer
 * beneath it in the hierarchy. Because of ExecuteInEditMode, Start also runs in the editor, not
 * only in play mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SetLightmapsManually : MonoBehaviour
{
      float m_lightmapOffsetX;
      float m_lightmapOffsetY;
      /// <summary>
      /// Only the index is public, so it is the only value that can be set per object.
      /// </summary>
      public int m_lightmapIndex = 255;
      float m_lightmapTilingX = 1.0f;
      float m_lightmapTilingY = 1.0f;

      void Start()
      {
            // Tiling and offset are private and never reassigned, so the scale-offset passed is
            // always (1, 1, 0, 0).
            SetLightMapIndex(m_lightmapIndex, m_lightmapTilingX, m_lightmapTilingY, m_lightmapOffsetX, m_lightmapOffsetY, GetComponent<Renderer>(), transform);
      }

      private static void SetLightMapIndex(int index, float tiling_x, float tiling_y, float offset_x, float offset_y, Renderer r, Transform t)
      {
            // Objects without a renderer are skipped here, but their children are still visited
            // below.
            if (r)
            {
                  r.lightmapIndex = index;
                  r.lightmapScaleOffset = new Vector4(tiling_x, tiling_y, offset_x, offset_y);
            }

            // Recurses depth-first with the same values, so the entire subtree ends up sharing one
            // lightmap setting.
            for (int i = 0; i < t.childCount; ++i)
            {
                  if (!t.GetChild(i))
                  {
                        continue;
                  }

                  Transform child_t = t.GetChild(i).transform;

                  if (child_t)
                  {
                        SetLightMapIndex(index, tiling_x, tiling_y, offset_x, offset_y, child_t.GetComponent<Renderer>(), child_t);
                  }
            }
      }

}
