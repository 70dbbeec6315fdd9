/*
 * Drives an on-screen stick from touch or the arrow keys, keeping a normalized direction in Delta
 * and raising start, move and end events. Pointer handlers read the touch inside this rect in
 * canvas coordinates and place the base (Joytick) and knob (Thumb) by mode. While a drag is
 * active, Update raises OnMove each frame and pulls the knob toward the touch within Radius;
 * otherwise it eases the base back to its rest position. Start must run first, as it sets the
 * canvas, rest position and radius.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

[Serializable]
public class JoytickControl : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    public bool isShowEvents = true, isShowSprite = true,isShowJoytickMode = true;
    #region EventDelegate
    [Serializable]
    public class OnMoveHandler : UnityEvent<Vector2>
    {
    }
    #endregion
    #region Variables

    public UnityEvent OnStartMove;
    public UnityEvent OnMove;
    public UnityEvent OnEndMove;  

	public Canvas MyCanvas;
	public RectTransform Joytick;
	public RectTransform Thumb;

	public bool IsDynamic;
	public float Radius;
	public bool IsCustumnRadius;
	public bool UseWithKeyBoard;
	public JoytickMode JoytickMode;
	public Vector2 Delta;

	private Vector2 _defaultPosition;
	private bool _onDrag;
	private Vector2 _touchPosition;
    #endregion

	void Start ()
	{	
		// Mode is read from the saved "Joytick" setting and defaults to Dynamic2 when unset,
		// overriding the inspector value.
		JoytickMode = (JoytickMode)PlayerPrefs.GetInt("Joytick",(int)JoytickMode.Dynamic2);
		MyCanvas = transform.parent.GetComponent<Canvas>();
		_defaultPosition = Joytick.anchoredPosition;
		if(!IsCustumnRadius)
		{
			// Default reach is half the size difference: a 200-wide base and 80-wide knob give
			// Radius 60.
			Radius = Joytick.sizeDelta.x - Thumb.sizeDelta.x;
			Radius /= 2;
		}
	}

	void Update ()
	{
		if(!_onDrag)
		{
			// The rate scales with Radius, so with Radius 60 at 0.016 s per frame t is about 0.96
			// and the base almost snaps back; the knob is centred on it.
			Joytick.anchoredPosition3D = Vector2.Lerp(Joytick.anchoredPosition, _defaultPosition, Time.deltaTime * Radius);
			Thumb.anchoredPosition =  Joytick.anchoredPosition;
		}
		else
		{
			UpdateJoytick();	
			StaticMode();
		}

		// Setting the flag here makes arrow keys work on every frame without a drag, whatever the
		// inspector says.
		UseWithKeyBoard = true;
		//if kb control
		if(UseWithKeyBoard && !_onDrag)
		{
			// Only the first held key in up, down, left, right order counts, so Delta is always an
			// axis unit vector.
			if(Input.GetKey(KeyCode.UpArrow))
			{
				Thumb.anchoredPosition = Joytick.anchoredPosition + Vector2.up * Radius;
				Delta = Thumb.anchoredPosition - Joytick.anchoredPosition;
                Delta.Normalize();
				OnMove.Invoke();
			}
			else if(Input.GetKey(KeyCode.DownArrow))
			{
				Thumb.anchoredPosition = Joytick.anchoredPosition + Vector2.down * Radius;  
				Delta = Thumb.anchoredPosition - Joytick.anchoredPosition;
                Delta.Normalize();
				OnMove.Invoke();
			}
			else if(Input.GetKey(KeyCode.LeftArrow))
			{
				Thumb.anchoredPosition = Joytick.anchoredPosition + Vector2.left * Radius;     
				Delta = Thumb.anchoredPosition - Joytick.anchoredPosition;
                Delta.Normalize();
				OnMove.Invoke();
			}
			else if(Input.GetKey(KeyCode.RightArrow))
			{
				Thumb.anchoredPosition = Joytick.anchoredPosition + Vector2.right * Radius; 			
				Delta = Thumb.anchoredPosition - Joytick.anchoredPosition;
                Delta.Normalize();
				OnMove.Invoke();
			}

			else 
			{
				// Raised on each idle frame with no arrow held, not just once on release.
				OnEndMove.Invoke();	
			}
		}

    }

	void OnDrawGizmos()
	{
	}

	private void UpdateJoytick()
    {
		OnMove.Invoke();
    }

	public void OnPointerDown(PointerEventData eventData)
	{
		_onDrag = true;
	    GetPosition();

		if(_touchPosition.y > 400)
		{
			_touchPosition.y = 400;
		}
		if(JoytickMode == JoytickMode.Static)
		{
			StaticMode();
		}
		else if(JoytickMode == JoytickMode.Dynamic1)
		{
			// Dynamic1 puts the knob on the touch and drags the base along until they are Radius
			// apart.
			Thumb.anchoredPosition = _touchPosition;
			if((Thumb.anchoredPosition - Joytick.anchoredPosition).magnitude > Radius)
			{
				Joytick.anchoredPosition = Thumb.anchoredPosition - (Thumb.anchoredPosition - Joytick.anchoredPosition).normalized * Radius; 
			}
		}
		else if(JoytickMode == JoytickMode.Dynamic2)
		{
			// Dynamic2 and Dynamic3 recentre the stick on the touch, so Delta starts as zero.
			Thumb.anchoredPosition = _touchPosition;
			Joytick.anchoredPosition = _touchPosition;
		}
		else if(JoytickMode == JoytickMode.Dynamic3)
		{
			Thumb.anchoredPosition = _touchPosition;
			Joytick.anchoredPosition = _touchPosition;
		}
		Delta = Thumb.anchoredPosition - Joytick.anchoredPosition;
		Delta.Normalize();
		OnStartMove.Invoke();
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		OnEndMove.Invoke();
		_onDrag = false;
	}

	public void OnDrag(PointerEventData eventData)
	{
		GetPosition();

		if(_touchPosition.y > 400)
		{
			_touchPosition.y = 400;
		}

		_onDrag = true;

		if(JoytickMode == JoytickMode.Static)
		{
			StaticMode();
		}

		// Dynamic2 is left out here: its base stays put and the knob follows through StaticMode in
		// Update.
		if(JoytickMode == JoytickMode.Dynamic1 || JoytickMode == JoytickMode.Dynamic3)
		{
			Thumb.anchoredPosition = Vector2.Lerp(Thumb.anchoredPosition, _touchPosition, Time.deltaTime * 10);
			if((Thumb.anchoredPosition - Joytick.anchoredPosition).magnitude > Radius)
			{
				Joytick.anchoredPosition = Thumb.anchoredPosition - (Thumb.anchoredPosition - Joytick.anchoredPosition).normalized * Radius; 
			}
		}

		Delta = Thumb.anchoredPosition - Joytick.anchoredPosition;
		Delta.Normalize();
	}


	private void StaticMode()
	{
		if((_touchPosition - Joytick.anchoredPosition ).magnitude > Radius)
		{
			// Outside the reach the knob eases toward the point on the circle of Radius in the
			// touch's direction.
			Thumb.anchoredPosition = Vector2.Lerp(Thumb.anchoredPosition, 
			                                      Joytick.anchoredPosition + (_touchPosition - Joytick.anchoredPosition ).normalized * Radius, 
			                                      Time.deltaTime * 20);
		}
		else
		{
			Thumb.anchoredPosition = Vector2.Lerp(Thumb.anchoredPosition, _touchPosition, Time.deltaTime * 20);
		}
	}

	private void GetPosition()
	{
		// Takes the first touch inside this rect; with none, the previous touch position is kept.
		if(Input.touchCount > 0)
		{
			for(int i = 0; i < Input.touchCount; i++)
			{
				if(CheckPoint(Input.GetTouch(i).position))
				{
					_touchPosition = ConvertToCanvasPoint(Input.GetTouch(i).position);	
					break;
				}
			}
		}
	}

	private Vector2 ConvertToCanvasPoint(Vector2 input)
	{
		Vector2 output;
		RectTransformUtility.ScreenPointToLocalPointInRectangle(MyCanvas.transform as RectTransform, input, MyCanvas.worldCamera, out output);
		// Moves the origin from the canvas pivot to its corner for a centred pivot: on an 800×600
		// canvas a centre touch gives (0,0) + (400,300) = (400,300).
		return output + MyCanvas.GetComponent<RectTransform>().sizeDelta / 2;
	}


	private bool CheckPoint(Vector2 position)
	{
		if (RectTransformUtility.RectangleContainsScreenPoint(transform as RectTransform,position,MyCanvas.worldCamera))
		{
			return true;
		}
		return false;
	}
}
