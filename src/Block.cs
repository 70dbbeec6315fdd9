/*
 * Gives a grid cell its tag, name, indices and sprite, and can reactivate the 2×2 block group
 * whose top-left cell it is, using the shared manager's sprite list and block grid.
 */
using UnityEngine;

public class Block : MonoBehaviour {

    public int Id;
    public int Row;
    public int Coll;


    public void Init(int id, int row, int coll, string pre)
    {
        tag = pre;
        Id = id;
        Row = row;
        Coll = coll;
        name = pre + "[" + row + "," + coll + "]";
        // Id is 1-based: id 1 picks ImgsBlock[0].
        GetComponent<SpriteRenderer>().sprite = ManagerController.Instance.ImgsBlock[id - 1];
    }
    public void Reset()
    {
        ManagerController.Instance.Blocks[Row, Coll].gameObject.SetActive(true);
        ManagerController.Instance.Blocks[Row, Coll + 1].gameObject.SetActive(true);
        ManagerController.Instance.Blocks[Row + 1, Coll + 1].gameObject.SetActive(true);
        ManagerController.Instance.Blocks[Row + 1, Coll].gameObject.SetActive(true);
    }
}
