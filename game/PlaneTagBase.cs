/*
 * Fills one plane entry from a plane prefab: short name and icon, then either the status of an
 * owned plane or a coin or in-app price for one not owned. SetPlane stores the plane and prefab
 * that Click later uses, so it must run first. Click loads an owned plane or opens the shop for
 * the prefab, then sends "Click" up the hierarchy.
 */
using UnityEngine;

public class PlaneTagBase : MonoBehaviour 
{
	public TextMesh tn;
	public TextMesh tp;
	public TextMesh ts;
	public IAP_click_Purchase iapPrice;
	public Renderer portrait;
	
	GameObject prefab;
	PlayerPlane playerPlane;
	
	public void SetPlane(PlayerPlane pp, GameObject pref)
	{
		playerPlane = pp;
		prefab = pref;
		
		PlaneBody pb = prefab.GetComponent<PlaneBody>();
		
		tn.text = pb.GetPlaneNameShort();
		tn.gameObject.SendMessage("TextChanged");
		
		portrait.material.mainTexture = pb.icon;
		// Planes not owned get a grey tint; owned ones get white with zero alpha.
		portrait.material.SetColor("_Color", playerPlane==null? new Color(0.4f, 0.4f, 0.4f, 1.0f) : new Color(1, 1, 1, 0) );

		if( playerPlane != null )
		{
			tp.gameObject.SetActive( false );
			if( iapPrice!=null ) iapPrice.gameObject.SetActive(false);
		}
		else 
		{
			string sku = string.Empty;
			// A SKU is only looked up for premium-only planes when IAP is on; otherwise it stays
			// empty and the coin price is shown.
			if( pb.premiumOnly && Platform.useIAP ) sku = IAPSku.FindSkuOfPlane(pb);
			
			if( sku.Length > 0 )
			{
				tp.gameObject.SetActive(false);
				if( iapPrice!=null ) iapPrice.gameObject.SetActive(true);
				if( iapPrice!=null ) iapPrice.SetSku(sku);
			}
			else
			{
				if( iapPrice!=null ) iapPrice.gameObject.SetActive(false);
				tp.gameObject.SetActive(true);
				if( PlayerPlanes.IsFreePlanePurchaseNow(Price(pb)) )
					tp.text = Trl.Get("tPlanePriceFree");
				else
					tp.text = string.Empty + Price(pb);
				tp.gameObject.SendMessage("TextChanged");
			}
			tn.color = new Color(0.8f, 0.8f, 0.8f, 0.8f);
		}
		
		if (playerPlane != null)
		{
			// State 0 is white, 1 green, 2 red; any other state keeps the previous color.
			switch(pp.state)
			{
				case 0:
					ts.color = new Color(1, 1, 1, 1);
					break;
				case 2:
					ts.color = new Color(1, 0.7f, 0.7f, 1);
					break;
				case 1:
					ts.color = new Color(0.7f, 1, 0.7f, 1);
					break;
					
			}
			// States 0 and 1 without pilots show the no-pilots text instead of the state text.
			if( pp.state < 2 && !pp.HasPilots() )
			{
				ts.text = Trl.Get("tPlaneState_noPilots");
				ts.color = new Color(1, 0.9f, 0.5f, 1);
			}
			else
				ts.text = Trl.GetFormat("tPlaneState_" + pp.state, string.Empty + pp.RepairCost()); 
				
			// Only the first line of the translated text is kept.
			string[] ss = ts.text.Split( new char[]{'\n'} );
			ts.text = ss[0];
			ts.gameObject.SetActive( true );
			
			
			// The name takes the status color.
			tn.color = ts.color;
		}
		else
			ts.gameObject.SetActive(false);
	}
	
	public void Click()
	{
		if( playerPlane != null )
		{
			PlayerPlanes.instance.ResetIsShop();
			PlayerPlanes.LoadPlane(prefab);
			// Owned planes message the ancestor three levels up; the shop branch messages the one
			// two levels up.
			transform.parent.parent.parent.SendMessage("Click");
		}
		else
		{
			PlayerPlanes.instance.StartPlaneShop(prefab);
			transform.parent.parent.SendMessage("Click");
		}
	}
	
	int Price(PlaneBody pb)
	{
		float m = 1;
		
		if( Premium.HasBooster( (int)eBooster.planeDiscount ) )
			m = 0.5f;
			
		// The plane discount booster halves the price and the cast truncates, e.g. 125 becomes 62.
		return (int) (pb.price * m);
	}
}
