/*
 * Builds the set of board squares an attack covers. template calls getrange and getfacing, which
 * both scan the attacker square's ClickSquare.adjacentsquares. These tell it whether the target is
 * a neighbour and in which direction. It then fills a 25-slot array with the target in slot 0 and,
 * in later slots, squares found by walking adjacentsquares outward from the target. Unset slots
 * stay null, and gaps can come before filled slots, so a caller that stopped at the first null
 * would miss squares.
 */
using UnityEngine;

public class attacktemplate : MonoBehaviour {
	
//v1.0.203 Attack template designer. from original square, pick squares within a shape then pass it back as a list of squares to highlight
public GameObject[] template (int iwhichtemplate, GameObject oattackersquare, GameObject otargetsquare)
{
int irange;
string sfacing;
// Range is only ever 1 (adjacent) or 99, and templates 1 to 3 act only on 1.
irange = getrange(oattackersquare, otargetsquare);
sfacing = getfacing(oattackersquare, otargetsquare);
// The neighbour loops write slot ti+1, which stays inside 25 only while adjacentsquares holds at
// most 24 entries.
GameObject[] templateofsquares = new GameObject[25];//max 24 we can send back
/*
templateofsquares[0] is the target, with the other squares following it.
from the clicksquares array, pick out the squares from 1-8. 0 is north, 2 is east, 4 is south 6 is west, in between are diagonals
*/

if (iwhichtemplate==0){
// Template 0 ignores range and facing: the target, then each of its neighbours in adjacentsquares
// order from slot 1.
templateofsquares[0]=otargetsquare;
ClickSquare ostemp0 = otargetsquare.GetComponent<ClickSquare>();
GameObject[] osquaretemps0 = ostemp0.adjacentsquares;
for (int ti=0;ti<osquaretemps0.Length;ti++){//0-7
	int ip = ti+1;//1-8
	templateofsquares[ip]=osquaretemps0[ti];}	
return templateofsquares;
}
if (iwhichtemplate==1&&irange==1){
templateofsquares[0]=otargetsquare;
return templateofsquares;}


//alft fwd
if (iwhichtemplate==2&&irange==1){
// Slots 1 and 2 are target neighbours beside the attacker's line. For straight facings they are
// the pair at right angles (nn gives east [2] and west [6]). For diagonals they are the pair
// flanking the attacker's square (ne, attacker to the southwest, gives south [4] and west [6]).
templateofsquares[0]=otargetsquare;
ClickSquare ostemp2 = otargetsquare.GetComponent<ClickSquare>();
GameObject[] osquaretemps2 = ostemp2.adjacentsquares;
if (sfacing=="nn"){templateofsquares[1]=osquaretemps2[2];templateofsquares[2]=osquaretemps2[6];}
if (sfacing=="ne"){templateofsquares[1]=osquaretemps2[4];templateofsquares[2]=osquaretemps2[6];}
if (sfacing=="ee"){templateofsquares[1]=osquaretemps2[0];templateofsquares[2]=osquaretemps2[4];}
if (sfacing=="se"){templateofsquares[1]=osquaretemps2[0];templateofsquares[2]=osquaretemps2[6];}
if (sfacing=="ss"){templateofsquares[1]=osquaretemps2[2];templateofsquares[2]=osquaretemps2[6];}
if (sfacing=="sw"){templateofsquares[1]=osquaretemps2[0];templateofsquares[2]=osquaretemps2[2];}
if (sfacing=="ww"){templateofsquares[1]=osquaretemps2[0];templateofsquares[2]=osquaretemps2[4];}
if (sfacing=="nw"){templateofsquares[1]=osquaretemps2[2];templateofsquares[2]=osquaretemps2[4];}
return templateofsquares;
}

//right fwd
if (iwhichtemplate==3&&irange==1){
templateofsquares[0]=otargetsquare;
ClickSquare ostemp3 = otargetsquare.GetComponent<ClickSquare>();
GameObject[] osquaretemps3 = ostemp3.adjacentsquares;
// Straight facing: the target and its side neighbours (slots 3, 4), then two steps onward in the
// facing direction, each step adding a square and its sides. This gives a 3x3 block with the
// target mid near edge, and slot 7 stays empty.
if (sfacing=="nn")
	{templateofsquares[1]=osquaretemps3[0];
	templateofsquares[3]=osquaretemps3[2];
	templateofsquares[4]=osquaretemps3[6];
	
	ClickSquare otemp = osquaretemps3[0].GetComponent<ClickSquare>();//v1.0.130 check for spawner being NULL on odd outsquares
// If a square on the walk has no ClickSquare, the walk stops there and the slots it would fill
// stay null.
if(otemp){
	// osquaretemps3 now holds the next square's neighbours, so the indices below refer to that
	// square, not the target.
	osquaretemps3=otemp.adjacentsquares;
	templateofsquares[5]=osquaretemps3[2];
	templateofsquares[6]=osquaretemps3[6];
	templateofsquares[2] = osquaretemps3[0];
	
	ClickSquare otempx = osquaretemps3[0].GetComponent<ClickSquare>();//v1.0.130 check for spawner being NULL on odd outsquares
if(otempx){
	osquaretemps3=otempx.adjacentsquares;
	templateofsquares[8]=osquaretemps3[2];
	templateofsquares[9]=osquaretemps3[6];
	}
}
	}
// Diagonal facing: the target plus all neighbours except the one toward the attacker (southwest
// [5] here), leaving slot 3 empty. se, sw and nw leave slots 5, 6 and 8 empty instead.
if (sfacing=="ne")
	{templateofsquares[1]=osquaretemps3[1];
	templateofsquares[2]=osquaretemps3[0];
	templateofsquares[4]=osquaretemps3[2];
	templateofsquares[5]=osquaretemps3[3];
	templateofsquares[6]=osquaretemps3[4];
	templateofsquares[7]=osquaretemps3[6];
	templateofsquares[8]=osquaretemps3[7];
	}
// Same walk as nn, stepping east through [2], with north [0] and south [4] as the sides.
if (sfacing=="ee")
	{templateofsquares[1]=osquaretemps3[2];
	templateofsquares[3]=osquaretemps3[0];
	templateofsquares[4]=osquaretemps3[4];
	
	ClickSquare otemp = osquaretemps3[2].GetComponent<ClickSquare>();//v1.0.130 check for spawner being NULL on odd outsquares
if(otemp){
	osquaretemps3=otemp.adjacentsquares;
	templateofsquares[5]=osquaretemps3[0];
	templateofsquares[6]=osquaretemps3[4];
	templateofsquares[2] = osquaretemps3[2];
	
	ClickSquare otempx = osquaretemps3[2].GetComponent<ClickSquare>();//v1.0.130 check for spawner being NULL on odd outsquares
if(otempx){
	osquaretemps3=otempx.adjacentsquares;
	templateofsquares[8]=osquaretemps3[0];
	templateofsquares[9]=osquaretemps3[4];
	}
}
	}
if (sfacing=="se")
	{templateofsquares[1]=osquaretemps3[3];
	templateofsquares[2]=osquaretemps3[0];
	templateofsquares[3]=osquaretemps3[1];
	templateofsquares[4]=osquaretemps3[2];
	templateofsquares[6]=osquaretemps3[4];
	templateofsquares[7]=osquaretemps3[5];
	templateofsquares[8]=osquaretemps3[6];
	}
// Same walk, stepping south through [4], with east and west as the sides.
if (sfacing=="ss")
	{templateofsquares[1]=osquaretemps3[4];	
	templateofsquares[3]=osquaretemps3[2];
	templateofsquares[4]=osquaretemps3[6];
	
	ClickSquare otemp = osquaretemps3[4].GetComponent<ClickSquare>();//v1.0.130 check for spawner being NULL on odd outsquares
if(otemp){
	osquaretemps3=otemp.adjacentsquares;
	templateofsquares[5]=osquaretemps3[2];
	templateofsquares[6]=osquaretemps3[6];
	templateofsquares[2] = osquaretemps3[4];
	
	ClickSquare otempx = osquaretemps3[4].GetComponent<ClickSquare>();//v1.0.130 check for spawner being NULL on odd outsquares
if(otempx){
	osquaretemps3=otempx.adjacentsquares;
	templateofsquares[8]=osquaretemps3[2];
	templateofsquares[9]=osquaretemps3[6];
	}
}
	}
if (sfacing=="sw")
	{templateofsquares[1]=osquaretemps3[5];
	templateofsquares[2]=osquaretemps3[0];
	templateofsquares[3]=osquaretemps3[2];
	templateofsquares[4]=osquaretemps3[3];
	templateofsquares[5]=osquaretemps3[4];
	templateofsquares[7]=osquaretemps3[6];
	templateofsquares[8]=osquaretemps3[7];
	}
// Same walk, stepping west through [6], with north and south as the sides.
if (sfacing=="ww"){
	templateofsquares[1]=osquaretemps3[6];
	templateofsquares[3]=osquaretemps3[0];
	templateofsquares[4]=osquaretemps3[4];
	
	ClickSquare otemp = osquaretemps3[6].GetComponent<ClickSquare>();//v1.0.130 check for spawner being NULL on odd outsquares
if(otemp){
	osquaretemps3=otemp.adjacentsquares;
	templateofsquares[5]=osquaretemps3[0];
	templateofsquares[6]=osquaretemps3[4];
	templateofsquares[2] = osquaretemps3[6];
	
	ClickSquare otempx = osquaretemps3[6].GetComponent<ClickSquare>();//v1.0.130 check for spawner being NULL on odd outsquares
if(otempx){
	osquaretemps3=otempx.adjacentsquares;
	templateofsquares[8]=osquaretemps3[0];
	templateofsquares[9]=osquaretemps3[4];
	}
}
	}
if (sfacing=="nw")
	{templateofsquares[1]=osquaretemps3[7];
	templateofsquares[2]=osquaretemps3[0];
	templateofsquares[3]=osquaretemps3[1];
	templateofsquares[4]=osquaretemps3[2];
	templateofsquares[5]=osquaretemps3[4];
	templateofsquares[6]=osquaretemps3[5];
	templateofsquares[7]=osquaretemps3[6];
	}
	// A facing outside the eight cases leaves only slot 0 set.
	return templateofsquares;
}

//breath
if (iwhichtemplate==4){
// Breath uses the same shape as template 0, again without checking range.
templateofsquares[0]=otargetsquare;
ClickSquare ostemp4 = otargetsquare.GetComponent<ClickSquare>();
GameObject[] osquaretemps4 = ostemp4.adjacentsquares;
for (int ti=0;ti<osquaretemps4.Length;ti++){//0-7
	int ip = ti+1;//1-8
	templateofsquares[ip]=osquaretemps4[ti];}	
return templateofsquares;
}

//Howl
if (iwhichtemplate==5){
templateofsquares[0]=otargetsquare;
return templateofsquares;}
// Reached by any other template number, or by templates 1 to 3 with a non-adjacent target.
return null;
}

//square distance method

public int getrange(GameObject osquare1, GameObject osquare2)
{
int irange;
ClickSquare ostempa = osquare1.GetComponent<ClickSquare>();
GameObject[] osquaretempsa = ostempa.adjacentsquares;
// Not a distance: 1 when osquare2 is among osquare1's neighbours, otherwise 99 however far away it
// is.
irange=99;
for (int ti=0;ti<osquaretempsa.Length;ti++)
{
	if (osquaretempsa[ti]==osquare2)
		{irange=1;
		}
}
return irange;
}

public string getfacing(GameObject osquare1, GameObject osquare2)
{
int idirection;
string sfacing;
ClickSquare ostempa = osquare1.GetComponent<ClickSquare>();
GameObject[] osquaretempsa = ostempa.adjacentsquares;
// The last matching neighbour index sets the direction, and 9 with "moo" mark a target that is not
// adjacent, since no mapping below catches 9.
idirection=9;
sfacing="moo";
for (int ti=0;ti<osquaretempsa.Length;ti++)
{
	if (osquaretempsa[ti]==osquare2)
		{idirection=ti;//0-7
		}
}
// Indices run clockwise from north, the same order template reads from adjacentsquares.
if (idirection==0){sfacing="nn";}
if (idirection==1){sfacing="ne";}
if (idirection==2){sfacing="ee";}
if (idirection==3){sfacing="se";}
if (idirection==4){sfacing="ss";}
if (idirection==5){sfacing="sw";}
if (idirection==6){sfacing="ww";}
if (idirection==7){sfacing="nw";}
return sfacing;
}

}
