/*
 * Orders material items for display, moving the materials listed in iEnhanceID to a front group
 * and sorting the rest after them. Sort splits the input, sorts both groups with one of three
 * comparers chosen by iSort, and then appends the second group after the first. The comparers take
 * no direction argument and read the static m_bOrder flag instead, so Sort or SetOrder must set it
 * before List.Sort calls them. True gives ascending order and false gives descending. Each
 * comparer looks up table data through DataManager by the item's m_TID.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

public class SortMaterial
{

    #region 순서

    /// <summary>
    /// This flag is static, so every comparer and every caller share it. True makes each comparison
    /// ascending, and false reverses each key.
    /// </summary>
    private static bool m_bOrder = false;

    #endregion

    public SortMaterial()
    {
    }

    #region 하급 강화석 List
    /// <summary>
    /// These are the TIDs that Sort moves to the front group. An item matching any entry goes ahead
    /// of all other items, whatever the sort key.
    /// </summary>
    private static int[] iEnhanceID = new int[]
    {
        (int)ItemMaterial_Index.Sword_Slot,		// 2017 검 장착 슬롯 확장권
        (int)ItemMaterial_Index.Bow_Slot,		// 2018 활 장착 슬롯 확장권
        (int)ItemMaterial_Index.Magic_Slot,		// 2019 마법 장착 슬롯 확장권
        (int)ItemMaterial_Index.Staff_Slot,		// 2020 지팡이 장착 슬롯 확장권
        (int)ItemMaterial_Index.Shield_Slot,		// 2021 방패 장착 슬롯 확장권
        (int)ItemMaterial_Index.Togget_Hammer_Normal_EXP,		// 7306 토글 해머 (일반)
        (int)ItemMaterial_Index.Togget_Hammer_Hero_EXP,		// 7307 토글 해머 (영웅)
        (int)ItemMaterial_Index.Togget_Hammer_Mystery_EXP,		// 7308 토글 해머 (신비)
        (int)ItemMaterial_Index.Togget_Hammer_More_EXP,		// 7309 토글 해머 (더 신비)
        (int)ItemMaterial_Index.Togget_Hammer_Legend_EXP,		// 7310 토글 해머 (전설)
        (int)ItemMaterial_Index.Togget_Hammer_Myth_EXP,		// 7311 토글 해머 (신화)
        (int)ItemMaterial_Index.Dwarf_Gold_EXP,		// 7312 드워프의 황금
        (int)ItemMaterial_Index.Dwarf_Gem_EXP,		// 7313 드워프의 보석
    };
    #endregion

    #region [ 정렬 ] Sort

    /// <summary>
    /// 재료정렬
    /// </summary>
    /// <param name="pInfoList"></param>
    public static List<JCItemMaterial> Sort(List<JCItemMaterial> pInfoList, int iSort, bool Order)
    {
        // The flag is set before any sorting below because the comparers read it instead of taking
        // it as a parameter.
        m_bOrder = Order;
        List<JCItemMaterial> pNewList = new List<JCItemMaterial>();

        // 하급강화석 뺀 갯수
        for (int i = 0; i < pInfoList.Count; i++)
        {
            for (int j = 0; j < iEnhanceID.Length; j++)
            {
                if (pInfoList[i].m_TID == iEnhanceID[j])
                {
                    pNewList.Add(pInfoList[i]);
                    // This removes the item from the caller's own list, so after the call
                    // pInfoList holds only the items not in iEnhanceID.
                    pInfoList.Remove(pInfoList[i]);
                    // Stepping i back stops the item that shifted into index i from being skipped.
                    // The break then stops checking further TIDs for the item just removed.
                    i--;
                    break;
                }
            }
        }

        // If iSort matches none of the three cases, both groups keep their incoming order.
        switch (iSort)
        {
            case (int)eRemoveSortType.Amount:
                pNewList.Sort(SortMaterialNumber);
                pInfoList.Sort(SortMaterialNumber);
                break;
            case (int)eRemoveSortType.Grade:
                pNewList.Sort(SortMaterialGrade);
                pInfoList.Sort(SortMaterialGrade);
                break;
            case (int)eRemoveSortType.Exp:
                pNewList.Sort(SortMaterialExp);
                pInfoList.Sort(SortMaterialExp);
                break;
        }

        // The front group comes first, then the rest. For example, with no matching iSort, the
        // input [B, A(2018), C(7306)] becomes [A, C, B].
        pNewList.AddRange(pInfoList);

        return pNewList;
    }
    
    /// <summary>
    /// 재료정렬 - 경험치 순
    /// </summary>
    /// <param name="dest"></param>
    /// <param name="sour"></param>
    /// <returns></returns>
    public static int SortMaterialExp( JCItemMaterial dest, JCItemMaterial sour )
    {
        ItemUpgradeRequirementData DestItem = DataManager.Instance().GetItemUpgradeRequirementData(dest.m_TID);
        ItemUpgradeRequirementData SourItem = DataManager.Instance().GetItemUpgradeRequirementData(sour.m_TID);

        // Items without upgrade data are placed after all others and compare as equal among
        // themselves.
        if (DestItem == null || SourItem == null)
        {
            // Items with upgrade data come before items without it, whatever m_bOrder says.
            if (DestItem != null) return -1;
            if (SourItem != null) return 1;
            return 0;
        }

        int iResult = 0;
        // This sorts by iEXP with iID as the tiebreak. For example, comparing EXP 50 with 20
        // returns a positive value when the flag is true, so 20 comes first, and a negative value
        // when it is false.
        if (m_bOrder)
        {
            iResult = DestItem.iEXP.CompareTo(SourItem.iEXP);
            if (iResult == 0)
                iResult = DestItem.iID.CompareTo(SourItem.iID);
        }
        else
        {
            iResult = SourItem.iEXP.CompareTo(DestItem.iEXP);
            if (iResult == 0)
                iResult = SourItem.iID.CompareTo(DestItem.iID);
        }

        return iResult;
    }

    /// <summary>
    /// 재료정렬 - 갯수 순
    /// </summary>
    /// <param name="dest"></param>
    /// <param name="sour"></param>
    /// <returns></returns>
    public static int SortMaterialNumber( JCItemMaterial dest, JCItemMaterial sour )
    {

        ItemUpgradeRequirementData DestReqItem = DataManager.Instance().GetItemUpgradeRequirementData(dest.m_TID);
        ItemUpgradeRequirementData SourReqItem = DataManager.Instance().GetItemUpgradeRequirementData(sour.m_TID);

        ItemEtcData DestEtcItem = DataManager.Instance().GetItemEtcData(dest.m_TID);
        ItemEtcData SourEtcItem = DataManager.Instance().GetItemEtcData(sour.m_TID);

        int DestGrade = 0;
        int SourGrade = 0;

        // The grade comes from the upgrade data's iGrade if that exists, otherwise from
        // ItemEtcData's iRare, and otherwise it stays 0.
        if (DestReqItem != null)
        {
            DestGrade = DestReqItem.iGrade;
        }
        else if (DestEtcItem != null)
        {
            DestGrade = DestEtcItem.iRare;
        }
        if (SourReqItem != null)
        {
            SourGrade = SourReqItem.iGrade;
        }
        else if (SourEtcItem != null)
        {
            SourGrade = SourEtcItem.iRare;
        }

        // An item with neither record compares as equal to any other item, so its place depends on
        // how List.Sort arranges ties.
        if ((DestReqItem == null && DestEtcItem == null) || (SourReqItem == null && SourEtcItem == null))
        {
            return 0;
        }

        int iResult = 0;
        // The keys are m_Count, then grade, then m_TID. For example, two items with count 3 and
        // grades 2 and 4 give a negative result when the flag is true, so grade 2 comes first.
        if (m_bOrder)
        {
            iResult = dest.m_Count.CompareTo(sour.m_Count);
            if (iResult == 0)
                iResult = DestGrade.CompareTo(SourGrade);
            if (iResult == 0)
                iResult = dest.m_TID.CompareTo(sour.m_TID);
        }
        else
        {
            iResult = sour.m_Count.CompareTo(dest.m_Count);
            if (iResult == 0)
                iResult = SourGrade.CompareTo(DestGrade);
            if (iResult == 0)
                iResult = sour.m_TID.CompareTo(dest.m_TID);
        }

        return iResult;
    }

    /// <summary>
    /// 재료정렬 - 등급 순
    /// </summary>
    /// <param name="dest"></param>
    /// <param name="sour"></param>
    /// <returns></returns>
    public static int SortMaterialGrade( JCItemMaterial dest, JCItemMaterial sour )
    {
        ItemUpgradeRequirementData destInfo = DataManager.Instance().GetItemUpgradeRequirementData(dest.m_TID);
        ItemUpgradeRequirementData sourInfo = DataManager.Instance().GetItemUpgradeRequirementData(sour.m_TID);

        // Items without upgrade data go after all others and tie among themselves.
        if (destInfo == null || sourInfo == null)
        {
            if (destInfo != null) return -1;
            if (sourInfo != null) return 1;
            return 0;
        }

        int iResult = 0;
        // This sorts by iGrade and then iID, ascending when the flag is true and reversed when it
        // is false.
        if (m_bOrder)
        {
            iResult = destInfo.iGrade.CompareTo(sourInfo.iGrade);
            if (iResult == 0)
                iResult = destInfo.iID.CompareTo(sourInfo.iID);
        }
        else
        {
            iResult = sourInfo.iGrade.CompareTo(destInfo.iGrade);
            if (iResult == 0)
                iResult = sourInfo.iID.CompareTo(destInfo.iID);
        }

        return iResult;
    }

    /// <summary>
    /// 정렬 순서 설정
    /// </summary>
    /// <param name="bOrder"></param>
    public static void SetOrder( bool bOrder )
    {
        // This changes the direction for every later comparer call, including calls made directly
        // to the comparers without going through Sort.
        m_bOrder = bOrder;
    }

    #endregion
}
