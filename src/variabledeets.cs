/*
 * Holds ten-slot arrays of names, ints, bools and sequence numbers for each object, plus static
 * ten-slot copies shared by all instances, each beside a count field.
 */
using UnityEngine;

public class variabledeets : MonoBehaviour 
{
	public int ivariablecount;
	public string[] svariablenamess = new string[10];
	public int[] ivariablevals = new int[10];
	public bool[] bvariablebools = new bool[10];
	public int[] isequences = new int[10];

	public static int istaticvariablecount = 0;
	public static string[] sstaticvariablenamess = new string[10];
	public static int[] istaticvariablevals = new int[10];
	public static bool[] bstaticvariablebools = new bool[10];


}
