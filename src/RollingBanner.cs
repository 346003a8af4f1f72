/*
 * Shows a carousel of banner textures in three slots (left, centre and right) around a focus index
 * that wraps at both ends. Create binds the slots and the sliding transform by their parents'
 * names, then calls the virtual LoadTexture, which does nothing here; SetTexture paints the three
 * slots from m_TextureInfoList. Update drives a state machine: a press on the centre button enters
 * INPUT, and either a horizontal drag past a threshold or five idle seconds starts a slide. When
 * the slide ends, the focus moves, the transform snaps back and the three textures are reassigned.
 * The drag grid mirrors the focus as a selection marker.
 */
using UnityEngine;
using System.Collections.Generic;

public class RollingBanner : UIBase
{
    /// <summary>
    /// Kept within 0..Length-1 by GetListIndex after every slide.
    /// </summary>
    protected int m_Focus = 0;  //중앙에서 표시되는 배너
    /// <summary>
    /// Changed only by SetState and OnRelease; PREV_MOVE and NEXT_MOVE can be entered only from
    /// INPUT.
    /// </summary>
    protected RollingBanner.State m_State = State.WAIT;

    private UITexture m_ItemTexture1 = null;    //좌측
    private UITexture m_ItemTexture2 = null;    //중앙
    private UITexture m_ItemTexture3 = null;    //우측
    private Transform m_Item1 = null;           //비교 트랜스폼
    private UIButton m_ItemButton2;

    private Vector3 m_MousePos;
    protected RollingBannerDragGrid m_DragGrid = new RollingBannerDragGrid();
    
