/*
 * Holds shared game constants as static readonly fields: number formats, menu map counts, camera
 * and crane limits, per-problem time limits and physics layer indices, plus a check of the device
 * language.
 */
using UnityEngine;


public class Define : MonoBehaviour
{
	//string型フォーマット用
	public static readonly string FORMAT_1 = "{0:0}";
	/// <summary>
	/// These formats zero-pad a number to at least that many digits, e.g. String.Format(FORMAT_3,
	/// 7) gives "007", while FORMAT_1 gives "7".
	/// </summary>
	public static readonly string FORMAT_2 = "{0:00}";
	public static readonly string FORMAT_3 = "{0:000}";
	public static readonly string FORMAT_4 = "{0:0000}";

	//menu用
	public static readonly int MAP_MAX = 30;
	public static readonly int AREA_NUM = 3;
	public static readonly int MAP_NUM = 10;
	public static readonly int NEXT_OPEN_NEED_STAR = 20;

	//カメラサイズの最大、最小とアームの速度
	public static readonly float CAMERA_MAX_SIZE = 5f;
	public static readonly float CAMERA_MIN_SIZE = 2.5f;

	public static readonly float CRANE_SPEED_MIN = 2f;
	public static readonly float CRANE_SPEED_MAX = 2f;

	//問題ごとの制限時間
	public static readonly float NEED_TIME = 15f;
	public static readonly float NEED_RANK3_TIME = 0.5f;
	public static readonly float NEED_RANK2_TIME = 1f;

	//タグを使いたかったのですが
	//諸々で便利なので.csで定数定義しちゃって使ってます。
	public static readonly int LAYER_OBJECT = 11;
	public static readonly int LAYER_CATHC_OBJECT = 12;
	public static readonly int LAYER_CRANE = 13;
	public static readonly int LAYER_NONINTERVENTION = 14;
	public static readonly int LAYER_PLAYER = 15;
	public static readonly int LAYER_MOVE_OBJECT = 16;
	public static readonly int LAYER_CLEAR_CHARACTER = 19;
	public static readonly int LAYER_CHEESE = 21;

    /// <summary>
    /// tk2dSpriteController.Start appends this suffix to a texture name when the English switch
    /// applies.
    /// </summary>
    public static string TEXTURE_ENGLISH_NAME = "_english";

	//デバイスの設定を読み、日本語かを判定
	public static bool IsEnglishLanguage(){
		// Any system language other than Japanese counts as English, including Unknown.
		string lang = Application.systemLanguage.ToString();
		return ("Japanese" != lang)? true : false;
    }
}
