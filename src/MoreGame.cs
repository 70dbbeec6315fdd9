/*
 * Downloads an XML feed once and fills the first two MoreGameItem slots with a name, link and
 * image each, while the object survives scene loads as a static singleton. ShowMoreGame creates
 * the object from a Resources prefab when none exists; otherwise, once the feed has loaded, it
 * re-enables and re-animates the items. HideMoreGame disables them.
 */
using System.Collections;
using System.Xml;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MoreGame : MonoBehaviour
{
    public static MoreGame Instance;
    private string _url = "https://api.moregames.example/service/share/YOUR_SHARE_ID";
    public MoreGameItem[] Moregames;
    public bool IsDone = false;

    private void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start () {
        StartCoroutine(LoadMoreGameData());
    }

    private IEnumerator LoadMoreGameData()
    {
        var wwwClient = new WWW(_url);
        yield return wwwClient;
        if (wwwClient.error == null)
        {
            Debug.Log("Load moregame Successed");

            var doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(wwwClient.text);
            //get node item
            var itemNode = doc.DocumentElement.FirstChild;
            // Item nodes are read from the root element's first child, each with game, link and
            // image children.
            var ndList = itemNode.SelectNodes("item");

            for (int i = 0; i < 2; i++)
            {
                Moregames[i].Init(ndList[i].SelectSingleNode("game").InnerText, ndList[i].SelectSingleNode("link").InnerText, ndList[i].SelectSingleNode("image").InnerText);
            }
            IsDone = true;
        }
        else
        {
            Debug.Log("Load moregame failed");
            // On failure the whole object is deactivated, so its items are never shown.
            gameObject.SetActive(false);
            IsDone = false;
        }
    }

    public static void ShowMoreGame()
    {
        if (Instance == null)
        {
            // The new instance's Awake sets Instance and its Start begins the download, so this
            // call itself shows nothing.
            Instantiate(Resources.Load<GameObject>("MoreGame"));
        }
        else
        {
            if (Instance.IsDone)
            {
                for (int i = 0; i < Instance.Moregames.Length; i++)
                {
                    Instance.Moregames[i].enabled = true;
                    Instance.Moregames[i].PlayerAnimation();
                }
            }
        }
    }

    public void HideMoreGame()
    {
        if (Instance != null)
        {
            for (int i = 0; i < Moregames.Length; i++)
            {
                Moregames[i].enabled = false;
            }
        }
    }

}