    protected UITextureInfo[] m_TextureInfoList = new UITextureInfo[0];
    private List<string> m_BannerUrl = new List<string>();
    /// <summary>
    /// Horizontal drag in world units, summed since INPUT began; it grows positive when the pointer
    /// moves left, which selects the next banner.
    /// </summary>
    private float MoveY;
    private const int m_MoveDist = 320;         //이동 길이
    private const float m_MoveCheckDist = 0.05f;//스크롤 민감도
    private const int m_MoveSpeed = 10;         //이동 속도
    /// <summary>
    /// Grows by m_MoveSpeed each frame from 0; the slide ends on the first frame it exceeds
    /// m_MoveDist, at 330 after 33 frames.
    /// </summary>
    private int m_MoveValue; //이동 진행값
    /// <summary>
    /// Time.time of the last entry into WAIT, or of Create; auto-advance fires once more than
    /// m_AutoMoveTime seconds have passed since then.
    /// </summary>
    private float m_WaitTime;
    private const float m_AutoMoveTime = 5.0f;
    /// <summary>
    /// While true, every Update calls LoadTexture again.
    /// </summary>
    protected bool m_NotLoadTexture;
    public virtual void Create( GameObject pParent )
    {
        m_pParent = pParent;
        
        // 텍스쳐 위치에 해당하는 부모의 이름으로 변수에 할당
        UITexture[] UITextureComponents = pParent.GetComponentsInChildren<UITexture>( true );
        // A texture whose parent has any other name is ignored; if several textures share a parent
        // name, the last one found wins.
        for( int i = 0; i < UITextureComponents.Length; ++i )
        {
            switch( UITextureComponents[ i ].transform.parent.name )
            {
                case "ItemButton1":     m_ItemTexture1 = UITextureComponents[ i ];  break;//좌측
                case "ItemButton2":     m_ItemTexture2 = UITextureComponents[ i ];  break;//중앙
                case "ItemButton3":     m_ItemTexture3 = UITextureComponents[ i ];  break;//우측
            }
        }
        
        // 트랜스폼 위치에 해당하는 부모의 이름으로 변수에 할당
        Transform[] TransformComponents  = pParent.GetComponentsInChildren<Transform>( true );
        for (int i = 0; i < TransformComponents.Length; ++i)
        {
            // A transform with no parent is skipped before its parent's name is read.
            if (TransformComponents[i].transform.parent == null)
                continue;

            switch( TransformComponents[ i ].transform.parent.name )
            {
                case "ItemButton1":         break;  //좌측
                case "ItemButton2":         break;  //중앙
                case "ItemButton3":         break;  //우측
                // m_Item1 becomes the last child of the clipped panel found here; Update slides it
                // horizontally and SetState snaps it back to the origin.
                case "Panel(Clipped View)": m_Item1 = TransformComponents[ i ]; break;//비교 트랜스폼
            }
        }

        UIButton[] UIButtonComponent = pParent.GetComponentsInChildren<UIButton>(true);
        for(int i = 0; i < UIButtonComponent.Length; ++i)
        {
            switch(UIButtonComponent[i].name)
            {
                case "ItemButton1": break;
                case "ItemButton2": m_ItemButton2 = UIButtonComponent[i]; break;
                case "ItemButton3": break;
            }
        }

        // Starts the auto-advance clock.
        m_WaitTime = Time.time;

        m_DragGrid.Create( pParent, 1 );
        LoadTexture();
    }
    /// <summary>
    /// Releases every loaded banner texture and removes its cached asset by file name, then asks
    /// Unity to unload assets that are no longer referenced.
    /// </summary>
    public override void Release()
    {
        for (int i = 0; i < m_TextureInfoList.Length; i++)
        {
            if(m_TextureInfoList[i] != null)
            {
                m_TextureInfoList[i].ReleaseData();
                UIManager.Instance().RemoveTextureAsset(m_TextureInfoList[i].GetFileName());
            }
        }
        Resources.UnloadUnusedAssets();
    }
    public virtual void LoadTexture()
    {
        
    }
    /// <summary>
    /// Handles one step out of range: with 4 banners, -1 becomes 3 and 4 becomes 0. Values further
    /// out are clamped rather than wrapped, so -2 also gives 3 and 5 gives 0.
    /// </summary>
    protected int GetListIndex(int Num)
    {
        if ( 0 > Num ) { Num = ( m_TextureInfoList.Length - 1 ); }      //-1 = (마지막 요소)

        if (m_TextureInfoList.Length <= Num) { Num = 0; }               //(마지막 요소) = 0

        return Num;
    }
    /// <summary>
    /// Returns early on an empty list so no index is read; otherwise it updates the grid marker and
    /// paints the centre slot from m_Focus.
    /// </summary>
    public void SetTexture()
    {
        if(m_TextureInfoList.Length == 0)
        {
            return;
        }

        ///드래그 그리드 적용
        m_DragGrid.SetSetting( m_TextureInfoList.Length, m_Focus );

        //중앙
        m_ItemTexture2.SetCustomTexture(m_TextureInfoList[m_Focus]);
        SetActive(m_ItemTexture2, true);

        //없으면 건너뜀
        if ( 1 == m_TextureInfoList.Length ) { return; }
                
        // Neighbours wrap: with 3 banners and focus 0, the left slot shows index 2 and the right
        // slot index 1. With 2 banners, both sides show the other banner.
        int PrevIndex = GetListIndex( m_Focus - 1 );
        int NextIndex = GetListIndex( m_Focus + 1 );

        //좌우
        m_ItemTexture1.SetCustomTexture(m_TextureInfoList[PrevIndex]);
        m_ItemTexture3.SetCustomTexture(m_TextureInfoList[NextIndex]);
        SetActive(m_ItemTexture1, true);
        SetActive(m_ItemTexture3, true);
    }
    /// <summary>
    /// Only a press on the centre button while idle starts a drag; presses during a slide are
    /// ignored.
    /// </summary>
    public override void OnPress(GameObject gs)
    {
        //롤링 대기 상태에서 on
        if (State.WAIT == m_State && "ItemButton2" == gs.name)
        {
            //수동으로 슬라이드 이미지 이동시
            SetState(State.INPUT);
        }
    }
    public override void OnRelease(GameObject gs)
    {
        //움직이는 중에 클릭하면 다음 드래그 범위부터 움직임
        if (State.INPUT == m_State)
        {
            // Assigned directly rather than through SetState, so m_WaitTime is not reset and the
            // focus does not change.
            m_State = State.WAIT;
        }
    }
    public override bool Update()
    {
        switch (m_State)
        {
            case State.INPUT:
                // 배너가 2개 미만이면 입력무시
                if (m_TextureInfoList.Length < 2) { break; }

                // Projects the pointer at the camera's distance, so the x delta is in world units,
                // the same units as m_MoveCheckDist.
                Vector3 MousePosCur = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z));
                MoveY += ( m_MousePos.x - MousePosCur.x );

