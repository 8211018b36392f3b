/*
 * Holds inspector references for one prestige worker row: model, name text, endurance text, job
 * number, and upgrade button with its label.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class PrestigeWorkerKohta : MonoBehaviour
{

	public IhminenUI malli;
	public Text nimi;
	public Text enduranceTeksti;
	public int tyoNro;
	public Button upgradeNappi;
	public Text upgradeNappiTeksti;

	public PrestigeWorkerKohta ()
	{
	}
	public virtual void Main ()
	{
	}
}
