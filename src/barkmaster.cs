using UnityEngine;

/// <summary>
/// On the parent of a group of bark triggers. A line number is an index into sbarklines; 0 is an
/// empty slot, so sbarklines[0] is never said.
/// </summary>
public class barkmaster : MonoBehaviour
{
	public string[] sbarklines = new string[10];

	public void bark(int[] ibarks, Transform tlistener)
	{
		int icount = 0;
		for(int i = 0; i < ibarks.Length; i++)
		{
			if(ibarks[i] != 0)
				icount++;
		}
		if(icount == 0)
			return;

		// Picks the n-th non-zero number, n at random.
		int ipick = Random.Range(0, icount);
		for(int i = 0; i < ibarks.Length; i++)
		{
			if(ibarks[i] == 0)
				continue;
			if(ipick == 0)
			{
				print(gameObject.name + " BARKS AT " + tlistener.name + ": " + sbarklines[ibarks[i]]);
				return;
			}
			ipick--;
		}
	}
}
