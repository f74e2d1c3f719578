/*
 * Wraps one instantiated copy of a prefab for pooling: the constructor instantiates it, collects
 * every ContainerComponent on it and its children, caches typed references for the accessors,
 * parks it under the pool's transform and deactivates it. WakeUp activates the hierarchy and calls
 * each component's wake-up hook; Disable calls the hibernate hooks and deactivates; ReturnToPool
 * disables, restores the parent and pushes the container's index onto the owning ContainerPool's
 * free stack. isAlive makes repeated WakeUp and Disable calls no-ops, and the in-pool flag does
 * the same for ReturnToPool. A bitmask of ContainerFlags is also kept, set by components such as
 * ContainerFlagsSetter.
 */
using UnityEngine;

public sealed class Container
{
    private GameObject instance;
    public GameObject Prefab { get { return prefab; } }

    public Transform myTransform { get { return containerTransform; } }
    public FriendlyStatuses FriendlyStatus { get { return friendlyFlag; } set { friendlyFlag = value; } }
    public bool alive { get { return isAlive; } }

    public iAmmo Ammo { get { return AmmoScript; } }
    public iMove Move { get { return MoveScript; } }
    public Shooter Shoot { get { return ShootScript; } }
    public iHP HP { get { return HPScript; } }
    public AnimatedParticles Particles { get { return ParticlesScript; } }
    public ParticleSprite Particle { get { return ParticleScript; } }
    public ButtonBase Button { get { return ButtonScript; } }
    public MenuBase Menu { get { return MenuScript; } }
    public ObjectColorSelector Color { get { return SelectorScript; } }
    public Animator animation { get { return anim; } }
    public ImageBase Image { get { return ImageScript; } }
    public ImageObject ImageObject { get { return ImageObjectScript; } }
	public GameObject myGameObject {get {return instance;}}
    public TextBox TextBox { get { return TextBoxScript; } }
    public FadeoutSpriteController FadeOutSprite { get { return FadeOutSpriteScript; } }
    public ClickedObject Clickable { get { return ClickedObjectScript; } }
    public TowerController Tower { get { return TowerScript; } }
    public UnitController Unit { get { return UnitScript; } }
	public RendererController RenderControl {get{return RendererScript;}}
	public ToolkitTextComponent ToolkitText {get {return ToolkitTextScript;}}

    private Animator anim;
    private Transform containerTransform;
    /// <summary>
    /// The ObjectPool transform captured at construction; ReturnToPool re-parents here so pooled
    /// objects leave whatever hierarchy they were woken into.
    /// </summary>
    private Transform defaultTransformParent;

    /// <summary>
    /// Stays null when the prefab has no ContainerComponent, which is why every hook loop checks
    /// for null first.
    /// </summary>
    private ContainerComponent[] Scripts;

    private GameObject prefab;

	private ContainerPool myPool;
	/// <summary>
	/// This container's slot in the pool's array; ReturnToPool pushes it back as free.
	/// </summary>
	private int indexInPool;
	/// <summary>
	/// Set to true by ReturnToPool; WakeUp only logs an error when it is still true and does not
	/// refuse to wake.
	/// </summary>
	public bool isInPool_AccessedFromObjectPoolOnly;
	private bool isAlive;
	private FriendlyStatuses friendlyFlag;

    /// <summary>
    /// Bits are only ever ORed in and no member clears them, so flags accumulate across wake-ups.
    /// </summary>
    private int flags;


    #region All pooled script classes
    private iAmmo AmmoScript;
    private iMove MoveScript;
    private Shooter ShootScript;
    private iHP HPScript;
    private AnimatedParticles ParticlesScript;
    private ParticleSprite ParticleScript;
    private ButtonBase ButtonScript;
    private MenuBase MenuScript;
    private ObjectColorSelector SelectorScript;
    private ImageBase ImageScript;
    private ImageObject ImageObjectScript;
    private TextBox TextBoxScript;
    private FadeoutSpriteController FadeOutSpriteScript;
    private ClickedObject ClickedObjectScript;
    private TowerController TowerScript;
    private UnitController UnitScript;
    private RendererController RendererScript;
	private ToolkitTextComponent ToolkitTextScript;
    #endregion

