/*
 * Builds a pooled image matching the bunny texture's pixel size at wake-up, plus an optional
 * button of the same size, and returns both to the pool on hibernation. The image and button are
 * created only when the prefab and a usable texture exist.
 */
using UnityEngine;

public class BunnyContainerComponent : FadeableContainerComponent 
{

    [SerializeField]
    private GameObject _bunnyImagePrefab;

    [SerializeField]
    private Material _bunnyMaterial;

    [SerializeField]
    private GameObject _dummyButtonPrefab;

    [SerializeField]
    private Vector2 _imageOffset = new Vector2(0, 0);

    private Container _bunnyImage;
    private Container _button;

    /// <summary>
    /// Does nothing unless the image prefab is set and the texture has nonzero width and height, so
    /// a missing or empty texture leaves nothing to release later.
    /// </summary>
    public override void WakeUp_DontCallMeManually()
    {
        if (_bunnyImagePrefab == null)
            return;

        Texture2D bunnyTexture = UtilityContainer.Instance.BunnyManager.Texture;

        if (bunnyTexture == null || bunnyTexture.width == 0 || bunnyTexture.height == 0)
            return;

        if (_dummyButtonPrefab != null)
        {
            // The button covers the same area as the texture, e.g. 256x128 for a 256x128 texture.
            _button = ObjectPool.Get(_dummyButtonPrefab);
            _button.Button.ButtonSize = new Vector2(bunnyTexture.width, bunnyTexture.height);
            _button.WakeUp(base.transform, _imageOffset);
        }

        // The material is pointed at the texture before the image is taken from the pool and
        // woken.
        _bunnyMaterial.mainTexture = bunnyTexture;

        _bunnyImage = ObjectPool.Get(_bunnyImagePrefab);
        // The UV rectangle is set in texture pixels: y and height both equal the texture height,
        // and width equals its width.
        _bunnyImage.ImageObject.UvCoordinates.y = bunnyTexture.height;
        _bunnyImage.ImageObject.UvCoordinates.height = bunnyTexture.height;
        _bunnyImage.ImageObject.UvCoordinates.width = bunnyTexture.width;
        _bunnyImage.Image.SetImageSize(new Vector2(bunnyTexture.width, bunnyTexture.height));
        _bunnyImage.WakeUp(base.transform, _imageOffset);
    }

    /// <summary>
    /// Each field is nulled after its object is returned, so a repeated hibernate does not return
    /// the same object twice.
    /// </summary>
    public override void Hibernate_DontCallMeManually()
    {
        if (_bunnyImage != null)
        {
            _bunnyImage.ReturnToPool();
            _bunnyImage = null;
        }
        if (_button != null)
        {
            _button.ReturnToPool();
            _button = null;
        }
    }
}
