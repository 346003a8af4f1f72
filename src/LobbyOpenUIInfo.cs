/*
 * Holds one lobby UI entry's state: effect, sprite and object references, a saved scale and
 * wait-timing fields. Init resets most of them, and SetEnabled acts only when m_bAbleType is set,
 * showing one named child variant of m_ObjTop and hiding the other.
 */
using UnityEngine;

public struct LobbyOpenUIInfo
{
    public short m_RecvNetworkState;
    public UI2DEffect m_pNewEffect;
    public UI2DEffect m_pNewEffect2;
    public UISprite m_pNewSprite;
    public GameObject m_ObjTop;
    public GameObject m_ObjRoot;
    public Collider m_ObjColider;
    public Vector3 m_ObjScale;
    public GameObject m_NameUI;
    public bool m_bObjRootActive;
    public bool m_bAbleType;
    public bool m_bWaitUI;
    public float m_fStartWaitTime;
    public void Init()
    {
        // Init leaves m_ObjTop, m_ObjScale and m_fStartWaitTime as they were.
        this.m_RecvNetworkState = 0xa;
        this.m_pNewEffect = null;
        this.m_pNewEffect2 = null;
        this.m_pNewSprite = null;
        this.m_NameUI = null;
        this.m_ObjRoot = null;
        this.m_ObjColider = null;
        this.m_bWaitUI = false;
        this.m_bObjRootActive = false;
        this.m_bAbleType = false;
    }

    public void SetEnabled(bool bEnabled)
    {
        if (this.m_bAbleType)
        {
            // Passing true includes inactive children, so a hidden variant can be found and shown
            // again.
            Transform[] componentsInChildren = this.m_ObjTop.GetComponentsInChildren<Transform>(true);
            for (int i = 0; i < componentsInChildren.Length; i++)
            {
                if (componentsInChildren[i].gameObject.name == (this.m_ObjTop.name + "_able"))
                {
                    // For a top object named "Btn", "Btn_able" shows and "Btn_disable" hides when
                    // bEnabled is true. Every child with a matching name is toggled, not just the
                    // first.
                    componentsInChildren[i].gameObject.SetActive(bEnabled);
                }
                else if (componentsInChildren[i].gameObject.name == (this.m_ObjTop.name + "_disable"))
                {
                    componentsInChildren[i].gameObject.SetActive(!bEnabled);
                }
            }
        }
    }
}
