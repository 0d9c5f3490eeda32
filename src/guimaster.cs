using UnityEngine;

/// <summary>
/// The combat HUD on the combat controller: the active unit's line, the target preview and the
/// command menus.
/// </summary>
public class guimaster : MonoBehaviour 
{
	public static bool bisovergui = false;	// the pointer is over a GUI widget
	public GameObject olockedinpower;	// a special action's locked-in power, used by the command buttons
	
	public GameObject opclabel;
	public GameObject otargetlabel;
	public GameObject omenu;
	public GameObject oaltmenu;
	
	public void setpcgui(GameObject opc)
	{
		charactersheet pcsheet = opc.GetComponent<charactersheet>();
		string sline = opc.name + "  hit points: " + pcsheet.ihitpoints + "  speed: " + pcsheet.icurrentspeed;
		opclabel.GetComponent<UILabel>().text = sline;
		print("HUD: " + sline);
	}
	
	public void settargetgui(GameObject[] otargets, int itargetcount, GameObject oattacker, GameObject opower, GameObject obooster)
	{
		string sline = oattacker.name + ": " + opower.GetComponent<attackpower>().sattackwords()[0]
			+ " + " + obooster.GetComponent<attackpower>().sattackwords()[0] + " ->";
		for (int i = 0; i < itargetcount; i++)
		{
			sline += " " + otargets[i].name + " (" + otargets[i].GetComponent<charactersheet>().ihitpoints + ")";
		}
		otargetlabel.GetComponent<UILabel>().text = sline;
		print("TARGETS: " + sline);
	}
	
	// 1 shows the alternate command menu, 2 the normal one
	public void tweakmenus(int imenu)
	{
		omenu.SetActive(imenu == 2);
		oaltmenu.SetActive(imenu == 1);
	}
}
