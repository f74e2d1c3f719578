/*
 * Abstract base for image components that joins the container lifecycle with alpha, color and size
 * control, and exposes a Fader and Blinker supplied by implementations.
 */
using UnityEngine;

public abstract class ImageBase : ContainerComponent, IBlinkable, IFadeable, IAlphaChangable 
{

	public SpriteLayer ImageLayer = SpriteLayer.l31_MenuText;

	public abstract float width { get; }
	public abstract float height { get; }

	public abstract Fader Fader { get; }

	public abstract Blinker Blinker { get; }

	public abstract float CurrentAlpha { get; }

	public abstract void SetColor(Color newColor);
	public abstract void SetAlpha(float alpha);
	public abstract void SetImageSize(Vector2 imageSize);
}
