/*
 * Lets mode buttons choose the joystick mode by their position in ListModes, and moves a selection
 * marker onto the pressed button with a short pop animation.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class JoytickModeControl : MonoBehaviour
{

    public RectTransform SelectObject;
    public List<RectTransform> ListModes;

    public JoytickControl Joytick;

    void Start()
    {

    }

    public void ModeClick(RectTransform button)
    {
        // The third button in ListModes sets mode value 2.
        Joytick.JoytickMode = (JoytickMode) ListModes.IndexOf(button);
        SelectObject.anchoredPosition = new Vector2(SelectObject.anchoredPosition.x, button.anchoredPosition.y);
        SelectObject.localScale = new Vector3(0.5f,0.5f);
        SelectObject.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBack);
    }
}
