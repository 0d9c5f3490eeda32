/*
 * Pairs a description string with a texture on an object.
 */
using UnityEngine;

public class worldobject : MonoBehaviour 
{
	public string sdescript;
	public Texture ttexture;
}
