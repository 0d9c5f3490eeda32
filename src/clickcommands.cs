/*
 * Receives Clickdone from buttons and records which of c1 to c3 was clicked in the static
 * commandclicked, shared by all instances. It shows changebg and only the matching label. Any
 * other clicker still shows changebg but leaves commandclicked and the labels unchanged.
 */
using UnityEngine;

public class clickcommands : MonoBehaviour {
public GameObject c1;
public GameObject c2;
public GameObject c3;
public GameObject label1;
public GameObject label2;
public GameObject label3;
public GameObject changebg;
static int commandclicked;

void Clickdone (GameObject clicker) 
	{changebg.SetActive(true);
	if (clicker == c1) {commandclicked=1;
		label1.SetActive(true);
		label2.SetActive(false);
		label3.SetActive(false);
		}
	if (clicker == c2) {commandclicked=2;
		label2.SetActive(true);
		label1.SetActive(false);
		label3.SetActive(false);}
	if (clicker == c3) {commandclicked=3;
		label3.SetActive(true);
		label1.SetActive(false);
		label2.SetActive(false);}
		
		
	
	print("button clicked"+commandclicked);
	}
}
