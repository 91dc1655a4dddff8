/*
 * Holds only cloud generation settings: meshes, the target particle system, area size and height,
 * cloud count and scale range. It has no methods, so nothing here acts on them.
 */
using UnityEngine;


public class CloudScapeGenerator : MonoBehaviour 
{
	
	public GameObject[] cloudMeshes;								// reference to the clouds
	public GameObject targetParticleSystem;							// the target particle system
	
	/// <summary>
	/// HideInInspector keeps this public flag serialized but out of the Inspector.
	/// </summary>
	[HideInInspector]
	public bool multipleParticleSystems;							// are we using multiple particle systems?
	
	public float _scaleMultiplier;
	public float areaScale = 500.0f;								// reduce/increase the overall area size
	public float areaHeight = 150.0f;								// raise or lower the overall area height
	public int cloudAmount = 35;									// how many clouds do we want to generate?
	public bool fixedScale = true;									// do we want to fix the size of the clouds?
	public float maxScale = 1.0f;									// if we use fixed scale below feel free to change
	public float minScale = 1.0f;									// hits which should always be the same as max scale
	
}
