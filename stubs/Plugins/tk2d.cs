// Stands in for the 2D Toolkit (tk2d) plug-in: sprite collections, sprites, sliced sprites and text
// meshes. There is no art and nothing is drawn: a sprite is the name and size (world units) of an
// entry in its collection, plus the scale and colour the game sets on it.
using System.Collections.Generic;
using UnityEngine;

/// One entry of a sprite collection: a name and a size in world units.
[System.Serializable]
public class tk2dSpriteDefinition
{
	public string name;
	public Vector2 size;

	public tk2dSpriteDefinition( string _name, Vector2 _size )
	{
		name = _name;
		size = _size;
	}
}

/// A list of sprite definitions. A name it does not know is added as a blank placeholder of
/// `defaultSize`, since the art is blank anyway.
public class tk2dSpriteCollectionData : MonoBehaviour
{
	public static readonly Vector2 DEFAULT_SIZE = new Vector2( 64f, 64f );
	private const string DEFAULT_COLLECTION_NAME = "tk2dDefaultCollection";

	public Vector2 defaultSize = DEFAULT_SIZE;
	public List<tk2dSpriteDefinition> spriteDefinitions = new List<tk2dSpriteDefinition>();

	private static tk2dSpriteCollectionData mDefault;
	// Kept apart from the component so the ids sprites hold stay valid if the default is made anew.
	private static readonly List<tk2dSpriteDefinition> mDefaultDefinitions = new List<tk2dSpriteDefinition>();

	/// The shared collection of every sprite that was given none.
	public static tk2dSpriteCollectionData Default
	{
		get {
			if( mDefault == null ){
				using( UnityEngine.Object.BuildPrefabs() ){
					mDefault = new GameObject( DEFAULT_COLLECTION_NAME ).AddComponent<tk2dSpriteCollectionData>();
				}
				mDefault.spriteDefinitions = mDefaultDefinitions;
			}
			return mDefault;
		}
	}

	/// Index of the sprite of that name; an unknown name is added with the default size.
	public int GetSpriteIdByName( string _name )
	{
		for( int i = 0; i < spriteDefinitions.Count; i++ ){
			if( spriteDefinitions[i].name == _name ){ return i; }
		}
		spriteDefinitions.Add( new tk2dSpriteDefinition( _name, defaultSize ) );
		return spriteDefinitions.Count - 1;
	}

	/// For the scene builder: names a sprite with its size; returns its id.
	public int AddSprite( string _name, Vector2 _size )
	{
		int id = GetSpriteIdByName( _name );
		spriteDefinitions[id].size = _size;
		return id;
	}

	/// The definition at that id, or null when there is none.
	public tk2dSpriteDefinition GetDefinition( int _id )
	{
		if( _id < 0 || _id >= spriteDefinitions.Count ){ return null; }
		return spriteDefinitions[_id];
	}
}

/// What tk2dSprite and tk2dSlicedSprite share.
public class tk2dBaseSprite : MonoBehaviour
{
	// Protected, not private: a private field of a base class is not seen when the derived
	// component's fields are copied.
	[SerializeField] protected tk2dSpriteCollectionData mCollection;
	public int spriteId;
	public Vector3 scale = Vector3.one;
	public Color color = Color.white;

	/// The sprite's collection; the shared default one when it was given none.
	public tk2dSpriteCollectionData Collection
	{
		get { return mCollection != null ? mCollection : tk2dSpriteCollectionData.Default; }
		set { mCollection = value; }
	}

	public int GetSpriteIdByName( string _name )
	{
		return Collection.GetSpriteIdByName( _name );
	}

	/// Name of the current sprite ("" when the id names none).
	public string GetTextureName()
	{
		tk2dSpriteDefinition def = Collection.GetDefinition( spriteId );
		return def != null ? def.name : "";
	}

	public void SetSprite( tk2dSpriteCollectionData _collection, int _spriteId )
	{
		Collection = _collection;
		spriteId = _spriteId;
	}

	public void SetSprite( string _name )
	{
		spriteId = GetSpriteIdByName( _name );
	}

	public void SetSprite( int _spriteId )
	{
		spriteId = _spriteId;
	}

	/// Local bounds: centred at 0, the sprite's size scaled by |scale|, flat in z.
	public Bounds GetBounds()
	{
		Vector2 size = GetSpriteSize();
		return new Bounds( Vector3.zero, new Vector3( size.x * Mathf.Abs( scale.x ), size.y * Mathf.Abs( scale.y ), 0f ) );
	}

	protected virtual Vector2 GetSpriteSize()
	{
		tk2dSpriteDefinition def = Collection.GetDefinition( spriteId );
		return def != null ? def.size : Vector2.zero;
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

/// A nine-sliced sprite: its size is `dimensions` (world units), not the sprite's own.
public class tk2dSlicedSprite : tk2dBaseSprite
{
	public Vector2 dimensions = tk2dSpriteCollectionData.DEFAULT_SIZE;

	protected override Vector2 GetSpriteSize()
	{
		return dimensions;
	}
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;

	/// tk2d rebuilds its mesh here. There is no mesh: what `text` holds is what is shown.
	public void Commit()
	{
	}
}
