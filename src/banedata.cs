using UnityEngine;

public class banedata : MonoBehaviour {
public Texture tbanepic;
public string sbanedescription;
public int[] ireplacebanes = new int[6];
public int[] ipowerupbanes = new int[6];
public int[] iupgradedbanes = new int[6];
/// <summary>
/// Unused; cooldowns are held on the bane itself.
/// </summary>
public int[] ibanestats = new int[3];//Base, 4, 5, used for bane cooldowns. Coded on the bane, so this is defunct.

	public Texture banegui(){
	return tbanepic;
	}

}
