/*
 * Launches a random burst of fireworks around this object. Start registers ShotOffFireworks
 * through the inherited SetState. Each call spawns one or two prefab instances as children of this
 * object, plays a random launch sound for each one, and sets the inherited mIntervalTime to a new
 * random value between 0.15 and 0.5.
 */
using UnityEngine;

public class FireworksEffect : StateBaseClass
{
    //花火
    public GameObject[] mFireworksEffectPref;

    //花火
    private GameObject mFireworksEffect;

    //誕生数
    private int mCreateNum;

	void Start()
    {
        SetState(ShotOffFireworks, true);
	}

    public void ShotOffFireworks()
    {
        // Integer Random.Range excludes its maximum, so this yields 1 or 2 shots.
        mCreateNum = Random.Range(1, 3);

        //花火の打ち上げ
        for (int i = 0; i < mCreateNum; i++)
        {
            CalcManager.mCalcVector3 = transform.position;
            // Each shot starts up to 1.5 units left or right of this object, at the same height
            // and depth.
            CalcManager.mCalcVector3.x += Random.Range(-1.5f, 1.5f);

            // The prefab and the rotation each take their own random index from 0 to 2, so
            // mFireworksEffectPref needs at least three entries.
            mFireworksEffect = (GameObject)Instantiate(mFireworksEffectPref[Random.Range(0, 3)], CalcManager.mCalcVector3, mFireworksEffectPref[Random.Range(0, 3)].transform.rotation);
            mFireworksEffect.transform.parent = transform;

            switch (Random.Range(0, 3))
            {
                case 0:
                default:
                    Singleton<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.FIREWORKS_DISPLAY_0);
                    break;
                case 1:
                    Singleton<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.FIREWORKS_DISPLAY_1);
                    break;
                case 2:
                    Singleton<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.FIREWORKS_DISPLAY_2);
                    break;
            }
        }

        mIntervalTime = Random.Range(0.15f, 0.5f);
    }
}
