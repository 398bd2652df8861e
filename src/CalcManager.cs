using UnityEngine;

/// <summary>
/// 計算用の使い回し変数と距離計算。
/// 呼び出し側が .x などを直接書き換えるため、プロパティではなくフィールドにしている。
/// </summary>
public static class CalcManager
{
	public static Vector3		mCalcVector3;		// 計算用
	public static Vector2		mCalcVector2;		// 計算用
	public static Quaternion	mCalcQuaternion;	// 計算用

	/// <summary>
	/// 二点間の距離
	/// </summary>
	public static float Length( Vector3 _a, Vector3 _b )
	{
		return ( _b - _a ).magnitude;
	}
}
