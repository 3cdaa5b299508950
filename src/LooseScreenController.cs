/*
 * Builds the results screen after a round: time and record as minutes and seconds, one icon per
 * achievement unlocked this session, and a square share image with the same icons. setResult
 * rebuilds everything on each call and finds icons through the flat index from
 * AchievesScreenController. OpenAchieve shows an icon's title when tapped, and Share captures the
 * share image through Sharer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LooseScreenController : MonoBehaviour {
    
    public Text resultText;
    public Text resultText1;
    public Text resultText2;
    public Text achievesTitle;
    public Text shareText;
    public Text shareTime;

    public GameObject openedAchieveTemplate;
    public GameObject shareAchieveTemplate;
    public GameObject AchPanel;
    public GameObject grid1;
    public GameObject grid2;
    public GameObject shareIcons;
    public GameObject ded;


    public RectTransform ShareImage;

    public AchievesScreenController acontroller;
    public HintController hint;

    public Text aDesc;
    
	void Start () {
    }
    
	void Update() {
    }

	/// <summary>
	/// time and record are in seconds, so 125 shows as 2:05. Only a strictly greater time counts as
	/// a new record; an equal time keeps the record line visible.
	/// </summary>
	public void setResult(int time, int record, List<AchievesScreenController.AchieveInfo> gotAtSession) {


		resultText1.text = String.Format ("{0}:{1:00}", time / 60, time % 60);
        resultText2.text = Localizator.s("recordIs") + " " + String.Format("{0}:{1:00}", record / 60, record % 60);
        if (time > record) {
            resultText.text = Localizator.s("newRecord");
            resultText.color = Color.white;
            resultText2.gameObject.SetActive(false);
		} else {
            resultText.text = Localizator.s("youSurviveIn");
            resultText.color = Color.white;
            resultText2.gameObject.SetActive(true);
        }
        shareText.text = Localizator.s("iSurviveIn");
        shareTime.text = String.Format("{0}:{1:00}",time/60,time%60);

        // Removes icons left from an earlier call by name; GameObject.Find sees only active
        // objects, and the sweep covers names 0 to 99.
        for(int i=0;i<100;i++) {
            GameObject exist = GameObject.Find("openedAchieve_" + i);
            if(exist!=null) {
                Destroy(exist);
            }
        }


        // All previous share icons are gathered first and then destroyed.
        List<GameObject> sharesChilds = new List<GameObject>();
        foreach (Transform child in shareIcons.transform)
        {
            sharesChilds.Add(child.gameObject);
        }
        sharesChilds.ForEach(child => Destroy(child));

        aDesc.text = string.Empty;

        if (gotAtSession.Count > 0) {
        ded.SetActive(false);
        grid1.SetActive(true);
        grid2.SetActive(true);
        achievesTitle.gameObject.SetActive(true);
        // More than one achievement uses the achieveOpened key; a single one uses achievesOpened.
        if (gotAtSession.Count > 1)
            achievesTitle.text = Localizator.s("achieveOpened");
        else
            achievesTitle.text = Localizator.s("achievesOpened");

        // Icon slots are 18% of the screen height and icons 90% of a slot; share icons are 20% of
        // the share image height.
        float height = GetComponent<RectTransform>().rect.height;
        int bh = (int)(height*0.18f);
        float sheight = ShareImage.rect.height;
        int bsh = (int)(sheight* 0.2f);

        for(int i=0; i<gotAtSession.Count; i++) {
            GameObject btn = Instantiate(openedAchieveTemplate);
            btn.transform.SetParent(AchPanel.transform);
            btn.GetComponent<RectTransform>().sizeDelta = new Vector2(bh*0.9f, bh*0.9f);
            // Icons are centered on x = 0: for four, (i - 2)*bh + bh/2 gives -1.5, -0.5, 0.5 and
            // 1.5 slots; for three, (i - 1)*bh gives -1, 0 and 1.
            if (gotAtSession.Count % 2 == 0)
                btn.GetComponent<RectTransform>().anchoredPosition = new Vector2((i- gotAtSession.Count/2) * bh+ bh/2, 0);
            else
                btn.GetComponent<RectTransform>().anchoredPosition = new Vector2((i - (gotAtSession.Count-1)/2) * bh, 0);
            btn.transform.GetChild(0).GetComponent<Image>().preserveAspect = true;
            // The flat index set by getAchieve picks the icon.
            btn.transform.GetChild(0).GetComponent<Image>().sprite = acontroller.getSprite(gotAtSession[i].index);
            btn.SetActive(true);
            btn.transform.GetChild(1).GetComponent<Text>().text = gotAtSession[i].sdesc;
            btn.name = "openedAchieve_" + i;
            string txt = gotAtSession[i].sdesc;
            // Copies are captured so each listener keeps its own text and position.
            int ii = i;
            if(btn.GetComponent<Button>()!=null)
                btn.GetComponent<Button>().onClick.AddListener(delegate { OpenAchieve(txt, ii); });
            
            btn = Instantiate(shareAchieveTemplate);
            // Placed under ShareImage to size and position against it, then moved under shareIcons
            // at the end; SetParent keeps the world position by default, so the icon stays where
            // it was placed.
            btn.transform.SetParent(ShareImage.transform);
            btn.GetComponent<RectTransform>().sizeDelta = new Vector2(bsh, bsh);
                if (gotAtSession.Count % 2 == 0)
                    btn.GetComponent<RectTransform>().anchoredPosition = new Vector2((i - gotAtSession.Count / 2) * bsh + bsh / 2, -sheight*0.35f);
                else
                    btn.GetComponent<RectTransform>().anchoredPosition = new Vector2((i - (gotAtSession.Count - 1) / 2) * bsh, -sheight*0.35f);
            btn.transform.GetChild(0).GetComponent<Image>().preserveAspect = true;
            btn.transform.GetChild(0).GetComponent<Image>().sprite = acontroller.getSprite(gotAtSession[i].index);
            btn.SetActive(true);
            btn.transform.SetParent(shareIcons.transform);
          }
      } else {
            // With no achievements the title and first grid hide and ded shows instead.
            achievesTitle.gameObject.SetActive(false);
            grid1.SetActive(false);
            grid2.SetActive(true);
            ded.SetActive(true);
        }
        
        aDesc.text = String.Empty;

        Camera.main.GetComponent<GameController>().weatherReset();
        hint.UpdateHint();
    }

    /// <summary>
    /// Shows the title and turns the i-th child of AchPanel green; this relies on the child order
    /// matching the order setResult created the icons in.
    /// </summary>
    public void OpenAchieve(string txt, int i) {
        aDesc.text = txt;
        foreach (Transform child in AchPanel.transform) {
            child.GetChild(0).GetComponent<Image>().color = Color.white;
        }
        AchPanel.transform.GetChild(i).GetChild(0).GetComponent<Image>().color = Color.green;
    }

    public void Share() {
        // Flurry logging runs only outside the editor; the analytics event and the sound always
        // run.
        if(!Application.isEditor) {
            FlurryAgent.Instance.logEvent("Share");
        }
        Camera.main.GetComponent<GameController>().gAnalitycs.LogEvent(new EventHitBuilder().SetEventCategory("Button").SetEventAction("Share"));
        Camera.main.GetComponent<GameController>().snd_button.Play();
        // Activated before the capture so it renders this frame, and its two text children are
        // refit now that it is active; Sharer hides it again after reading the pixels.
        ShareImage.gameObject.SetActive(true);

        ShareImage.transform.GetChild(2).GetComponent<FontFitter>().SetSize();
        ShareImage.transform.GetChild(3).GetComponent<FontFitter>().SetSize();


        Camera.main.GetComponent<Sharer>().Share(ShareImage, Localizator.s("share_title"), Localizator.s("share_text"));
    }
}
