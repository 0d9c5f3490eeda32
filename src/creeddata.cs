/*
 * Stores a creed's five-slot check, stat and value arrays and a quote; firecreed prints the
 * object's name.
 */
using UnityEngine;

public class creeddata : MonoBehaviour {
	
	private string screedname;
	public int[] icreedchecks=new int[5];
	public int[] icreedstats=new int[5];
	public int[] icreedvalues=new int[5];
	public string screedquote;
	
	void Start () {
		// The name is cached here, so firecreed only shows it once Start has run.
		screedname=this.gameObject.name;
	}
	
	public void firecreed(){
		print("THIS CREED IS FIRING RIGHT FWEAKING NAOWWW "+screedname);
	}
}
