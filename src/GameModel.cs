/*
 * Empty MonoBehaviour component that declares no fields and no logic.
 */
using UnityEngine;

public class GameModel : MonoBehaviour
{
    public GameModel()
    {
    }
}
