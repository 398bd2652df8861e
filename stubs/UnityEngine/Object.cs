// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, with Instantiate, deferred Destroy, FindObjectOfType, SendMessage,
// activation and the Awake/OnEnable/Start/OnDisable/OnDestroy lifecycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage( AttributeTargets.Field )] public class SerializeField : Attribute {}
	[AttributeUsage( AttributeTargets.Field )] public class HideInInspector : Attribute {}
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		[NonSerialized] internal bool mDestroyed;
		[NonSerialized] private readonly int mInstanceId = ++sNextId;
		[NonSerialized] private string mName = "";
		private static int sNextId;

		public virtual string name { get { return mName; } set { mName = value; } }
		public int GetInstanceID() { return mInstanceId; }

		public static bool operator ==( Object a, Object b )
		{
			bool aNull = a is null || a.mDestroyed, bNull = b is null || b.mDestroyed;
			if( aNull || bNull ) { return aNull && bNull; }
			return ReferenceEquals( a, b );
		}
		public static bool operator !=( Object a, Object b ) { return !( a == b ); }
		public static implicit operator bool( Object o ) { return o != null; }
		public override bool Equals( object o ) { return ReferenceEquals( this, o ) || ( o == null && mDestroyed ); }
		public override int GetHashCode() { return mInstanceId; }
		/// <summary>
		/// Unity's ToString also appends the type name in parentheses after the name, while this
		/// stub returns only the name.
		/// </summary>
		public override string ToString() { return name; }

		public static Object Instantiate( Object original ) { return World.Clone( original, null, null ); }
		public static Object Instantiate( Object original, Vector3 position, Quaternion rotation ) { return World.Clone( original, position, rotation ); }
		public static T Instantiate<T>( T original ) where T : Object { return (T)World.Clone( original, null, null ); }

		public static void Destroy( Object o ) { Destroy( o, 0f ); }
		public static void Destroy( Object o, float t )
		{
			if( o == null ) { return; }
			World.sDestroyQueue.Add( new KeyValuePair<Object, float>( o, Time.time + t ) );
		}
		public static void DestroyImmediate( Object o ) { World.DestroyNow( o ); }

		public static Object FindObjectOfType( Type type )
		{
			Object[] all = FindObjectsOfType( type );
			return all.Length > 0 ? all[0] : null;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType( typeof( T ) ); }
		public static Object[] FindObjectsOfType( Type type )
		{
			List<Object> found = new List<Object>();
			foreach( GameObject go in World.sLive.ToArray() )
			{
				if( go == null || !go.activeInHierarchy ) { continue; }
				if( type.IsInstanceOfType( go ) ) { found.Add( go ); }
				foreach( Component c in go.mComponents ) { if( c != null && type.IsInstanceOfType( c ) ) { found.Add( c ); } }
			}
			return found.ToArray();
		}

		/// <summary>Stand-in hook: objects made inside this scope are prefab assets.</summary>
		public static IDisposable BuildPrefabs() { World.sAssetDepth++; return new Scope( () => World.sAssetDepth-- ); }

		private class Scope : IDisposable
		{
			private readonly Action mEnd;
			public Scope( Action end ) { mEnd = end; }
			public void Dispose() { mEnd(); }
		}
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> mComponents = new List<Component>();
		[NonSerialized] internal Transform mTransform;
		[NonSerialized] internal bool mActiveSelf = true;
		[NonSerialized] internal bool mIsAsset;
		[NonSerialized] internal bool mLive;
		public int layer;
		public string tag = "Untagged";

		public GameObject() : this( "New Game Object" ) {}
		public GameObject( string name )
		{
			this.name = name;
			mTransform = new Transform();
			mTransform.mGameObject = this;
			mComponents.Add( mTransform );
			World.Register( this );
		}

		public Transform transform { get { return mTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return mActiveSelf; } }
		public bool activeInHierarchy
		{
			get { return mActiveSelf && ( mTransform.mParent == null || mTransform.mParent.gameObject.activeInHierarchy ); }
		}

		public void SetActive( bool value )
		{
			if( mActiveSelf == value ) { return; }
			bool was = activeInHierarchy;
			mActiveSelf = value;
			World.ActiveChanged( this, was );
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public Component GetComponent( Type type )
		{
			foreach( Component c in mComponents ) { if( !c.mDestroyed && type.IsInstanceOfType( c ) ) { return c; } }
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent( typeof( T ) ); }
		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach( Component c in mComponents ) { if( !c.mDestroyed && c is T t ) { list.Add( t ); } }
			return list.ToArray();
		}
		public T[] GetComponentsInChildren<T>( bool includeInactive = false )
		{
			List<T> list = new List<T>();
			foreach( GameObject go in World.Subtree( this ) )
			{
				if( includeInactive || go.activeInHierarchy ) { list.AddRange( go.GetComponents<T>() ); }
			}
			return list.ToArray();
		}
		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default( T );
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent( typeof( T ) ); }
		public Component AddComponent( Type type )
		{
			Component c = (Component)Activator.CreateInstance( type, true );
			c.mGameObject = this;
			mComponents.Add( c );
			if( mLive && activeInHierarchy ) { World.Awaken( c ); }
			return c;
		}

		public void SendMessage( string methodName ) { SendMessage( methodName, null, SendMessageOptions.RequireReceiver ); }
		public void SendMessage( string methodName, object value ) { SendMessage( methodName, value, SendMessageOptions.RequireReceiver ); }
		public void SendMessage( string methodName, object value, SendMessageOptions options )
		{
			bool received = false;
			if( activeInHierarchy )
			{
				foreach( Component c in mComponents.ToArray() )
				{
					if( !c.mDestroyed && c is MonoBehaviour ) { received |= World.Call( c, methodName, value ); }
				}
			}
			if( !received && options == SendMessageOptions.RequireReceiver )
			{
				Debug.LogError( "SendMessage " + methodName + " has no receiver! (" + name + ")" );
			}
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject mGameObject;
		[NonSerialized] internal bool mAwoken;
		[NonSerialized] internal bool mStarted;

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.mTransform; } }
		public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }
		public string tag { get { return mGameObject.tag; } set { mGameObject.tag = value; } }
		public Renderer renderer { get { return mGameObject.renderer; } }
		public Rigidbody rigidbody { get { return mGameObject.rigidbody; } }
		public Collider collider { get { return mGameObject.collider; } }
		public Component GetComponent( Type type ) { return mGameObject.GetComponent( type ); }
		public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return mGameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return mGameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>( bool includeInactive = false ) { return mGameObject.GetComponentsInChildren<T>( includeInactive ); }
		public void SendMessage( string methodName ) { mGameObject.SendMessage( methodName ); }
		public void SendMessage( string methodName, object value ) { mGameObject.SendMessage( methodName, value ); }
	}

	public class Behaviour : Component
	{
		[SerializeField] private bool mEnabled = true;
		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if( mEnabled == value ) { return; }
				mEnabled = value;
				if( mGameObject != null && mGameObject.mLive && mGameObject.activeInHierarchy && mAwoken )
				{
					World.Call( this, value ? "OnEnable" : "OnDisable", null );
				}
			}
		}
	}

	public class YieldInstruction {}
	public class Coroutine : YieldInstruction {}
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float mSeconds;
		public WaitForSeconds( float seconds ) { mSeconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine( IEnumerator routine )
		{
			World.Routine r = new World.Routine { mOwner = this, mBody = routine };
			World.sRoutines.Add( r );
			World.StepRoutine( r );
			return new Coroutine();
		}
		public void StopAllCoroutines() { World.sRoutines.RemoveAll( r => r.mOwner == this ); }
	}

	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Vector3 mLocalPosition;
		[NonSerialized] internal Quaternion mLocalRotation = Quaternion.identity;
		[NonSerialized] internal Vector3 mLocalScale = Vector3.one;
		[NonSerialized] internal Transform mParent;
		[NonSerialized] internal readonly List<Transform> mChildren = new List<Transform>();

		public Vector3 localPosition { get { return mLocalPosition; } set { mLocalPosition = value; } }
		public Quaternion localRotation { get { return mLocalRotation; } set { mLocalRotation = value; } }
		public Vector3 localScale { get { return mLocalScale; } set { mLocalScale = value; } }
		public Vector3 localEulerAngles { get { return mLocalRotation.eulerAngles; } set { mLocalRotation = Quaternion.Euler( value ); } }

		public Vector3 position
		{
			get { return mParent == null ? mLocalPosition : mParent.TransformPoint( mLocalPosition ); }
			set { mLocalPosition = mParent == null ? value : mParent.InverseTransformPoint( value ); }
		}
		public Quaternion rotation
		{
			get { return mParent == null ? mLocalRotation : mParent.rotation * mLocalRotation; }
			set { mLocalRotation = mParent == null ? value : Quaternion.Inverse( mParent.rotation ) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler( value ); } }
		public Vector3 lossyScale { get { return mParent == null ? mLocalScale : Vector3.Scale( mParent.lossyScale, mLocalScale ); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint( Vector3 p ) { return position + rotation * Vector3.Scale( lossyScale, p ); }
		public Vector3 InverseTransformPoint( Vector3 p )
		{
			Vector3 l = Quaternion.Inverse( rotation ) * ( p - position ), s = lossyScale;
			return new Vector3( Div( l.x, s.x ), Div( l.y, s.y ), Div( l.z, s.z ) );
		}
		private static float Div( float a, float b ) { return Math.Abs( b ) < 1e-8f ? 0f : a / b; }

		public void Translate( Vector3 v ) { position += rotation * v; }
		public void Translate( float x, float y, float z ) { Translate( new Vector3( x, y, z ) ); }

		/// <summary>Setting the parent keeps the world position, rotation and scale, as in Unity.</summary>
		public Transform parent
		{
			get { return mParent; }
			set { SetParent( value ); }
		}
		public void SetParent( Transform p )
		{
			if( p == mParent ) { return; }
			Vector3 pos = position, s = lossyScale;
			Quaternion rot = rotation;
			bool was = gameObject.activeInHierarchy;
			Attach( p );
			position = pos;
			rotation = rot;
			Vector3 ps = p == null ? Vector3.one : p.lossyScale;
			mLocalScale = new Vector3( Div( s.x, ps.x ), Div( s.y, ps.y ), Div( s.z, ps.z ) );
			if( p != null && p.gameObject.mIsAsset ) { World.MakeAsset( gameObject ); }
			World.ActiveChanged( gameObject, was );
		}
		internal void Attach( Transform p )
		{
			if( mParent != null ) { mParent.mChildren.Remove( this ); }
			mParent = p;
			if( p != null ) { p.mChildren.Add( this ); }
		}

		public Transform root { get { return mParent == null ? this : mParent.root; } }
		public int childCount { get { return mChildren.Count; } }
		public Transform GetChild( int i ) { return mChildren[i]; }
		public Transform Find( string path )
		{
			Transform t = this;
			foreach( string part in path.Split( '/' ) )
			{
				t = t.mChildren.Find( c => c.name == part );
				if( t == null ) { return null; }
			}
			return t;
		}
		public IEnumerator GetEnumerator() { return mChildren.ToArray().GetEnumerator(); }
	}

	/// <summary>The stand-in's scene: live objects, prefab assets, lifecycle calls and deferred work.</summary>
	internal static class World
	{
		internal class Routine
		{
			internal MonoBehaviour mOwner;
			internal IEnumerator mBody;
			internal float mWaitUntil;
		}

		internal static readonly List<GameObject> sLive = new List<GameObject>();
		internal static readonly List<GameObject> sPending = new List<GameObject>();
		internal static readonly List<KeyValuePair<Object, float>> sDestroyQueue = new List<KeyValuePair<Object, float>>();
		internal static readonly List<Routine> sRoutines = new List<Routine>();
		internal static int sAssetDepth;
		internal static int sDeferDepth;
		private static readonly Dictionary<string, MethodInfo> sMethods = new Dictionary<string, MethodInfo>();

		internal static void Register( GameObject go )
		{
			if( sAssetDepth > 0 ) { go.mIsAsset = true; }
			else if( sDeferDepth > 0 ) { sPending.Add( go ); }
			else { go.mLive = true; sLive.Add( go ); }
		}

		internal static void MakeAsset( GameObject root )
		{
			foreach( GameObject go in Subtree( root ) )
			{
				go.mIsAsset = true;
				go.mLive = false;
				sLive.Remove( go );
				sPending.Remove( go );
			}
		}

		internal static List<GameObject> Subtree( GameObject root )
		{
			List<GameObject> list = new List<GameObject> { root };
			for( int i = 0; i < list.Count; i++ )
			{
				foreach( Transform c in list[i].mTransform.mChildren ) { list.Add( c.gameObject ); }
			}
			return list;
		}

		/// <summary>Makes the pending objects live, then runs Awake and OnEnable on the active ones.</summary>
		internal static void ActivatePending()
		{
			List<GameObject> batch = new List<GameObject>( sPending );
			sPending.Clear();
			foreach( GameObject go in batch ) { go.mLive = true; sLive.Add( go ); }
			foreach( GameObject go in batch )
			{
				if( go.mLive && !go.mDestroyed && go.activeInHierarchy )
				{
					foreach( Component c in go.mComponents.ToArray() ) { Awaken( c ); }
				}
			}
		}

		internal static void Awaken( Component c )
		{
			if( c.mDestroyed ) { return; }
			if( !c.mAwoken ) { c.mAwoken = true; Call( c, "Awake", null ); }
			if( c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy && !c.mDestroyed ) { Call( c, "OnEnable", null ); }
		}

		internal static void ActiveChanged( GameObject root, bool was )
		{
			if( !root.mLive || was == root.activeInHierarchy ) { return; }
			bool now = !was;
			foreach( GameObject go in Subtree( root ) )
			{
				if( !go.mActiveSelf ) { continue; }
				if( go != root && !IsActiveBelow( go, root ) ) { continue; }
				foreach( Component c in go.mComponents.ToArray() )
				{
					if( now ) { Awaken( c ); }
					else if( c.mAwoken && c is Behaviour b && b.enabled )
					{
						Call( c, "OnDisable", null );
						sRoutines.RemoveAll( r => r.mOwner == c );
					}
				}
			}
		}

		// True when every object between go and root (exclusive) is active itself.
		private static bool IsActiveBelow( GameObject go, GameObject root )
		{
			for( Transform t = go.mTransform.mParent; t != null && t.gameObject != root; t = t.mParent )
			{
				if( !t.gameObject.mActiveSelf ) { return false; }
			}
			return true;
		}

		internal static MethodInfo FindMethod( Type type, string name )
		{
			string key = type.FullName + ":" + name;
			if( sMethods.TryGetValue( key, out MethodInfo found ) ) { return found; }
			for( Type t = type; t != null && t != typeof( MonoBehaviour ); t = t.BaseType )
			{
				foreach( MethodInfo m in t.GetMethods( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) )
				{
					if( m.Name == name && m.GetParameters().Length <= 1 ) { found = m; break; }
				}
				if( found != null ) { break; }
			}
			sMethods[key] = found;
			return found;
		}

		/// <summary>Calls a message by name; an exception is logged and the frame goes on, as in Unity.</summary>
		internal static bool Call( Component c, string name, object arg )
		{
			MethodInfo m = FindMethod( c.GetType(), name );
			if( m == null ) { return false; }
			try
			{
				object ret = m.Invoke( c, m.GetParameters().Length == 0 ? null : new[] { arg } );
				if( ret is IEnumerator e && c is MonoBehaviour mb ) { mb.StartCoroutine( e ); }
			}
			catch( TargetInvocationException ex )
			{
				Frame.sErrors.Add( ex.InnerException );
				Debug.LogError( ex.InnerException );
			}
			return true;
		}

		internal static void StepRoutine( Routine r )
		{
			if( Time.time < r.mWaitUntil ) { return; }
			bool more;
			try { more = r.mBody.MoveNext(); }
			catch( Exception ex ) { Frame.sErrors.Add( ex ); Debug.LogError( ex ); more = false; }
			if( !more ) { sRoutines.Remove( r ); return; }
			// A yielded Coroutine is not waited on here: it is not a WaitForSeconds, so mWaitUntil
			// becomes 0 and the outer routine resumes at its next step. In Unity, the outer
			// coroutine waits until the nested one finishes.
			r.mWaitUntil = r.mBody.Current is WaitForSeconds w ? Time.time + w.mSeconds : 0f;
		}

		internal static Object Clone( Object original, Vector3? position, Quaternion? rotation )
		{
			GameObject src = original as GameObject ?? ( (Component)original ).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			sDeferDepth++;
			GameObject root;
			try
			{
				root = CloneTree( src, null, map, pairs );
				root.name = src.name + "(Clone)";
				foreach( KeyValuePair<Component, Component> p in pairs ) { CopyFields( p.Key, p.Value, map ); }
			}
			finally { sDeferDepth--; }
			root.mTransform.mLocalPosition = position ?? src.mTransform.position;
			root.mTransform.mLocalRotation = rotation ?? src.mTransform.rotation;
			if( sDeferDepth == 0 && sAssetDepth == 0 ) { ActivatePending(); }
			return map[original];
		}

		private static GameObject CloneTree( GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs )
		{
			GameObject go = new GameObject( src.name );
			go.layer = src.layer;
			go.tag = src.tag;
			go.mActiveSelf = src.mActiveSelf;
			go.mTransform.mLocalPosition = src.mTransform.mLocalPosition;
			go.mTransform.mLocalRotation = src.mTransform.mLocalRotation;
			go.mTransform.mLocalScale = src.mTransform.mLocalScale;
			go.mTransform.Attach( parent );
			map[src] = go;
			map[src.mTransform] = go.mTransform;
			foreach( Component c in src.mComponents )
			{
				if( c is Transform || c.mDestroyed ) { continue; }
				Component copy = (Component)Activator.CreateInstance( c.GetType(), true );
				copy.mGameObject = go;
				go.mComponents.Add( copy );
				map[c] = copy;
				pairs.Add( new KeyValuePair<Component, Component>( c, copy ) );
			}
			foreach( Transform child in src.mTransform.mChildren ) { CloneTree( child.gameObject, go.mTransform, map, pairs ); }
			return go;
		}

		// Copies what Unity serializes: public or [SerializeField] instance fields, not [NonSerialized].
		private static void CopyFields( Component from, Component to, Dictionary<Object, Object> map )
		{
			for( Type t = from.GetType(); t != typeof( Object ); t = t.BaseType )
			{
				foreach( FieldInfo f in t.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) )
				{
					if( f.IsDefined( typeof( NonSerializedAttribute ) ) || f.IsInitOnly || typeof( Delegate ).IsAssignableFrom( f.FieldType ) ) { continue; }
					// Any public or [SerializeField] field is copied, whatever its type, such as a
					// Dictionary. Unity skips field types it cannot serialize, so in its clone
					// such a field keeps the value its constructor gives.
					if( !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null ) { continue; }
					f.SetValue( to, Remap( f.GetValue( from ), map ) );
				}
			}
		}

		private static object Remap( object v, Dictionary<Object, Object> map )
		{
			if( v is Object o ) { return map.TryGetValue( o, out Object c ) ? c : o; }
			if( v is Array a )
			{
				Array copy = (Array)a.Clone();
				for( int i = 0; i < copy.Length; i++ ) { if( copy.GetValue( i ) is Object e ) { copy.SetValue( Remap( e, map ), i ); } }
				return copy;
			}
			// A List, or an instance of any other non-Object class, is returned as is, so the
			// original and the clone share it, and Object references inside a List are not
			// remapped. Unity's Instantiate gives the clone its own copies of serialized lists and
			// [Serializable] class instances.
			return v;
		}

		internal static void DestroyNow( Object o )
		{
			if( o is null || o.mDestroyed ) { return; }
			if( o is GameObject go )
			{
				List<GameObject> tree = Subtree( go );
				foreach( GameObject g in tree )
				{
					foreach( Component c in g.mComponents.ToArray() ) { Retire( c, g.mLive && g.activeInHierarchy ); }
				}
				go.mTransform.Attach( null );
				foreach( GameObject g in tree ) { g.mDestroyed = true; sLive.Remove( g ); sPending.Remove( g ); }
			}
			else if( o is Component c && !( c is Transform ) )
			{
				Retire( c, c.gameObject.mLive && c.gameObject.activeInHierarchy );
				c.gameObject.mComponents.Remove( c );
			}
			else { o.mDestroyed = true; }
		}

		private static void Retire( Component c, bool active )
		{
			if( c.mDestroyed ) { return; }
			if( active && c.mAwoken && c is Behaviour b && b.enabled ) { Call( c, "OnDisable", null ); }
			if( c.mAwoken ) { Call( c, "OnDestroy", null ); }
			c.mDestroyed = true;
			sRoutines.RemoveAll( r => r.mOwner == c );
		}
	}
}