    public Container(GameObject objPrefab, ContainerPool parentContainerPool, int _indexInPool)
    {
        if (objPrefab == null)
        {
            // A null prefab leaves every field unset; any later call that touches instance or
            // myTransform will throw.
            return;
        }
        instance = Object.Instantiate(objPrefab, Vector3.zero, Quaternion.identity) as GameObject;
        containerTransform = instance.transform;
        myPool = parentContainerPool;
        indexInPool = _indexInPool;
        prefab = objPrefab;

        // Two passes over the same array: the first counts the ContainerComponents so Scripts can
        // be sized exactly, the second fills it.
        Component[] allComponents = instance.GetComponentsInChildren<MonoBehaviour>();
        int scriptCount = 0;
        foreach (MonoBehaviour comp in allComponents)
        {
            if (comp is ContainerComponent) { scriptCount++; }
        }
        if (scriptCount > 0)
        {
            Scripts = new ContainerComponent[scriptCount];
            scriptCount = 0;
            foreach (MonoBehaviour comp in allComponents)
            {
                if (comp is ContainerComponent)
                {
                    Scripts[scriptCount] = (ContainerComponent)comp;
                    // Each component gets its container before any Init hook runs, because hooks
                    // such as ContainerFlagsSetter's write to parentContainer in Init.
                    Scripts[scriptCount++].SetParentContainer_DontCallMeManually(this);

                    #region Script Stuff
                    // The checks are independent, so one component can fill several slots, and if
                    // two components match the same type the later one found wins.
                    if (comp is iAmmo) { AmmoScript = (iAmmo)comp; }
                    if (comp is iMove) { MoveScript = (iMove)comp; }
                    if (comp is Shooter) { ShootScript = (Shooter)comp; }
                    if (comp is iHP) { HPScript = (iHP)comp; }
                    if (comp is AnimatedParticles) { ParticlesScript = (AnimatedParticles)comp; }
                    if (comp is ParticleSprite) { ParticleScript = (ParticleSprite)comp; }
                    if (comp is ButtonBase) { ButtonScript = (ButtonBase)comp; }
                    if (comp is MenuBase) { MenuScript = (MenuBase)comp; }
                    if (comp is ObjectColorSelector) { SelectorScript = (ObjectColorSelector)comp; }
                    if (comp is ImageBase) { ImageScript = (ImageBase)comp; }
                    if (comp is ImageObject) { ImageObjectScript = (ImageObject)comp; }
                    if (comp is TextBox) { TextBoxScript = (TextBox)comp; }
                    if (comp is FadeoutSpriteController) { FadeOutSpriteScript = (FadeoutSpriteController)comp; }
                    if (comp is ClickedObject) { ClickedObjectScript = (ClickedObject)comp; }
                    if (comp is TowerController) { TowerScript = (TowerController)comp; }
                    if (comp is UnitController) { UnitScript = (UnitController)comp; }
                    if (comp is RendererController) { RendererScript = (RendererController)comp; }
					if (comp is ToolkitTextComponent) { ToolkitTextScript = (ToolkitTextComponent)comp; }
                    #endregion
                }
            }
        }

        defaultTransformParent = ObjectPool.myTransform;
        myTransform.parent = defaultTransformParent;
        // The Animator is only created for objects with a legacy Animation component; otherwise
        // the animation accessor returns null.
        if (instance.animation != null)
        {
            anim = new Animator(instance, objPrefab);
        }
		// Init runs every component's Init hook and then deactivates the hierarchy, so a new
		// container starts asleep until WakeUp.
		Init();    }

	private void Init()
	{
		if (Scripts != null)
        {
            for (int i = 0; i < Scripts.Length; i++)
            {
                Scripts[i].Init_DontCallMeManually();
            }
        }
        instance.SetActiveRecursively(false);
	}

    public void WakeUp(Transform _parent)
    {
        if (isAlive) { return; }
        // Wakes at the parent's origin with a local position of zero.
        WakeUp(_parent, Vector3.zero);
    }

    public void WakeUp(Transform _parent, Vector3 localPosition)
    {
        if (isAlive) { return; }
        // Copies the parent's world rotation and sets the local position only after the parent is
        // assigned, so the position is relative to the new parent.
        myTransform.parent = _parent;
        myTransform.rotation = _parent.rotation;
        myTransform.localPosition = localPosition;
        WakeUp();
    }

    public void WakeUp(Vector3 position)
    {
        if (isAlive) { return; }
        myTransform.position = position;
        WakeUp();
    }

    public void WakeUp()
    {
        if (isAlive) { return; }
        // The check only runs in debug builds.
        if (isInPool_AccessedFromObjectPoolOnly && Debug.isDebugBuild)
        {
            Debug.LogError("Waking Up container while it is in the pool. Possible reason - Container was ReturnedToPool(), but you kept the pointer to it.  How it should be: Use ObjectPool.Get(prefab) to get container from the pool, then WakeUp() it");
        }
        // isAlive is set before the hooks run, so a hook that calls WakeUp again returns early,
        // and the hierarchy is activated before the hooks so components are active when they run.
        isAlive = true;
        instance.SetActiveRecursively(true);

        if (Scripts != null)
        {
            for (int i = 0; i < Scripts.Length; i++)
            {
                Scripts[i].WakeUp_DontCallMeManually();
            }
        }
    }

    public void Disable()
    {
        if(!isAlive) { return; }
        isAlive = false;
		// A playing animation is stopped before the hibernate hooks and deactivation.
		if (anim != null && anim.isPlaying){anim.Stop();}

        if (Scripts != null)
        {
            for (int i = 0; i < Scripts.Length; i++)
            {
                Scripts[i].Hibernate_DontCallMeManually();
            }
        }
        instance.SetActiveRecursively(false);
    }

    public void ReturnToPool()
    {
        if (isInPool_AccessedFromObjectPoolOnly) { return; }
        Disable();
        ResetParentTransform();
        // The container stays in the pool's array; only its index goes back on the free stack.
        myPool.Store(indexInPool);
        isInPool_AccessedFromObjectPoolOnly = true;
    }

    private void ResetParentTransform()
    {
        if (this.myTransform.parent != defaultTransformParent)
        {
            this.myTransform.parent = defaultTransformParent;
        }
    }

    /// <summary>
    /// True only when every bit of the mask is set, e.g. flags 0110 with mask 0010 gives true but
    /// mask 0011 gives false; a zero mask always gives true.
    /// </summary>
    public bool HasFlag(ContainerFlags _flag)
    {
        int mask = (int)_flag;
        return ((flags & mask) == mask);
    }

    public void SetFlag(ContainerFlags _flag)
    {
        flags = flags | (int)_flag;
    }

    public bool HasSameFlagsAs(Container anotherContainer)
    {
        // Compares the whole bitmask for exact equality, not overlap.
        return anotherContainer.flags == this.flags;
    }

}
