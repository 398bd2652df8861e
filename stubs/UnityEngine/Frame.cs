// Stand-in for the Unity player loop and its physics: Frame.Step runs one frame (Start, fixed
// steps with rigidbody motion and trigger/collision messages, Update, coroutines, LateUpdate,
// end-of-frame destroys and level loads). Physics here has no gravity and no collision response.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Frame
	{
		/// <summary>Exceptions thrown by scripts, logged and kept as Unity would go on.</summary>
		public static readonly List<Exception> sErrors = new List<Exception>();
		private static float sFixedAccum;
		private static HashSet<(Collider, Collider)> sContacts = new HashSet<(Collider, Collider)>();

		public static void Step( float seconds )
		{
			Time.frameCount++;
			Time.realtimeSinceStartup += seconds;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.BeginFrame();

			foreach( Component c in Behaviours() )
			{
				if( !c.mStarted && Runs( c ) ) { c.mStarted = true; World.Call( c, "Start", null ); }
			}

			sFixedAccum += Time.deltaTime;
			float frameDelta = Time.deltaTime;
			// No limit on how many fixed steps one long frame may run, unlike Unity, whose
			// maximumDeltaTime caps them.
			while( sFixedAccum >= Time.fixedDeltaTime - 1e-6f )
			{
				sFixedAccum -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Send( "FixedUpdate" );
				PhysicsStep();
			}
			Time.deltaTime = frameDelta;

			Send( "Update" );
			foreach( World.Routine r in World.sRoutines.ToArray() )
			{
				if( World.sRoutines.Contains( r ) && Runs( r.mOwner ) ) { World.StepRoutine( r ); }
			}
			Send( "LateUpdate" );
			EndOfFrame();
		}

		/// <summary>Destroys every object, clears pending work and resets time and input.</summary>
		public static void Reset()
		{
			foreach( GameObject go in World.sLive.ToArray() ) { if( go.mTransform.mParent == null ) { World.DestroyNow( go ); } }
			World.sLive.Clear();
			World.sPending.Clear();
			World.sDestroyQueue.Clear();
			World.sRoutines.Clear();
			sContacts.Clear();
			sErrors.Clear();
			sFixedAccum = 0f;
			Time.Reset();
			Input.Reset();
			Application.sPendingLevel = null;
		}

		private static void EndOfFrame()
		{
			foreach( KeyValuePair<Object, float> d in World.sDestroyQueue.ToArray() )
			{
				if( d.Value <= Time.time ) { World.sDestroyQueue.Remove( d ); World.DestroyNow( d.Key ); }
			}
			while( Application.sPendingLevel != null )
			{
				string level = Application.sPendingLevel;
				Application.sPendingLevel = null;
				foreach( GameObject go in World.sLive.ToArray() ) { if( go.mTransform.mParent == null ) { World.DestroyNow( go ); } }
				World.sDeferDepth++;
				try { Application.sLevels[level](); }
				finally { World.sDeferDepth--; }
				Application.loadedLevelName = level;
				World.ActivatePending();
			}
		}

		private static bool Runs( Component c )
		{
			return !c.mDestroyed && c.mAwoken && c.gameObject.mLive && c.gameObject.activeInHierarchy && ( !( c is Behaviour b ) || b.enabled );
		}

		private static List<Component> Behaviours()
		{
			List<Component> list = new List<Component>();
			foreach( GameObject go in World.sLive.ToArray() )
			{
				foreach( Component c in go.mComponents ) { if( c is MonoBehaviour ) { list.Add( c ); } }
			}
			return list;
		}

		private static void Send( string message )
		{
			foreach( Component c in Behaviours() )
			{
				if( c.mStarted && Runs( c ) && World.FindMethod( c.GetType(), message ) != null ) { World.Call( c, message, null ); }
			}
		}

		private static void PhysicsStep()
		{
			List<Collider> colliders = new List<Collider>();
			foreach( GameObject go in World.sLive.ToArray() )
			{
				if( !go.activeInHierarchy ) { continue; }
				foreach( Component c in go.mComponents )
				{
					if( c is Rigidbody rb && !rb.isKinematic )
					{
						Vector3 v = rb.velocity;
						if( ( rb.constraints & RigidbodyConstraints.FreezePositionX ) != 0 ) { v.x = 0f; }
						if( ( rb.constraints & RigidbodyConstraints.FreezePositionY ) != 0 ) { v.y = 0f; }
						if( ( rb.constraints & RigidbodyConstraints.FreezePositionZ ) != 0 ) { v.z = 0f; }
						// Position moves by velocity alone: useGravity, mass and drag never change
						// it, unlike Unity, where gravity and drag alter the velocity each step.
						go.transform.position += v * Time.fixedDeltaTime;
					}
					if( c is Collider col && col.enabled ) { colliders.Add( col ); }
				}
			}

			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for( int i = 0; i < colliders.Count; i++ )
			{
				for( int j = i + 1; j < colliders.Count; j++ )
				{
					Collider a = colliders[i], b = colliders[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if( ( ra == null && rb == null ) || ( ra != null && ra == rb ) ) { continue; }
					bool trigger = a.isTrigger || b.isTrigger;
					if( !trigger && ( ra == null || ra.isKinematic ) && ( rb == null || rb.isKinematic ) ) { continue; }
					if( a.bounds.Intersects( b.bounds ) ) { now.Add( ( a, b ) ); }
				}
			}
			foreach( (Collider a, Collider b) p in now )
			{
				string phase = sContacts.Contains( p ) ? "Stay" : "Enter";
				Contact( p.a, p.b, phase );
			}
			foreach( (Collider a, Collider b) p in sContacts )
			{
				if( !now.Contains( p ) && p.a != null && p.b != null && p.a.gameObject.activeInHierarchy && p.b.gameObject.activeInHierarchy )
				{
					Contact( p.a, p.b, "Exit" );
				}
			}
			sContacts = now;
		}

		private static void Contact( Collider a, Collider b, string phase )
		{
			if( a.isTrigger || b.isTrigger )
			{
				Deliver( a.gameObject, "OnTrigger" + phase, b );
				Deliver( b.gameObject, "OnTrigger" + phase, a );
			}
			else
			{
				Deliver( a.gameObject, "OnCollision" + phase, new Collision( b ) );
				Deliver( b.gameObject, "OnCollision" + phase, new Collision( a ) );
			}
		}

		private static void Deliver( GameObject go, string message, object arg )
		{
			if( go == null || !go.activeInHierarchy ) { return; }
			foreach( Component c in go.mComponents.ToArray() )
			{
				if( c is MonoBehaviour && Runs( c ) ) { World.Call( c, message, arg ); }
			}
		}
	}
}
