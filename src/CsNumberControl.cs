using UnityEngine;

/// <summary>
/// One digit of the in-game score or combo display: ten digit objects of which at most one is shown.
/// SetActive with a value outside 0 to 9 (the score view uses 99) hides the digit.
/// </summary>
public class CsNumberControl : MonoBehaviour {

	// 0 ~ 9 숫자 오브젝트
	[SerializeField] GameObject[] number = new GameObject[10];

	// 현재 숫자 (-1 : 숨김, -2 : 아직 설정 안 됨)
	int pastNumber = -2;

	// 원하는 숫자
	public void SetActive(int num)
	{
		// 같은 숫자에서는 변화없이
		if(pastNumber == num)
			return;

		for(int i = 0; i < number.Length; i++)
		{
			TsUtil.Activate(number[i], i == num);
		}

		pastNumber = (num >= 0 && num < number.Length) ? num : -1;
	}

	public void SetHide()
	{
		SetActive(-1);
	}

	public void SetZero()
	{
		SetActive(0);
	}
}
