/*
 * Reports blocking below the crane to MainCraneManager. While another collider stays below this
 * trigger and the joystick pushes down, HitObject() marks a hit. Any other stay frame, or an exit,
 * clears it with HitObject(false).
 */
using UnityEngine;

public class MainCraneCheckUnder : MonoBehaviour
{
    private void OnTriggerStay(Collider other)
    {
        if (other.transform.position.y < transform.position.y
            && Singleton<JoyStickManager>.Instance.MoveDir().y < 0)
        {
            Singleton<MainCraneManager>.Instance.HitObject();
            Debug.Log("Unber Hit");
        }
        else
        {
            Debug.Log("Unber No Hit");

            Singleton<MainCraneManager>.Instance.HitObject(false);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
    }

    private void OnTriggerExit(Collider other)
    {
        Singleton<MainCraneManager>.Instance.HitObject(false);
    }
}
