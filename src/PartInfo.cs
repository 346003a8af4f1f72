/*
 * Plain mutable record for one model part: its part type, two GameObject references, load data and
 * flag, name strings and an alpha flag.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class PartInfo
{
    public PartInfo()
    {
    }

    public eModelPartType m_ePartType;
    public GameObject m_pLinkModel;
    public GameObject m_pSkinModel;
    public bool m_bLoadModel;
    public ModelLoadData m_pLinkData;
    public string m_ModelName;
    public string m_OriginShader;
    public bool m_bWidthAlpha;
}
