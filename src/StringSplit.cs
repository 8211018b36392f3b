/*
 * Static helper that parses the integer after a separator character.
 */
using UnityEngine;

public class StringSplit : MonoBehaviour {
	
	public static int Numero ( string sana, string erottaja  ){
		// Only the first character of erottaja splits the text, so "a_4_b" with "_" returns 4;
		// input with no separator throws.
		var numeroOsat = sana.Split(erottaja[0]);
		return int.Parse(numeroOsat[1]);
	}
	
	public virtual void  Main (){}
}
