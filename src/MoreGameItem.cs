/*
 * A clickable UI Image that stays transparent until Init downloads its picture, then fades in and
 * grows to full size; clicking opens the stored game link. PlayerAnimation replays the same fade
 * and growth so the item can be shown again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class MoreGameItem : Image, IPointerClickHandler
{
    [SerializeField]
    private string _gameName;
    [SerializeField]
    private string _gameLink;
    [SerializeField]
    private string _imgLink;

    protected override void Start()
    {
        base.Start();
        color = Color.clear;
    }

    public void Init(string gameName, string gameLink, string imgLink)
    {
        _gameName = gameName;
        _gameLink = gameLink;
        _imgLink = imgLink;

        StartCoroutine(LoadImage());
       
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Application.OpenURL(_gameLink);
    }

    private IEnumerator LoadImage()
    {
        Debug.Log("Moregame link: " + _imgLink);
        var wwwImage = new WWW(_imgLink);
        yield return wwwImage;
        // The pivot is the sprite's bottom-left corner, and SetNativeSize sizes the image to the
        // downloaded texture.
        this.sprite = Sprite.Create(wwwImage.texture, new Rect(0, 0, wwwImage.texture.width, wwwImage.texture.height), Vector2.zero);
        this.SetNativeSize();
        // SetUpdate(true) runs the tweens on unscaled time, so they still play while
        // Time.timeScale is 0.
        this.DOColor(Color.white, 0.3f).SetUpdate(true);
        transform.localScale = new Vector3(0.5f,0.5f,1);
        transform.DOScale(Vector3.one, 0.3f).SetUpdate(true);
    }

    public void PlayerAnimation()
    {
        color = Color.clear;
        transform.localScale = new Vector3(0.5f, 0.5f, 1);
        this.DOColor(Color.white, 0.3f).SetUpdate(true);
        transform.DOScale(Vector3.one, 0.3f).SetUpdate(true);
    }
}
