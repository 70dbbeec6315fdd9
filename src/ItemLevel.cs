/*
 * Level-select button that shows its level number and, when clicked, records that level and loads
 * the game scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemLevel : MonoBehaviour {

    public int Level;
    public Text TxtLevel;

    void Start () {
    
	}

    public void SetLevel(int level)
    {
        Level = level;
        // Level 5 shows as "#5".
        TxtLevel.text = "#"+level;
        GetComponent<Button>().onClick.AddListener(LevelClick);
    }
	public void LevelClick()
    {
        ManagerController.Score = 0;
        PlayerPrefs.SetInt("State", Level);
        Application.LoadLevel("GameScene");
        // GetInt returns 0 for a missing key, so the sound also plays when OnSound was never
        // stored.
        if (PlayerPrefs.GetInt("OnSound") == 0 && SoundController.Intance != null)
        {
            SoundController.Intance.AudioStartGame.Play();
        }
    }
}
