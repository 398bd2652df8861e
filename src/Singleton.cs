using UnityEngine;

/// <summary>
/// シーンに一つだけ置くコンポーネントの基底。
/// Instance は生きているものを FindObjectOfType で探し、覚えておく。覚えたものが破棄されたら
/// (Unity の == null が真になる) 探し直す。Awake は持たない(派生クラスが自分の Awake を持つため)。
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T mInstance;

	public static T Instance
	{
		get
		{
			// 破棄済みのものも null と等しくなるので、作り直されたシーンのものを探し直す
			if( mInstance == null )
			{
				mInstance = FindObjectOfType<T>();
			}
			return mInstance;
		}
	}
}
