// Stands in for the iTween tweening plug-in: Hash, MoveTo, ScaleTo, ScaleFrom and RotateTo with time,
// delay, ease type and the on-start message. Each tween is an iTween component on the target: it waits
// its delay in scaled time, then moves the value to the target over the frames and removes itself.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// Hash keys. They are the plain strings, so callers may mix them with "x", "time" and so on.
	public static class PARAM_LIST
	{
		public const string X = "x";
		public const string Y = "y";
		public const string Z = "z";
		public const string SCALE = "scale";
		public const string TIME = "time";
		public const string DELAY = "delay";
		public const string EASE_TYPE = "easetype";
		public const string CALL_START_METHOD = "onstart";
	}

	public enum EaseType
	{
		linear,
		easeOutQuad,
		easeInCubic,
		easeOutCubic,
		easeInOutCubic,
		easeOutExpo,
		easeInOutBack,
		EASE_IN_OUT,	// a plain ease in and out: the sine curve
	}

	private enum KIND { MOVE, SCALE, ROTATE }

	private const float DEFAULT_TIME = 1f;
	private const EaseType DEFAULT_EASE = EaseType.easeOutExpo;
	private const float BACK_OVERSHOOT = 1.70158f * 1.525f;

	private KIND mKind;
	private Hashtable mArgs;
	private float mTime;
	private float mDelay;
	private EaseType mEase;
	private bool mRunning;
	private bool mKilled;
	private float mElapsed;
	private Vector3 mStart;
	private Vector3 mEnd;
	private bool mEndGiven;	// ScaleFrom: the end is the scale the object had when it was called

	//＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝
	/// Key, value, key, value... into a Hashtable.
	public static Hashtable Hash( params object[] _args )
	{
		Hashtable table = new Hashtable( _args.Length / 2 );
		if( _args.Length % 2 != 0 ){
			Debug.LogError( "iTween.Hash: an odd number of arguments (key without a value)" );
			return table;
		}
		for( int i = 0; i < _args.Length; i += 2 ){
			table[_args[i]] = _args[i + 1];
		}
		return table;
	}

	/// World position; axes not given keep their value.
	public static void MoveTo( GameObject _target, Hashtable _args )
	{
		Launch( _target, _args, KIND.MOVE );
	}

	/// Local scale, from "scale" (Vector3) and/or "x", "y", "z"; axes not given keep their value.
	public static void ScaleTo( GameObject _target, Hashtable _args )
	{
		Launch( _target, _args, KIND.SCALE );
	}

	/// Sets the given scale at once and tweens back to the scale the object has now.
	public static void ScaleFrom( GameObject _target, Hashtable _args )
	{
		iTween tween = Launch( _target, _args, KIND.SCALE );
		Vector3 original = _target.transform.localScale;
		_target.transform.localScale = tween.TargetValue( original );
		tween.mEnd = original;
		tween.mEndGiven = true;
	}

	/// World euler angles, each axis the shortest way round; axes not given keep their value.
	public static void RotateTo( GameObject _target, Hashtable _args )
	{
		Launch( _target, _args, KIND.ROTATE );
	}

	private static iTween Launch( GameObject _target, Hashtable _args, KIND _kind )
	{
		iTween tween = _target.AddComponent<iTween>();
		tween.mKind = _kind;
		// iTween keys are not case-sensitive ("easeType" and "easetype").
		tween.mArgs = new Hashtable( _args, System.StringComparer.OrdinalIgnoreCase );
		tween.mTime = tween.GetFloat( PARAM_LIST.TIME, DEFAULT_TIME );
		tween.mDelay = tween.GetFloat( PARAM_LIST.DELAY, 0f );
		tween.mEase = tween.mArgs.Contains( PARAM_LIST.EASE_TYPE ) ? (EaseType)tween.mArgs[PARAM_LIST.EASE_TYPE] : DEFAULT_EASE;
		return tween;
	}

	//＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝
	private void Update()
	{
		if( mKilled ){ return; }
		float delta = Time.deltaTime;
		if( !mRunning ){
			mDelay -= delta;
			if( mDelay > 0f ){ return; }
			// What is left of this frame after the delay runs the tween.
			delta = -mDelay;
			Begin();
			if( mKilled ){ return; }
		}

		mElapsed += delta;
		float t = mTime > 0f ? Mathf.Clamp01( mElapsed / mTime ) : 1f;
		Apply( mStart + ( mEnd - mStart ) * Ease( mEase, t ) );
		if( t >= 1f ){
			Kill();
		}
	}

	private void Begin()
	{
		mRunning = true;
		mStart = ReadValue();
		if( !mEndGiven ){
			mEnd = TargetValue( mStart );
		}
		if( mKind == KIND.ROTATE ){
			mEnd = new Vector3(
				mStart.x + Mathf.DeltaAngle( mStart.x, mEnd.x ),
				mStart.y + Mathf.DeltaAngle( mStart.y, mEnd.y ),
				mStart.z + Mathf.DeltaAngle( mStart.z, mEnd.z ) );
		}

		// A new tween of a kind takes over from one still running on this object.
		foreach( iTween other in GetComponents<iTween>() ){
			if( other != this && other.mKind == mKind && other.mRunning && !other.mKilled ){
				other.Kill();
			}
		}

		if( mArgs.Contains( PARAM_LIST.CALL_START_METHOD ) ){
			gameObject.SendMessage( (string)mArgs[PARAM_LIST.CALL_START_METHOD] );
		}
	}

	private void Kill()
	{
		mKilled = true;
		Destroy( this );
	}

	private Vector3 ReadValue()
	{
		switch( mKind ){
			case KIND.MOVE: return transform.position;
			case KIND.SCALE: return transform.localScale;
			default: return transform.eulerAngles;
		}
	}

	private void Apply( Vector3 _value )
	{
		switch( mKind ){
			case KIND.MOVE: transform.position = _value; break;
			case KIND.SCALE: transform.localScale = _value; break;
			default: transform.eulerAngles = _value; break;
		}
	}

	/// The value the hash asks for, starting from _base for what it does not give.
	private Vector3 TargetValue( Vector3 _base )
	{
		Vector3 value = _base;
		if( mKind == KIND.SCALE && mArgs.Contains( PARAM_LIST.SCALE ) ){
			value = (Vector3)mArgs[PARAM_LIST.SCALE];
		}
		value.x = GetFloat( PARAM_LIST.X, value.x );
		value.y = GetFloat( PARAM_LIST.Y, value.y );
		value.z = GetFloat( PARAM_LIST.Z, value.z );
		return value;
	}

	/// A number from the hash (float, int or double), or _default when the key is missing.
	private float GetFloat( string _key, float _default )
	{
		if( !mArgs.Contains( _key ) ){ return _default; }
		return System.Convert.ToSingle( mArgs[_key] );
	}

	/// Eased fraction of the way for the time fraction _t (0..1).
	private static float Ease( EaseType _type, float _t )
	{
		switch( _type ){
			case EaseType.linear:
				return _t;
			case EaseType.easeOutQuad:
				return 1f - ( 1f - _t ) * ( 1f - _t );
			case EaseType.easeInCubic:
				return _t * _t * _t;
			case EaseType.easeOutCubic:
				{ float u = _t - 1f; return u * u * u + 1f; }
			case EaseType.easeInOutCubic:
				if( _t < 0.5f ){ return 4f * _t * _t * _t; }
				{ float u = 2f * _t - 2f; return 0.5f * u * u * u + 1f; }
			case EaseType.easeOutExpo:
				return _t >= 1f ? 1f : 1f - Mathf.Pow( 2f, -10f * _t );
			case EaseType.easeInOutBack:
				{
					float u = _t * 2f;
					if( u < 1f ){ return 0.5f * ( u * u * ( ( BACK_OVERSHOOT + 1f ) * u - BACK_OVERSHOOT ) ); }
					u -= 2f;
					return 0.5f * ( u * u * ( ( BACK_OVERSHOOT + 1f ) * u + BACK_OVERSHOOT ) + 2f );
				}
			case EaseType.EASE_IN_OUT:
				return -0.5f * ( Mathf.Cos( Mathf.PI * _t ) - 1f );
			default:
				return _t;
		}
	}
}
