/*
 * Sets up one theme button from the theme master list at index ThemeIdx. An open theme shows its
 * icon and name. A locked theme shows the "S" icon variant and "?", and its collider is disabled.
 */
using UnityEngine;

public class ThemeItemData : MonoBehaviour {
    public int ThemeIdx;
    public UISprite IconSp;
    public UILabel TextLbl;

    private void Start()
    {
        // ThemeIdx is used directly as the list index, and only a theme_open value of 1 counts as
        // open.
        if (MetaData.instance.mMetaSystemData.meta_thema_list[ThemeIdx].theme_open == 1)
        {
            // Index 2 gives "Theme02", and the locked variant is "Theme02S".
            IconSp.spriteName = "Theme0" + ThemeIdx.ToString();
            TextLbl.text = StringUtil.GetString(MetaData.instance.mMetaSystemData.meta_thema_list[ThemeIdx].theme_name_pack_v);
        }
        else
        {
            IconSp.spriteName = "Theme0" + ThemeIdx.ToString() + "S";
            TextLbl.text = "?";
            // Disabling the collider keeps the locked theme from receiving clicks.
            GetComponent<BoxCollider>().enabled = false;
        }
    }
}
