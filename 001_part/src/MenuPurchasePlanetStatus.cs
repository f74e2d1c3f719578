/*
 * Builds a store panel for one planet from pooled pieces and tears it down again. On wake-up it
 * always takes a header, and also a planet sprite from ObjectPool. Depending on whether
 * PurchaseManager reports PlanetToBuy as purchased, it adds either an unlocked label with its
 * backdrop, or buy and offer buttons. Hibernation returns whatever was taken. The purchased check
 * uses PlanetToBuy, while the child buttons buy ProductToBuy, so the two fields are set
 * independently.
 */
using UnityEngine;

public class MenuPurchasePlanetStatus : ContainerComponent
{
	public PlanetType PlanetToBuy;
	/// <summary>
	/// Copied by PlanetStatusBuyButton and PlanetStatusUnlockButton when they wake up. It stays
	/// RedPlanet unless it is changed.
	/// </summary>
	public StoreProducts ProductToBuy = StoreProducts.RedPlanet;
	
	public GameObject PlanetSpritePrefab;
	/// <summary>
	/// The same sprite prefab is used in both states; only the position differs, chosen by purchase
	/// state at wake-up.
	/// </summary>
	public Vector3 LockedPlanetSpritePosition = Vector3.zero;
	public Vector3 UnlockedPlanetSpritePosition = Vector3.zero;
	public GameObject HeaderTextPrefab;
	public Vector3 HeaderTextPosition = Vector3.zero;
	public GameObject UnlockedTextPrefab;
	public Vector3 UnlockedTextPosition = Vector3.zero;
	public GameObject UnlockedTextBackgroundPrefab;
	public Vector3 UnlockedTextBackgroundPosition = Vector3.zero;
	public GameObject BuyButtonPrefab;
	public Vector3 BuyButtonPosition = Vector3.zero;
	public GameObject OfferButtonPrefab;
	public Vector3 OfferButtonPosition = Vector3.zero;
	public GameObject BackgroundPrefab;
	public Vector3 BackgroundPosition = Vector3.zero;
	public Vector2 BackgroundSize = Vector2.zero;

	private Container _planetSprite;
	private Container _headerText;
	private Container _unlockedText;
	private Container _unlockedBackground;
	private Container _buyButton;
	private Container _offerButton;
	private Container _background;
	
	/// <summary>
	/// Nothing to prepare here, because every piece is acquired in WakeUp and released in
	/// Hibernate.
	/// </summary>
	public override void Init_DontCallMeManually()
	{
		
	}
	
	public override void WakeUp_DontCallMeManually()
	{
		_headerText = ObjectPool.Get(HeaderTextPrefab);
		_headerText.WakeUp(myTransform, HeaderTextPosition);
		
		// Purchase state is read once per wake-up, so the layout does not change until the next
		// wake-up. The buy and offer buttons are woken with this component's transform, which they
		// rely on to find this component.
		if (PurchaseManager.IsPlanetPurchased(PlanetToBuy) == true)
		{
			_planetSprite = ObjectPool.Get(PlanetSpritePrefab);
			_planetSprite.WakeUp(myTransform, UnlockedPlanetSpritePosition);
			
			_unlockedText = ObjectPool.Get(UnlockedTextPrefab);
			_unlockedText.WakeUp(myTransform, UnlockedTextPosition);
			
			_unlockedBackground = ObjectPool.Get(UnlockedTextBackgroundPrefab);
			_unlockedBackground.WakeUp(myTransform, UnlockedTextBackgroundPosition);
		}
		else
		{
			_planetSprite = ObjectPool.Get(PlanetSpritePrefab);
			_planetSprite.WakeUp(myTransform, LockedPlanetSpritePosition);
			
			_buyButton = ObjectPool.Get(BuyButtonPrefab);
			_buyButton.WakeUp(myTransform, BuyButtonPosition);
			
			_offerButton = ObjectPool.Get(OfferButtonPrefab);
			_offerButton.WakeUp(myTransform, OfferButtonPosition);
		}
	}
		
	public override void Hibernate_DontCallMeManually()
	{
		// Each field is checked because only one branch of WakeUp filled it. It is nulled after
		// returning, so a second hibernate cannot return the same pooled object twice.
		if (_planetSprite != null)
		{
			_planetSprite.ReturnToPool();
			_planetSprite = null;
		}
		
		if (_headerText != null)
		{
			_headerText.ReturnToPool();
			_headerText = null;
		}
		
		if (_unlockedText != null)
		{
			_unlockedText.ReturnToPool();
			_unlockedText = null;
		}
			
		if (_unlockedBackground != null)
		{
			_unlockedBackground.ReturnToPool();
			_unlockedBackground = null;
		}
		
		if (_buyButton != null)
		{
			_buyButton.ReturnToPool();
			_buyButton = null;
		}
		
		if (_offerButton != null)
		{
			_offerButton.ReturnToPool();
			_offerButton = null;
		}
		
		if (_background != null)
		{
			_background.ReturnToPool();
			_background = null;
		}
	}
}
