/*
 * Holds inspector-assigned references to the main menu, garage, game-mode, settings and overlay
 * UI. It exposes them through a static instance, so static code such as Utilities.BuySomething can
 * hide garage locks and panels.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
	#region Instance
	/// <summary>
	/// Set by the first UIManager to wake. Code that reads it before that Awake runs gets null.
	/// </summary>
	public static UIManager instance;
		#endregion

	#region Properties

	[Header ("Main")]
		public Text moneyText;
		public GameObject main;
		public GameObject settings;
		public GameObject info;


		[Header ("Garage")]
		public RectTransform next;
		public RectTransform previous;
		public GameObject garageMain;
		public GameObject wheels;
		public GameObject spoilers;
		public GameObject carColors;
		public GameObject stickers;
		public GameObject windowColors;
		public GameObject camber;
		public GameObject suspension;
		public GameObject scoops;
		public GameObject plate;
		public GameObject windowText;
		public InputField plateInput;
		public InputField windowTextInput;
		public GameObject buy;
		public Text buyText;
		public GameObject buyCar;
		public Text buyCarText;
		public Slider camberSlider;
		public Slider suspensionFrontSlider;
		public Slider suspensionBackSlider;

		[Header ("Garage Locks")]
		public GameObject[] locksWheel;
		public GameObject[] locksSpoiler;
		public GameObject[] locksCarColor;
		public GameObject[] locksSticker;
		public GameObject[] locksWindow;
		public GameObject[] locksScoop;

		[Header ("Game Mode")]
		public GameObject modeMain;
		public GameObject parkingLevels;
		public GameObject nightLevels;
		public GameObject trafficLevels;


		[Header ("Settings")]
		public Sprite[] sprites;
		public Image musicImg;
		public Image soundImg;
		public Image controlImg;
		public Image languageImg;
		public Text controlText;
		public Text languageText;

		[Header ("Other")]
		public RectTransform whiteBack_0;
		public RectTransform whiteBack_1;
		public RectTransform blackBack_0;
		public GameObject loading;
		public Image loadingImg;
		public GameObject notEnough;
		public GameObject quit;
		public GameObject purchased;
		public GameObject gift;

		#endregion

		#region MonoBehaviour

    /// <summary>
    /// Keeps only the first UIManager as the shared instance. Any later copy destroys its whole
    /// GameObject, not just this component.
    /// </summary>
    void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		else
		{
			Destroy(gameObject);
		}
	}

		#endregion
}
