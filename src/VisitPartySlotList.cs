/*
 * Fills a panel that shows another player's parties, one deck per play-slot type: the stage deck,
 * then a world arena deck and three raid decks. It finds the stage deck object and a template deck
 * item named Item1 in the parent UI, and clones the template so there are four deck items.
 * Characters come from the friend manager's visit-slot array. A character lands on the hero button
 * whose 1-based position equals its play-slot value for that deck. Each filled button is recorded,
 * and the parent shows details for the first record after building and for whichever recorded
 * button is clicked later. Each deck also gets an icon, a name label and its summed power drawn as
 * digit sprites.
 */
using System.Collections.Generic;
using UnityEngine;

public class VisitPartySlotList
{
    /// <summary>
    /// Set in Create and used by OnClick to show character details, so OnClick needs Create to have
    /// run first.
    /// </summary>
    private VisitPartyInfoUI         m_pParent   = null;
    /// <summary>
    /// Holds one entry per filled hero button across all decks, appended in deck order with the
    /// stage deck first; empty or hidden buttons get no entry.
    /// </summary>
    List<VisitPartySlot>             m_pSlotList = new List<VisitPartySlot>();

    public VisitPartySlotList()
    {

    }

    public void Create(VisitPartyInfoUI pParent)
    {
        m_pParent = pParent;

        GameObject pDeckStage       = null;
        GameObject[] pDeck          = new GameObject[4];

        UIGrid pGrid = null;

        // Searches inactive children too. Deck0 is the stage deck; Item1 is the template for the
        // other decks, and its parent's UIGrid lays them out. Item1 must exist because the clone
        // loop reads pDeck[0] without a check.
        UIDragPanelContents[] pContents = pParent.GetParentUI().GetComponentsInChildren<UIDragPanelContents>(true);
        for (int i = 0; i < pContents.Length; i++)
        {
            if (pContents[i].name == "Deck0")
            {
                pDeckStage  = pContents[i].gameObject;
            }
            else if (pContents[i].name == "Item1")
            {
                pDeck[0] = pContents[i].gameObject;
                pGrid = pDeck[0].transform.parent.GetComponent<UIGrid>();
            }
        }

        // Clones Item1 three times under the same parent as Item2 to Item4; position is zeroed
        // because the grid places them in Reposition.
        for (int i = 1; i <= 3; i++)
        {
            pDeck[i] = GameObject.Instantiate(pDeck[0]) as GameObject;
            pDeck[i].transform.parent = pDeck[0].transform.parent;
            pDeck[i].transform.localPosition = Vector3.zero;
            pDeck[i].transform.localScale = Vector3.one;

            pDeck[i].name = "Item" + (i + 1);
        }

        if (pGrid != null)
            pGrid.Reposition();

        // Entries are appended as each deck is filled, so this call order decides which slot is
        // m_pSlotList[0].
        SetDeckList(pDeckStage, EPlaySlotType.EPlaySlotType_Stage);
        SetDeckList(pDeck[0], EPlaySlotType.EPlaySlotType_WorldArena);
        SetDeckList(pDeck[1], EPlaySlotType.EPlaySlotType_Raid1);
        SetDeckList(pDeck[2], EPlaySlotType.EPlaySlotType_Raid2);
        SetDeckList(pDeck[3], EPlaySlotType.EPlaySlotType_Raid3);

        // Shows the first filled slot at once; with no characters in any deck, nothing is shown.
        if(m_pSlotList.Count > 0)
            m_pParent.CreateCharacterInfo(m_pSlotList[0].m_pInfo);
    }

    public void OnClick(GameObject gs)
    {
        // Buttons of empty slots were never recorded, so clicks on them do nothing; the first
        // matching entry wins.
        for (int i = 0; i < m_pSlotList.Count; i++)
        {
            VisitPartySlot pSlot = m_pSlotList[i];
            if (pSlot.m_pButton.gameObject == gs)
            {
                m_pParent.CreateCharacterInfo(pSlot.m_pInfo);
                break;
            }
        }
    }

