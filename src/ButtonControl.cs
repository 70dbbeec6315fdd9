/*
 * Swaps a child image's sprite and colour, and optionally shrinks the object, as the pointer
 * enters, leaves, presses or releases, and forwards each pointer event to its own
 * inspector-assigned UnityEvent. Start captures the child image and the two scales that the
 * handlers switch between, so the handlers depend on Start having run.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

[Serializable]
public class ButtonControl : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler, IPointerUpHandler, IPointerDownHandler
{

    public bool isShowEvents = true, isShowSprites = true;

    #region Variables
    public UnityEvent OnEnterEvent,
    	OnExitEvent,
    	OnClickEvent,
   	 	OnPointerUpEvent,
    	OnPointerDownEvent;

    [SerializeField]
    public Image Background;
    [SerializeField]
    public Image Button;
    [SerializeField]
    public Sprite NormalSprite;
    [SerializeField]
    public Sprite PressSprite;
    [SerializeField]
    public Color NormalColor;
    [SerializeField]
    public Color PressColor;
    [SerializeField]
    public bool ScaleWhenPress;

    private Vector3 _normalScale;
    private Vector3 _pressScale;

    private Image _render;
    #endregion


    void Start ()
	{
		// Requires a direct child named "Animation" with an Image; the pressed and normal looks
		// are applied to it, not to this object.
		_render = transform.FindChild("Animation").GetComponent<Image>();
		_render.sprite = NormalSprite;
		_render.color = NormalColor;
		_normalScale = transform.localScale;
		// Pressed scale is 90% of the scale at Start, e.g. (1,1,1) becomes (0.9,0.9,0.9).
		_pressScale = _normalScale * 0.9f;
	}
    #region UnityEvent Delegate
    /// <summary>
    /// Hovering already shows the pressed look, so enter and down look alike, as do exit and up.
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
		if(ScaleWhenPress)
		{
			transform.localScale = _pressScale;
		}
		_render.sprite = PressSprite;
		_render.color = PressColor;
		OnEnterEvent.Invoke();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
		if(ScaleWhenPress)
		{
			transform.localScale = _normalScale;
		}	
		_render.sprite = NormalSprite;
		_render.color = NormalColor;
		OnExitEvent.Invoke();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
		OnClickEvent.Invoke();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
		if(ScaleWhenPress)
		{
			transform.localScale = _normalScale;
		}	
		_render.sprite = NormalSprite;
		_render.color = NormalColor;
		OnPointerUpEvent.Invoke();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
		if(ScaleWhenPress)
		{
			transform.localScale = _pressScale;
		}
		_render.sprite = PressSprite;
		_render.color = PressColor;
		OnPointerDownEvent.Invoke();
    }
    #endregion
}
