/*
 * Animates one firework shell from launch to explosion. The attached particle system plays as the
 * rising fireball while the object climbs at a slowing speed. Once the fireball's start lifetime
 * has passed, it switches to the explosion effect with a random burst sound. The object destroys
 * itself after the explosion's start lifetime. mTime times both phases and is reset at the moment
 * of the explosion.
 */
using UnityEngine;

public class FireworksExploEffect : MonoBehaviour
{
    //打ち上げ用エフェクト
    private ParticleSystem mFireBallEffect;

    //爆発エフェクト
    public ParticleSystem mExploEffect;

    //爆発中
    private bool mPlayFlg;

    //経過時間
    private float mTime;
    
    //上げる速度
    private float mShotSpeed;

    void Awake()
    {
        mTime = 0;
        mPlayFlg = false;

        mFireBallEffect = GetComponent<ParticleSystem>();
        // Play(false) starts only this particle system and leaves child systems, such as the
        // explosion, idle.
        mFireBallEffect.Play(false);
        // Each shell gets its own top climb speed, between 1.0 and 1.5 units per second.
        mShotSpeed = Random.Range(1.0f, 1.5f);
    }

    void Update()
    {
        mTime += Time.deltaTime;

        //爆発
        if (mTime >= mFireBallEffect.startLifetime)
        {
            if (!mPlayFlg)
            {
                mFireBallEffect.Stop(false);
                mExploEffect.Play();

                switch (Random.Range(0, 3))
                {
                    case 0:
                    default:
                        Singleton<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.FIREWORKS_EXPLO_0);
                        break;
                    case 1:
                        Singleton<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.FIREWORKS_EXPLO_1);
                        break;
                    case 2:
                        Singleton<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.FIREWORKS_EXPLO_2);
                        break;
                }

                // Setting the flag makes this block run once. The same frame then falls into the
                // explosion branch below, where the effect is already playing.
                mPlayFlg = true;
                mTime = 0;
            }
        }

        //上げる処理
        if (!mPlayFlg)
        {
            // Climb speed falls linearly to zero at the fireball's lifetime. With mShotSpeed 1.2
            // and a lifetime of 2, at mTime 1 the shell climbs 1.2 × 0.5 = 0.6 units per second.
            gameObject.transform.Translate(0, mShotSpeed * (1f - (mTime / mFireBallEffect.startLifetime)) * Time.deltaTime, 0);
        }
        else
        {
            // If the explosion stops before its lifetime has elapsed, it is replayed with another
            // random burst sound.
            if (!mExploEffect.isPlaying)
            {
                mExploEffect.Play();

                switch (Random.Range(0, 3))
                {
                    case 0:
                    default:
                        Singleton<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.FIREWORKS_EXPLO_0);
                        break;
                    case 1:
                        Singleton<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.FIREWORKS_EXPLO_1);
                        break;
                    case 2:
                        Singleton<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.FIREWORKS_EXPLO_2);
                        break;
                }
            }

            if (mTime >= mExploEffect.startLifetime)
            {
                if (mPlayFlg)
                {
                    Destroy(gameObject);
                }
            }
        }
    }
}
