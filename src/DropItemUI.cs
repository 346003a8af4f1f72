/*
 * Shows the icons of items that drop from treasure boxes, places them on screen and settles them
 * when they are collected. Create finds a hidden "DropItemIcon" template under the parent and
 * fills a fixed pool of GameTreasureBox_Item records. SetTresureBox_Item clones the template at
 * the box's screen point, layers its widgets and hands the record to an Eff_TreasureBox2D
 * component. DelTresureBox_Item reports the pickup to GameUI and ContinueUI and destroys the icon.
 * Update recomputes the centre, left and right drop points each frame. Create must run first,
 * because the template and the pool are only set there.
 */
using UnityEngine;

public class DropItemUI : UIBase
{
    public static int TREASUREBOXMAXCNT = 100;

    protected GameObject m_pDropItemIcon;
    /// <summary>
    /// Slots start as null and are only filled in Create when the template is found, so without a
    /// template SetTresureBox_Item skips every slot and spawns nothing.
    /// </summary>
    protected GameTreasureBox_Item[] m_arrTresureBoxItemEff = new GameTreasureBox_Item[TREASUREBOXMAXCNT];
    /// <summary>
    /// Counts the icons made since Create and sets each icon's depth base as (count + 1) * 10, so
    /// later icons draw above earlier ones.
    /// </summary>
    protected int m_nMakeIdx;

    public Camera m_pMainCamera;
    public GameUI m_pGameUI;
    public GameScene m_pGameScene;

    public Vector3 m_vCenterPostion;

    public Vector3 m_vMinPostion;
    public Vector3 m_vMaxPostion;

