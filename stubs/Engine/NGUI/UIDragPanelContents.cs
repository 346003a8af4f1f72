// NGUI stand-in: marks widgets whose drags scroll their panel; the host does not drag, so it only marks them.
using UnityEngine;

public class UIDragPanelContents : MonoBehaviour
{
}
