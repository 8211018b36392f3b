/*
 * A reward of coins, vc and xp. It can be built from numbers or from a comma-separated string, and
 * is written back in the same order.
 */
using System;

[Serializable]
public class TaskPalkinto
{
	public long kolikko;
	
	public int vc;
	
	public long xp;
	
	public TaskPalkinto(long _kolikko, int _vc, long _xp)
	{
		kolikko = _kolikko;
		vc = _vc;
		xp = _xp;
	}
	
	public TaskPalkinto(string taskStr)
	{
		// Parts are read in the order coins, vc, xp. A part that is missing or not numeric stays
		// 0.
		long[] array = PuraStrTaulukkoLongTask(taskStr);
		kolikko = array[0];
		vc = (int)array[1];
		xp = array[2];
	}
	
	public virtual long HaePalkinto(int ind)
	{
		// Index 0 is coins and 1 is vc; any other index gives xp.
		return (ind != 0) ? ((ind != 1) ? xp : vc) : kolikko;
	}
	
	public virtual long[] HaePalkintoTaulukko()
	{
		return new long[]
		{
			kolikko,
			vc,
			xp
		};
	}
	
	/// <summary>
	/// Counts the positive fields, so (100, 0, 50) gives 2.
	/// </summary>
	public virtual int KenttienMaara()
	{
		int maara = 0;
		if (kolikko > 0)
		{
			maara++;
		}
		if (vc > 0)
		{
			maara++;
		}
		if (xp > 0)
		{
			maara++;
		}
		return maara;
	}
	
	public virtual long[] PuraStrTaulukkoLongTask(string taskStr)
	{
		string[] osat = taskStr.Split(new char[1]
		{
			","[0]
		});
		long[] arvot = new long[3];
		for (int i = 0; i < osat.Length; i++)
		{
			long result = 0L;
			if (long.TryParse(osat[i], out result))
			{
				arvot[i] = result;
			}
		}
		return arvot;
	}
	
	public virtual string HaePalkintoStr()
	{
		// Uses the order the string constructor reads, so the text round-trips.
		return kolikko.ToString() + "," + vc + "," + xp;
	}
}
