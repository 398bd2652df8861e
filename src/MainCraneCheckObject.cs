/*
 * Defines empty trigger callbacks, so overlaps on this object cause no action.
 */
using UnityEngine;

public class MainCraneCheckObject : MonoBehaviour
{
    private void OnTriggerStay(Collider other)
    {
    }

    private void OnTriggerEnter(Collider other)
    {
    }

    private void OnTriggerExit(Collider other)
    {
    }
}
