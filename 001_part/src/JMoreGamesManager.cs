using UnityEngine;
using UnityEngine.UI;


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

    int moreGameSequence =0;


    public Camera adsCam;

    public Canvas adCanvas;

    public void SetMoreGameDetail(string url, Sprite sprite)
    {
        // Each call fills the next slot in order, and the index never resets, so call this at most
        // moreGamesIcon.Length times.
        moreGamesIcon[moreGameSequence].adImage.sprite = sprite;
        moreGamesIcon[moreGameSequence].url = url;

        moreGameSequence++;
    }

    public void SetFeatureGameDetail(string url, Sprite sprite)
    {
        featureGameIcon.adImage.sprite = sprite;
        featureGameIcon.url = url;
 
    }
   
    void Start()
    {
        // instance stays null until this object's Start has run.
        instance = this;
    }

    void Update()
    {
        
    }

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
    /// <summary>
    /// Returns false and leaves the current screen as it is when there are no icons or the first
    /// slot has no link yet.
    /// </summary>
    public bool ShowMoreGames()
    {
        if (moreGamesIcon.Length <= 0)
            return false;

        if (string.IsNullOrEmpty(moreGamesIcon[0].url))
            return false;


        // HideAll switches the camera and canvas off, so they must be turned back on after it, not
        // before.
        HideAll();

        adsCam.enabled = true;
        adCanvas.enabled = true;

        moregamePage.SetActive(true);
        return true;
    }

    /// <summary>
    /// This page needs no link, so it always shows.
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
        // Expects exit2GameIcon to hold at least one entry, and only that first entry is checked.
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

[System.Serializable]
public class MoreGameIcon
{
    public Image adImage;
    public string url;

    public void OnClick()
    {
        Application.OpenURL(url);
    }
}
