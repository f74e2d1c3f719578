/*
 * Builds a mail form from pooled containers: a send button, a sized background and up to three
 * text boxes. Init fetches a container for each assigned prefab and sets its layer, size or string
 * ID. WakeUp then places the containers under this block's transform at the configured local
 * positions, and Hibernate disables whichever ones Init fetched. Init therefore has to run before
 * WakeUp.
 */
using UnityEngine;

public class MailBlock : ContainerComponent {
    public GameObject ButtonSend;
    public GameObject TextBoxMail;
    public GameObject TextBoxTheme;
    public GameObject TextBoxMessage;
    public GameObject BackgroundMessageBlock;

    /// <summary>
    /// Local positions passed to WakeUp, relative to myTransform.
    /// </summary>
    public Vector2 buttonSendPosition = new Vector2(233, 0);
    public Vector2 backgroundMessageBlockSize = new Vector2(450, 450);
    public Vector2 textBoxMailPosition =new Vector2(0, 51);
    public Vector2 textBoxThemePosition = new Vector2(0, 51);
    public Vector2 textBoxMessagPosition = new Vector2(0, 51);
    public Vector2 themeTriggerPosition = new Vector2(0, 51);
    public Vector2 mailTriggerPosition = new Vector2(0, 51);
    public Vector2 messageTriggerPosition = new Vector2(0, 51);

    private Container buttonSend;
    private Container textBoxMail;
    private Container textBoxTheme;
    private Container textBoxMessage;
    private Container backgroundMessageBlock;

    /// <summary>
    /// String IDs that Init writes into the matching TextBox components.
    /// </summary>
    public int textBoxMailId;
    public int textBoxThemeId;
    public int textBoxMessageId;

    override public void Init_DontCallMeManually() {
        if (ButtonSend != null) {
            buttonSend = ObjectPool.Get(ButtonSend);
        }

        if (BackgroundMessageBlock != null) {
            // The layer is set on the prefab's own ImageBlock rather than on the pooled container.
            // The size is applied to the container after it is fetched.
            ImageBlock backgroundImage = BackgroundMessageBlock.GetComponent<ImageBlock>();
            backgroundImage.ImageLayer = SpriteLayer.l22_MenuBackgrounds;
            backgroundMessageBlock = ObjectPool.Get(BackgroundMessageBlock);
            backgroundMessageBlock.Image.SetImageSize(backgroundMessageBlockSize);
            backgroundImage.ImageLayer = SpriteLayer.l22_MenuBackgrounds;
        }

        if (TextBoxMail != null) {
            // StringID is written to the prefab's own TextBox before ObjectPool.Get fetches the
            // container.
            TextBox textBox =  TextBoxMail.transform.GetComponent<TextBox>();
            textBox.StringID = textBoxMailId;
            textBoxMail = ObjectPool.Get(TextBoxMail);
        }

        if (TextBoxTheme != null) {
            TextBox textBox = TextBoxTheme.transform.GetComponent<TextBox>();
            textBox.StringID = textBoxThemeId;
            textBoxTheme = ObjectPool.Get(TextBoxTheme);
        }

        if (TextBoxMessage != null) {
            TextBox textBox = TextBoxMessage.transform.GetComponent<TextBox>();
            textBox.StringID = textBoxMessageId;
            textBoxMessage = ObjectPool.Get(TextBoxMessage);
        }
    }

    /// <summary>
    /// Requires that Init ran with the send button, background, mail and theme prefabs all
    /// assigned; the message prefab is optional. Positions are local to this block's transform.
    /// </summary>
    override public void WakeUp_DontCallMeManually() {
        buttonSend.WakeUp(myTransform, buttonSendPosition);
        backgroundMessageBlock.WakeUp(myTransform);
        backgroundMessageBlock.WakeUp(myTransform);

        textBoxMail.WakeUp(myTransform, textBoxMailPosition);
        textBoxTheme.WakeUp(myTransform, textBoxThemePosition);
        if (textBoxMessage != null) {
            textBoxMessage.WakeUp(myTransform, textBoxMessagPosition);
        }
    }

    override public void Hibernate_DontCallMeManually() {
        // Each container is null-checked because Init skips any prefab left unassigned.
        // Hibernating only disables the containers and keeps the references for the next WakeUp.
        if (buttonSend != null) {
            buttonSend.Disable();
        }

        if (backgroundMessageBlock != null) {
            backgroundMessageBlock.Disable();
        }

        if (textBoxMail != null) {
            textBoxMail.Disable();
        }

        if (textBoxTheme != null) {
            textBoxTheme.Disable();
        }

        if (textBoxMessage != null) {
            textBoxMessage.Disable();
        }
    }
}
