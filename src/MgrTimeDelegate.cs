/*
 * Runs delayed and repeating callbacks against its own clock, which moves only when
 * OnInvokeRepeating is called. Registering stores an item due at the current clock plus its delay.
 * Each tick fires due items, reschedules repeating ones and drops one-shot ones, and unregistering
 * removes items by their type number.
 */
using System.Collections.Generic;

public class MgrTimeDelegate : BaseMgrSingleton<MgrTimeDelegate>
{
	public void OnInvokeRepeating()
	{
		// Each tick adds about 0.1 (0.1f widened to double), so a delay of 1.0 fires on the tenth
		// tick.
		this.curTime += 0.1f;
		for (int i = this.list.Count - 1; i >= 0; i--)
		{
			TimeDelegateItem timeDelegateItem = this.list[i];
			if (timeDelegateItem.nextTime <= this.curTime)
			{
				try
				{
					// Exceptions from a callback are swallowed, so the rest of the list still runs
					// and a failing repeating item is still rescheduled.
					timeDelegateItem.delegateMethod();
				}
				catch
				{
				}
				if (timeDelegateItem.isRepeat)
				{
					timeDelegateItem.nextTime = this.curTime + timeDelegateItem.delayTime;
				}
				else
				{
					this.list.Remove(timeDelegateItem);
					timeDelegateItem = null;
					// After a removal the scan restarts from the end. Items already fired this
					// tick are by then either gone or due in the future, so with a positive delay
					// none fires twice.
					i = this.list.Count;
				}
			}
		}
	}

	public void OnReginTimeDelegate(TimeDelegateType _type, TimeDelegateItem.DelegateMethod _delegateMethod, double _delayTime, bool _isRepeat = false)
	{
		this.list.Add(new TimeDelegateItem
		{
			delayTime = _delayTime,
			nextTime = this.curTime + _delayTime,
			isRepeat = _isRepeat,
			delegateMethod = _delegateMethod,
			delegateType = (int)_type
		});
	}

	public int OnReginCommonTimeDelegate(TimeDelegateItem.DelegateMethod _delegateMethod, double _delayTime, bool _isRepeat = false)
	{
		TimeDelegateItem timeDelegateItem = new TimeDelegateItem();
		timeDelegateItem.delayTime = _delayTime;
		timeDelegateItem.nextTime = this.curTime + _delayTime;
		timeDelegateItem.isRepeat = _isRepeat;
		timeDelegateItem.delegateMethod = _delegateMethod;
		// The counter starts at 16 and is incremented first, so the first common registration
		// returns 17. Callers pass this number to OnUnReginTimeDelegate.
		this.commonTimeType++;
		timeDelegateItem.delegateType = this.commonTimeType;
		this.list.Add(timeDelegateItem);
		return this.commonTimeType;
	}

	public void OnUnReginTimeDelegate(TimeDelegateType _type) { OnUnReginTimeDelegate((int)_type); }

	public void OnUnReginTimeDelegate(int _type)
	{
		for (int i = this.list.Count - 1; i >= 0; i--)
		{
			TimeDelegateItem timeDelegateItem = this.list[i];
			if (timeDelegateItem.delegateType == _type)
			{
				this.list.Remove(timeDelegateItem);
				timeDelegateItem = null;
			}
		}
	}

	private double curTime;

	private List<TimeDelegateItem> list = new List<TimeDelegateItem>();

	private int commonTimeType = 16;
}

public class TimeDelegateItem
{
	public double delayTime;

	public double nextTime;

	public bool isRepeat;

	public int CommonDelayIndex;

	public int delegateType;

	public TimeDelegateItem.DelegateMethod delegateMethod;

	public delegate void DelegateMethod();
}
