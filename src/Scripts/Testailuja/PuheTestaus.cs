/*
 * Test helper that makes the target Ihminen say every stock phrase, started from the inspector
 * context menu.
 */
using UnityEngine;

[System.Serializable]
public class PuheTestaus : MonoBehaviour { //Scripti Ihmiselle, puheen testausta varten
	public Ihminen kohdeI;

	private string[] fraasit = new string[]{"It's alive!!", "I'm a genius!", "They don't teach\nthis in university", "What could\ngo wrong?", "HAhaa ohohohoo", "HA HA HA\nHA HAA!", "I'm going prove\nthem all wrong!", "MORE POWER!", "I will always\nremember my\nfirst explosion", "Where did I\nput the purple\nliquid again..", "Name one genius\nthat ain't crazy", "EUREKAAAAHAHAA!", "Mock my\ntheories now!", "I will not\nfail this time!"};

	[ContextMenu("Puhu")]
	public virtual void AloitaPuhe() { //Aloittaa kohdeihmiselle puheen jokaisesta fraasista
		// All coroutines start in the same frame, each with 5 as the second argument, so every
		// phrase is asked for at once rather than one after another.
		for(int i = 0; i<fraasit.Length; i++) StartCoroutine(kohdeI.Puhu(fraasit[i], 5));
	}
}
