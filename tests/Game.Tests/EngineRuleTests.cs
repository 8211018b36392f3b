using UnityEngine;
using Xunit;

// The engine stand-in's rules, through the game's own components as the scene would hold them (no scene loaded).
public class EngineRuleTests
{
	[Fact]
	public void NamedCoroutineWaitsGameTimeAndStopsWithItsObject()
	{
		Engine.Reset();
		GameObject valo = new GameObject("Valo");
		VilkutaAnim anim = valo.AddComponent<VilkutaAnim>();
		Assert.True(anim.rend.enabled);
		Engine.Run(1.5f);
		Assert.False(anim.rend.enabled);
		Engine.Run(1f);
		Assert.True(anim.rend.enabled);
		valo.SetActive(false);
		valo.SetActive(true);
		Engine.Run(0.5f);
		Assert.True(anim.rend.enabled);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void InstantiateCopiesTheTreeAndPointsInnerReferencesAtTheCopies()
	{
		Engine.Reset();
		GameObject malli = new GameObject("Malli");
		GameObject lapsi = new GameObject("Lapsi");
		lapsi.transform.SetParent(malli.transform, false);
		lapsi.transform.localPosition = new Vector3(2f, 0f, 0f);
		VilkutaAnim anim = malli.AddComponent<VilkutaAnim>();
		anim.rend = lapsi.AddComponent<SpriteRenderer>();
		anim.kesto = 3f;

		GameObject kopio = (GameObject)Object.Instantiate(malli, new Vector3(10f, 0f, 0f), Quaternion.identity);
		VilkutaAnim kopioAnim = kopio.GetComponent<VilkutaAnim>();
		Assert.Equal("Malli(Clone)", kopio.name);
		Assert.Equal(3f, kopioAnim.kesto);
		Assert.Same(kopio.transform.Find("Lapsi").GetComponent<SpriteRenderer>(), kopioAnim.rend);
		Assert.Equal(12f, kopioAnim.rend.transform.position.x);
		Engine.Run(3.5f);
		Assert.False(kopioAnim.rend.enabled);

		Object.Destroy(kopio);
		Assert.True(kopio != null);
		Engine.Frame();
		Assert.True(kopio == null);
		Assert.True(kopioAnim == null);
	}

	[Fact]
	public void FindMakesWhatTheSceneWouldHoldButNotWhatTheGameMakesItself()
	{
		Game.Start();
		GameObject tehty = GameObject.Find("JokuNappi");
		Assert.NotNull(tehty);
		Assert.Same(tehty, GameObject.Find("JokuNappi"));
		tehty.SetActive(false);
		Assert.Null(GameObject.Find("JokuNappi"));
		Assert.Null(GameObject.Find("StackerPeli"));
	}
}
