/*
 * Fills a HUD tooltip with this object's name and picture and shows or clears it on hover events.
 */
using UnityEngine;

public class dialoguehud : MonoBehaviour {
	
	public GameObject omyhud;
	
	private objecttooltip hudscript;

	/// <summary>
	/// Must run before OnTooltip, since it sets hudscript; the tag decides which component supplies
	/// the text and texture.
	/// </summary>
	public void chudata(GameObject ohud){
		omyhud=ohud;
		hudscript=omyhud.GetComponent<objecttooltip>();
		
		string myname=string.Empty;
		Texture tpicture;
		
		if (this.gameObject.tag=="PC"){
			dialoguevalues cvals=this.gameObject.GetComponent<dialoguevalues>();
			myname=cvals.sfullname;
			tpicture=cvals.txbase;
		}else if (this.gameObject.tag=="NPC"){
			convodeets convoscript=this.gameObject.GetComponent<convodeets>();
			// For an NPC named Guard with sdescript "watchman", the tooltip text becomes "Guard:
			// watchman".
			myname=this.gameObject.name+": "+convoscript.sdescript;
			tpicture=convoscript.txbase;
		}else{
			worldobject wobvalues=this.gameObject.GetComponent<worldobject>();
			myname=wobvalues.sdescript;
			tpicture=wobvalues.ttexture;
		}
		objecttooltip dashud=ohud.GetComponent<objecttooltip>();
		dashud.sdefaltdescription=myname;
		dashud.tdefaulttexture=tpicture;
	}
	
	void OnTooltip(bool show){
		if (show){
			hudscript.showbaloon();
		}else{
			hudscript.clearbaloon(true);
		}
	}
}
