using UnityEngine;

/// <summary>
/// Drag helper of a list row that scrolls its list along one axis per press: the first drag of a
/// press picks the axis and the other one is zeroed, as TsUIStoreGenreItemController does.
/// </summary>
public class UIDragScrollView_ScrollLock : UIDragScrollView
{
	private eScrollLockType m_eScrollLockType = eScrollLockType.None;

	protected override void OnPress(bool _isDown)
	{
		if (_isDown)
		{
			m_eScrollLockType = eScrollLockType.None;
		}
		base.OnPress(_isDown);
	}

	protected override void OnDrag(Vector2 _v2Delta)
	{
		if (eScrollLockType.None == m_eScrollLockType)
		{
			m_eScrollLockType = (Mathf.Abs(_v2Delta.x) <= Mathf.Abs(_v2Delta.y)) ? eScrollLockType.Horizontal : eScrollLockType.Vertical;
		}

		switch (m_eScrollLockType)
		{
			case eScrollLockType.Horizontal: _v2Delta.x = 0; break;
			case eScrollLockType.Vertical: _v2Delta.y = 0; break;
		}
		base.OnDrag(_v2Delta);
	}
}
