/*
 * Plays background music on one AudioSource and sound effects spread over several AudioSources,
 * taking clips by enum index from arrays set in the scene. Awake fills in any missing sources, so
 * the play and stop calls rely on it having run first. Each play records the index it started:
 * mBgmIndex for music, mSeIndex for each channel. BgmStop uses that record to stop only a matching
 * track, and GetPlayingText uses it to report what is still sounding. Both flags start on. While a
 * flag is off, the matching play call returns at once, and switching a flag off stops every sound
 * of that kind.
 */
using UnityEngine;
using System.Text;

/// <summary>
/// BGM と SE の再生。クリップはシーンで設定する(インデックス順)。
/// BGM は一つの AudioSource、SE は数個の AudioSource を順に使って重ねて鳴らす(無ければ作る)。
/// BGM・SE のフラグは起動時にオン。オフの間は何も鳴らさない。
/// </summary>
public class AudioManager : Singleton<AudioManager>
{
	/// <summary>
	/// Each value before MAX_NUM indexes mBgmClip. MAX_NUM is the count and also the "no track"
	/// marker used by mBgmIndex and BgmStop.
	/// </summary>
	public enum BGM_INDEX
	{
		TITLE,
		MAIN_00,
		MAIN_01,
		MAIN_02,
		MAX_NUM,
	}

	/// <summary>
	/// Each value before MAX_NUM indexes mSeClip. MAX_NUM marks a channel with no recorded sound.
	/// </summary>
	public enum SE_INDEX
	{
		BUTTON_OK,
		BUTTON_CANCEL,
		CRANE_CATCH,
		STAR_GET,
		GAME_CLEAR,
		GAME_OVER,
		FIREWORKS_DISPLAY_0,
		FIREWORKS_DISPLAY_1,
		FIREWORKS_DISPLAY_2,
		FIREWORKS_EXPLO_0,
		FIREWORKS_EXPLO_1,
		FIREWORKS_EXPLO_2,
		MAX_NUM,
	}

	public AudioClip[]		mBgmClip;				// BGM_INDEX 順
	public AudioClip[]		mSeClip;				// SE_INDEX 順
	public AudioSource		mBgmSource;				// BGM 用(未設定なら作る)
	public AudioSource[]	mSeSource;				// SE 用(未設定なら SE_CHANNEL_NUM 個作る)
	/// <summary>
	/// Read only in Awake, and only when mSeSource was left empty in the scene.
	/// </summary>
	public int				SE_CHANNEL_NUM = 4;		// 同時に鳴らせる SE の数

	private bool			mBgmFlg;				// BGM を鳴らすか
	private bool			mSeFlg;					// SE を鳴らすか
	private BGM_INDEX		mBgmIndex;				// 最後に鳴らした BGM (止めたら MAX_NUM)
	private SE_INDEX[]		mSeIndex;				// 各チャンネルで最後に鳴らした SE
	private int				mSeChannel;				// 次に使う SE チャンネル

	/*----------------------------------------------
		Awake
	----------------------------------------------*/
	private void Awake()
	{
		mBgmFlg = true;
		mSeFlg = true;

		if( mBgmSource == null )
		{
			mBgmSource = gameObject.AddComponent<AudioSource>();
		}
		// This is set on a source from the scene as well as on one added here.
		mBgmSource.playOnAwake = false;

		// A null array and an empty array both count as unset. An array with entries is used as it
		// is, and SE_CHANNEL_NUM is then ignored.
		if( mSeSource == null || mSeSource.Length == 0 )
		{
			// Mathf.Max keeps at least one channel, so SE_CHANNEL_NUM 0 still gives one source and
			// the modulo in SePlay never divides by zero.
			mSeSource = new AudioSource[Mathf.Max( 1, SE_CHANNEL_NUM )];
			for( int i = 0; i < mSeSource.Length; i++ )
			{
				mSeSource[i] = gameObject.AddComponent<AudioSource>();
			}
		}
		// Sized from the source array actually in use, so channel i and mSeIndex[i] always match.
		mSeIndex = new SE_INDEX[mSeSource.Length];
		for( int i = 0; i < mSeSource.Length; i++ )
		{
			mSeSource[i].playOnAwake = false;
			mSeIndex[i] = SE_INDEX.MAX_NUM;
		}

		mBgmIndex = BGM_INDEX.MAX_NUM;
		mSeChannel = 0;
	}

	/*----------------------------------------------
		BGM
	----------------------------------------------*/
	public void BgmPlay( BGM_INDEX _index, bool LOOP = false, float _delay = 0f, float _volume = 1f )
	{
		// A disabled flag or the MAX_NUM marker leaves the current track and mBgmIndex as they
		// are.
		if( !mBgmFlg || _index == BGM_INDEX.MAX_NUM )
		{
			return;
		}
		AudioClip clip = GetClip( mBgmClip, (int)_index );
		if( clip == null )
		{
			Debug.LogWarning( "AudioManager: no BGM clip " + _index );
			return;
		}

		// Only a found clip gets this far. mBgmIndex changes only after the new play, so a missing
		// clip leaves the record of the current track intact.
		mBgmSource.Stop();
		mBgmSource.clip = clip;
		mBgmSource.loop = LOOP;
		mBgmSource.volume = _volume;
		Play( mBgmSource, _delay );
		mBgmIndex = _index;
	}

