/*
 * Fadeable container that takes a sound block from ObjectPool on every wake and places it at
 * _soundOffset. On hibernate it returns the block to the pool before the base hibernate runs.
 */
using UnityEngine;

public class SoundHandContent : FadeableContainerComponent {
	[SerializeField] private GameObject _soundBlockPrefab;
	private Container _soundBlock;
	
	[SerializeField] private Vector2 _soundOffset = new Vector2(0,0);
	
	public override void WakeUp_DontCallMeManually() {
		_soundBlock = ObjectPool.Get(_soundBlockPrefab);
		_soundBlock.WakeUp(myTransform, _soundOffset);
		base.WakeUp_DontCallMeManually();
	}

	public override void Hibernate_DontCallMeManually() {
		if (_soundBlock != null) {
			_soundBlock.ReturnToPool();
			_soundBlock = null;
		}
		base.Hibernate_DontCallMeManually();
	}
}
