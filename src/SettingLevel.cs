/*
 * Numbers every level item under each board of the first child from 1 in hierarchy order, at Start
 * or from the editor's context menu.
 */
using UnityEngine;

public class SettingLevel : MonoBehaviour {

	// Use this for initialization
	void Start () {
        InitStart();
    }
    [ContextMenu("Init")]
    private void InitStart()
    {
        int number = 1;
        foreach (Transform board in transform.GetChild(0))
        {
            foreach (Transform level in board)
            {                
                level.GetComponent<ItemLevel>().SetLevel(number++);
            }
        }

    }
}
