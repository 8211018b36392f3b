using System;

// A kind of bird of LintuControl.lintuAliakset; tn = chance to be picked.
[Serializable]
public class LintuAlias {
	public float tn;
}
