/*
 * Wraps the tk2dSprite on the same GameObject, fetching it lazily, and adds helpers for position,
 * scale, colour, texture name and size. On Start, a sprite with ENGLISH_CHANGE_FLG switches to the
 * texture whose name carries the English suffix when the device language is not Japanese.
 * TextureName caches the last name read or set, and setting it also selects the sprite id looked
 * up by that name.
 */
using UnityEngine;


public class tk2dSpriteController : MonoBehaviour
{
    public bool ENGLISH_CHANGE_FLG = false;

		protected tk2dSprite mThisSprite;
		protected string mTextureName;
		

		public void Start()
		{

		if( Define.IsEnglishLanguage() && ENGLISH_CHANGE_FLG )
		{
            // The suffix goes on the current name, e.g. "title" becomes "title_english", and the
            // sprite id is looked up under that new name.
            TextureName = TextureName + Define.TEXTURE_ENGLISH_NAME;
            Debug.Log("TextureName = " + TextureName );
        }

		}
	

		public Vector3 GetSize(){
			return Sprite.GetBounds().size;
		}

    /// <summary>
    /// Each position setter copies the position, changes one axis and assigns it back, since
    /// Vector3 is a struct returned by value.
    /// </summary>
    public void SetPositionX( float x ){
        Vector3 vp = Sprite.transform.position;
        vp.x = x;
        Sprite.transform.position = vp;
    }

    public void SetPositionY(float y)
    {
        Vector3 vp = Sprite.transform.position;
        vp.y = y;
        Sprite.transform.position = vp;
    }

    public void SetPositionZ(float z)
    {
        Vector3 vp = Sprite.transform.position;
        vp.z = z;
        Sprite.transform.position = vp;
    }

    /// <summary>
    /// Sets x and y to the same value and keeps z as it was.
    /// </summary>
    public void SetScale( float scale ){
        Vector3 vs = Sprite.scale;
        vs.x = vs.y = scale;
        Sprite.scale = vs;
    }
       
    public void SetScale( float width, float height ){
        Vector3 vs = Sprite.scale;
        vs.x = width;
        vs.y = height;
        Sprite.scale = vs;
    }

    public void SetScale( Vector2 scale ){
        SetScale( scale.x, scale.y );
    }

    public void SetCollectionData( tk2dSpriteCollectionData newCollection ){
        Sprite.SetSprite( newCollection, 0 );
    }

public tk2dSprite Sprite{
		    get{
		        if( null == mThisSprite ){
			            mThisSprite = GetComponent<tk2dSprite>();
		            }
		        return mThisSprite;
		    }
	}

	public float ColorR{
		get{ return Sprite.color.r; }
		set{
			Color color = Sprite.color;
			color.r = value;
			Sprite.color = color;
		}
	}

	public float ColorG{
		get{ return Sprite.color.g; }
		set{
			Color color = Sprite.color;
			color.g = value;
			Sprite.color = color;
		}
	}

	public float ColorB{
		get{ return Sprite.color.b; }
		set{
			Color color = Sprite.color;
			color.b = value;
			Sprite.color = color;
		}
	}

	public float ColorA{
		get{ return Sprite.color.a; }
		set{
			Color color = Sprite.color;
			color.a = value;
			Sprite.color = color;
		}
	}

	public string TextureName{
		get{ 
			// The name is read from the sprite only on first access. After that the cached value
			// is returned, even if the sprite is changed elsewhere, for example through
			// SetCollectionData.
			if( mTextureName == null ){
				mTextureName = Sprite.GetTextureName();
			}
			return mTextureName; 
		}
		set{ 
			mTextureName = value;
			Sprite.spriteId = Sprite.GetSpriteIdByName( value ); 
		}
	}

	public Vector2 Scale{
		get{ return Sprite.scale; }
		// Assigning a Vector2 sets x and y and keeps z, while the getter drops z.
		set{ SetScale( value ); }
	}

	public float ScaleX{
		get{ return Sprite.scale.x; }
		set{ 
            Vector3 scale = Sprite.scale;
            scale.x = value;
            Sprite.scale = scale;
		}
	}

	public float ScaleY{
		get{ return Sprite.scale.y; }
		set{ 
            Vector3 scale = Sprite.scale; 
            scale.y = value;
            Sprite.scale = scale;
		}
	}

	public Vector3 Size{
		get{ return Sprite.GetBounds().size;}
	}

}
