using System;

public static class IAPSku
{
	// The planes sold in the store (by prefab name) and their sku in Adunion4Unity.skuArr.
	public static string[,] planes = {
		{ "Gf__Me_262", "sku_warplanes_plane_ger_03" },
		{ "Gb__Ar_234", "sku_warplanes_plane_ger_04" }
	};

	public static string FindSkuOfPlane(PlaneBody pb)
	{
		for (int i = 0; i < planes.GetLength(0); i++)
			if (pb.gameObject.name == planes[i, 0] && Array.IndexOf(Adunion4Unity.skuArr, planes[i, 1]) >= 0)
				return planes[i, 1];
		return string.Empty;
	}
}
