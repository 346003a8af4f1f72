/*
 * Adapts the drag grid to the banner carousel: SetSetting sizes it to the banner count and stores
 * the focus, and each column shows its SelSprite marker only for the focused banner.
 */
using UnityEngine;

public class RollingBannerDragGrid : DragGridUI //드래그 그리드 이용 스태틱 모드 적용
{
    private int m_Index;
    public  RollingBannerDragGrid(){}
    private void SetPressState(bool State) { m_PressState = State; }
    private bool m_PressState = true;

    public override bool Update()
    {
        base.Update();
        return true;
    }
    public void SetSetting( int Count, int Index )
    {
        m_Index = Index;
        SetRow( Count );
        SetCount( Count );
        Refresh();
    }
    protected override void SetColumnInfo( GameObject Object, int Index )
    {
        Transform[] Transforms = Object.GetComponentsInChildren<Transform>( true );

        for (int i = 0; i < Transforms.Length; ++i)
        {
            if (Transforms[i].name == "SelSprite")
            {
                //역순으로 표시된다.
                if (GetCount() - 1 - Index == m_Index)
                {
                    SetActive(Transforms[i],true );
                }
                else
                {
                    SetActive(Transforms[i], false);
                }
            }
        }
    }
}
