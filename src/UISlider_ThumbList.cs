/*
 * Moves a trail of thumb sprites that follows a UISlider around a diamond path or a circle, or
 * just shows or hides them. Awake subscribes OnChange to the slider, takes the path radius from
 * the first thumb's local y, caches each thumb's UISprite, then sets the start position and fading
 * alphas and hides every thumb. On each slider change OnChange picks a handler by m_eShape. The
 * diamond and circle handlers give each later thumb a value m_fThumbSpacing lower than the one
 * before, so the trail lags behind the lead thumb.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



public class UISlider_ThumbList : MonoBehaviour
{
	/// <summary>
	/// Direction
	/// </summary>
	public enum eDirection
	{
		Normal,
		Invert ,
	}

	/// <summary>
	/// Shape
	/// </summary>
	public enum eShape
	{
		None,
		Diamond,
		Circle,
	}



	/// <summary>
	/// new eDirection() is the enum's zero value, Normal.
	/// </summary>
	public eDirection m_eDirection = new eDirection();

	public eShape m_eShape = eShape.Diamond;

	/// <summary>
	/// Slider Target
	/// </summary>
	public UISlider m_sliderTarget = null;

	/// <summary>
	/// Thumb List
	/// </summary>
	public List<Transform> m_listThumbs = null;

	/// <summary>
	/// Thumb Sprite List
	/// </summary>
	private List<UISprite> m_listThumbSprites = new List<UISprite>();

	/// <summary>
	/// Thumb Spacing
	/// </summary>
	public float m_fThumbSpacing = 0.05f;

	/// <summary>
	/// Alpha lost by each later thumb; see InitAlpha.
	/// </summary>
	public float m_fAlphaSpacing = 0.2f;

	/// <summary>
	/// Distance
	/// </summary>
	private float m_fDistance = 0f;



	private void Awake()
	{
		Debug.Assert( null != m_sliderTarget ) ;

		EventDelegate.Add( m_sliderTarget.onChange , OnChange ) ;

		Debug.Assert( !( null == m_listThumbs ) ) ;
		Debug.Assert( 1 <= m_listThumbs.Count ) ;

		// The first thumb's local y, as placed in the scene, is the radius of both the diamond
		// path and the circle.
		m_fDistance = m_listThumbs[0].localPosition.y ;

		// Sprites are cached in the same order as m_listThumbs, so index i in both lists is the
		// same thumb; InitAlpha reads this list, so it must be filled first.
		InitThumbSprites() ;

		InitPosition() ;

		InitAlpha() ;
	}


	private void OnEnable()
	{
		
	}



	private void OnChange()
	{
		Debug.Assert( null != m_sliderTarget ) ;

		switch( m_eShape )
		{
			case eShape.None	:	OnChange_None( m_sliderTarget.value ) ;		break ;
			case eShape.Diamond	:	OnChange_Diamond( m_sliderTarget.value ) ;	break ;
			case eShape.Circle	:	OnChange_Circle( m_sliderTarget.value ) ;	break ;
		}
	}



	private void InitThumbSprites()
	{
		for( int i = 0 ; i < m_listThumbs.Count ; i++ )
		{
			m_listThumbSprites.Add( m_listThumbs[i].GetComponent<UISprite>() ) ;
		}
	}

	private void InitPosition()
	{
		Debug.Assert( !( null == m_listThumbs ) ) ;
		Debug.Assert( 1 <= m_listThumbs.Count ) ;

		m_listThumbs[0].localPosition = new Vector3( 0f , m_fDistance , 0f ) ;

		ActivateAllThumbs( false ) ;
	}

	private void InitAlpha()
	{
		// With the default 0.2 spacing the thumbs get 1, 0.8, 0.6, 0.4, 0.2; the value is not
		// clamped, so a sixth thumb gets about 0 and later ones go below it.
		float fAlpha = 1f ;
		for( int i = 0 ; i < m_listThumbSprites.Count ; i++ )
		{
			m_listThumbSprites[i].alpha = fAlpha ;

			fAlpha -= m_fAlphaSpacing ;
		}
	}



	private void ActivateAllThumbs( bool _bActive )
	{
		for( int i = 0 ; i < m_listThumbs.Count ; i++ )
		{
			TsUtil.Activate( m_listThumbs[i].gameObject , _bActive ) ;
		}
	}



	private void OnChange_None( float _fValue )
	{
		Debug.Assert( null != m_sliderTarget ) ;
		Debug.Assert( !( null == m_listThumbs ) ) ;

		// Any value above zero shows all thumbs and zero hides them; no positions change.
		if( 0f < _fValue )	ActivateAllThumbs( true ) ;
		else				ActivateAllThumbs( false ) ;
	}

	private void OnChange_Diamond( float _fValue )
	{
		Debug.Assert( !( null == m_listThumbs ) ) ;
		Debug.Assert( 1 <= m_listThumbs.Count ) ;

		float fValue = _fValue ;

		for( int i = 0 ; i < m_listThumbs.Count ; i++ )
		{
			SetThumb_Diamond( m_listThumbs[i] , fValue ) ;

			// At full value every thumb gets 1, so all are hidden together; below 1, with spacing
			// 0.05 and value 0.5, the thumbs get 0.5, 0.45, 0.40 and so on.
			if( _fValue < 1f )
			{
				fValue -= m_fThumbSpacing ;
			}
		}
	}
	private void SetThumb_Diamond( Transform _trThumb , float _fValue )
	{
		Debug.Assert( null != _trThumb ) ;

		float fY = 0f ;
		float fX = 0f ;

		switch( m_eDirection )
		{
			case eDirection.Normal :

				// Each quarter of the value moves along one edge of the diamond: in Normal, 0.1
				// gives t = 0.4, so fY is 0.4 of the radius and fX is 0.6 of it. A value below
				// zero matches no branch and leaves both at zero.
				if( 0f <= _fValue && _fValue < 0.25f )
				{
					fY = Mathf.Lerp( 0f , m_fDistance , _fValue * 4f ) ;
					fX = Mathf.Lerp( m_fDistance , 0f , _fValue * 4f ) ;
				}
				else
				if( 0.25f <= _fValue && _fValue < 0.5f )
				{
					fY = Mathf.Lerp( m_fDistance , 0f , ( _fValue - 0.25f ) * 4f ) ;
					fX = Mathf.Lerp( 0f , -m_fDistance , ( _fValue - 0.25f ) * 4f ) ;
				}
				else
				if( 0.5f <= _fValue && _fValue < 0.75f )
				{
					fY = Mathf.Lerp( 0f , -m_fDistance , ( _fValue - 0.5f ) * 4f ) ;
					fX = Mathf.Lerp( -m_fDistance , 0f , ( _fValue - 0.5f ) * 4f ) ;
				}
				else
				if( 0.75f <= _fValue && _fValue <= 1f )
				{
					fY = Mathf.Lerp( -m_fDistance , 0f , ( _fValue - 0.75f ) * 4f ) ;
					fX = Mathf.Lerp( 0f , m_fDistance , ( _fValue - 0.75f ) * 4f ) ;
				}

				break ;

			case eDirection.Invert :

				if( 0f <= _fValue && _fValue < 0.25f )
				{
					fY = Mathf.Lerp( 0f , -m_fDistance , _fValue * 4f ) ;
					fX = Mathf.Lerp( m_fDistance , 0f , _fValue * 4f ) ;
				}
				else
				if( 0.25f <= _fValue && _fValue < 0.5f )
				{
					fY = Mathf.Lerp( -m_fDistance , 0f , ( _fValue - 0.25f ) * 4f ) ;
					fX = Mathf.Lerp( 0f , -m_fDistance , ( _fValue - 0.25f ) * 4f ) ;
				}
				else
				if( 0.5f <= _fValue && _fValue < 0.75f )
				{
					fY = Mathf.Lerp( 0f , m_fDistance , ( _fValue - 0.5f ) * 4f ) ;
					fX = Mathf.Lerp( -m_fDistance , 0f , ( _fValue - 0.5f ) * 4f ) ;
				}
				else
				if( 0.75f <= _fValue && _fValue <= 1f )
				{
					fY = Mathf.Lerp( m_fDistance , 0f , ( _fValue - 0.75f ) * 4f ) ;
					fX = Mathf.Lerp( 0f , m_fDistance , ( _fValue - 0.75f ) * 4f ) ;
				}

				break ;
		}

		_trThumb.localPosition = new Vector3( fY , fX , 0f ) ;

		// Only values strictly between 0 and 1 are shown, so trailing thumbs at or below zero and
		// every thumb at exactly 1 are hidden.
		if( 0f < _fValue && _fValue < 1f )
		{
			TsUtil.Activate( _trThumb.gameObject , true ) ;
		}
		else
		{
			TsUtil.Activate( _trThumb.gameObject , false ) ;
		}
	}

	private void OnChange_Circle( float _fValue )
	{
		Debug.Assert( !( null == m_listThumbs ) ) ;
		Debug.Assert( 1 <= m_listThumbs.Count ) ;

		float fValue = _fValue ;

		for( int i = 0 ; i < m_listThumbs.Count ; i++ )
		{
			SetThumb_Circle( m_listThumbs[i] , fValue ) ;

			// Same lag rule as the diamond: offsets apply only below full value.
			if( _fValue < 1f )
			{
				fValue -= m_fThumbSpacing ;
			}
		}
	}
	private void SetThumb_Circle( Transform _trThumb , float _fValue )
	{
		float fRotateZ = 0f ;

		switch( m_eDirection )
		{
			case eDirection.Normal :

				// Mathf.Lerp clamps its t to 0..1, so a Normal value of 0.25 gives -90 degrees and
				// a negative trailing value gives 0.
				fRotateZ = Mathf.Lerp( 0f , -360f , _fValue ) ;

				break ;

			case eDirection.Invert :

				fRotateZ = Mathf.Lerp( 0f , 360f , _fValue ) ;

				break ;
		}

		// Each thumb is placed on the circle and turned by its own angle, so the trail follows
		// the lead thumb.
		_trThumb.localPosition = Quaternion.Euler( 0f , 0f , fRotateZ ) * new Vector3( 0f , m_fDistance , 0f ) ;
		_trThumb.localEulerAngles = new Vector3( 0f , 0f , fRotateZ ) ;

		// Same visibility rule as the diamond: hidden at 0 or below and at 1.
		if( 0f < _fValue && _fValue < 1f )
		{
			TsUtil.Activate( _trThumb.gameObject , true ) ;
		}
		else
		{
			TsUtil.Activate( _trThumb.gameObject , false ) ;
		}
	}
}
