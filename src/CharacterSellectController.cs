/*
 * Runs the character picker and the menu previews. Start restores the saved current character,
 * spawns one copy of every character prefab, lays them out in a row and builds the previews. While
 * the selection canvas is open, horizontal mouse drags move characterIndex and relay out the row,
 * which also refreshes the name, the lock label and the play or ad button. That button either
 * saves the choice and starts the game, or requests a rewarded ad and unlocks the character.
 * Choices persist through the PlayerPrefs keys "CurrentCharacter" and "HighCharacter".
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterSellectController : MonoBehaviour {

    public static CharacterSellectController Instance;

	[Header ("Active stuff")]
	[SerializeField]
	private GameObject sellectCanvas;
	[SerializeField]
	private GameObject sellectGameObject;
	[SerializeField]
	private GameObject currentCharacterGameObject;
    [SerializeField]
    private GameObject buttonCharacterGameObject;
	/// <summary>
	/// Index into both characters and initedCharacters, which share indices.
	/// </summary>
	private int characterIndex = 0;
	/// <summary>
	/// characterIndex at the moment the mouse went down; each frame's drag offset is added to this
	/// rather than accumulated.
	/// </summary>
	int swipeIndex;

	GameObject[] initedCharacters;
	Vector3 localScale;

	GameObject sellectedCharacter;
    GameObject buttonPlayer;
    [SerializeField]
    string unlockedStringButton = "Play";
    [SerializeField]
    string lockedStringButton = "Watch ad";

    Vector3 mouseStart;
	bool mouseDown;

	[Header ("UI stuffs")]
	[SerializeField]
	private Character[] characters;
	[SerializeField]
	private Text nameText;
	[SerializeField]
	private Text unlockedText;
	[SerializeField]
	private Transform selectedParent;
	[SerializeField]
	private Transform charactersParent;
	[SerializeField]
	private Button selsectButton;
    [SerializeField]
    private Image selsectButtonImage;
    [SerializeField]
    private Text selsectButtonText;
    [SerializeField]
	private Sprite playSprite;
	[SerializeField]
	private Sprite watchAdSprite;

	[SerializeField]
	private Camera characterCamera;

	[Header ("Settings stuffs")]
	[SerializeField]
	private string unlockedString = "Unlocked";
	[SerializeField]
	private string lockedString = "Locked";
	[SerializeField]
	private bool flipZ = true;
	[Range(0.1f,2)]
	[SerializeField]
	private float space = 0.8f;
	[SerializeField]
	private int layer = 8;
	/// <summary>
	/// Number of swipe steps across one full screen width.
	/// </summary>
	[SerializeField]
	private int fullSwipeChange = 10;
	[SerializeField]
	private float BulkSize = 2;
	[SerializeField]
	private float menuCharaceterScale = 30;
    [SerializeField]
    private float buttonCharacterScale = 15;
    [SerializeField]
	private Vector3 selectingRotation = new Vector3(-30,30,-10);
	[SerializeField]
	private Vector3 menuRotation = new Vector3(-30,30,-10);
	[SerializeField]
	private float charactersScale = 0.5f;

	void Awake () {
		Instance = this;
	}

	void Start () {
		InitIndex ();
        Debug.Log("Char Staret");
		InitCharacters ();
        ShowCharacters();
		ShowMenu ();
	}

	void Update(){
		// Swipes only count while the selection canvas is open.
		if (!sellectCanvas.gameObject.activeSelf)
			return;
		if (Input.GetMouseButtonDown (0)) {
			mouseStart = Input.mousePosition;
			mouseDown = true;
			swipeIndex = characterIndex;
		} else if (Input.GetMouseButtonUp (0)) {
			mouseDown = false;
		}

		if (mouseDown) {
			Vector2 delt = mouseStart - Input.mousePosition;
			// Example: a width of 1080 with fullSwipeChange 10 gives 108 pixels per step; dragging
			// 250 pixels left makes delt.x +250, so two steps forward, while the same drag right
			// gives two steps back.
			int changeUnit = Screen.width / fullSwipeChange;
			int changeAmount = (int)(Mathf.Abs (delt.x) / changeUnit);
			int direction = delt.x < 0 ? -1 : 1;


			changeAmount *= direction;

			// Clamping keeps the index within the spawned copies; the row is relaid out on every
			// frame the button is held.
			characterIndex = Mathf.Clamp (swipeIndex + changeAmount, 0, initedCharacters.Length - 1);
			ShowCharacters ();
		}

	}

	/// <summary>
	/// Restores the selection from "CurrentCharacter"; an empty or unknown name falls back to index
	/// 0. In every case the name is written back, saved and handed to
	/// CharacterStart.instance.SetCharacter.
	/// </summary>
	void InitIndex(){
		string name = PlayerPrefs.GetString ("CurrentCharacter", string.Empty);
		if (name.Equals (string.Empty)) {
			characterIndex = 0;
			PlayerPrefs.SetString ("CurrentCharacter", characters [characterIndex].Name);
            PlayerPrefs.Save();
			CharacterStart.instance.SetCharacter (characters [characterIndex].character);
			return;
		}
		for (int i = 0; i < characters.Length; i++) {
			if(name.Equals( characters[i].Name)){
				characterIndex = i;
				PlayerPrefs.SetString ("CurrentCharacter", characters [characterIndex].Name);
                PlayerPrefs.Save();
                CharacterStart.instance.SetCharacter (characters [characterIndex].character);
				return;
			}
		}
		characterIndex = 0;
		PlayerPrefs.SetString ("CurrentCharacter", characters [characterIndex].Name);
        PlayerPrefs.Save();
        CharacterStart.instance.SetCharacter (characters[characterIndex].character);

    }

	void InitCharacters(){
        // The first character is always unlocked, so there is at least one playable choice.
        characters[0].Unlocked = true;
		initedCharacters = new GameObject[characters.Length];
		// With flipZ the z scale is negated, mirroring each copy along z.
		localScale = new Vector3 (charactersScale, charactersScale, flipZ?-charactersScale:charactersScale);
		for (int i = 0; i < characters.Length; i++) {
			initedCharacters [i] = Instantiate (characters [i].character, Vector3.zero, Quaternion.identity, charactersParent);
			initedCharacters [i].transform.localScale = localScale;
			initedCharacters [i].layer = layer;
		}
		// Runs after every copy exists, so their child objects get the layer too.
		SetLayer ();	
	}

	void SetLayer(){
		// Passing true includes inactive children, so every object under charactersParent gets the
		// layer.
		Transform[] transforms = charactersParent.gameObject.GetComponentsInChildren<Transform> (true);
		foreach (var trans in transforms) {
			if (trans == null)
				continue;
			if (trans.gameObject == null)
				continue;
			trans.gameObject.layer = layer;
		}
	}

	/// <summary>
	/// Does the same for one object and its children, used for the menu previews, which are not
	/// under charactersParent.
	/// </summary>
	void SetLayer(GameObject character){
		character.layer = layer;	
		Transform[] transforms = character.gameObject.GetComponentsInChildren<Transform> (true);
		foreach (var trans in transforms) {
			if (trans == null)
				continue;
			if (trans.gameObject == null)
				continue;
			trans.gameObject.layer = layer;
		}
	}

	public void ShowCharacters(){
		SetCharacters ();
	}

	/// <summary>
	/// Those before the selected character go left at -space, -2·space and so on; those after go
	/// right. Example: index 2 of 5 with space 0.8 puts 1 and 0 at -0.8 and -1.6, 3 and 4 at 0.8
	/// and 1.6, and 2 at the origin.
	/// </summary>
	void SetCharacters(){
		int i = characterIndex - 1;
		float j = 0;
		for (; i >= 0;i--) {
			j += space * -1;
			initedCharacters [i].transform.parent = charactersParent;
			Vector3 localPos = new Vector3 (j, 0, 0);
			initedCharacters [i].transform.localPosition = localPos;	
			initedCharacters [i].transform.localScale = localScale;
			initedCharacters [i].transform.localRotation = Quaternion.Euler (selectingRotation);
		}
			
		SetSelected ();	

		i = characterIndex + 1;
		j = 0;
		for (; i < initedCharacters.Length;i++) {
			j += space;
			initedCharacters [i].transform.parent = charactersParent;
			Vector3 localPos = new Vector3 (j, 0, 0);
			initedCharacters [i].transform.localPosition = localPos;	
			initedCharacters [i].transform.localScale = localScale;
			initedCharacters [i].transform.localRotation = Quaternion.Euler (selectingRotation);
		}
	}

	void SetSelected(){

		nameText.text = characters [characterIndex].Name;
		unlockedText.text =characters[characterIndex].Unlocked?unlockedString:lockedString;
		// The selected copy sits at the origin, BulkSize times larger; with the defaults 0.5 × 2
		// gives 1.
		initedCharacters [characterIndex].transform.localPosition = Vector3.zero;	
		initedCharacters [characterIndex].transform.localScale = localScale*BulkSize;
		initedCharacters [characterIndex].transform.localRotation = Quaternion.Euler (selectingRotation);
		SetButton ();
	}

	private void SetButton(){
		selsectButtonImage.sprite = characters [characterIndex].Unlocked ? playSprite : watchAdSprite;
        selsectButtonText.text = characters[characterIndex].Unlocked? unlockedStringButton : lockedStringButton;
        // SetButton runs on every relayout, each frame of a drag included, and after an ad, so old
        // listeners are removed first to keep one set per click.
        selsectButton.onClick.RemoveAllListeners ();
		if (characters [characterIndex].Unlocked) {
			// Listeners fire in the order added: save and apply the choice and hide the picker,
			// then start the game, then rebuild the menu previews.
			selsectButton.onClick.AddListener (()=>{
				PlayerPrefs.SetString ("CurrentCharacter", characters [characterIndex].Name);
                PlayerPrefs.Save();
                DisableSelect();
				DisableMenu();
                CharacterStart.instance.SetCharacter (characters[characterIndex].character);
            });
			selsectButton.onClick.AddListener (MenuCanvasController.Instance.StartGame);
			selsectButton.onClick.AddListener (ShowMenu);
		} else {
			selsectButton.onClick.AddListener (ShowAd);
		}
	}

	private static Common.Waterfall.OnShowRewardedAdCompleted rewardedAdCompleted = (bool success) => {
	};
	/// <summary>
	/// The character is marked unlocked and the button rebuilt straight after the request; the
	/// completion callback does nothing with its success flag.
	/// </summary>
	private void ShowAd(){
		Common.Waterfall.AdWaterfall.get.ShowRewardedAd ("Rewarded", rewardedAdCompleted);
		unlockedText.text=unlockedString;
		characters [characterIndex].Unlocked = true;
        SetButton();
	}

	/***** @Menu  *****/
	void ShowMenu(){
		// Destroying the previous previews first keeps repeated calls from stacking copies.
		CleanMenu ();

		Vector3 localScale = new Vector3 (menuCharaceterScale, menuCharaceterScale,flipZ?-menuCharaceterScale:menuCharaceterScale);
		Vector3 pos = new Vector3 (0, 0, -5f);
		// The large preview shows the character saved as "HighCharacter"; the button preview below
		// shows the current selection.
		sellectedCharacter = Instantiate (characters[FindHighScoreCharacter()].character, Vector3.zero, Quaternion.identity, currentCharacterGameObject.transform);
        
        sellectedCharacter.transform.localScale = localScale;
		sellectedCharacter.transform.localPosition = pos;
        sellectedCharacter.transform.localRotation = Quaternion.Euler(menuRotation);
		SetLayer (sellectedCharacter);

		buttonPlayer = Instantiate (characters [characterIndex].character, Vector3.zero, Quaternion.identity, buttonCharacterGameObject.transform);
        localScale = new Vector3(buttonCharacterScale, buttonCharacterScale, flipZ ? -buttonCharacterScale : buttonCharacterScale);
        buttonPlayer.transform.localScale = localScale;

        buttonPlayer.transform.localPosition = pos;
        buttonPlayer.transform.localRotation = Quaternion.Euler(menuRotation);
		SetLayer (buttonPlayer);
	}

	/// <summary>
	/// Returns the index whose name matches "HighCharacter", or 0 when the key is empty or no name
	/// matches.
	/// </summary>
	int FindHighScoreCharacter(){
		string name = PlayerPrefs.GetString ("HighCharacter", string.Empty);
		if (name.Equals (string.Empty))
			return 0;
		for (int i = 0; i < characters.Length; i++) {
			if (characters [i].Name.Equals (name))
				return i;
		}
		return 0;
	}

	/***** @EXTERNAL PUBLIC *****/
	public void EnableSellect(){
		// The previews are removed while the picker is open; EnableMenu or a play click rebuilds
		// them.
		DisableMenu ();
		sellectCanvas.gameObject.SetActive (true);
		sellectGameObject.SetActive(true);
		ShowCharacters ();
	}

	public void EnableMenu(){
		characterCamera.gameObject.SetActive (true);
		ShowMenu ();
	}

	public void DisableSelect(){
		sellectGameObject.SetActive (false);
        sellectCanvas.gameObject.SetActive(false);
    }

	public void DisableMenu(){
		CleanMenu ();
	}

	/***** @MENU UTILITIES *****/
	void CleanMenu(){
		Destroy (sellectedCharacter);
        Destroy(buttonPlayer);
	}
	/// <summary>
	/// FindHighScoreCharacter reads this on the next ShowMenu.
	/// </summary>
	public void SetHightScoreCharacter(){
		PlayerPrefs.SetString ("HighCharacter", characters[characterIndex].Name);
		PlayerPrefs.Save ();
	}
}
