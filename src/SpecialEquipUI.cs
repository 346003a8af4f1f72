/*
 * Shows a list of item IDs one at a time on the ItemButton1 icon, with a summon effect, moving on
 * at each mouse button release. UnitIDSetting with an array stores the list and shows the first
 * entry. Next shows the rest and removes the UI after the last one. Release clears flags on the
 * gotcha result and accept-all UIs and destroys the effect.
 */
using System;
using UnityEngine;

public class SpecialEquipUI : UIBase
{
    private int m_nItemID;

    private Transform m_pPanel;

    private UI2DEffect m_pEffectA;

    /// <summary>
    /// Null until UnitIDSetting(int[]) is called with a non-empty array.
    /// </summary>
    private int[] m_nItemIDList;

    /// <summary>
    /// Index into m_nItemIDList of the entry now on screen.
    /// </summary>
    private int m_nSelectID;

    public override void Create()
    {
        base.Create();
        Transform[] componentsInChildren = m_pParent.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            switch (componentsInChildren[i].name)
            {
                case "ItemButton1":
                    m_pPanel = componentsInChildren[i].transform.parent;
                    break;
                case "HeroFx":
                    componentsInChildren[i].gameObject.SetActive(true);
                    // Only the z position of HeroFx changes, to 1000.
                    componentsInChildren[i].transform.localPosition = new Vector3(componentsInChildren[i].transform.localPosition.x, componentsInChildren[i].transform.localPosition.y, 1000f);
                    break;
            }
        }
        m_pEffectA = UIManager.Instance().Create2DEffect("FxSpecialEquipSummon", true);
        if (m_pEffectA != null)
        {
            // Placed relative to ItemButton1's parent, offset by 640 and 80 through the UIManager
            // conversions.
            UIManager.Instance().SetUI2DEffectPos(m_pEffectA, new Vector3(m_pPanel.transform.position.x + UIManager.Get2DEffectPosX(640), m_pPanel.transform.position.y + UIManager.Get2DEffectPosY(80), 1f));
        }
    }

    public override bool Update()
    {
        // Button 0 release. On that frame it returns false, and base.Update is never called.
        if (Input.GetMouseButtonUp(0))
        {
            Next();
            return false;
        }
        return true;
    }

    /// <summary>
    /// Example: with three IDs, the first release shows index 1 and the second shows index 2. The
    /// third reaches 3 and removes the UI. With no list, the first release removes it.
    /// </summary>
    public void Next()
    {
        m_nSelectID++;
        if (m_nItemIDList == null || m_nItemIDList.Length <= m_nSelectID)
        {
            UIManager.Instance().RemoveUI("SpecialEquipUI");
        }
        else
        {
            UnitIDSetting(m_nItemIDList[m_nSelectID]);
        }
    }

    public override void Release()
    {
        GotchaResultUI gotchaResultUI = (GotchaResultUI)UIManager.Instance().GetUI("GotchaResultUI");
        if (gotchaResultUI != null)
        {
            gotchaResultUI.m_bUpdateStop = false;
        }
        AcceptAllUI acceptAllUI = (AcceptAllUI)UIManager.Instance().GetUI("AcceptAllUI");
        if (acceptAllUI != null)
        {
            acceptAllUI.m_bSummonUI = false;
        }
        UIManager.Instance().Destroy2DEffect(m_pEffectA);
        base.Release();
    }

    public void ViewSettingUnit(CharacterData pData, bool bInfo)
    {
        if (pData == null)
        {
            return;
        }
    }

    public void UnitIDSetting(int[] nID)
    {
        // Null or empty input leaves the previous list and index unchanged.
        if (nID == null || nID.Length <= 0)
        {
            return;
        }
        m_nItemIDList = nID;
        m_nSelectID = 0;
        UnitIDSetting(m_nItemIDList[m_nSelectID]);
    }

    public void UnitIDSetting(int nID)
    {
        Transform[] componentsInChildren = m_pParent.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            switch (componentsInChildren[i].name)
            {
                case "ItemButton1":
                    SetIconUI(nID, componentsInChildren[i].gameObject, 0, 0, 0, 0, 1, (Shader)null, 1f, false);
                    break;
            }
        }
    }
}
