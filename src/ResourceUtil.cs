/*
 * Looks up a key's image resource name in the client metadata table, and returns an empty string
 * with a logged warning when the key is missing.
 */
using UnityEngine;

public class ResourceUtil
{
    public static string GetResourceName(int key)
    {
        string result = string.Empty;

        if(ClientMetaData.Instance.MTB_RESOURCE_IMAGE_DIC.ContainsKey(key) == true)
        {
            result = ClientMetaData.Instance.MTB_RESOURCE_IMAGE_DIC[key].resource_name;
        }
        else
        {
            RMDebug.LogWarning("Can't find rsc! : " + key);
        }

        return result;
    }
}
