// Stands in for QuickRope2, the rope plug-in. Only its type is needed: it is the type of a field
// (MainCraneCatchManager.mCraneRope) and nothing is called on it.
using UnityEngine;

public class QuickRope2 : MonoBehaviour
{
}
