/*
 * Loads Scene_Main as soon as this object wakes, so this scene only passes through.
 */
using UnityEngine;

public class Scene_Loading : MonoBehaviour
{
	
	void Awake()
	{
		Application.LoadLevel( "Scene_Main" );
	}
}
