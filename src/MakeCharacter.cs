/*
 * Shows one character model under this object and sets the texture of its name plate.
 * MakeCharacterModel replaces the model and then calls SetNameColor. OnEnable applies the texture
 * again whenever the object is re-enabled.
 */
using UnityEngine;

public class MakeCharacter : MonoBehaviour {
    /// <summary>
    /// Stays -1 until a model is built. SetNameColor and OnEnable both do nothing while it is -1.
    /// </summary>
    public int CurChracterIdx = -1;

    public void MakeCharacterModel(int idx)
    {
        // Asking for the model already shown does nothing.
        if(CurChracterIdx.Equals(idx))
        {
            return;
        }

        // A missing model is reported to the server and the current model is kept.
        if(SceneMgr.instance.Models[idx] == null)
        {
            //로딩버그레포트
            NetManager.Instance.netproto.LoadingBugReq();
            return;
        }

        // This is set before SetNameColor runs, because that method reads it to choose the
        // texture.
        CurChracterIdx = idx;

        // Children named "Shadow" are kept. The other children visited here are destroyed
        // immediately so the new model does not sit beside the old one.
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            if (!gameObject.transform.GetChild(i).name.Equals("Shadow"))
            {
                DestroyImmediate(gameObject.transform.GetChild(i).gameObject);
            }
        }

        GameObject obj = (GameObject)Instantiate(SceneMgr.instance.Models[idx]);

        obj.transform.parent = gameObject.transform;
        obj.transform.localScale = new Vector3(1f, 1f, 1f);
        obj.transform.localPosition = new Vector3(0f, 0f, 0f);
        obj.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        obj.name = idx.ToString();
        SetNameColor();
        CharacterUtil.ChangeLayersRecursively(gameObject.transform, "Default");
    }

    public void SetNameColor()
    {
        if (CurChracterIdx == -1)
        {
            return;
        }

        // Every transform in the hierarchy is searched, because the "name" plate can be nested
        // anywhere inside the model.
        Transform[] ts = GetComponentsInChildren<Transform>();

        for (int i = 0; i < ts.Length; i++)
        {
            if (ts[i].name.Equals("name"))
            {
                MeshRenderer meshRenderer = ts[i].gameObject.GetComponent<MeshRenderer>();

                if (meshRenderer != null)
                {
                    // The name plate textures come in four per character. The base slot is
                    // CurChracterIdx * 4, and the title scene and unowned costumes always use that
                    // slot.
                    int idx = CurChracterIdx * 4;
                    int idx2 = idx;

                    if (SceneMgr.instance.CurrentScene.Equals(eScene.Title3D))
                    {
                        idx2 = CurChracterIdx * 4;
                    }
                    else
                    {
                        if (CharacterUtil.CheckMineCostume(CurChracterIdx))
                        {
                            // For an owned costume, nametag_grade picks a slot within the
                            // character's four. For index 3 at grade 2, the slot is 12 + 1 = 13,
                            // and grade 1 gives the base slot 12.
                            idx2 = idx + (CharacterUtil.GetCharacterInfo(CurChracterIdx).nametag_grade - 1);
                        }
                        else
                        {
                            idx2 = CurChracterIdx * 4;
                        }
                    }

                    meshRenderer.material.mainTexture = SceneMgr.instance.GetComponent<NamePlateTexture>().m_NamePlateTexture[idx2];
                }
            }
        }
    }

    /// <summary>
    /// The texture is applied again on enable, since the scene or ownership may have changed while
    /// the object was inactive.
    /// </summary>
    void OnEnable()
    {
        if (CurChracterIdx == -1)
        {
            return;
        }

        SetNameColor();
    }
}