    /// <summary>
    /// Fills one deck object for one play-slot type: name label, hero buttons, deck icon and power
    /// digits. The power is the sum of CalcPower over the characters placed in this deck.
    /// </summary>
    private void SetDeckList(GameObject pDeck, EPlaySlotType slot)
    {
        int power = 0;

        DB_CHARACTER_DATA[] pData = JCNetworkManager.Instance.m_FriendManager.m_VisitSlot;

        UILabel[] pLabels = pDeck.GetComponentsInChildren<UILabel>(true);
        int iSlotCount = JCNetworkManager.Instance.GetSlotCount(slot);

        for (int i = 0; i < pLabels.Length; i++)
        {
            // Only the first DeckNameLabel is set. Stage has no case here, so the stage deck keeps
            // the label's existing text.
            if (pLabels[i].name == "DeckNameLabel")
            {
                if (slot == EPlaySlotType.EPlaySlotType_Arena)
                    pLabels[i].text = DataManager.Instance().GetGameText("Visit_Partyinfo_Tab1");
                else if (slot == EPlaySlotType.EPlaySlotType_WorldArena)
                    pLabels[i].text = DataManager.Instance().GetGameText("Visit_Partyinfo_Tab1");
                else if (slot == EPlaySlotType.EPlaySlotType_Raid1)
                    pLabels[i].text = DataManager.Instance().GetGameText("Visit_Partyinfo_Tab2");
                else if (slot == EPlaySlotType.EPlaySlotType_Raid2)
                    pLabels[i].text = DataManager.Instance().GetGameText("Visit_Partyinfo_Tab3");
                else if (slot == EPlaySlotType.EPlaySlotType_Raid3)
                    pLabels[i].text = DataManager.Instance().GetGameText("Visit_Partyinfo_Tab4");
                break;
            }
        }

        UIButton[] pButtons = pDeck.GetComponentsInChildren<UIButton>(true);
        for (int i = 0; i < pButtons.Length; i++)
        {
            // The button at array index i is used only if it is named HeroIcon(i+1), so the
            // buttons' order in the hierarchy must match their numbering.
            if (pButtons[i].name == "HeroIcon" + (i+1))
            {
                bool bSuccess = false;

                if (pData != null)
                {
                    for (int j = 0; j < pData.Length; j++)
                    {
                        DB_CHARACTER_DATA pInfo = pData[j];
                        // m_PlaySlot is indexed by slot type and holds the 1-based button position
                        // for that deck; if two characters claim a position, the first in the
                        // array wins.
                        if (pInfo.m_PlaySlot[(int)slot] == (i + 1))
                        {
                            VisitPartySlot pSlot = new VisitPartySlot();
                            pSlot.m_iIndex      = i + 1;
                            pSlot.m_iPlaySlot   = (int)slot;
                            pSlot.m_pButton     = pButtons[i];
                            pSlot.m_pInfo       = pInfo;
                            m_pSlotList.Add(pSlot);

                            SetInfo(pButtons[i].gameObject, pInfo);

                            power += DataManager.Instance().CalcPower(pInfo);
                            bSuccess = true;

                            break;
                        }
                    }
                }

                if (bSuccess == false)
                {
                    // Positions past the deck's slot count are hidden, and open positions within
                    // it show a blank character. Example: with a slot count of 3, an empty
                    // HeroIcon2 shows blank and an empty HeroIcon4 is hidden.
                    if (i >= iSlotCount)
                        pButtons[i].gameObject.SetActive(false);
                    else
                    {
                        DB_CHARACTER_DATA pEmpty = new DB_CHARACTER_DATA();
                        SetInfo(pButtons[i].gameObject, pEmpty);
                    }
                }
            }
        }

        // Number1 to Number6 go to indexes 0 to 5, left to right, which is the order SetPowerLabel
        // writes digits in.
        UISprite[] sprite = new UISprite[6];
        UISprite[] pSprites = pDeck.GetComponentsInChildren<UISprite>(true);
        if (pSprites != null)
        {
            for (int i = 0; i < pSprites.Length; i++)
            {

                if (pSprites[i].name == "DeckIconImg")
                {
                    if (slot == EPlaySlotType.EPlaySlotType_Stage)
                        pSprites[i].spriteName = "stageImg";
                    else if (slot == EPlaySlotType.EPlaySlotType_WorldArena)
                        pSprites[i].spriteName = "CombinearenaImg1";
                    else if (slot == EPlaySlotType.EPlaySlotType_Raid1)
                        pSprites[i].spriteName = "RaidImg1";
                    else if (slot == EPlaySlotType.EPlaySlotType_Raid2)
                        pSprites[i].spriteName = "RaidImg2";
                    else if (slot == EPlaySlotType.EPlaySlotType_Raid3)
                        pSprites[i].spriteName = "RaidImg3";
                }
                else if (pSprites[i].name == "Number1")
                     sprite[0] = pSprites[i];
                else if (pSprites[i].name == "Number2")
                    sprite[1] = pSprites[i];
                else if (pSprites[i].name == "Number3")
                    sprite[2] = pSprites[i];
                else if (pSprites[i].name == "Number4")
                    sprite[3] = pSprites[i];
                else if (pSprites[i].name == "Number5")
                    sprite[4] = pSprites[i];
                else if (pSprites[i].name == "Number6")
                    sprite[5] = pSprites[i];
            }
        }

        SetPowerLabel(sprite, power);
    }

