/*
 * Drives a patch screen. A label and two sliders show progress, and picking a language moves a
 * checkmark onto the chosen button and asks for confirmation. On OK, the sliders are reset and the
 * language pack download coroutine starts.
 */
using UnityEngine;
using BRARITIX;

public class UI_Patch : MonoBehaviour
{
	public UISlider slider;
	public UISlider slider_sub;
	public UILabel label;
	public GameObject	LangSelectPopUp;
	public UISprite Checker;

	private string SelectedLang = string.Empty;

	void Awake()
	{

	}

	public void setLabel(string txt, int size = 50, Font fnt = null)
	{
		if (label != null) {
			if (fnt != null)
				label.trueTypeFont = fnt;
			label.text = txt;
			label.fontSize = size;
		}
	}

	public void setSlideValue1(float val)
	{
		if (slider != null) {
			// Setting a value also shows the slider, so a hidden slider appears on its first
			// update.
			slider.gameObject.SetActive(true);
			slider.value = val;
		}
	}

	public void setSlideValue2(float val)
	{
		if (slider_sub != null) {
			slider_sub.gameObject.SetActive(true);
			slider_sub.value = val;
		}
	}

	public void onClickLanguage(GameObject obj, string lang) {
		
		// While RMMgrPatch reports IsAdjustLangpack, clicks are ignored, and the checkmark and
		// stored language stay unchanged.
		if (RMMgrPatch.Instance.IsAdjustLangpack)
			return;
		Checker.transform.parent = obj.transform;
		Checker.transform.localPosition = Vector3.zero;
		SelectedLang = lang;
		MsgPopupWindow1.instance.Open2(onClickOk,onClickNo, "Selected Language will be installed. Proceed?", 2);
	}

	public void onClickOk(){
		if (slider != null) {
			slider.value = 0;
			// Each slider restarts at zero and is shifted 200 units down from its current
			// position.
			slider.transform.localPosition = new Vector3 (slider.transform.localPosition.x, slider.transform.localPosition.y - 200, slider.transform.localPosition.z);
		}
		if(slider_sub != null) {
			slider_sub.value = 0;
			slider_sub.transform.localPosition = new Vector3 (slider_sub.transform.localPosition.x, slider_sub.transform.localPosition.y - 200, slider_sub.transform.localPosition.z);
		}
		StartCoroutine(RMMgrPatch.StartDownloadLangPack(SelectedLang));
	}

	public void onClickNo()
	{
	}
}
