/*
 * Controls the menu flow. Start fills in the record text, shows the character camera and sets up
 * the "see other games" button, the interstitial ad and the banner. PlayButton opens the menu, and
 * on the very first run it shows the tutorial instead. StartGame hides the menus and the banner,
 * resets the score, restarts the environment and shows the touch object.
 */
using Common.Managers;

using Common.Waterfall;

using UnityEngine;

using UnityEngine.UI;



public class MenuCanvasController : MonoBehaviour
{
	public static MenuCanvasController Instance;
	[SerializeField]
	private GameObject Touch;

	[SerializeField]
	private FirstTouch FirstTouch;

	[SerializeField]
	private GameObject TouchHand;

	[SerializeField]
	private Canvas GameScoreCanvas;
	[SerializeField]
	private Text recordText;
	[SerializeField]
	private Text scoreText;
	[SerializeField]
	private Camera characterCamera;
	[SerializeField]
	private Canvas menuCanvas;
	[SerializeField]
	private Canvas titleCanvas;
	[SerializeField]
	private GameObject menuPanel;
	[SerializeField]
	private GameObject SOGButton;
	[SerializeField]
	private GameObject TutorialCanvas;
	[SerializeField]
	private string newRecordString;
	[SerializeField]
	private string notRecordString;

    /// <summary>
    /// Values set in the inspector for these serialized strings replace these defaults when the
    /// component loads.
    /// </summary>
    public MenuCanvasController() {
        this.newRecordString = "New high score";
        this.notRecordString = "Current high score";
    }

	private void Awake()
	{
		MenuCanvasController.Instance = this;
	}

	public void Start()
	{
		this.recordText.text = ((!ScoreManager.instance.HasNewRecord) ? this.notRecordString : this.newRecordString);
		this.scoreText.text = ScoreManager.instance.Record.ToString();
		CharacterSellectController.Instance.EnableMenu();
		this.characterCamera.gameObject.SetActive(true);
		this.GameScoreCanvas.gameObject.SetActive(false);
		this.SOGButton.SetActive(Manager.Get<ModelManager>().sog.IsSOGEnabled());
		this.ShowAd();
		this.ShowBanner();
	}

	private void OnEnable()
	{
		this.characterCamera.gameObject.SetActive(true);
	}

	public void PlayButton()
	{
		this.titleCanvas.gameObject.SetActive(false);
		int firstGame = PlayerPrefs.GetInt("FirstGame", 1);
		// "FirstGame" defaults to 1 when it has never been saved. Saving 0 means the tutorial
		// shows only once per install.
		if (firstGame == 1)
		{
			// The tutorial path hides menuPanel. StartGame turns it back on.
			this.menuPanel.SetActive(false);
			this.TutorialCanvas.SetActive(true);
			this.menuCanvas.gameObject.SetActive(true);
			PlayerPrefs.SetInt("FirstGame", 0);
			PlayerPrefs.Save();
		}
		else
		{
			this.menuCanvas.gameObject.SetActive(true);
		}
	}

	public void StartGame()
	{
		this.TutorialCanvas.SetActive(false);
		AdWaterfall.get.HideBanner();
		this.characterCamera.gameObject.SetActive(false);
		ScoreManager.instance.ScoreCount = 0;
		ScoreManager.instance.ResetMax();
		ScoreManager.instance.ShowScore();
		this.GameScoreCanvas.gameObject.SetActive(true);
		this.menuPanel.SetActive(true);
		this.menuCanvas.gameObject.SetActive(false);
		MainEnvironment.instance.OnRestart();
		this.Touch.SetActive(true);
	}

	public void SOG()
	{
		Application.OpenURL(Manager.Get<ModelManager>().sog.GetSOGURL());
	}

	private void ShowAd()
	{
		if (Manager.Get<ModelManager>().adRequirements.HasToShowAdForContext("common"))
		{
			AdWaterfall.get.ShowInterstitialAd("Common");
		}
	}

	private void ShowBanner()
	{
		if (Manager.Get<ModelManager>().globalBanner.HasToShowGlobalBanner())
		{
			AdWaterfall.get.HideBanner();
			AdWaterfall.get.ShowBanner(string.Empty);
		}
		else
		{
			AdWaterfall.get.HideBanner();
		}
	}
}
