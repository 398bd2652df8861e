/*
 * Extends tk2dSpriteController with access to a tk2dSlicedSprite on the same object. It caches
 * that component on first use and exposes its dimensions whole or per axis. The single-axis
 * setters copy the other axis from the current dimensions and assign a full vector through
 * CalcManager's shared mCalcVector2.
 */
using UnityEngine;

public class tk2dSlicedController : tk2dSpriteController{
    protected tk2dSlicedSprite mThisSliced;

    public Vector2 Dimensions
    {
        get { return Sliced.dimensions; }
        set {
            CalcManager.mCalcVector2 = value;
            Sliced.dimensions = CalcManager.mCalcVector2;
        }
    }

    public float DimensionsX
    {
        get { return Sliced.dimensions.x; }
        set {
            CalcManager.mCalcVector2.x = value;
            CalcManager.mCalcVector2.y = Sliced.dimensions.y;
            Sliced.dimensions = CalcManager.mCalcVector2;
        }
    }

    public float DimensionsY
    {
        get { return Sliced.dimensions.y; }
        set {
            CalcManager.mCalcVector2.x = Sliced.dimensions.x;
            CalcManager.mCalcVector2.y = value;
            Sliced.dimensions = CalcManager.mCalcVector2;
        }
    }

    public tk2dSlicedSprite Sliced
    {
        get {
            // The cache stays null while the component is missing, so each access looks it up
            // again.
            if( null == mThisSliced ){
                mThisSliced = GetComponent<tk2dSlicedSprite>();
            }
            return mThisSliced;
        }
    }
}