    /// <summary>
    /// Fills one hero button from a character record. A record with m_TID 0 counts as empty: the
    /// card is hidden, the level label is blank and the frame sprite is left unchanged.
    /// </summary>
    private void SetInfo(GameObject pObj, DB_CHARACTER_DATA pData)
    {
        UITexture[] pTextures = pObj.gameObject.GetComponentsInChildren<UITexture>(true);
        UITextureInfo pITexInfo = null;

        CharacterData pCharData = DataManager.Instance().GetCharacterData(pData.m_TID);

        int[] iSumPower = new int[9];
        int[] iUseCostCount = new int[9];
        int iLv = pData.m_Level;
        int iRare = pData.m_Rare;
        int iGrade = pData.m_Grade;
        int iSkillLv = DataManager.Instance().GetSkillLevelCount(pData.m_SkillLevel, iGrade, pCharData);

        int iPower = DataManager.Instance().GetPowerValue(iSumPower, iUseCostCount, iLv, iRare, iGrade, iSkillLv);

        for (int i = 0; i < pTextures.Length; i++)
        {
            if (pTextures[i].name == "ItemCard")
            {
                if (pData.m_TID != 0 && pCharData != null)
                {
                    // The icon id is zero-padded to four digits, so id 12 gives unit/icon_0012; if
                    // no texture is found, the card is hidden.
                    pITexInfo = UIManager.Instance().GetUITex("unit/icon_" + string.Format("{0:0000}", pCharData.iIconID));
                    if (pITexInfo != null)
                        pTextures[i].SetCustomTexture(pITexInfo);
                    else
                        pTextures[i].gameObject.SetActive(false);
                }
                else
                    pTextures[i].gameObject.SetActive(false);
            }
        }

        UILabel[] pLabels = pObj.gameObject.GetComponentsInChildren<UILabel>(true);
        for (int i = 0; i < pLabels.Length; i++)
        {
            if (pLabels[i].name == "LevelLabel")
            {
                if (pData.m_TID == 0)
                    pLabels[i].text = " ";
                else
                    pLabels[i].text = DataManager.Instance().GetGameText("Word_LV") + pData.m_Level;
            }
        }

        UISprite[] pSprites = pObj.gameObject.GetComponentsInChildren<UISprite>(true);
        for (int i = 0; i < pSprites.Length; i++)
        {
            if (pSprites[i].name == "RareImg")
            {
                if (pCharData == null)
                    pSprites[i].gameObject.SetActive(false);
                else
                {
                    // The star sprite is StarSmall plus the value from GetCharRare; it is hidden
                    // only when no character data was found.
                    int irare = DataManager.Instance().GetCharRare(pData.m_TID, (int)pData.m_Rare);
                    pSprites[i].spriteName = "StarSmall" + irare;
                    pSprites[i].MakePixelPerfect();

                    pSprites[i].gameObject.SetActive(true);
                }
            }
            else if (pSprites[i].name == "BoxSprite")
            {
                // The frame sprite is picked by grade, so grade 3 gives HeroIcon3.
                if(pData.m_TID != 0)
                    pSprites[i].spriteName = "HeroIcon" + pData.m_Grade;
            }
        }
    }

    /// <summary>
    /// Draws iPower with up to six digit sprites, centred on the parent's origin, and hides the
    /// unused sprites.
    /// </summary>
    private void SetPowerLabel(UISprite[] sprites, int iPower)
    {
        int i = 0;
        int iTemp = 1;
        int cnt = 1;

        // Counts digits by raising iTemp through 1, 10, 100 and so on. Example: 4521 passes 1, 10,
        // 100 and 1000 but not 10000, so cnt is 4. Zero keeps cnt at 1, and values of a million or
        // more stop at 6, so only the lowest six digits are drawn.
        for (i = 1; i <= 6; i++)
        {
            if (iPower >= iTemp)
            {
                cnt = i;
                iTemp *= 10;
            }
            else
                break;
        }

        iTemp = 10;
        // Writes digits from the last used sprite back to the first; 4521 puts 1 in index 3, 2 in
        // index 2, 5 in index 1 and 4 in index 0. Sprite names are the digit characters.
        for (i = cnt - 1; i >= 0; i--)
        {
            sprites[i].gameObject.SetActive(true);
            sprites[i].bMakePixelPerfect = true;
            sprites[i].spriteName = (iPower % 10).ToString();
            sprites[i].transform.localPosition = new Vector3(0, 0, 0);
            sprites[i].MakePixelPerfect();

            iPower /= 10;
        }

        if (cnt > 1)
        {
            // localScale.x, set by MakePixelPerfect, serves as each sprite's width. fWidth is the
            // distance between the centres of the first and last digits, and fSum places each
            // centre just after the previous one. Example: four digits 20 wide give centres at 0,
            // 20, 40 and 60 with fWidth 60, and shifting by 30 gives -30, -10, 10 and 30.
            float fWidth = 0;
            float fSum = 0;
            for (i = 0; i < cnt; i++)
            {
                if (i == 0 || i == (cnt - 1))
                    fWidth += sprites[i].transform.localScale.x * 0.5f;
                else
                    fWidth += sprites[i].transform.localScale.x;

                if (i > 0)
                    fSum += sprites[i].transform.localScale.x * 0.5f;

                sprites[i].transform.localPosition = new Vector3(fSum, 0, 0);
                fSum += sprites[i].transform.localScale.x * 0.5f;
            }

            for (i = 0; i < cnt; i++)
            {
                sprites[i].transform.localPosition = new Vector3(sprites[i].transform.localPosition.x - (fWidth * 0.5f), 0, 0);
            }
        }

        // Hides the sprites past the digit count so that digits left from an earlier value do not
        // show.
        for (i = cnt; i < 6; i++)
        {
            sprites[i].gameObject.SetActive(false);
        }
    }
}
