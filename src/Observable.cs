/*
 * Holds one target and a multicast delegate of observers. Propagate passes the stored target to
 * every observer, and AddObserver can call a new observer immediately.
 */
using UnityEngine;

/*
	참조하는 대상이 변경되었을 때 전달받을 옵저버 저장해두는 곳
	옵저버에게 T를 전달해준다
*/
public class Observable<T>
{
	public delegate void OnPropagated( T target );

	T target;
	OnPropagated onPropagated;

	public Observable( T target )
	{
		this.target = target;
	}

	public void Propagate()
	{
		if ( onPropagated == null )
			return;

		onPropagated( target );
	}

	public void AddObserver( OnPropagated delegateFunc, bool propagateFirst )
	{
		onPropagated += delegateFunc;
		if ( propagateFirst )
			delegateFunc( target );
	}

	public void DelObserver( OnPropagated delegateFunc )
	{
		onPropagated -= delegateFunc;
	}
}