	/// <summary>
	/// MAX_NUM なら鳴っている BGM を止める。それ以外はその BGM が鳴っている時だけ止める
	/// </summary>
	public void BgmStop( BGM_INDEX _index = BGM_INDEX.MAX_NUM )
	{
		// For example, BgmStop(TITLE) returns without stopping while MAIN_00 is recorded. The
		// default MAX_NUM always stops the source and clears the record.
		if( _index != BGM_INDEX.MAX_NUM && _index != mBgmIndex )
		{
			return;
		}
		mBgmSource.Stop();
		mBgmIndex = BGM_INDEX.MAX_NUM;
	}

	/*----------------------------------------------
		SE
	----------------------------------------------*/
	public void SePlay( SE_INDEX _index, bool _loop = false, float _delay = 0f, float _volume = 1f )
	{
		if( !mSeFlg || _index == SE_INDEX.MAX_NUM )
		{
			return;
		}
		AudioClip clip = GetClip( mSeClip, (int)_index );
		if( clip == null )
		{
			Debug.LogWarning( "AudioManager: no SE clip " + _index );
			return;
		}

		// 空いているチャンネルを探す。全部鳴っていれば一番古いものを使う
		int channel = mSeChannel;
		// Checks every channel once, starting at mSeChannel and wrapping around: with 4 channels
		// and mSeChannel 2, it checks 2, 3, 0, 1. The first idle channel is taken. If all are
		// busy, channel stays at mSeChannel and that channel's sound is cut off.
		for( int i = 0; i < mSeSource.Length; i++ )
		{
			int check = ( mSeChannel + i ) % mSeSource.Length;
			if( !mSeSource[check].isPlaying )
			{
				channel = check;
				break;
			}
		}
		// The next search starts just after the channel used; for example, channel 3 of 4 gives 0.
		// This way busy channels are reused in turn.
		mSeChannel = ( channel + 1 ) % mSeSource.Length;

		AudioSource source = mSeSource[channel];
		source.Stop();
		source.clip = clip;
		source.loop = _loop;
		source.volume = _volume;
		Play( source, _delay );
		// The record stays until it is overwritten or SE is switched off. GetPlayingText reports
		// it only while that source is still playing.
		mSeIndex[channel] = _index;
	}

	/*----------------------------------------------
		フラグ
	----------------------------------------------*/
	public bool GetSeFlg()
	{
		return mSeFlg;
	}

	public void ReverseBgmFlg()
	{
		// Switching back on restarts nothing. Music is heard again only after the next BgmPlay
		// call.
		mBgmFlg = !mBgmFlg;
		if( !mBgmFlg )
		{
			BgmStop();
		}
	}

	public void ReverseSeFlg()
	{
		// Turning SE off stops every channel, looping ones included, and clears each channel's
		// record.
		mSeFlg = !mSeFlg;
		if( !mSeFlg )
		{
			for( int i = 0; i < mSeSource.Length; i++ )
			{
				mSeSource[i].Stop();
				mSeIndex[i] = SE_INDEX.MAX_NUM;
			}
		}
	}

	/// <summary>
	/// 今鳴っている音の表示用 例 "BGM TITLE(loop) / SE BUTTON_OK"
	/// </summary>
	public string GetPlayingText()
	{
		StringBuilder text = new StringBuilder( "BGM " );
		// Both the record and isPlaying are checked. A one-shot track that has ended still has its
		// index recorded, yet it reports "none".
		if( mBgmIndex != BGM_INDEX.MAX_NUM && mBgmSource.isPlaying )
		{
			text.Append( mBgmIndex.ToString() );
			if( mBgmSource.loop )
			{
				text.Append( "(loop)" );
			}
		}
		else
		{
			// With no track sounding, "off" means music is switched off and "none" means nothing
			// is playing.
			text.Append( mBgmFlg ? "none" : "off" );
		}

		text.Append( " / SE " );
		int num = 0;
		for( int i = 0; i < mSeSource.Length; i++ )
		{
			// For example, busy channels holding BUTTON_OK and STAR_GET give "BUTTON_OK, STAR_GET"
			// in channel order, not in the order they were played.
			if( mSeIndex[i] != SE_INDEX.MAX_NUM && mSeSource[i].isPlaying )
			{
				text.Append( num == 0 ? "" : ", " );
				text.Append( mSeIndex[i].ToString() );
				num++;
			}
		}
		if( num == 0 )
		{
			text.Append( mSeFlg ? "none" : "off" );
		}
		return text.ToString();
	}

	/*----------------------------------------------
		内部
	----------------------------------------------*/
	private static AudioClip GetClip( AudioClip[] _clip, int _index )
	{
		// A missing array, an index outside it or a null entry all give null, which the callers
		// log as a missing clip.
		if( _clip == null || _index < 0 || _index >= _clip.Length )
		{
			return null;
		}
		return _clip[_index];
	}

	private static void Play( AudioSource _source, float _delay )
	{
		// A delay of zero or less plays at once. A positive delay goes to PlayDelayed, which takes
		// seconds.
		if( _delay > 0f )
		{
			_source.PlayDelayed( _delay );
		}
		else
		{
			_source.Play();
		}
	}
}
