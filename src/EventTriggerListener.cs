/*
 * Lets UI code attach plain callbacks to pointer and selection events on any GameObject. Get finds
 * or adds the component, and callers assign the public delegate fields. Each overridden
 * EventTrigger handler then invokes its delegate with this component's GameObject, but only when
 * one is set.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventTriggerListener : EventTrigger
{
	/// <summary>
	/// Returns the existing listener if there is one, so repeated calls share one component and its
	/// delegates instead of stacking new ones.
	/// </summary>
	public static EventTriggerListener Get(GameObject go)
	{
		EventTriggerListener eventTriggerListener = go.GetComponent<EventTriggerListener>();
		if (eventTriggerListener == null)
		{
			eventTriggerListener = go.AddComponent<EventTriggerListener>();
		}
		return eventTriggerListener;
	}

	public override void OnPointerClick(PointerEventData eventData)
	{
		if (this.onClick != null)
		{
			this.onClick(base.gameObject);
			// The click sound plays after the callback and only when onClick is assigned, so
			// clicks with no handler stay silent.
			MgrMusic.Instance.SoundPlayShot(MusicType.Clip_Click, 1f);
		}
	}

	public override void OnPointerDown(PointerEventData eventData)
	{
		if (this.onDown != null)
		{
			this.onDown(base.gameObject);
		}
	}

	public override void OnPointerEnter(PointerEventData eventData)
	{
		if (this.onEnter != null)
		{
			this.onEnter(base.gameObject);
		}
	}

	public override void OnPointerExit(PointerEventData eventData)
	{
		if (this.onExit != null)
		{
			this.onExit(base.gameObject);
		}
	}

	public override void OnPointerUp(PointerEventData eventData)
	{
		if (this.onUp != null)
		{
			this.onUp(base.gameObject);
		}
	}

	public override void OnSelect(BaseEventData eventData)
	{
		if (this.onSelect != null)
		{
			this.onSelect(base.gameObject);
		}
	}

	public override void OnUpdateSelected(BaseEventData eventData)
	{
		if (this.onUpdateSelect != null)
		{
			this.onUpdateSelect(base.gameObject);
		}
	}

	/// <summary>
	/// Each delegate is a single field, so assigning with = replaces any earlier handler, while +=
	/// combines them.
	/// </summary>
	public EventTriggerListener.VoidDelegate onClick;

	public EventTriggerListener.VoidDelegate onDown;

	public EventTriggerListener.VoidDelegate onEnter;

	public EventTriggerListener.VoidDelegate onExit;

	public EventTriggerListener.VoidDelegate onUp;

	public EventTriggerListener.VoidDelegate onSelect;

	public EventTriggerListener.VoidDelegate onUpdateSelect;

	public delegate void VoidDelegate(GameObject go);
}
