using UnityEngine;

/// <summary>
/// One special mission entry as shown in the UI, with its buttons and texture.
/// </summary>
public class SMissionData 
{
    // UI에 표시되는 객체.
    public SpecialMission  pData;
    public GameObject      pGoButton;
    public GameObject      pCompleteButton;
    public UITexture       pArchiveTex;
    
    // 제거할 때 연출
    public bool bShowUI;

    public SMissionData () { }
}
