/*
 * Holds short language codes as public string fields, one per language, with their defaults set
 * here. Because the class is a MonoBehaviour, Unity serializes the fields, so each component can
 * change them in the Inspector.
 */
using UnityEngine;

public class IOS639 : MonoBehaviour
{
	public string Korea				= "kr";
	public string English			= "en";
	public string Chinese			= "zh";

	public string ChineseSimplified = "zhs";
	public string Japanese			= "ja";
	public string French			= "fr";
	public string German			= "de";
	public string Italian			= "it";
	public string Vietnamese		= "vi";
	public string Indonesian		= "id";
	public string Thai				= "th";
	public string Spanish			= "es";
	public string Swedish			= "sv";
	public string Turkish			= "tr";
	public string Russian			= "ru";
	public string Hungarian			= "hu";
	public string Greek				= "el";
	public string Portuguese		= "pt";
	public string Polish			= "pl";
	public string Ukrainian			= "uk";
	public string Arabic			= "ar";
}