                if (m_MousePos.x != MousePosCur.x)
                {
                    DataManager.Log(MoveY.ToString()+ " "+ (m_MousePos.x - MousePosCur.x));
                }

                // Storing the current position makes each frame add only its own delta to MoveY.
                m_MousePos = MousePosCur;
                    
                // 배너 롤링
                if      ( -m_MoveCheckDist > MoveY ) { SetState( State.PREV_MOVE ); }
                else if (  m_MoveCheckDist < MoveY ) { SetState( State.NEXT_MOVE ); }

                break;

            // Slides the view right by m_MoveValue to reveal the left banner; SetState(WAIT) then
            // steps the focus back by one.
            case State.PREV_MOVE:
                m_MoveValue += m_MoveSpeed;
                m_Item1.localPosition = new Vector3( m_MoveValue, 0, 0 );
                if (m_MoveDist < m_MoveValue)
                {
                    SetState(State.WAIT);
                }
                break;

            // Slides the view left to reveal the right banner; ending the slide steps the focus
            // forward by one.
            case State.NEXT_MOVE:
                m_MoveValue += m_MoveSpeed;
                m_Item1.localPosition = new Vector3(-m_MoveValue, 0, 0);
                if (m_MoveDist < m_MoveValue)
                {
                    SetState(State.WAIT);
                }
                break;

            // Auto-advance passes through INPUT because SetState accepts NEXT_MOVE only from
            // INPUT; the detour also resets MoveY and m_MousePos.
            case State.WAIT:
                // 5초마다 페이지를 바꾼다.
                if ( m_AutoMoveTime < ( Time.time - m_WaitTime ) && m_TextureInfoList.Length > 1 )
                {
                    // 중간 작업( 강제로 움직이지 못하도록 셋 해준다. )
                    SetState( State.INPUT );

                    //다음으로 넘긴다.
                    SetState( State.NEXT_MOVE );
                }
                break;
        }

        // The grid updates every frame, whatever the state.
        m_DragGrid.Update();

        if(m_NotLoadTexture)
        {
            LoadTexture();
        }
        return true;
    }
    /// <summary>
    /// Applies the allowed transitions. A slide starts only from INPUT, and WAIT after a slide
    /// commits it by moving the focus, resetting m_Item1 and reloading the three textures.
    /// </summary>
    private void SetState(State State)
    {
        switch (State)
        {
            case State.PREV_MOVE:
            case State.NEXT_MOVE:
                // From any state other than INPUT the request is dropped, so a second trigger
                // mid-slide does nothing.
                if (State.INPUT != m_State) { break; }

                m_State = State;
                m_MoveValue = 0;
                break;

            case State.WAIT:
                switch( m_State )
                {
                    case State.INPUT:    m_State = State; break;

                    case State.PREV_MOVE:
                        { 
                            --m_Focus;
                            // With 5 banners, focus 0 becomes -1, which GetListIndex turns into 4.
                            m_Focus = GetListIndex(m_Focus);

                            // The transform returns to 0 in the same step in which SetTexture
                            // shifts the textures by one slot.
                            m_Item1.localPosition = new Vector3( 0,0,0 );
                            SetTexture();
                            m_State = State;
                        }
                        break;

                    case State.NEXT_MOVE:
                        {
                            ++m_Focus;
                            m_Focus = GetListIndex(m_Focus);

                            m_Item1.localPosition = new Vector3(0, 0, 0);
                            SetTexture();
                            m_State = State;
                        }
                        break;
                }
               
                // Every entry into WAIT through here restarts the auto-advance clock, including
                // from INPUT.
                m_WaitTime = Time.time;
                break;

            case State.INPUT:
                m_State = State.INPUT;
                // Without a main camera, the previous m_MousePos is kept.
                if(Camera.main != null)
                {
                    m_MousePos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z));
                }
                MoveY = 0;
                break;
        }
    }
    
    protected enum State
    {
        WAIT,
        INPUT,
        PREV_MOVE,
        NEXT_MOVE,
    }
}
