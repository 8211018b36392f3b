/*
 * Holds a min and max pair, unboxing both constructor arguments to floats through the Boo runtime
 * helper.
 */
using UnityEngine;


[System.Serializable]
public class KameranRajat
{
	public float min;
	public float max;
	
	public KameranRajat(object _min, object _max)
	{
		min = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(_min);
		max = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(_max);
	}
}
