/*
 * Sets the attached UILabel's text from the localized string table entry at StringKey, on Start
 * and again each time the object is enabled; a key of -1 leaves the label unchanged.
 */
using UnityEngine;

public class SetString : MonoBehaviour
{
	public int StringKey = -1;

	private void Start()
	{
		if (this.StringKey != -1)
		{
			UILabel component = base.GetComponent<UILabel>();
			if (component != null && ClientMetaData.Instance.MTB_LOCAL_STRING_DIC[this.StringKey] != null)
			{
				component.text = ClientMetaData.Instance.MTB_LOCAL_STRING_DIC[this.StringKey].string_value;
			}
		}
	}

	private void OnEnable()
	{
		if (this.StringKey != -1)
		{
			UILabel component = base.GetComponent<UILabel>();
			if (component != null && ClientMetaData.Instance.MTB_LOCAL_STRING_DIC[this.StringKey] != null)
			{
				component.text = ClientMetaData.Instance.MTB_LOCAL_STRING_DIC[this.StringKey].string_value;
			}
		}
	}
}
