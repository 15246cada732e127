/*
 * An on-screen movement joystick driven by pointer and drag events. The thumb follows the pointer,
 * is held within the background's radius, and the normalized direction goes to onMove every Update
 * while a drag is active. On release the thumb eases back to center. In BattleOpType mode the
 * background also jumps to the touch point and eases back. Keyboard axes, when enabled, drive the
 * same begin, move and release path. SetSlient and ResetJoyStick stop input and swallow the next
 * release.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

public class NORRIVIK_JoyStick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler {

	/// <summary>
	/// While true, Update eases the thumb, and in BattleOpType mode the background, back to center.
	/// </summary>
	bool isReturnning = false;

	bool inDrag = false;
	public bool _isInitDrag = false;
	/// <summary>
	/// Set by ResetJoyStick so the next OnPointerUp is ignored once.
	/// </summary>
	bool inReset = false;

	/// <summary>
	/// Half the background width, used both to hold the thumb in bounds and to scale direction; a
	/// width of 200 gives 100.
	/// </summary>
	float radius;

	[Tooltip("使用WASD方向键控制行走的开关，建议不勾选，在手机上没有作用，电脑测试用")]
	public bool UseUnityAxis = false;
	[Tooltip("背景框图片")]
	public Image bgImage;

	[Tooltip("不使用摇杆时隐藏背景框")]
	public bool HideBgWhenNotActive = true;
	[Tooltip("摇杆按钮RectTransform，模式居中置零")]
	public RectTransform thumbTransform;

	[Tooltip("特殊控制模式，底盘也可移动")]
	public bool OnSpecialCtrl = false;
	public bool isDrag = true;

	RectTransform bgRectTrans;
	Vector3 draggingDir;
	Vector2 unityAxisV2 = Vector2.zero;
	int frameCounter2 = 0;
	public bool _isUnityAxis;

	public bool isSlient = false;

	public Action onTouchStart;
	public Action onTouchEnd;
	public Action onMoveStart;
	public Action<Vector2> onMove;

	const string unityAxisX = "Horizontal";
	const string unityAxisY = "Vertical";

	void Awake () {
		bgRectTrans = bgImage.GetComponent<RectTransform> ();
		radius = bgRectTrans.sizeDelta.x * 0.5f;
		if (HideBgWhenNotActive) {
			bgImage.enabled = false;
		}
		thumbTransform.localPosition = Vector3.zero;
	}

	void Update () {
		if (isReturnning) {
			// Halves the offset each frame and snaps to zero once it is under 9 units.
			thumbTransform.localPosition = Vector3.Lerp (thumbTransform.localPosition, Vector3.zero, 0.5f);
			if (thumbTransform.localPosition.magnitude < 9) {
				if (thumbTransform.localPosition != Vector3.zero) {
					thumbTransform.localPosition = Vector3.zero;
				}
				if (!MgrMusic.Instance.BattleOpType) {
					isReturnning = false;
				}
			}
			// In this mode, returning ends only when both the background and the thumb are
			// centered.
			if (MgrMusic.Instance.BattleOpType) {
				bgRectTrans.localPosition = Vector3.Lerp (bgRectTrans.localPosition, Vector3.zero, 0.5f);
				if (bgRectTrans.localPosition.magnitude < 9) {
					if (bgRectTrans.localPosition != Vector3.zero) {
						bgRectTrans.localPosition = Vector3.zero;
					}
					if (thumbTransform.localPosition == Vector3.zero) {
						isReturnning = false;
					}
				}
			}
		}
		// onMove gets the last direction every frame while dragging, even if the pointer stays
		// still.
		if (inDrag && onMove != null) {
			onMove.Invoke (draggingDir);
		}
		if (UseUnityAxis && !isSlient) {
			if (Input.GetButton (unityAxisX) || Input.GetButton (unityAxisY)) {
				// The first frame a key is held starts a drag, as a touch would.
				if (unityAxisV2 == Vector2.zero) {
					OnBeginDrag (null);
				}
				unityAxisV2 = new Vector2 (Input.GetAxis (unityAxisX), Input.GetAxis (unityAxisY));
				SetDraggedPosition (unityAxisV2);
				// Returning here skips the release check below while a key is held.
				return;
			}
			// Letting go of all keys counts as a pointer release.
			if (!Input.GetButton (unityAxisX) && !Input.GetButton (unityAxisY) && unityAxisV2 != Vector2.zero) {
				OnPointerUp (null);
				unityAxisV2 = Vector2.zero;
			}
		}
	}

	public void OnPointerDown (PointerEventData eventData) {
		if (isSlient) {
			return; 
		}
		if (HideBgWhenNotActive) {
			bgImage.enabled = true;
		}
		// A new touch ends the easing back of the last release.
		isReturnning = false;
		if (MgrMusic.Instance.BattleOpType) {
			// In this mode the background is placed under the touch point.
			bgRectTrans.position = eventData.position;
		}
		if (onTouchStart != null) {
			onTouchStart.Invoke ();
		}
	}

	public void OnPointerUp (PointerEventData eventData) {
		if (inReset) {
			inReset = false;
			return;
		}
		if (HideBgWhenNotActive) {
			bgImage.enabled = false;
		}
		inDrag = false;
		_isInitDrag = false;
		isReturnning = true;

		if (onTouchEnd != null) {
			onTouchEnd.Invoke ();
		}
	}

	public void OnBeginDrag (PointerEventData eventData) {
		inDrag = true;
		// No direction until this drag leaves the dead zone, not the last drag's.
		draggingDir = Vector3.zero;
		if (onMoveStart != null) {
			onMoveStart.Invoke ();
		}
	}

	public void OnDrag (PointerEventData eventData) {
		if (!inDrag) {
			return;
		}
		if (!isDrag) {
			return;
		}
		SetDraggedPosition (eventData);
	}

	/// <summary>
	/// Converts the pointer to a local offset, clamps it to radius and scales it to a unit range;
	/// with radius 100, a local (150, 0) is clamped to (100, 0), giving (1, 0).
	/// </summary>
	void SetDraggedPosition (PointerEventData eventData) {
		thumbTransform.position = eventData.position;
		if (thumbTransform.localPosition.magnitude > radius) {
			thumbTransform.localPosition = thumbTransform.localPosition.normalized * radius;
		}
		Vector2 offset = new Vector2 (thumbTransform.localPosition.x / radius, thumbTransform.localPosition.y / radius);
		// Dead zone: the first movement past 0.2 of the radius on either axis only arms
		// _isInitDrag, and direction updates start with the next drag event.
		if (_isInitDrag) {
			draggingDir = offset;
		} else if (offset.x > 0.2f || offset.y > 0.2f || offset.x < -0.2f || offset.y < -0.2f) {
			_isInitDrag = true;	
		}
	}

	/// <summary>
	/// The keyboard path has no dead zone; input (1, 1) gives an offset of about 141, clamped to
	/// about (70.7, 70.7), so the direction is about (0.707, 0.707).
	/// </summary>
	void SetDraggedPosition (Vector2 dirV2) {
		thumbTransform.localPosition = new Vector3 (dirV2.x * radius, dirV2.y * radius, 0);
		if (thumbTransform.localPosition.magnitude > radius) {
			thumbTransform.localPosition = thumbTransform.localPosition.normalized * radius;
		}
		draggingDir = new Vector2 (thumbTransform.localPosition.x / radius, thumbTransform.localPosition.y / radius);
	}

	public void SetEnable (bool b) {
		if (isSlient) {
			return;
		}
		thumbTransform.GetComponent<Image> ().raycastTarget = b;
	}

	public void SetSlient (bool b) {
		isSlient = b;
		if (b) {
			// Silencing resets the joystick, and isSlient makes OnPointerDown and SetEnable do
			// nothing.
			ResetJoyStick ();
		} else {

			isReturnning = false;
			inReset = false;
		}
		thumbTransform.GetComponent<Image> ().raycastTarget = !b;
	}

	public void ResetJoyStick () {
		if (HideBgWhenNotActive) {
			bgImage.enabled = false;
		}
		inDrag = false;
		_isInitDrag = false;
		isReturnning = true;
		// Besides swallowing the next release, this also hides the local player's aim markers and
		// the thumb.
		inReset = true;
		CommonFunction.SetObjActive (PlayerButtonEventReg.myPlayerCtrl.AimAtTarget_T.gameObject, false);
		CommonFunction.SetObjActive (PlayerButtonEventReg.myPlayerCtrl.CircleAimRoot_T.gameObject, false);
		CommonFunction.SetObjActive (thumbTransform.gameObject, false);
	}

	/// <summary>
	/// Brings all state back to idle and measures radius again from the background.
	/// </summary>
	public void OnDisable () {
		PlayerButtonEventReg.instance.skillCancel_T.gameObject.SetActive (false);
		thumbTransform.localPosition = Vector3.zero;
		//UnityAxis Open need
		if (!UseUnityAxis) {
			thumbTransform.gameObject.SetActive (false);
		}
		isReturnning = false;
		_isInitDrag = false;
		inDrag = false;
		inReset = false;
		isSlient = false;
		frameCounter2 = 0;
		bgRectTrans = bgImage.GetComponent<RectTransform> ();
		radius = bgRectTrans.sizeDelta.x * 0.5f;
		if (HideBgWhenNotActive) {
			bgImage.enabled = false;
		}
		bgRectTrans.localPosition = Vector3.zero;
		draggingDir = Vector3.zero;
	}
}
