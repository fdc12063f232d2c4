/*
 * Runs a cross-promotion layer: on start the component registers itself as the static instance and
 * downloads an XML list of games. For each game it loads the icon and puts the sprite and address
 * into one of several slots. Each filled slot's button is then wired to open its address. The Show
 * methods call HideAll, which clears every page and turns off the ad camera and canvas, then turn
 * the camera and canvas back on and activate one page. Most of them do nothing while their slot
 * has no address, so those pages appear only after a slot has been filled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Xml;


public class JMoreGamesManager : MonoBehaviour
{

    public static JMoreGamesManager instance;

    [SerializeField]
    public MoreGameIcon[] moreGamesIcon;

    [SerializeField]
    public MoreGameIcon featureGameIcon;

    [SerializeField]
    public MoreGameIcon exit1GameIcon;

    [SerializeField]
    public MoreGameIcon[] exit2GameIcon;

    [SerializeField]
    public MoreGameIcon bigAdIcon;

    [SerializeField]
    public MoreGameIcon smallAdIcon;


    [Space(50)]
    [Header("GameObjects")]

    public GameObject exit1Page;

    [Space(50)]
    [Header("GameObjects")]

    public GameObject exit2Page;

    [Space(50)]
    [Header("GameObjects")]

    public GameObject moregamePage;


    [Space(50)]
    [Header("GameObjects")]

    public GameObject bigAdPage;


    [Space(50)]
    [Header("GameObjects")]

    public GameObject smallAdBanner;


    [Space(50)]
    [Header("GameObjects")]

    public GameObject freeCreditPage;

    /// <summary>
    /// Index of the next moreGamesIcon slot to fill; after three "moregames" entries it is 3, and
    /// slots 0 to 2 hold games.
    /// </summary>
    int moreGameSequence =0;


    public Camera adsCam;

    public Canvas adCanvas;

    /// <summary>
    /// Writes the slot at moreGameSequence and then advances it, so slots fill in call order; the
    /// number of calls must stay within the array's length.
    /// </summary>
    public void SetMoreGameDetail(string url, Sprite sprite)
    {
        moreGamesIcon[moreGameSequence].adImage.sprite = sprite;
        moreGamesIcon[moreGameSequence].url = url;

        moreGameSequence++;
    }

    /// <summary>
    /// There is a single feature slot, so each call replaces what an earlier call stored.
    /// </summary>
    public void SetFeatureGameDetail(string url, Sprite sprite)
    {
        featureGameIcon.adImage.sprite = sprite;
        featureGameIcon.url = url;
 
    }
   
    void Start()
    {
        // instance is assigned only here, so it stays unset until this component's Start has run.
        instance = this;
        StartCoroutine(LoadHouseAds());
    }

    /// <summary>
    /// Downloads the list at JAds.xmlUrl, where each game names its slot, its address and its icon
    /// under JAds.imagePathUrl, and fills the slots with the icons as sprites.
    /// </summary>
    IEnumerator LoadHouseAds()
    {
        WWW list = new WWW(JAds.xmlUrl);
        yield return list;
        // A failed list download ends the coroutine and leaves every slot as it was.
        if (!string.IsNullOrEmpty(list.error))
            yield break;

        XmlDocument xml = new XmlDocument();
        xml.LoadXml(list.text);
        // Counts "exit2" entries, so the nth one goes to exit2GameIcon[n - 1].
        int exit2Sequence = 0;
        foreach (XmlElement game in xml.GetElementsByTagName("game"))
        {
            WWW icon = new WWW(JAds.imagePathUrl + game.GetAttribute("icon"));
            yield return icon;
            Texture2D texture = icon.texture;
            // The sprite spans the whole texture with a centred pivot; a 128 by 128 icon gives
            // Rect(0, 0, 128, 128).
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            string url = game.GetAttribute("url");
            // An entry whose slot matches no case is skipped, although its icon has already been
            // downloaded.
            switch (game.GetAttribute("slot"))
            {
                case "moregames":
                    SetMoreGameDetail(url, sprite);
                    // SetMoreGameDetail has already advanced the counter, so the slot just filled
                    // is one below it; the first entry fills index 0 and leaves the counter at 1.
                    Wire(moreGamesIcon[moreGameSequence - 1]);
                    break;
                case "feature":
                    SetFeatureGameDetail(url, sprite);
                    Wire(featureGameIcon);
                    break;
                case "exit1":
                    Fill(exit1GameIcon, url, sprite);
                    break;
                case "exit2":
                    Fill(exit2GameIcon[exit2Sequence++], url, sprite);
                    break;
                case "bigad":
                    Fill(bigAdIcon, url, sprite);
                    break;
                case "smallbanner":
                    Fill(smallAdIcon, url, sprite);
                    break;
            }
        }
    }

    void Fill(MoreGameIcon icon, string url, Sprite sprite)
    {
        icon.adImage.sprite = sprite;
        icon.url = url;
        Wire(icon);
    }

    // The icon's button opens its game's address.
    void Wire(MoreGameIcon icon)
    {
        // AddListener adds to the existing listeners, so each Wire call on the same icon adds
        // another OnClick.
        icon.adImage.GetComponent<Button>().onClick.AddListener(icon.OnClick);
    }

    void Update()
    {
        
    }

    /// <summary>
    /// This also switches off the ad camera and canvas, so calling it alone removes the whole ad
    /// layer.
    /// </summary>
    public void HideAll()
    {
        adsCam.enabled = false;
        adCanvas.enabled = false;

        exit1Page.SetActive(false);
        exit2Page.SetActive(false);
        moregamePage.SetActive(false);
        bigAdPage.SetActive(false);
        smallAdBanner.SetActive(false);
        freeCreditPage.SetActive(false);
    }
    public bool ShowMoreGames()
    {
        // Returns false when there is no slot or the first slot has no address, so the caller
        // knows nothing was shown; only index 0 is checked.
        if (moreGamesIcon.Length <= 0)
            return false;

        if (string.IsNullOrEmpty(moreGamesIcon[0].url))
            return false;


        HideAll();

        adsCam.enabled = true;
        adCanvas.enabled = true;

        moregamePage.SetActive(true);
        return true;
    }

    /// <summary>
    /// No address check is made, so this page can show even before any download completes.
    /// </summary>
    public void ShowFreeCreditPage()
    {
        HideAll();
        adsCam.enabled = true;
        adCanvas.enabled = true;

        freeCreditPage.SetActive(true);
    }

    public void ShowExit1()
    {
        if (string.IsNullOrEmpty(exit1GameIcon.url))
            return;

        HideAll();

        adsCam.enabled = true;
        adCanvas.enabled = true;
        
        exit1Page.SetActive(true);
    }

    public void ShowExit2()
    {
        // Only the first exit2 slot is checked before the page is shown.
        if (string.IsNullOrEmpty(exit2GameIcon[0].url))
            return;

        HideAll();

        adsCam.enabled = true;
        adCanvas.enabled = true;

        exit2Page.SetActive(true);
      

    }


    public void ShowBigAd()
    {
        if (string.IsNullOrEmpty(bigAdIcon.url))
            return;

        HideAll();

        adsCam.enabled = true;
        adCanvas.enabled = true;

        bigAdPage.SetActive(true);


    }

    public void ShowBannerAd()
    {
        if (string.IsNullOrEmpty(smallAdIcon.url))
            return;

        HideAll();

        adsCam.enabled = true;
        adCanvas.enabled = true;

        smallAdBanner.SetActive(true);


    }





}

/// <summary>
/// Serializable lets Unity store these fields and edit them in the Inspector arrays of the manager.
/// </summary>
[System.Serializable]
public class MoreGameIcon
{
    public Image adImage;
    public string url;

    /// <summary>
    /// Opens the stored address through Application.OpenURL.
    /// </summary>
    public void OnClick()
    {
        Application.OpenURL(url);
    }
}
