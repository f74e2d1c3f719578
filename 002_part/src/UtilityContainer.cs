/*
 * Checks that a game ID is set, finds four manager components among its children, and publishes
 * them through one static Instance that other code reads. Each manager is wrapped, and the mail
 * and bunny wrappers also get the game ID.
 */
using UnityEngine;

public class UtilityContainer : MonoBehaviour {
	[SerializeField]
	private bool _dontDestroyOnLoad = false;
	[SerializeField]
	private string _gameId = string.Empty;

	public static UtilityContainerWrapper Instance = null;

	private void Awake() {
		// Throwing here ends Awake before Instance is assigned, so Instance keeps its earlier
		// value.
		if (string.IsNullOrEmpty(_gameId)) {
			throw new System.Exception("GameID field is empty! Set value in UtilityContainer prefab!");
		}

		if (_dontDestroyOnLoad) {
			DontDestroyOnLoad(this);
		}

		// GetComponentInChildren also searches this GameObject itself, and a manager that is not
		// found reaches the wrapper as null.
		MailManager mailManager = this.GetComponentInChildren<MailManager>();
		BunnyManager bunnyManager = this.GetComponentInChildren<BunnyManager>();
		SocialManager socialManager = this.GetComponentInChildren<SocialManager>();
		ToolsManager toolsManager = this.GetComponentInChildren<ToolsManager>();

		// Every Awake replaces Instance, so the last container to wake is the one other code sees.
		Instance = new UtilityContainerWrapper(mailManager, bunnyManager, socialManager, toolsManager, _gameId);
	}


	public class UtilityContainerWrapper
	{
		public UtilityContainerWrapper(MailManager mail, BunnyManager bunny, SocialManager social, ToolsManager tools, string gameId)
		{
			BunnyManager = new BunnyManager.BunnyManagerWrapper(bunny) { GameID = gameId };
			MailManager = new MailManager.MailManagerWrapper(mail) { GameID = gameId };
			// The social and tools wrappers are built from the component alone, with no game ID.
			SocialManager = new SocialManager.SocialManagerWrapper(social);
			ToolsManager = new ToolsManager.ToolsManagerWrapper(tools);
		}

		public MailManager.MailManagerWrapper MailManager { get; private set; }
		public BunnyManager.BunnyManagerWrapper BunnyManager { get; private set; }
		public SocialManager.SocialManagerWrapper SocialManager { get; private set; }
		public ToolsManager.ToolsManagerWrapper ToolsManager { get; private set; }
	}
}
