/*
 * Returns true when word contains any entry from the Data/NoWord resource, which is split on
 * commas and line breaks with empty entries skipped. A null or empty word returns false, and a
 * missing resource throws.
 */
using System;
using UnityEngine;


public class StringWordCheck : MonoBehaviour
{
	public static bool WordCheck(string word)
	{
		if (string.IsNullOrEmpty(word))
		{
			return false;
		}

		TextAsset textAsset = Resources.Load("Data/NoWord") as TextAsset;

		if (!textAsset)
		{
			throw new MissingReferenceException("NotSearchFile \"Data/NoWord\"");
		}
		else
		{
			string src = textAsset.text;
			string[] words = src.Split(new char[] { ',', '\n', '\r' });

			int ret_i = Array.FindIndex(words, (obj) =>
			{
				if (obj != string.Empty && word.IndexOf(obj) != -1)
				{
					return true;
				}
				return false;
			});
			return ret_i != -1;
		}
	}
}
