/*
 * Fetches a banner description from a server, downloads its image and slides it between a start
 * and a final screen position. Initialize formats a request URL and starts a coroutine whose text
 * goes to ParseXML, which reads the XML, picks positions and timing, then starts a second
 * coroutine that passes the texture to InitializeTexture. Only after that callback does the
 * manager count as initialized and raise Initialized, so Show and Hide do nothing before then.
 * Update then advances a single shared timer through a four-state cycle, and the nested wrapper
 * gives other code access to the private members.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

public sealed class BunnyManager : MonoBehaviour
{
    /// <summary>
    /// Update moves the timer only in the first three states, so StaticOutOfScreen is the only
    /// resting state.
    /// </summary>
    private enum BunnyState
    {
        MovingIn,
        StaticOnScreen,
        MovingOut,
        StaticOutOfScreen
    }

    /// <summary>
    /// Maps the server's XML reply; x or y equal to -1 selects the configured final position, and a
    /// missing or non-positive showTime selects the default.
    /// </summary>
    [XmlRoot("bunner")]
    public class XmlBunny
    {
        [XmlElement]
        public int show;
        [XmlElement]
        public string source;
        [XmlElement]
        public string url;
        [XmlElement]
        public float x;
        [XmlElement]
        public float y;
        [XmlElement(IsNullable = true)]
        public float? showTime;
    }

    /// <summary>
    /// Single use: Parse closes both readers, so a second Parse on the same instance would read
    /// from a closed reader.
    /// </summary>
    private sealed class XMLParser<T>
    {
        private readonly XmlSerializer _serializer;
        private readonly StringReader _stringReader;
        private readonly XmlTextReader _xmlReader;

        public XMLParser(string xml)
        {
            _serializer = new XmlSerializer(typeof(T));
            _stringReader = new StringReader(xml);
            _xmlReader = new XmlTextReader(_stringReader);
            // With no resolver, external resources such as DTDs referenced by the reply are not
            // loaded.
            _xmlReader.XmlResolver = null;
        }

        public T Parse()
        {
            var result = (T) _serializer.Deserialize(_xmlReader);

            _xmlReader.Close();
            _stringReader.Close();

            return result;
        }
    }

    #region Events

    event EventHandler<EventArgs> Initialized;

    #endregion

    #region Fields

    private float _showTime, _slideTime;
    private BunnyState _currentState;
    /// <summary>
    /// Counts slide progress in the moving states and time on screen in StaticOnScreen, and is
    /// reset to 0 at each transition.
    /// </summary>
    private float _timer;
    private bool _isActive;
    private bool _showAfterInitialization;
    private Texture2D _textureToShow;
    private Rect _texturePosition;
    private bool _initialized;
    private bool _defaultPositionSet;
    [SerializeField]
    private Vector2 _defaultStartPosition = Vector2.zero;
    [SerializeField]
    private Vector2 _defaultFinalPosition = Vector2.zero;
    [SerializeField]
    private float _defaultShowTime = 10;
    [SerializeField]
    private float _defaultSlideTime = 0.5f;
    private Vector2 _textureSize = Vector2.zero;
    private Vector2 _startPosition = Vector2.zero;
    private Vector2 _finalPosition = Vector2.zero;
    private string _redirectUrl = string.Empty;

    private string _gameId = string.Empty;

    private const string Request = "http://www.promo-banners.example/tools/bunner.php?game={0}&lang={1}&device={2}&screen_x={3}&screen_y={4}";

    #endregion

    #region Methods

    private void Initialize(string lang, bool showAfterInitialization)
    {
        // A null lang would throw on ToLower below, since only the game id is checked here.
        if (string.IsNullOrEmpty(_gameId)) throw new Exception("Set GameID property in UtilityContainer prefab before initialization!");

        _showAfterInitialization = showAfterInitialization; 
        _timer = 0;

        // The five placeholders take, in order, the lowercased game id and language, the device
        // version string, and the screen width and height in pixels.
        string request = string.Format
            (
                Request,
                _gameId.ToLower(),
                lang.ToLower(),
                DeviceVersionChecker.Instance.StringDeviceVersion,
                Screen.width,
                Screen.height
            );

        StartCoroutine(GetResponseFromServer(request, ParseXML, ErrorMethod));
    }

    private void Show()
    {
        if (!_initialized) return;

        switch(_currentState)
        {
            case BunnyState.MovingOut:
                // Mirrors the progress so the slide reverses from where it is; with a slide time
                // of 0.5 and 0.2 already spent moving out, the timer becomes 0.3, which is 60% of
                // the way in, the same spot.
                _timer = _slideTime - _timer;
                break;
            case BunnyState.StaticOutOfScreen:
                _timer = 0;
                break;
            case BunnyState.StaticOnScreen:
                // A full timer makes the next Update snap to the final position and re-enter
                // StaticOnScreen with the timer at 0, so showing again restarts the on-screen
                // countdown. MovingIn keeps its timer.
                _timer = _slideTime;
                break;
        }

        _isActive = true;
        _currentState = BunnyState.MovingIn;
    }

    private void Hide(bool isInstant)
    {
        if (!_initialized) return;

        switch (_currentState)
        {
            case BunnyState.MovingIn:
                // Same mirroring as in Show; a banner already moving out keeps its timer.
                _timer = _slideTime - _timer;
                break;
            case BunnyState.StaticOutOfScreen:
                _timer = _slideTime;
                break;
            case BunnyState.StaticOnScreen:
                _timer = 0;
                break;
        }

        if(isInstant)
        {
            // An instant hide skips the slide and puts the texture back at the start position.
            _currentState = BunnyState.StaticOutOfScreen;
            _texturePosition.x = _startPosition.x;
            _texturePosition.y = _startPosition.y;
            _isActive = false;
        }
        else
        {
            _currentState = BunnyState.MovingOut;
            _isActive = true;
        }        
    }

    private void Update()
    {
        if (!_isActive) return;

        switch (_currentState)
        {
            case BunnyState.MovingIn:
                _timer += Time.deltaTime;
                UpdateMoving(true);
                break;
            case BunnyState.StaticOnScreen:
                _timer += Time.deltaTime;
                UpdateDelay();
                break;
            case BunnyState.MovingOut:
                _timer += Time.deltaTime;
                UpdateMoving(false);
                break;
        }
    }
    
    private void UpdateDelay()
    {
        // Once the on-screen time is used up, the banner starts sliding out on its own.
        if (_timer > _showTime)
        {
            _timer = 0;
            _currentState = BunnyState.MovingOut;
        }
    }
    
    private void UpdateMoving(bool isIn)
    {
        Vector2 lerp;
        if (isIn)
        {
            // Vector2.Lerp clamps its fraction to 0..1, so a timer past the slide time still gives
            // the end point exactly.
            lerp = Vector2.Lerp(_startPosition, _finalPosition, _timer / _slideTime);
        }
        else
        {
            lerp = Vector2.Lerp(_finalPosition, _startPosition, _timer / _slideTime);
        }

        _texturePosition.x = lerp.x;
        _texturePosition.y = lerp.y;

        // Only after the end position is written does the state change, so the last frame of a
        // slide always lands on its target.
        if(_timer >= _slideTime)
        {
            _currentState = isIn ? BunnyState.StaticOnScreen : BunnyState.StaticOutOfScreen;
            _timer = 0;
        }
    }

    #region Corotines

    private IEnumerator GetResponseFromServer(string request, Action<string> parseXML, Action<string> onError)
    {
        using (WWW www = new WWW(request))
        {
            yield return www;

            // An error is reported, but any text still returned is passed on to the parser.
            if (www.error != null && onError != null)
            {
                onError(www.error);
            }

            string text = www.text;

            if (!string.IsNullOrEmpty(text))
            {
                parseXML(text);
            }
        }

        yield break;
    }
        
    private IEnumerator TextureFromFileAtPath(string filePath, Action<Texture2D> createTexture, Action<string> onError)
    {
        using (WWW www = new WWW(filePath))
        {
            yield return www;

            if (www.error != null && onError != null)
            {
                onError(www.error);
            }

            Texture2D tex = www.texture;

            // A failed download gives no banner, not the error texture.
            if (www.error == null && tex != null)
            {
                createTexture(tex);
            }
        }

        yield break;
    }

    #endregion

    #region Callbacks

    /// <summary>
    /// The texture's own pixel size becomes the size of the drawing rectangle, placed first at the
    /// start position.
    /// </summary>
    private void InitializeTexture(Texture2D tex)
    {
        _texturePosition.height = tex.height;
        _texturePosition.width = tex.width;

        _texturePosition.x = _startPosition.x;
        _texturePosition.y = _startPosition.y;

        _textureToShow = tex;

        if (_showAfterInitialization)
        {
            _currentState = BunnyState.MovingIn;
            _isActive = true;
        }
        else
        {
            _currentState = BunnyState.StaticOutOfScreen;
            _isActive = false;
        }

        // Set only here, after a texture has loaded, which is what lets Show and Hide act.
        _initialized = true;

        if (Initialized != null) Initialized(this, EventArgs.Empty);
    }

    private void ErrorMethod(string error)
    {
        if(Debug.isDebugBuild) Debug.LogError("Error on BunnyManager: " + error);
    }

    private void ParseXML(string text)
    {
        try
        {
            var parser = new XMLParser<XmlBunny>(text);
            XmlBunny xmldata = parser.Parse();

            // A show value of 0 leaves the manager uninitialized, so it never shows anything.
            if (xmldata == null || xmldata.show == 0) return;
            
            _redirectUrl = xmldata.url;
            // Slide time and start position always come from the serialized defaults; only the
            // final position and show time can come from the server.
            _slideTime = _defaultSlideTime;
            _startPosition = _defaultStartPosition;

            if(xmldata.x == -1 || xmldata.y == -1)
            {
                _defaultPositionSet = false;

                _finalPosition.x = _defaultFinalPosition.x;
                _finalPosition.y = _defaultFinalPosition.y;
            }
            else
            {
                _defaultPositionSet = true;
                _finalPosition.x = xmldata.x;
                _finalPosition.y = xmldata.y;
            }

            // For example, a showTime of 3 is used as is, while null or 0 falls back to the
            // default of 10 seconds.
            _showTime = xmldata.showTime != null && xmldata.showTime > 0 ? xmldata.showTime.Value : _defaultShowTime;

            StartCoroutine
            (
                TextureFromFileAtPath(xmldata.source,
                                      InitializeTexture,
                                      ErrorMethod)
             );
        }
        catch(Exception)
        {
            // Any parse failure is swallowed, and only development builds log it.
            if(Debug.isDebugBuild) Debug.LogError("Bad Bunny! Bad!");
        }
    }

    #endregion

    #region Wrapper

    /// <summary>
    /// Because it is nested, the wrapper can read and write the manager's private fields and call
    /// its private methods.
    /// </summary>
    public class BunnyManagerWrapper
    {
        #region Fields

        private BunnyManager _bunnyManagerInstance;

        #endregion

        #region Constructor

        public BunnyManagerWrapper(BunnyManager bunnyManager)
        {
            _bunnyManagerInstance = bunnyManager;
        }

        #endregion

        #region Events

        public event EventHandler<EventArgs> Initialized
        {
            add { _bunnyManagerInstance.Initialized += value; }
            remove { _bunnyManagerInstance.Initialized -= value; }
        }

        #endregion

        #region Properties

        public string GameID
        {
            get { return _bunnyManagerInstance._gameId; }
            set { _bunnyManagerInstance._gameId = value; }
        }

        public Vector2 DefaultFinalPosition
        {
            get { return _bunnyManagerInstance._defaultFinalPosition; }
            set { _bunnyManagerInstance._defaultFinalPosition = value; }
        }

        /// <summary>
        /// True only when the server sent both coordinates rather than -1.
        /// </summary>
        public bool DefaultPositionSet
        {
            get { return _bunnyManagerInstance._defaultPositionSet; }
        }

        /// <summary>
        /// Holds the value chosen in ParseXML; it stays 0 until a reply with show set has been
        /// parsed.
        /// </summary>
        public float ShowTime
        {
            get { return _bunnyManagerInstance._showTime; }
        }

        public Texture2D Texture
        {
            get { return _bunnyManagerInstance._textureToShow; }
        }

        public string RedirectURL
        {
            get { return _bunnyManagerInstance._redirectUrl; }
        }

        public bool IsBunnyInitialized { get { return _bunnyManagerInstance._initialized; } }

        #endregion

        #region Methods

        public void Initialize(string lang, bool showAfterInitialization)
        {
            _bunnyManagerInstance.Initialize(lang, showAfterInitialization);
        }

        public void Show()
        {
            _bunnyManagerInstance.Show();
        }

        public void Hide(bool isInstant)
        {
            _bunnyManagerInstance.Hide(isInstant);
        }

        #endregion
    }

    #endregion

    #endregion
}
