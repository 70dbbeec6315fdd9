/*
 * Fetches a JSON list of advertised games when first enabled, shows the first three of their
 * images in MoreGameItemsUi and opens the matching link when an image is clicked. The download
 * stores the raw response in PlayerPrefs and fills MoregameInfor, which the click listeners read
 * by index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using UnityEngine.UI;

public class MoreGame2 : MonoBehaviour
{
    public List<Image> MoreGameItemsUi;
    public List<string> MoregameInfor;
    private bool _isLoaded;
    private string _moregamelink = "https://ads.moregames.example/service/mobile/getlistimageitem?id_item=3&page=1&id_client=1";

    /// <summary>
    /// _isLoaded is set once the feed is downloaded, so the next enable after a failed or stopped
    /// download downloads again and sets the click listeners anew.
    /// </summary>
    void OnEnable()
    {
        if (_isLoaded)
            return;

        LoadMoregameData();

        int i = 0;
        foreach (var img in MoreGameItemsUi)
        {
            var index = i;
            img.GetComponent<Button>().onClick.RemoveAllListeners();
            // The listener reads MoregameInfor when clicked, not when it is added, so it uses
            // links the download adds later; index is copied so each lambda keeps its own slot.
            img.GetComponent<Button>().onClick.AddListener(()=> Application.OpenURL(MoregameInfor[index]));
            i++;
        }
    }

    private void LoadMoregameData()
    {
        StartCoroutine(LoadFromWeb());
    }

    IEnumerator LoadFromWeb()
    {
        WWW request = new WWW(_moregamelink);
        yield return request;
        if (request.error == null)
        {
            PlayerPrefs.SetString("moregame", request.text);

            // The text is read back from the "moregame" key just written, so parsing uses the same
            // string the response held.
            string moregameData = PlayerPrefs.GetString("moregame");

            if (moregameData != string.Empty)
            {
                var node = JSON.Parse(moregameData);
                var listItem = node["data"]["list_advertise"].AsArray;
                print(listItem.Count);
                MoregameInfor.Clear();
                // Takes exactly the first three entries and pairs them with the first three UI
                // images by position.
                for (int i = 0; i < 3; i++)
                {
                    MoregameInfor.Add(listItem[i]["link_advertise"].Value);
                    StartCoroutine(LoadImage(MoreGameItemsUi[i], listItem[i]["image_advertise"].Value));
                }
            }
            // Set after any successful response, even one with empty text, so OnEnable will not
            // download again.
            _isLoaded = true;
        }
        else
        {
            _isLoaded = false;
        }
    }

    IEnumerator LoadImage(Image img, string link)
    {
        print(link);
        WWW www = new WWW(link);
        yield return www;
        img.sprite = Sprite.Create(www.texture, new Rect(0,0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f));
    }

    public void OnButtonQuitClick()
    {
        gameObject.SetActive(false);
    }
}
