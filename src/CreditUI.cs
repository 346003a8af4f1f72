/*
 * Scrolling credits screen. Create finds the hidden template label CreditLabel and the panel
 * CreditPanel, then reads the text resource ui/common/newcredit line by line. DATA_TIME lines set
 * the timings, DATA_COLOR lines add named colors, and each DATA_TEXT line clones the template into
 * a label stacked lower down. Color lines must come before text lines that name them, because
 * ReadWord looks colors up while parsing. Update waits, scrolls the panel up until the last word
 * has passed, waits again and closes; a click opens a confirmation popup that can close it early.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class CreditUI : UIBase
{
    /// <summary>
    /// Template cloned once for each credit line.
    /// </summary>
    UILabel m_pOriginLabel = null;
    UIPanel m_pCreditPanel;
    /// <summary>
    /// Number of words added; AddWord increments it first, so clones are named WORD1, WORD2 and so
    /// on.
    /// </summary>
    int m_iWordCount = 0;
    /// <summary>
    /// Largest y + size among all words; Update uses it to decide when scrolling has ended.
    /// </summary>
    int m_iLastPosition = 0;
    float m_fBeginScrollEndTime;    //텍스트 스크롤 끝났을 시 시작시간 체크
    float m_fBeginScrollStartTime;  //텍스트 스크롤 시작 시간 체크
    float m_fCloseWaitTime;         //크레딧 강제종료
    float m_fStatWaitTime;          //크레딧 강제 시작
    bool m_bClosePopup = false;     //팝업이 나왔을 경우 팝업을 끄기 위한 체크
    bool m_bMouseDown = false;      //마우스 다운이 눌러진 후 올라와야 판단 하기 위함

    private float m_YPoint = 0f;
    /// <summary>
    /// Color key to color, filled by ReadColor; Dictionary.Add throws if the same key appears
    /// twice.
    /// </summary>
    Dictionary<string, Color> m_pCreditColor  = new Dictionary<string, Color>();
    /// <summary>
    /// Scroll speed in panel units per second; defaults to 30 unless DATA_TIME sets it.
    /// </summary>
    private float m_fScrollTime = 30f;

    /// <summary>
    /// One record per word, kept so ReadWord can read the previous word's size for spacing.
    /// </summary>
    List<WordLode> m_lstWord = new List<WordLode>();

    public CreditUI()
    {
    }

    public override void Create()
    {
        base.Create();
        // Without the true argument only active labels are returned, so CreditLabel must be active
        // when Create runs; it is hidden right after being found.
        UILabel[] pLabels = m_pParent.GetComponentsInChildren<UILabel>();

        int i = 0;

        for (i = 0; i < pLabels.Length; i++)
        {
            if (pLabels[i].name == "CreditLabel")
            {
                m_pOriginLabel = pLabels[i];
                m_pOriginLabel.gameObject.SetActive(false);
            }
        }

        UIPanel[] pSprites = m_pParent.GetComponentsInChildren<UIPanel>();

        for (i = 0; i < pSprites.Length; ++i)
        {
            if (pSprites[i].name == "CreditPanel")
            {
                m_pCreditPanel = pSprites[i];
            }
        }

        ReadCreditFile();
    }

    public void ReadCreditFile()
    {
        m_YPoint = 0f;
        TextAsset pTextAsset = null;
        pTextAsset = Resources.Load("ui/common/newcredit", typeof(TextAsset)) as TextAsset;

        if (pTextAsset == null)
        {
            return;
        }

        // Splitting on both \n and \r leaves empty entries between CRLF pairs; their first field
        // is empty and matches no tag, so they are ignored.
        string[] node = pTextAsset.text.Split(new char[] { '\n', '\r' });
        string[] part;

        for (int i = 0; i < node.Length; ++i)
        {
            part = node[i].Split(new char[] { '\t' });
            switch(part[0])
            {
            case "DATA_TIME" :
                    ReadConfig(part);
                break;
            case "DATA_COLOR":
                    ReadColor(part);
                break;
            case "DATA_TEXT":
                    ReadWord(part);
                break;
            }
        }
    }

    /// <summary>
    /// Fields are counted by position among non-empty entries only, so extra tabs do not shift
    /// them. Field 0 is the tag, then come the scroll speed, the close wait and the start wait. For
    /// example, DATA_TIME, 40, 2, 1 gives speed 40, close wait 2 and start wait 1. A field that
    /// fails to parse falls back to 30, 1 or 1, and a missing field leaves the value unchanged.
    /// </summary>
    public void ReadConfig(String[] pNodeText)
    {
        if (pNodeText == null)
        {
            return;
        }
        string pText;
        int index = 0;

        int index2 = 0;
        for (index = 0; index < pNodeText.Length; index++)
        {
            pText = pNodeText[index];

            if (!string.IsNullOrEmpty(pText))
            {
                switch (index2)
                {
                case 1:
                    if (!float.TryParse(pText, out m_fScrollTime))
                    {
                        m_fScrollTime = 30;
                    }
                    break;
                case 2:
                    if (!float.TryParse(pText, out m_fCloseWaitTime))
                    {
                        m_fCloseWaitTime = 1;
                    }
                    break;
                case 3:
                    if (!float.TryParse(pText, out m_fStatWaitTime))
                    {
                        m_fStatWaitTime = 1;
                    }
                    break;
                }
                index2++;
            }
        }
    }

    /// <summary>
    /// Reads key, red, green, blue and alpha as 0 to 255 values and divides each by 255; for
    /// example, 255, 128, 0, 255 gives about (1, 0.502, 0, 1). A missing alpha stays 0, which is
    /// fully transparent, and a line without a key adds nothing.
    /// </summary>
    public void ReadColor(String[] pNodeText)
    {
        if (pNodeText == null)
        {
            return;
        }
        string pColorKey = string.Empty;
        string pText = string.Empty;
        float fAlpa= 0f;
        float fRed = 0f;
        float fGreen = 0f;
        float fBlue = 0f;

        int index = 0;
        int index2 =0;
        for (index = 0; index < pNodeText.Length; index++)
        {
            pText = pNodeText[index];
            if (!string.IsNullOrEmpty(pText))
            {
                switch (index2) { 
                case 1:
                    pColorKey = pText;
                    break;
                case 2:
                    if (!float.TryParse(pText, out fRed))
                        fRed = 0;
                    break;
                case 3:
                    if (!float.TryParse(pText, out fGreen))
                        fGreen = 0;
                    break;
                case 4:
                    if (!float.TryParse(pText, out fBlue))
                        fBlue = 0;
                    break;
                case 5:
                    if (!float.TryParse(pText, out fAlpa))
                        fAlpa = 0;
                    break;
                }
                index2++;
            }
        }
        if (!string.IsNullOrEmpty(pColorKey))
        {
            m_pCreditColor.Add(pColorKey, new Color((fRed / 255f), (fGreen / 255f), (fBlue / 255f), (fAlpa / 255f)));
        }
    }

    /// <summary>
    /// Reads font, size, color key and text. The font is clamped to 1 to 3 with a default of 2, and
    /// an unknown color key gives white. Every word is centered at x 640.
    /// </summary>
    public void ReadWord(String[] pNodeText)
    {
        if (pNodeText == null)
        {
            return;
        }
        string pText = string.Empty;
        int iFont = 2;
        int iSize = 0;
        Color cColor = Color.white;
        string sName = string.Empty;

        int x = 640;
        int y = 0;
        string sort = "C";

        int index = 0;
        int index2 = 0;
        for (index = 0; index < pNodeText.Length; index++)
        {
            pText = pNodeText[index];
            if (!string.IsNullOrEmpty(pText))
            {
                switch (index2)
                {
                case 1:
                    if (!int.TryParse(pText, out iFont))
                        iFont = 2;
                    if (iFont >= 3)
                        iFont = 3;
                    if (iFont < 1)
                        iFont = 1;
                    break;
                case 2:
                    // int.TryParse sets iSize to 0 on failure, so a bad size reads as 0.
                    if (!int.TryParse(pText, out iSize))
                    { }
                    break;
                case 3:
                    if (!m_pCreditColor.TryGetValue(pText, out cColor))
                    {
                        cColor = Color.white;
                    }
                    break;
                case 4:
                    sName = pText;
                    break;
                }
                index2++;
            }
        }
       
        switch (m_iWordCount)
        {
        case 0:
                m_YPoint += 90;
            break;
        case 1:
                m_YPoint += 90;
            break;
        default:
                // The first two words each move down by 90. Later words move by 7/9 of the
                // previous size plus 7/9 of their own size, or plus 60 when their size is 0. With
                // integer math, a previous size of 36 and a size of 27 give 28 + 21 = 49, and a
                // size of 0 gives 28 + 60 = 88.
                m_YPoint += ((m_lstWord[m_iWordCount - 1].iSize * 7) / 9) + (iSize == 0 ? 60 : ((iSize * 7) / 9));
            break;
        }
        y = (int)m_YPoint;

        AddWord(x, y, iSize, iFont, cColor, sName, sort);
    }

    /// <summary>
    /// Records the word, clones the template, sets pivot and font from sort and iFont, parents the
    /// clone beside the template, and places and scales it. The label's scale equals iSize, so a
    /// size of 0 gives a zero scale.
    /// </summary>
    public void AddWord(int x, int y, int iSize, int iFont, Color color, string Text, string sort)
    {
        m_iWordCount++;

        m_lstWord.Add(new WordLode(x, y, iSize, iFont, color, Text, sort));
        GameObject pWord = (GameObject)GameObject.Instantiate(m_pOriginLabel.gameObject);


        if (pWord == null)
        {
            return;
        }

        pWord.name = "WORD" + m_iWordCount;
        UILabel pLabelWord = pWord.GetComponent<UILabel>();

        if (pLabelWord == null)
        {
            return;
        }

        if (sort == "L")
        {
            pLabelWord.pivot = UIWidget.Pivot.Left;
        }
        else if(sort =="C")
        {
            pLabelWord.pivot = UIWidget.Pivot.Center;
        }
        else if(sort =="R")
        {
            pLabelWord.pivot = UIWidget.Pivot.Right;
        }

        if (iFont == 1)
        {
            pLabelWord.eRefType = UILabel.eFontRefType.SmallFont;
        }
        else if (iFont == 2)
        {
            pLabelWord.eRefType = UILabel.eFontRefType.MediumFont;
        }
        else if (iFont == 3)
        {
            pLabelWord.eRefType = UILabel.eFontRefType.LargeFont;
        }


        pLabelWord.text = Text;
        pLabelWord.color = color;
        pLabelWord.gameObject.SetActive(true);
        pLabelWord.gameObject.transform.parent = m_pOriginLabel.gameObject.transform.parent;
        // y is negated so each later word sits lower inside the panel that scrolls upward.
        pLabelWord.transform.localPosition = new Vector3(x, -y, 0);
        pLabelWord.transform.localScale = new Vector3(iSize, iSize, 1);


        // Tracks the lowest word edge as the end point for scrolling.
        if (m_iLastPosition < (y + iSize))
        {
            m_iLastPosition = (y + iSize);
        }
    }

    public override void Release()
    {
    }

    public override bool Update()
    {
        // A press is recorded only while no PopupUI is open; a release after such a press opens
        // the close prompt and sets m_bClosePopup so CloseUI also removes it.
        if(Input.GetKeyDown(KeyCode.Mouse0)
           && UIManager.Instance().GetUI("PopupUI") == null)
        {
            m_bMouseDown = true;
        }

        if (Input.GetKeyUp(KeyCode.Mouse0))
        {
            if (m_bMouseDown)
            {
                m_bClosePopup = true;
                UIManager.Instance().OpenPopup(new PopupCallBack(EndCreditFunc), null, DataManager.Instance().GetGameText("RequireCloseCredit"), ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel, 0, 0, string.Empty);
            }
            m_bMouseDown = false;
        }
        //텍스트 스크롤 시작 시간(초)
        if (m_fBeginScrollStartTime < m_fStatWaitTime)
        {
            m_fBeginScrollStartTime += Time.deltaTime;
            return true;
        }

        // The per-frame step is speed times frame time; for example, 30 * 0.0167 is about 0.5
        // units.
        float Y = (m_fScrollTime) * Time.deltaTime;
        float PosY =  m_pCreditPanel.transform.localPosition.y;

        // Scrolling ends once the panel's y exceeds m_iLastPosition - 670; for a last position of
        // 2000, that is past 1330. After that, only the close-wait timer runs.
        if (PosY > (m_iLastPosition - 670))
        {
            //텍스트 스크롤이 끝나고 창닫을 시간까지 카운트해서 닫음
            m_fBeginScrollEndTime +=  Time.deltaTime;
            if (m_fBeginScrollEndTime > m_fCloseWaitTime)
            {
                CloseUI();
                return false;
            }
            return true;
        }

        if (m_pCreditPanel != null)
            m_pCreditPanel.transform.localPosition = new Vector3(m_pCreditPanel.transform.localPosition.x,
                                                                m_pCreditPanel.transform.localPosition.y + Y ,
                                                                m_pCreditPanel.transform.localPosition.z);
        return true;
    }

    public override void OnPress(GameObject gs)
    {
    }

    public override void OnMouseOut(GameObject gs)
    {
    }

    public override void OnRelease(GameObject gs)
    {
    }

    /// <summary>
    /// If the close prompt is still open, it is removed together with the credits.
    /// </summary>
    public override bool CloseUI()
    {
        UIManager.Instance().RemoveUI("CreditUI");
        if (m_bClosePopup)
        {
            UIManager.Instance().RemoveUI("PopupUI");
        }
        return base.CloseUI();
    }

    public override void OnClick(GameObject gs)
    {
    }

    /// <summary>
    /// The popup has already been answered, so the flag is cleared; OK closes the credits and
    /// Cancel lets scrolling continue.
    /// </summary>
    public void EndCreditFunc(bool bOK)
    {
        m_bClosePopup = false;
        if (bOK)
        {
            CloseUI();
        }
    }

    /// <summary>
    /// Placement record for one credit word; only iSize is read back, by ReadWord when spacing the
    /// next word.
    /// </summary>
    class WordLode
    {
        public int x;
        public int y;
        public int iSize;
        public int iFont;
        public Color color;
        public string Text;
        public string sort;

        public WordLode(int x, int y, int iSize, int iFont, Color color, string Text, string sort)
        {
            this.x = x;
            this.y = y;
            this.iSize = iSize;
            this.iFont = iFont;
            this.color = color;
            this.Text = Text;
            this.sort = sort;
        }
    }
}
