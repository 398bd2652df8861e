// Stand-in for the Unity engine's value types: vectors, quaternions, colours, rects, bounds, rays,
// Mathf and Random. Rotations follow Unity's conventions (Euler order Z, X, Y; degrees).
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2( float _x, float _y ) { x = _x; y = _y; }
		public static Vector2 zero { get { return new Vector2( 0f, 0f ); } }
		public static Vector2 one { get { return new Vector2( 1f, 1f ); } }
		public float magnitude { get { return (float)Math.Sqrt( x * x + y * y ); } }
		public float sqrMagnitude { get { return x * x + y * y; } }
		public Vector2 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static float Distance( Vector2 a, Vector2 b ) { return ( a - b ).magnitude; }
		public static Vector2 operator +( Vector2 a, Vector2 b ) { return new Vector2( a.x + b.x, a.y + b.y ); }
		public static Vector2 operator -( Vector2 a, Vector2 b ) { return new Vector2( a.x - b.x, a.y - b.y ); }
		public static Vector2 operator -( Vector2 a ) { return new Vector2( -a.x, -a.y ); }
		public static Vector2 operator *( Vector2 a, float d ) { return new Vector2( a.x * d, a.y * d ); }
		public static Vector2 operator *( float d, Vector2 a ) { return a * d; }
		public static Vector2 operator /( Vector2 a, float d ) { return new Vector2( a.x / d, a.y / d ); }
		public static bool operator ==( Vector2 a, Vector2 b ) { return ( a - b ).sqrMagnitude < 1e-10f; }
		public static bool operator !=( Vector2 a, Vector2 b ) { return !( a == b ); }
		public static implicit operator Vector3( Vector2 v ) { return new Vector3( v.x, v.y, 0f ); }
		public static implicit operator Vector2( Vector3 v ) { return new Vector2( v.x, v.y ); }
		public override bool Equals( object o ) { return o is Vector2 v && v == this; }
		public override int GetHashCode() { return x.GetHashCode() ^ ( y.GetHashCode() << 2 ); }
		public override string ToString() { return string.Format( "({0:F1}, {1:F1})", x, y ); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3( float _x, float _y, float _z ) { x = _x; y = _y; z = _z; }
		public Vector3( float _x, float _y ) { x = _x; y = _y; z = 0f; }
		public static Vector3 zero { get { return new Vector3( 0f, 0f, 0f ); } }
		public static Vector3 one { get { return new Vector3( 1f, 1f, 1f ); } }
		public static Vector3 up { get { return new Vector3( 0f, 1f, 0f ); } }
		public static Vector3 down { get { return new Vector3( 0f, -1f, 0f ); } }
		public static Vector3 right { get { return new Vector3( 1f, 0f, 0f ); } }
		public static Vector3 left { get { return new Vector3( -1f, 0f, 0f ); } }
		public static Vector3 forward { get { return new Vector3( 0f, 0f, 1f ); } }
		public static Vector3 back { get { return new Vector3( 0f, 0f, -1f ); } }
		public float magnitude { get { return (float)Math.Sqrt( x * x + y * y + z * z ); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public void Normalize() { this = normalized; }
		public static float Distance( Vector3 a, Vector3 b ) { return ( a - b ).magnitude; }
		public static float Dot( Vector3 a, Vector3 b ) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross( Vector3 a, Vector3 b ) { return new Vector3( a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x ); }
		public static Vector3 Scale( Vector3 a, Vector3 b ) { return new Vector3( a.x * b.x, a.y * b.y, a.z * b.z ); }
		public static Vector3 Lerp( Vector3 a, Vector3 b, float t ) { t = Mathf.Clamp01( t ); return a + ( b - a ) * t; }
		public static Vector3 operator +( Vector3 a, Vector3 b ) { return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z ); }
		public static Vector3 operator -( Vector3 a, Vector3 b ) { return new Vector3( a.x - b.x, a.y - b.y, a.z - b.z ); }
		public static Vector3 operator -( Vector3 a ) { return new Vector3( -a.x, -a.y, -a.z ); }
		public static Vector3 operator *( Vector3 a, float d ) { return new Vector3( a.x * d, a.y * d, a.z * d ); }
		public static Vector3 operator *( float d, Vector3 a ) { return a * d; }
		public static Vector3 operator /( Vector3 a, float d ) { return new Vector3( a.x / d, a.y / d, a.z / d ); }
		public static bool operator ==( Vector3 a, Vector3 b ) { return ( a - b ).sqrMagnitude < 1e-10f; }
		public static bool operator !=( Vector3 a, Vector3 b ) { return !( a == b ); }
		public override bool Equals( object o ) { return o is Vector3 v && v == this; }
		public override int GetHashCode() { return x.GetHashCode() ^ ( y.GetHashCode() << 2 ) ^ ( z.GetHashCode() >> 2 ); }
		public override string ToString() { return string.Format( "({0:F1}, {1:F1}, {2:F1})", x, y, z ); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion( float _x, float _y, float _z, float _w ) { x = _x; y = _y; z = _z; w = _w; }
		public static Quaternion identity { get { return new Quaternion( 0f, 0f, 0f, 1f ); } }

		public static Quaternion AngleAxis( float _angle, Vector3 _axis )
		{
			Vector3 n = _axis.normalized;
			float h = _angle * Mathf.Deg2Rad * 0.5f;
			float s = (float)Math.Sin( h );
			return new Quaternion( n.x * s, n.y * s, n.z * s, (float)Math.Cos( h ) );
		}

		// Unity applies z first, then x, then y.
		public static Quaternion Euler( float _x, float _y, float _z )
		{
			return AngleAxis( _y, Vector3.up ) * AngleAxis( _x, Vector3.right ) * AngleAxis( _z, Vector3.forward );
		}
		public static Quaternion Euler( Vector3 _e ) { return Euler( _e.x, _e.y, _e.z ); }

		public Vector3 eulerAngles
		{
			get
			{
				float m02 = 2f * ( x * z + w * y ), m22 = 1f - 2f * ( x * x + y * y );
				float m10 = 2f * ( x * y + w * z ), m11 = 1f - 2f * ( x * x + z * z );
				float m12 = 2f * ( y * z - w * x ), m00 = 1f - 2f * ( y * y + z * z ), m20 = 2f * ( x * z - w * y );
				float ex, ey, ez;
				if( Math.Abs( m12 ) < 0.99999f )
				{
					ex = (float)Math.Asin( -m12 );
					ey = (float)Math.Atan2( m02, m22 );
					ez = (float)Math.Atan2( m10, m11 );
				}
				else
				{
					ex = m12 < 0f ? Mathf.PI * 0.5f : -Mathf.PI * 0.5f;
					ey = (float)Math.Atan2( -m20, m00 );
					ez = 0f;
				}
				return new Vector3( Mathf.Repeat( ex * Mathf.Rad2Deg, 360f ), Mathf.Repeat( ey * Mathf.Rad2Deg, 360f ), Mathf.Repeat( ez * Mathf.Rad2Deg, 360f ) );
			}
			set { this = Euler( value ); }
		}

		public static Quaternion Inverse( Quaternion q ) { return new Quaternion( -q.x, -q.y, -q.z, q.w ); }

		/// <summary>
		/// Interpolates spherically, unlike Unity, whose Lerp blends linearly and then normalizes,
		/// so results differ slightly when the two rotations are far apart.
		/// </summary>
		public static Quaternion Lerp( Quaternion a, Quaternion b, float t ) { return Slerp( a, b, t ); }
		public static Quaternion Slerp( Quaternion a, Quaternion b, float t )
		{
			t = Mathf.Clamp01( t );
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if( dot < 0f ) { b = new Quaternion( -b.x, -b.y, -b.z, -b.w ); dot = -dot; }
			float wa = 1f - t, wb = t;
			if( dot < 0.9995f )
			{
				float th = (float)Math.Acos( dot ), sn = (float)Math.Sin( th );
				wa = (float)Math.Sin( ( 1f - t ) * th ) / sn;
				wb = (float)Math.Sin( t * th ) / sn;
			}
			Quaternion q = new Quaternion( a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb );
			float m = (float)Math.Sqrt( q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w );
			return new Quaternion( q.x / m, q.y / m, q.z / m, q.w / m );
		}

		public static Quaternion operator *( Quaternion a, Quaternion b )
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z );
		}

		public static Vector3 operator *( Quaternion q, Vector3 v )
		{
			Vector3 u = new Vector3( q.x, q.y, q.z );
			Vector3 t = Vector3.Cross( u, v ) * 2f;
			return v + t * q.w + Vector3.Cross( u, t );
		}

		/// <summary>
		/// Prints the Euler angles, unlike Unity, which prints the x, y, z and w components.
		/// </summary>
		public override string ToString() { return eulerAngles.ToString(); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color( float _r, float _g, float _b, float _a ) { r = _r; g = _g; b = _b; a = _a; }
		public Color( float _r, float _g, float _b ) : this( _r, _g, _b, 1f ) {}
		public static Color white { get { return new Color( 1f, 1f, 1f, 1f ); } }
		public static Color black { get { return new Color( 0f, 0f, 0f, 1f ); } }
		public static Color gray { get { return new Color( 0.5f, 0.5f, 0.5f, 1f ); } }
		public static Color red { get { return new Color( 1f, 0f, 0f, 1f ); } }
		public static Color clear { get { return new Color( 0f, 0f, 0f, 0f ); } }
		public override string ToString() { return string.Format( "RGBA({0:F2}, {1:F2}, {2:F2}, {3:F2})", r, g, b, a ); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect( float _x, float _y, float _w, float _h ) { x = _x; y = _y; width = _w; height = _h; }
		public float xMin { get { return x; } }
		public float yMin { get { return y; } }
		public float xMax { get { return x + width; } }
		public float yMax { get { return y + height; } }
		public bool Contains( Vector2 p ) { return p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax; }
		public override string ToString() { return string.Format( "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height ); }
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds( Vector3 _center, Vector3 _size ) { center = _center; size = _size; }
		public Vector3 extents { get { return size * 0.5f; } set { size = value * 2f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
		public bool Contains( Vector3 p )
		{
			return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
		}
		public bool Intersects( Bounds o )
		{
			return min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y && min.z <= o.max.z && max.z >= o.min.z;
		}

		// Slab test; returns the entry distance along the ray.
		public bool IntersectRay( Ray _ray, out float _distance )
		{
			float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
			float[] o = { _ray.origin.x, _ray.origin.y, _ray.origin.z }, d = { _ray.direction.x, _ray.direction.y, _ray.direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			for( int i = 0; i < 3; i++ )
			{
				if( Math.Abs( d[i] ) < 1e-8f )
				{
					if( o[i] < lo[i] || o[i] > hi[i] ) { _distance = 0f; return false; }
					continue;
				}
				float t1 = ( lo[i] - o[i] ) / d[i], t2 = ( hi[i] - o[i] ) / d[i];
				tMin = Math.Max( tMin, Math.Min( t1, t2 ) );
				tMax = Math.Min( tMax, Math.Max( t1, t2 ) );
			}
			_distance = Math.Max( tMin, 0f );
			return tMax >= tMin && tMax >= 0f;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray( Vector3 _origin, Vector3 _direction ) { origin = _origin; direction = _direction.normalized; }
		public Vector3 GetPoint( float _distance ) { return origin + direction * _distance; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public static float Abs( float f ) { return Math.Abs( f ); }
		public static int Abs( int i ) { return Math.Abs( i ); }
		public static float Sin( float f ) { return (float)Math.Sin( f ); }
		public static float Cos( float f ) { return (float)Math.Cos( f ); }
		public static float Atan2( float y, float x ) { return (float)Math.Atan2( y, x ); }
		public static float Pow( float f, float p ) { return (float)Math.Pow( f, p ); }
		public static float Sqrt( float f ) { return (float)Math.Sqrt( f ); }
		public static float Min( float a, float b ) { return a < b ? a : b; }
		public static float Max( float a, float b ) { return a > b ? a : b; }
		public static int Min( int a, int b ) { return a < b ? a : b; }
		public static int Max( int a, int b ) { return a > b ? a : b; }
		public static float Clamp( float v, float lo, float hi ) { return v < lo ? lo : ( v > hi ? hi : v ); }
		public static int Clamp( int v, int lo, int hi ) { return v < lo ? lo : ( v > hi ? hi : v ); }
		public static float Clamp01( float v ) { return Clamp( v, 0f, 1f ); }
		public static float Lerp( float a, float b, float t ) { return a + ( b - a ) * Clamp01( t ); }
		public static float Round( float f ) { return (float)Math.Round( f ); }
		public static float Floor( float f ) { return (float)Math.Floor( f ); }
		public static float Ceil( float f ) { return (float)Math.Ceiling( f ); }
		public static int RoundToInt( float f ) { return (int)Math.Round( f ); }
		public static int FloorToInt( float f ) { return (int)Math.Floor( f ); }
		public static float Sign( float f ) { return f >= 0f ? 1f : -1f; }
		/// <summary>
		/// Uses a fixed absolute tolerance of 1e-5, unlike Unity, whose tolerance grows with the
		/// size of the values, so large nearly equal floats compare unequal here.
		/// </summary>
		public static bool Approximately( float a, float b ) { return Math.Abs( a - b ) < 1e-5f; }
		public static float Repeat( float t, float length ) { return t - (float)Math.Floor( t / length ) * length; }
		public static float DeltaAngle( float a, float b ) { float d = Repeat( b - a, 360f ); return d > 180f ? d - 360f : d; }
		public static float LerpAngle( float a, float b, float t ) { return a + DeltaAngle( a, b ) * Clamp01( t ); }
	}

	public static class Random
	{
		/// <summary>
		/// Starts from a fixed seed, unlike Unity, which seeds itself differently at startup, so
		/// every run gives the same sequence until seed is set.
		/// </summary>
		private static System.Random sRandom = new System.Random( 0 );
		public static int seed { set { sRandom = new System.Random( value ); } }
		/// <summary>
		/// Never returns 1, since NextDouble excludes it, unlike Unity, where value and the float
		/// Range include their upper end.
		/// </summary>
		public static float value { get { return (float)sRandom.NextDouble(); } }
		// The int form excludes max, as Unity's does.
		public static int Range( int min, int max ) { return max <= min ? min : sRandom.Next( min, max ); }
		public static float Range( float min, float max ) { return min + ( max - min ) * (float)sRandom.NextDouble(); }
	}
}
