/*
 * Shares the score, block sprites and block grid; Awake publishes this instance statically.
 */
using UnityEngine;

public class ManagerController : MonoBehaviour {

    public static ManagerController Instance;
    public static int Score;
    public Sprite[] ImgsBlock;
    public Block[,] Blocks;

    private void Awake()
    {
        Instance = this;
    }
}
