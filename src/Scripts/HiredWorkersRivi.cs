using UnityEngine;

// One floor's row in the hired-workers list: the cards of the floor's three rooms.
[System.Serializable]
public class HiredWorkersRivi : MonoBehaviour
{
	public HiredWorkersObjekti[] objt;

	// the row of floor `kerros`: its cards are named after their rooms (kerros*3+1 .. kerros*3+3)
	public virtual void Init(int kerros)
	{
		for (int v = 0; v < objt.Length; v++)
		{
			objt[v].gameObject.name = "HiredWorker" + (kerros * 3 + v + 1);
		}
	}
}
