/*
 * Turns a held button into repeated callbacks. Update fires cbPress once the delay passes in real
 * time. OnRelease, or a mouse-up seen in Update, stops the hold and restores the 1 s delay.
 */
using UnityEngine;

public class PressUpdate
{
	private float m_fDelayTime = 1.0f;
	private float m_fPushLastTime = 0.0f;
	private float m_fFrameTime = 0.0f;

	public delegate void PressDelFunc();
	public PressDelFunc cbPress;
	public PressDelFunc cbRelease;
	public bool bPress { get; set; }
	public bool bUpdate { get; set; }

	public PressUpdate()
	{
		bPress = false;
		bUpdate = false;
	}

	public PressUpdate(PressDelFunc cbP, PressDelFunc cbR = null) : this()
	{
		cbPress = cbP;
		cbRelease = cbR;
	}

	public void OnPress()
	{
		bPress = true;
		m_fPushLastTime = Time.realtimeSinceStartup;
	}

	public void OnRelease()
	{
		bPress = false;
		m_fPushLastTime = 0;
		m_fDelayTime = 1.0f;
		if(cbRelease != null)
		{
			cbRelease();
		}
	}

	public void Update()
	{
		if(bPress == true)
		{
			// 시간이 리얼타임으로 계산
			// 일시멈춤(pause)을 쓰면 타이머가 작동을 멈춘다 실시간으로 확인이 가능하긴 하지만 이건 좋은 방법이 아님
			if(Input.GetMouseButtonUp(0) && bPress == true)
			{
				OnRelease();
				return;
			}

			if(Time.realtimeSinceStartup - m_fPushLastTime > m_fDelayTime)
			{
				if(cbPress != null)
				{
					cbPress();
				}

				// The waits run 1 s, then 0.2 s, then shrink by twice the frame time per repeat,
				// such as 0.168 s at 0.016 s frames. bUpdate tells the owner that repeats fired.
				m_fDelayTime = 0.2f + m_fFrameTime;
				m_fPushLastTime = Time.realtimeSinceStartup;
				m_fFrameTime -= Time.deltaTime * 2.0f;
				bUpdate = true;
			}
		}
	}
}
