/*
 * Shows an obtained-item popup that closes itself after m_fAutoCloseDelay seconds. SetPopup stores
 * the callbacks and calls ActivateMine, and OnEnable starts the auto-close timer. SetInfo, the
 * ITsPopupInputInterface entry point, fills the titles and loads the item image through the
 * AssetLoader into this popup's own material copy. OnDisable clears the image, releases the
 * loader's assets and cancels the timer.
 */
using UnityEngine;

public class TsUIOutGamePopupManager_GetItem : TsUIOutGamePopupManager_Base, ITsPopupInputInterface<TsUtil.ItemData>
{
    public float m_fAutoCloseDelay = 2.0f;

    // 타이틀
    public UILabel m_labelTitle;
    public UILabel m_labelTitle2;

    // 설명
    public UILabel m_labelDescription;
    /// <summary>
    /// The image is shown through this texture's material mainTexture, not through the widget's own
    /// texture.
    /// </summary>
    public UITexture m_texture;

    /// <summary>
    /// Owns the assets loaded for this popup. They are released on every disable.
    /// </summary>
    AssetLoader m_assetLoader = new AssetLoader();

    void OnEnable()
    {

        Initialize();
    }

    void OnDisable()
    {
        // Clears the material's texture before the loader releases its assets, so the material
        // does not keep pointing at a released texture.
        m_texture.material.mainTexture = null;
        m_assetLoader.ReleaseForceAll();

        CancelInvoke("OnUIEventCancel");
    }



    /// <summary>
    /// Only PATTERN items are handled. For any other type, the labels and image keep whatever they
    /// showed before.
    /// </summary>
    public void SetInfo(TsUtil.ItemData info)
    {
        //static 로 짝꿍되는 material 사용하면 getconfig할 때 마다 껌뻑껌뻑 이슈 있음.

        if (this.m_texture.material.name != "material_instance") {
            Material instanceMaterial = new Material(this.m_texture.material);
            instanceMaterial.name = "material_instance";
            this.m_texture.material = instanceMaterial;
        }


        switch (info.m_type)
        {
            case TsUtil.eTypeItem.PATTERN:
                {
                    // Without music data for this index nothing changes. The title is set only
                    // when info data also exists, but the image loads either way.
                    MusicData musicData = TsUtil.GetMusicData((int)info.m_index);
                    if (musicData != null)
                    {
                        MusicInfoData musicInfoData = TsUtil.GetMusicInfoData((int)info.m_index);
                        if (musicInfoData != null)
                            SetTitle(musicInfoData.strMusicTitle, TsUtil.GetAssetItemName(info.m_type));


                        // SetTexture receives the loaded texture when the async load finishes.
                        m_assetLoader.ResoruceLoadAssetName(AssetLoader.AssetBundleType.Music_IMG, musicData.strCDNPath, SetTexture, SGT.Global.ResourceLoadType);
                    }
                    break;
                }

        }

    }

    void SetTexture(string str, Texture texture)
    {
        this.m_texture.material.mainTexture = texture;

    }

    private void Initialize()
    {
        CancelInvoke("OnUIEventCancel");
        Invoke("OnUIEventCancel", m_fAutoCloseDelay);
    }


    public override void SetPopup(System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
        ActivateMine(false);

        m_onOK = _onOK;
        m_onCancel = _onCancel;
        m_onExtend_1 = _onExtend_1;


        ActivateMine(true);
    }

    private void SetTitle(string strTitle, string strTitle2)
    {
        // A null second title skips both labels. m_labelTitle2 itself is not checked for null.
        if (null == m_labelTitle || null == strTitle2)
        {
            return;
        }

            m_labelTitle.text = string.Format("{0}", strTitle);
            m_labelTitle2.text = string.Format("{0}", strTitle2);
        }

    private void SetDescription(string _strDescription)
    {
        Debug.Assert(null != m_labelDescription);

        m_labelDescription.text = string.Format("{0}", _strDescription);
    }
}
