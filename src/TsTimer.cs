/*
 * TsTime holds a calendar date and hour that can be duplicated or overwritten field by field.
 * TimeEvent pairs one EventHandler, registered into its own TsEvent, with a delay in fixed ticks
 * and optional EventArgs.
 */
using System;
using UnityEngine;

[Serializable]
public class TsTime
{
    public int i24Hour;
    public int iYear	 = 2016;
    public int iMonth = 11;
    public int iDay   = 18;

	public TsTime()
	{
	}

	public TsTime DeepCopy()
	{
		var pCopy = new TsTime();
		{
			pCopy.iYear		 = this.iYear;
			pCopy.iMonth	 = this.iMonth;
			pCopy.iDay		 = this.iDay;
			pCopy.i24Hour	 = this.i24Hour;
		}
		return pCopy;
	}

	/// <summary>
	/// Copies the argument's fields into this instance, the reverse direction of DeepCopy; a null
	/// argument leaves this instance unchanged.
	/// </summary>
	public void CopyTo(TsTime pCopy)
	{
		if (pCopy == null)
		{
			return;
		}

		this.iYear          = pCopy.iYear;
		this.iMonth         = pCopy.iMonth;
		this.iDay           = pCopy.iDay;
		this.i24Hour        = pCopy.i24Hour;
	}
}

public class TimeEvent
{
	public int iFixedTick;
	public EventArgs pEventParam;
	public TsEvent pEvent = new TsEvent();

	public TimeEvent(EventHandler pObserver, int _iFixedTick)
	{
		this.iFixedTick  = _iFixedTick;
		this.pEvent.Add(pObserver, false);
	}

	public TimeEvent(EventHandler pObserver, EventArgs pArgs, int _iFixedTick)
	{
		this.iFixedTick  = _iFixedTick;
		this.pEventParam = pArgs;
		this.pEvent.Add(pObserver, false);
	}

	/// <summary>
	/// Seconds are converted to ticks through SGT.Timer.GetFixedTickToSec, and pEventParam stays
	/// null with this constructor.
	/// </summary>
	public TimeEvent(EventHandler pObserver, float _fTime)
	{
		this.iFixedTick = SGT.Timer.GetFixedTickToSec(_fTime);
		this.pEvent.Add(pObserver, false);
	}

	public TimeEvent(EventHandler pObserver, EventArgs pArgs, float _fTime)
	{
		this.iFixedTick  = SGT.Timer.GetFixedTickToSec(_fTime);
		this.pEventParam = pArgs;
		this.pEvent.Add(pObserver, false);
	}
}
