using System;

// Save defaults. GRaha: the Virtual Card amount that the worker-refresh price is a percentage
// of (PeliController.RefreshJobs); 100 makes "refreshHinnat[lvl]% of GRaha" equal the flat
// refreshHinnat[lvl] VC that its generator twin charges.
public static class TallennaOletus {
	public static int GRaha = 100;
}
