using UnityEngine;

/// <summary>
/// 자식을 부모에 트래킹하기 위한 컴포넌트
/// </summary>
public class UIAttachParent : MonoBehaviour
{
    /// <summary>
    /// Names the child to keep tracked to this parent.
    /// </summary>
    public string ChildName = string.Empty;
}
