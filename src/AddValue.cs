/*
 * Counts events: each OnEventToUpdate call raises m_iValue by one.
 */
using UnityEngine;
using System;

public class AddValue
{
	public int m_iValue;

	public AddValue()
	{
	}

	public void OnEventToUpdate(object pSender, EventArgs vArgs)
	{
		this.m_iValue = ++this.m_iValue;
	}
}
