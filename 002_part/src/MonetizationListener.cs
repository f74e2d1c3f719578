/*
 * A Unity component kept alive across scene loads as a single instance. Its message methods decode
 * purchase payloads or wrap log text, then raise static events for subscribers.
 */
using UnityEngine;
using System;

public class MonetizationListener: MonoBehaviour 
{
	private static MonetizationListener instance;

	public void Awake(){
        if (instance == null)
        {
            // Renames the game object to the class name, here "MonetizationListener".
            gameObject.name = this.GetType().ToString();
            DontDestroyOnLoad(this);
            instance = this;
        }
        else
        {
            Debug.LogWarning("There is already one instance of the MonetizationListener in the scene.");
            // A second copy destroys its whole game object, not only this component.
            Destroy(gameObject);
        }
	}

    public void onPurchaseEventReceive(string message)
    {
        // A malformed payload throws inside the converter, so no event is raised.
        OnPurchaseReceive(Base64Converter.GetPurchaseEventArgsFromString(message));
    }

    public void LogMessage(string message)
    {
        // Only an exact empty string is replaced; null passes through unchanged.
        if (message == string.Empty)
        {
            message = "Message is empty";
        }

        OnLogReceived(new LogEventArgs(message));
    }

    protected virtual void OnPurchaseReceive (PurchaseEventArgs e) 
    {
        // Copying the delegate first keeps the null check and the call on the same handler list,
        // even if a subscriber detaches in between.
        EventHandler<PurchaseEventArgs> handler = PurchaseReceived;
        if (handler != null)
        {
            handler(this, e);
        }
    }

    protected virtual void OnLogReceived(LogEventArgs e)
    {
        EventHandler<LogEventArgs> handler = LogReceived;
        if (handler != null)
        {
            handler(this, e);
        }
    }

    /// <summary>
    /// These events are static, so subscribers need no reference to the instance and stay attached
    /// after it is destroyed.
    /// </summary>
    public static event EventHandler<PurchaseEventArgs> PurchaseReceived;
    public static event EventHandler<LogEventArgs> LogReceived;
}