    //----------------------------------------------------------------------------------------------------
    public override void Create()
    {
        base.Create();
        // With no parent, the template and the pool are never set up.
        if (m_pParent == null)
            return;

        m_nMakeIdx = 0;

        // Passing true includes inactive children, so the hidden template is still found.
        Transform[] arrComp = m_pParent.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < arrComp.Length; ++i)
        {
            switch (arrComp[i].name)
            {
                case "DropItemIcon":
                    m_pDropItemIcon = arrComp[i].gameObject;
                    break;
            }
        }
        if(m_pDropItemIcon != null)
        {
            // The template stays hidden and clones copy its active state.
            m_pDropItemIcon.SetActive(false);
            for (int i = 0; i < TREASUREBOXMAXCNT; i++)
            {
                m_arrTresureBoxItemEff[i] = new GameTreasureBox_Item();
                m_arrTresureBoxItemEff[i].bUse = false;

            }
        }
    }
    private void Start()
    {
    }   

    public override bool Update()
    {
        base.Update();

        SettingTreasureDropPostion();

        return true;
    }

    public void DelTresureBox_Item(GameTreasureBox_Item pGameTBox)
    {
        // When the collected item is the replay's selected item, the GetItemCheak marker is shown.
        if (UIManager.Instance().m_pReplayInfo.iSelItem == pGameTBox.nItemIdx)
        {
            m_pGameUI.m_pGetItemCheak.SetActive(true); // »óÀÚ¿¡¼­ Æø Å¸È÷¸éÀÌÄÉÀÌÆ®
        }
        ContinueUI pCountinueUI = UIManager.Instance().GetUI("ContinueUI") as ContinueUI;
        if (pCountinueUI != null)
        {
            if (UIManager.Instance().m_pReplayInfo.iSelItem == pGameTBox.nItemIdx)
            {
                pCountinueUI.AddNowContinueAttribute(EContinueAttribute.GetItemCount, pGameTBox.nItemCnt);
            }
            // Any item that has equip data adds its count to the BagFull attribute, whether or not
            // it is the selected item.
            if (DataManager.Instance().GetItemEquipData(pGameTBox.nItemIdx) != null)
            {
                pCountinueUI.AddNowContinueAttribute(EContinueAttribute.BagFull, pGameTBox.nItemCnt);
            }
        }

        // Item id 2004 adds its count to in-game gold, while every other id goes to AddInGameItem,
        // which takes no count.
        if (pGameTBox.nItemIdx == 2004)
             m_pGameUI.AddInGameGold(pGameTBox.nItemCnt);
        else
            m_pGameUI.AddInGameItem();

        // Only the icon objects are destroyed here, and the pool record's fields are left as they
        // are.
        Destroy(pGameTBox.pItemSprite);
        Destroy(pGameTBox.pItemObj);        
    }

    public void SetTresureBox_Item(GameObject pTreasureBox, int nItemId, int nItemCnt)
    {
        if (pTreasureBox == null)
            return;

        Vector3 vBoxPos = pTreasureBox.transform.position;
        // The box's world position is converted through the main camera and later used as the
        // icon's localPosition.
        Vector3 vOutPos = D2DPoint(m_pMainCamera, vBoxPos);

        ItemBase pItemData = DataManager.Instance().GetItemData(nItemId);
        // An unknown item id spawns nothing and leaves m_nMakeIdx unchanged.
        if (pItemData == null)
            return;

        Eff_TreasureBox2D pBoxEffect = null;

        // For example, the first icon (m_nMakeIdx 0) uses depths 10 to 14 and the second uses 20
        // to 24.
        int iStartDepth = (m_nMakeIdx + 1) * 10;

        // Takes the first slot that is not null and not in use, then stops at the break below, so
        // each call makes at most one icon.
        for(int i = 0; i < TREASUREBOXMAXCNT; ++i)
        {
            if (m_arrTresureBoxItemEff[i] == null)
                continue;

            if (m_arrTresureBoxItemEff[i].bUse == true)
                continue;

            GameObject pItemObj = (GameObject)Instantiate(m_pDropItemIcon);
            if (pItemObj == null)
                continue;

            // The clone is parented next to the template so that the converted point is read in
            // the same local space.
            pItemObj.transform.parent = m_pDropItemIcon.transform.parent;
            pItemObj.transform.name = "TreasureBox_Item_" + (i + 1);

            SetShopItemInfo(pItemObj, pItemData, nItemCnt);
            Transform[] arrComp = pItemObj.gameObject.GetComponentsInChildren<Transform>(true);
            for (int j = 0; j < arrComp.Length; ++j)
            {
                switch (arrComp[j].name)
                {
                    case "BoxSprite":
                        // Depth order from back to front: Back, then DropItemTexture/ItemCard,
                        // then BoxSprite, then Sprite, then QuantityLabel.
                        arrComp[j].GetComponent<UISprite>().depth = iStartDepth + 2;
                        break;
					case "DropItemTexture":
						arrComp[j].GetComponent<UITexture>().depth = iStartDepth + 1;
						break;
					case "Back":
                        arrComp[j].GetComponent<UISprite>().depth = iStartDepth;
                        break;
					case "Sprite":
						arrComp[j].GetComponent<UISprite>().depth = iStartDepth + 3;
						break;
					case "QuantityLabel":

                        // A count of 1 leaves the label as the template has it. Larger counts show
                        // a bare number for id 2004 and an "x" prefix otherwise, so 5 becomes
                        // "x5".
                        if (nItemCnt > 1)
                        {
                            if (pItemData.iID == 2004)
                            {
                                arrComp[j].GetComponent<UILabel>().text = string.Empty + nItemCnt;
                            }
                            else
                            {
                                arrComp[j].GetComponent<UILabel>().text = "x" + nItemCnt;
                            }


                            arrComp[j].gameObject.SetActive(true);
                        }
						// The label depth is set even when the count label stays hidden.
						arrComp[j].GetComponent<UILabel>().depth = iStartDepth + 4;
                        break;
                    case "ItemCard":
                        arrComp[j].GetComponent<UITexture>().depth = iStartDepth + 1;
                        break;

                }
            }
            m_arrTresureBoxItemEff[i].pItemObj = pItemObj;
            m_arrTresureBoxItemEff[i].pPanel = pItemObj.GetComponent<UIPanel>();

            int iTem = UIManager.Instance().m_pReplayInfo.iSelItem;

            // The "GetItem" child is turned on only for the replay's selected item.
            if (iTem == nItemId)
            {
                Transform[] arrComp2= pItemObj.gameObject.GetComponentsInChildren<Transform>(true);
                for (int j = 0; j < arrComp2.Length; ++j)
                {
                    if (arrComp2[j].name == "GetItem")
                    {
                        arrComp2[j].gameObject.SetActive(true);
                    }
                }
            }

            // Æ®·¹ÀúºÎÅÍ ¾ÆÀÌÅÛ °¡Á®¿À±â.
            // »óÀÚ ÇÑ¹ø ´Ý°ÅÀÎ ¼öµµ ÀÖÀ¸¸ç ->Á¤È®È÷´Â ¸ðÀÎ´Ù
            m_arrTresureBoxItemEff[i].pItemObj.transform.localPosition = new Vector3(vOutPos.x, vOutPos.y, vOutPos.z);
            m_arrTresureBoxItemEff[i].pItemObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            // The effect component is added only once per object.
            if (m_arrTresureBoxItemEff[i].pItemObj.GetComponent<Eff_TreasureBox2D>() == null)
            {
                m_arrTresureBoxItemEff[i].pItemObj.AddComponent<Eff_TreasureBox2D>();
            }
            pBoxEffect = m_arrTresureBoxItemEff[i].pItemObj.GetComponent<Eff_TreasureBox2D>();

            // nItemIdx and nItemCnt are written to the record after this call, so the effect
            // receives them through its parameters.
            pBoxEffect.SetActive(m_arrTresureBoxItemEff[i], nItemId, nItemCnt);

            m_arrTresureBoxItemEff[i].nItemIdx = nItemId;
            m_arrTresureBoxItemEff[i].nItemCnt = nItemCnt;

            m_nMakeIdx++;
            break;
        }       
    }

    public void SetShopItemInfo(GameObject pItemObj, ItemBase pData, int nItemCnt)
    {
        SetIconUI(pData, pItemObj, 0, 0, 0, nItemCnt, 1);
    }
    
    public void SettingTreasureDropPostion()
    {
        // With no scene camera, the drop points keep their previous values.
        if (m_pGameScene.m_pMainCamera == null)
            return;

        // While the summon screen object carries an Animation component, the points are not
        // updated.
        if (m_pGameScene.m_pSummonScreenObj != null)
        {
            if (m_pGameScene.m_pSummonScreenObj.GetComponent<Animation>() != null)
            {
                return;
            }
        }

        // All three points sit 160 pixels up the screen. The centre uses half of Screen.width
        // (1280 gives 640), and the edges are 30 pixels inside ScreenStartX and ScreenWidth.
        m_vCenterPostion = m_pGameScene.ScreenToWorld(m_pGameScene.m_pMainCamera,new Vector3(Screen.width / 2, 160.0F, 0.0f), true);

        m_vMinPostion = m_pGameScene.ScreenToWorld(m_pGameScene.m_pMainCamera,
                                                                    new Vector3(DataManager.ScreenStartX + 30.0f, 160.0F, 0.0f), true);

        m_vMaxPostion = m_pGameScene.ScreenToWorld(m_pGameScene.m_pMainCamera,
                                                                    new Vector3(DataManager.ScreenWidth - 30.0f, 160.0F, 0.0f), true);
    }
}
