// Stand-in for the Unity engine's built-in components: Camera (orthographic), colliders and
// rigidbodies, renderers and materials, particle systems, text meshes, audio, Animation, and the
// Android bridge classes, which only print and record each Java call they are asked for.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public Rect rect = new Rect( 0f, 0f, 1f, 1f );
		public float depth;

		public static Camera main
		{
			get { return Object.FindObjectsOfType( typeof( Camera ) ).Cast<Camera>().FirstOrDefault( c => c.tag == "MainCamera" ); }
		}
		public float pixelWidth { get { return Screen.width * rect.width; } }
		public float pixelHeight { get { return Screen.height * rect.height; } }
		public float aspect { get { return pixelWidth / pixelHeight; } }

		// Screen pixels to the camera's local plane at distance _z.
		private Vector3 ScreenToLocal( Vector3 p )
		{
			float vx = ( p.x - rect.x * Screen.width ) / pixelWidth, vy = ( p.y - rect.y * Screen.height ) / pixelHeight;
			return new Vector3( ( vx * 2f - 1f ) * orthographicSize * aspect, ( vy * 2f - 1f ) * orthographicSize, p.z );
		}
		/// <summary>
		/// Projects orthographically even when orthographic is false, unlike Unity, whose
		/// perspective camera projects through its field of view, so this, ScreenPointToRay and
		/// WorldToScreenPoint only match Unity for orthographic cameras.
		/// </summary>
		public Vector3 ScreenToWorldPoint( Vector3 p ) { return transform.position + transform.rotation * ScreenToLocal( p ); }
		public Ray ScreenPointToRay( Vector3 p )
		{
			Vector3 l = ScreenToLocal( p );
			l.z = 0f;
			return new Ray( transform.position + transform.rotation * l, transform.forward );
		}
		public Vector3 WorldToScreenPoint( Vector3 w )
		{
			Vector3 l = Quaternion.Inverse( transform.rotation ) * ( w - transform.position );
			float vx = l.x / ( orthographicSize * aspect ) * 0.5f + 0.5f, vy = l.y / orthographicSize * 0.5f + 0.5f;
			return new Vector3( rect.x * Screen.width + vx * pixelWidth, rect.y * Screen.height + vy * pixelHeight, l.z );
		}
	}

	public abstract class Collider : Component
	{
		[SerializeField] private bool mEnabled = true;
		public bool isTrigger;
		public bool enabled { get { return mEnabled; } set { mEnabled = value; } }

		protected abstract Vector3 LocalCenter { get; }
		protected abstract Vector3 LocalSize { get; }

		/// <summary>World-space box around the collider's oriented box.</summary>
		public Bounds bounds
		{
			get
			{
				Vector3 s = Vector3.Scale( LocalSize, transform.lossyScale ) * 0.5f;
				Quaternion q = transform.rotation;
				Vector3 ax = q * new Vector3( s.x, 0f, 0f ), ay = q * new Vector3( 0f, s.y, 0f ), az = q * new Vector3( 0f, 0f, s.z );
				Vector3 e = new Vector3( Math.Abs( ax.x ) + Math.Abs( ay.x ) + Math.Abs( az.x ),
				                         Math.Abs( ax.y ) + Math.Abs( ay.y ) + Math.Abs( az.y ),
				                         Math.Abs( ax.z ) + Math.Abs( ay.z ) + Math.Abs( az.z ) );
				return new Bounds( transform.TransformPoint( LocalCenter ), e * 2f );
			}
		}

		public Rigidbody attachedRigidbody
		{
			get
			{
				for( Transform t = transform; t != null; t = t.parent ) { Rigidbody r = t.GetComponent<Rigidbody>(); if( r != null ) { return r; } }
				return null;
			}
		}

		/// <summary>
		/// Tests the ray against the world-aligned bounds box rather than the collider's own shape,
		/// so a rotated box can be hit here where Unity would miss.
		/// </summary>
		public bool Raycast( Ray ray, out RaycastHit hitInfo, float maxDistance )
		{
			hitInfo = new RaycastHit();
			if( !enabled || !gameObject.activeInHierarchy || !bounds.IntersectRay( ray, out float d ) || d > maxDistance ) { return false; }
			hitInfo = new RaycastHit { collider = this, distance = d, point = ray.GetPoint( d ) };
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		protected override Vector3 LocalCenter { get { return center; } }
		protected override Vector3 LocalSize { get { return size; } }
	}

	/// <summary>The art is blank, so every mesh is a unit cube: its collider is that box through the transform.</summary>
	public class MeshCollider : Collider
	{
		protected override Vector3 LocalCenter { get { return Vector3.zero; } }
		protected override Vector3 LocalSize { get { return Vector3.one; } }
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32,
		FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	/// <summary>A non-kinematic body moves by its velocity each fixed step; there is no gravity or response.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public bool useGravity = true;
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public RigidbodyConstraints constraints;
	}

	public class Collision
	{
		public Collision( Collider other ) { collider = other; }
		public Collider collider { get; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Material( string name ) { this.name = name; }
		public Material( Material source ) { name = source.name; color = source.color; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		/// <summary>
		/// The getter hands back the shared material itself, unlike Unity, which gives the renderer
		/// its own copy on first access, so a colour set through it here changes every renderer
		/// sharing that material.
		/// </summary>
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
	}

	public class MeshRenderer : Renderer {}

	/// <summary>Plays for its duration plus the particles' lifetime, or until stopped; nothing is drawn.</summary>
	public class ParticleSystem : Component
	{
		public float startLifetime = 1f;
		public float duration = 1f;
		public bool loop;
		[NonSerialized] private bool mPlaying;
		[NonSerialized] private float mStartTime;

		public void Play() { Play( true ); }
		public void Play( bool withChildren )
		{
			foreach( ParticleSystem p in Systems( withChildren ) ) { p.mPlaying = true; p.mStartTime = Time.time; }
		}
		public void Stop() { Stop( true ); }
		public void Stop( bool withChildren ) { foreach( ParticleSystem p in Systems( withChildren ) ) { p.mPlaying = false; } }
		public bool isPlaying { get { return mPlaying && ( loop || Time.time - mStartTime < duration + startLifetime ); } }
		private ParticleSystem[] Systems( bool withChildren ) { return withChildren ? GetComponentsInChildren<ParticleSystem>( true ) : new[] { this }; }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }
		public static AudioClip Create( string name, int lengthSamples, int channels, int frequency, bool stream )
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	/// <summary>Keeps what it plays and for how long (real time); no sound is made.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public bool playOnAwake;
		[NonSerialized] private bool mPlaying;
		[NonSerialized] private float mStart;
		[NonSerialized] private readonly List<KeyValuePair<AudioClip, float>> mOneShots = new List<KeyValuePair<AudioClip, float>>();

		/// <summary>Stand-in hook: every clip started, in order.</summary>
		public static readonly List<string> sPlayLog = new List<string>();

		public void Play() { PlayDelayed( 0f ); }
		public void PlayDelayed( float delay )
		{
			if( clip == null ) { return; }
			mPlaying = true;
			mStart = Time.realtimeSinceStartup + delay;
			sPlayLog.Add( clip.name );
		}
		public void PlayOneShot( AudioClip oneShot ) { PlayOneShot( oneShot, 1f ); }
		/// <summary>
		/// The volumeScale argument is ignored and not kept, unlike Unity, which scales the shot's
		/// loudness by it.
		/// </summary>
		public void PlayOneShot( AudioClip oneShot, float volumeScale )
		{
			mOneShots.Add( new KeyValuePair<AudioClip, float>( oneShot, Time.realtimeSinceStartup ) );
			sPlayLog.Add( oneShot.name );
		}
		public void Stop() { mPlaying = false; }
		public bool isPlaying
		{
			get { return mPlaying && clip != null && ( loop || Time.realtimeSinceStartup < mStart + clip.length ); }
		}

		/// <summary>Stand-in hook: names of the clips this source is sounding now.</summary>
		public IEnumerable<string> NowPlaying()
		{
			if( isPlaying ) { yield return clip.name + ( loop ? " (loop)" : "" ); }
			foreach( KeyValuePair<AudioClip, float> s in mOneShots )
			{
				if( Time.realtimeSinceStartup < s.Value + s.Key.length ) { yield return s.Key.name; }
			}
		}
	}

	/// <summary>Keeps the clip it was asked to play; nothing is animated.</summary>
	public class Animation : Behaviour
	{
		[NonSerialized] private string mClip;
		/// <summary>
		/// Always reports success, unlike Unity, which returns false when the animation has no clip
		/// of that name.
		/// </summary>
		public bool Play( string animation ) { mClip = animation; return true; }
		public void Stop() { mClip = null; }
		public bool IsPlaying( string animation ) { return mClip == animation; }
		public bool isPlaying { get { return mClip != null; } }
		/// <summary>Stand-in hook: the clip playing, or null.</summary>
		public string playingClip { get { return mClip; } }
	}

	/// <summary>Java objects exist only as names; each call is printed and kept in Calls.</summary>
	public class AndroidJavaObject : IDisposable
	{
		public static readonly List<string> Calls = new List<string>();
		protected readonly string mName;

		public AndroidJavaObject( string className, params object[] args ) { mName = className; }

		public void Call( string methodName, params object[] args ) { Record( mName + "." + methodName, args ); }
		public void CallStatic( string methodName, params object[] args ) { Record( mName + "." + methodName, args ); }
		public T GetStatic<T>( string fieldName )
		{
			Record( mName + "." + fieldName, null );
			// Any other field type gives its default value instead of the Java field's value, as
			// Unity would read it.
			if( typeof( T ) == typeof( AndroidJavaObject ) ) { return (T)(object)new AndroidJavaObject( mName + "." + fieldName ); }
			return default( T );
		}
		public void Dispose() {}
		public override string ToString() { return mName; }

		private static void Record( string what, object[] args )
		{
			string call = args == null ? what : what + "(" + string.Join( ", ", args.Select( a => a is string s ? "\"" + s + "\"" : a?.ToString() ) ) + ")";
			Calls.Add( call );
			Console.WriteLine( "[Android] " + call );
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass( string className ) : base( className ) {}
	}
}

namespace UnityEngine
{
	public static class Physics
	{
		/// <summary>The nearest live, active, enabled collider along the ray (triggers too, as in Unity 4).</summary>
		public static bool Raycast( Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity )
		{
			hitInfo = new RaycastHit();
			bool any = false;
			foreach( Object o in Object.FindObjectsOfType( typeof( Collider ) ) )
			{
				if( ( (Collider)o ).Raycast( ray, out RaycastHit hit, maxDistance ) && ( !any || hit.distance < hitInfo.distance ) )
				{
					hitInfo = hit;
					any = true;
				}
			}
			return any;
		}
	}
}
