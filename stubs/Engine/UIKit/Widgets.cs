// Stand-in for the game's UI kit: widgets (labels, sprites, atlases, panels). Nothing is drawn; each keeps its state.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	[SerializeField]
	Color mColor = Color.white;

	[SerializeField]
	int mWidth = 100;

	[SerializeField]
	int mHeight = 100;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public override float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public int width
	{
		get { return mWidth; }
		set { mWidth = value; }
	}

	public int height
	{
		get { return mHeight; }
		set { mHeight = value; }
	}

	// Sizes the widget to its art; with no art here the size stays.
	public virtual void MakePixelPerfect()
	{
	}
}

public class UILabel : UIWidget
{
	[SerializeField]
	string mText = "";

	public Font trueTypeFont;

	public int fontSize = 16;

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}
}

[System.Serializable]
public class UISpriteData
{
	public string name = "Sprite";
}

public class UIAtlas : MonoBehaviour
{
	static UIAtlas s_Blank;

	public List<UISpriteData> spriteList = new List<UISpriteData>();

	// The atlas a sprite has when the scene gave it none: blank, like other missing art.
	internal static UIAtlas Blank
	{
		get
		{
			if (s_Blank == null)
				s_Blank = new GameObject("Atlas", true).AddComponent<UIAtlas>();
			return s_Blank;
		}
	}
}

public class UISprite : UIWidget
{
	[SerializeField]
	UIAtlas mAtlas;

	[SerializeField]
	string mSpriteName = "";

	[SerializeField]
	float mFillAmount = 1f;

	public UIAtlas atlas
	{
		get
		{
			if (mAtlas == null)
				mAtlas = UIAtlas.Blank;
			return mAtlas;
		}
		set { mAtlas = value; }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value ?? ""; }
	}

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}

public class UIPanel : UIRect
{
	[SerializeField]
	float mAlpha = 1f;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}
}
