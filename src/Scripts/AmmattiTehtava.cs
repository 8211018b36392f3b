using System;

// A profession number and one of its task numbers (TyontekijaController.ArvoOmienTyotehtavista).
[Serializable]
public class AmmattiTehtava {
	public int ammatti;
	public int tehtava;

	public AmmattiTehtava(int ammatti, int tehtava) {
		this.ammatti = ammatti;
		this.tehtava = tehtava;
	}
}
