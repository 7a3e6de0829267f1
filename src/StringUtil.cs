/*
 * Looks up localized text by key. A missing key returns "check string table[key:]" plus the key,
 * so 2000 gives "check string table[key:]2000"; a null entry gives an empty string.
 */
using UnityEngine;

public class StringUtil
{
	public static string GetString(int key)
    {
		if(!ClientMetaData.Instance.MTB_LOCAL_STRING_DIC.ContainsKey(key))
        {
			return "check string table[key:]"+key;
		}
		else 
        {
			if(ClientMetaData.Instance.MTB_LOCAL_STRING_DIC[key] != null)
            {
                return ClientMetaData.Instance.MTB_LOCAL_STRING_DIC[key].string_value;
			}
            else
            {
				return string.Empty;
			}
		}
	}
}
