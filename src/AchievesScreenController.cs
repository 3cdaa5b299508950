/*
 * Shows a grid of achievement buttons, six groups of seven levels, and tracks which are unlocked
 * through PlayerPrefs keys named after each achievement. Awake builds the table from localized
 * strings, lays out one button per entry, then calls updateButtons and showInfo to tint and select
 * them. getAchieve is the unlock path: it flips a key from 0 to 1 and hands back the entry with
 * its flat index, which getSprite later turns into an icon. A flat index is row times row length
 * plus column, the same order the imgs array uses.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievesScreenController : MonoBehaviour {
    
    /// <summary>
    /// One achievement: name is both its PlayerPrefs key and its localization key, sdesc the short
    /// title, desc the full text, index the flat position filled in by getAchieve, and btn the grid
    /// button assigned in Awake.
    /// </summary>
    public class AchieveInfo {
        public string name;
        public string desc;
        public string sdesc;
        public string[] levels;
        public int index;
        public Button btn;

        /// <summary>
        /// The second argument is the short title and the third the full text, which is not the
        /// field order.
        /// </summary>
        public AchieveInfo(string _name, string _sdesc, string _desc) {
            name = _name;
            desc = _desc;
            sdesc = _sdesc;
        }
    }

    public GameObject info;
    public GameObject button_template;
    public Image achieveImg;
    public Text achieveText;
    public Text achieveTitle;

    /// <summary>
    /// Icons in flat row-major order; an entry whose flat index is past the end gets its name as
    /// text instead of a sprite.
    /// </summary>
    public Sprite[] imgs;
    /// <summary>
    /// Loaded lazily by gotNew, where 0 also means "not read yet".
    /// </summary>
    public int lastAchieve;
    public int lastChecked;


/// <summary>
/// Rows are achievement groups and columns their levels; layout and flat indexing both assume every
/// row is as long as row 0.
/// </summary>
public AchieveInfo[][] achieves;



    /// <summary>
    /// Tint for locked buttons.
    /// </summary>
    private Color gray;
    void Awake() {
        
        gray = new Color(0.25f, 0.25f, 0.25f);

        achieves = new AchieveInfo[][] {
            new AchieveInfo[] {
              new AchieveInfo("killAll_1", Localizator.s("killAll_1"), Localizator.s("killAll_1_full")),
              new AchieveInfo("killAll_2", Localizator.s("killAll_2"), Localizator.s("killAll_2_full")),
              new AchieveInfo("killAll_3", Localizator.s("killAll_3"), Localizator.s("killAll_3_full")),
              new AchieveInfo("killAll_4", Localizator.s("killAll_4"), Localizator.s("killAll_4_full")),
              new AchieveInfo("killAll_5", Localizator.s("killAll_5"), Localizator.s("killAll_5_full")),
              new AchieveInfo("killAll_6", Localizator.s("killAll_6"), Localizator.s("killAll_6_full")),
              new AchieveInfo("killAll_7", Localizator.s("killAll_7"), Localizator.s("killAll_7_full"))
            },
            new AchieveInfo[] {
              new AchieveInfo("killAllDaughter_1", Localizator.s("killAllDaughter_1"), Localizator.s("killAllDaughter_1_full")),
              new AchieveInfo("killAllDaughter_2", Localizator.s("killAllDaughter_2"), Localizator.s("killAllDaughter_2_full")),
              new AchieveInfo("killAllDaughter_3", Localizator.s("killAllDaughter_3"), Localizator.s("killAllDaughter_3_full")),
              new AchieveInfo("killAllDaughter_4", Localizator.s("killAllDaughter_4"), Localizator.s("killAllDaughter_4_full")),
              new AchieveInfo("killAllDaughter_5", Localizator.s("killAllDaughter_5"), Localizator.s("killAllDaughter_5_full")),
              new AchieveInfo("killAllDaughter_6", Localizator.s("killAllDaughter_6"), Localizator.s("killAllDaughter_6_full")),
              new AchieveInfo("killAllDaughter_7", Localizator.s("killAllDaughter_7"), Localizator.s("killAllDaughter_7_full"))
            },
            new AchieveInfo[] {
              new AchieveInfo("timeInBattle_1", Localizator.s("timeInBattle_1"), Localizator.s("timeInBattle_1_full")),
              new AchieveInfo("timeInBattle_2", Localizator.s("timeInBattle_2"), Localizator.s("timeInBattle_2_full")),
              new AchieveInfo("timeInBattle_3", Localizator.s("timeInBattle_3"), Localizator.s("timeInBattle_3_full")),
              new AchieveInfo("timeInBattle_4", Localizator.s("timeInBattle_4"), Localizator.s("timeInBattle_4_full")),
              new AchieveInfo("timeInBattle_5", Localizator.s("timeInBattle_5"), Localizator.s("timeInBattle_5_full")),
              new AchieveInfo("timeInBattle_6", Localizator.s("timeInBattle_6"), Localizator.s("timeInBattle_6_full")),
              new AchieveInfo("timeInBattle_7", Localizator.s("timeInBattle_7"), Localizator.s("timeInBattle_7_full"))
            },
            new AchieveInfo[] {
              new AchieveInfo("killInBattle_1", Localizator.s("killInBattle_1"), Localizator.s("killInBattle_1_full")),
              new AchieveInfo("killInBattle_2", Localizator.s("killInBattle_2"), Localizator.s("killInBattle_2_full")),
              new AchieveInfo("killInBattle_3", Localizator.s("killInBattle_3"), Localizator.s("killInBattle_3_full")),
              new AchieveInfo("killInBattle_4", Localizator.s("killInBattle_4"), Localizator.s("killInBattle_4_full")),
              new AchieveInfo("killInBattle_5", Localizator.s("killInBattle_5"), Localizator.s("killInBattle_5_full")),
              new AchieveInfo("killInBattle_6", Localizator.s("killInBattle_6"), Localizator.s("killInBattle_6_full")),
              new AchieveInfo("killInBattle_7", Localizator.s("killInBattle_7"), Localizator.s("killInBattle_7_full"))
            },
            new AchieveInfo[] {
              new AchieveInfo("diedCitizens_1", Localizator.s("diedCitizens_1"), Localizator.s("diedCitizens_1_full")),
              new AchieveInfo("diedCitizens_2", Localizator.s("diedCitizens_2"), Localizator.s("diedCitizens_2_full")),
              new AchieveInfo("diedCitizens_3", Localizator.s("diedCitizens_3"), Localizator.s("diedCitizens_3_full")),
              new AchieveInfo("diedCitizens_4", Localizator.s("diedCitizens_4"), Localizator.s("diedCitizens_4_full")),
              new AchieveInfo("diedCitizens_5", Localizator.s("diedCitizens_5"), Localizator.s("diedCitizens_5_full")),
              new AchieveInfo("diedCitizens_6", Localizator.s("diedCitizens_6"), Localizator.s("diedCitizens_6_full")),
              new AchieveInfo("diedCitizens_7", Localizator.s("diedCitizens_7"), Localizator.s("diedCitizens_7_full"))
            },
            new AchieveInfo[] {
              new AchieveInfo("bossAchieve_1", Localizator.s("bossAchieve_1"), Localizator.s("bossAchieve_1_full")),
              new AchieveInfo("bossAchieve_2", Localizator.s("bossAchieve_2"), Localizator.s("bossAchieve_2_full")),
              new AchieveInfo("bossAchieve_3", Localizator.s("bossAchieve_3"), Localizator.s("bossAchieve_3_full")),
              new AchieveInfo("bossAchieve_4", Localizator.s("bossAchieve_4"), Localizator.s("bossAchieve_4_full")),
              new AchieveInfo("bossAchieve_5", Localizator.s("bossAchieve_5"), Localizator.s("bossAchieve_5_full")),
              new AchieveInfo("bossAchieve_6", Localizator.s("bossAchieve_6"), Localizator.s("bossAchieve_6_full")),
              new AchieveInfo("bossAchieve_7", Localizator.s("bossAchieve_7"), Localizator.s("bossAchieve_7_full"))
            }
        };

        // Buttons share 60% of the width among the columns and 65% of the height among the rows,
        // with integer division: a 1000 by 800 rect gives bw = 600/7 = 85 and bh = 520/6 = 86.
        float width = GetComponent<RectTransform>().rect.width;
        float height = GetComponent<RectTransform>().rect.height;
        int bw = (int)(width*0.6f) / achieves[0].Length;
		int bh = (int)(height*0.65f) / achieves.Length;
        for(int i=0; i<achieves.Length; i++) {
            for(int j=0; j<achieves[i].Length; j++) {
                GameObject btn = Instantiate(button_template);
                btn.transform.SetParent(transform);
                btn.GetComponent<RectTransform>().sizeDelta = new Vector2(bw, bh * 0.95f);
                // x starts 5% of the width in and steps by bw per level; y starts at half the
                // height minus 13% of it and steps down bh per group, and the 0.95 in the size
                // leaves a gap between rows.
                btn.GetComponent<RectTransform>().anchoredPosition = new Vector2(j * bw + width * 0.05f, height/2 - i*bh - height* 0.13f);
                btn.SetActive(true);
                // Copies are captured because a for loop counter is one variable shared by all
                // iterations; capturing i and j directly would give every listener the values left
                // after the loop ends.
                int ii = i;
                int jj = j;
                btn.GetComponent<Button>().onClick.AddListener(delegate { onClick(ii,jj); });
                btn.name = "achieve_btn_" + i + "_" + j;
                // Stored so updateButtons and showInfo can tint and highlight this entry later.
                achieves[i][j].btn = btn.GetComponent<Button>();
            }
        }
        
        // updateButtons already selects the highest unlocked level, but showInfo(0, 0) runs after
        // it, so the screen opens on the first entry.
        updateButtons();
        showInfo(0, 0);    
	}

    /// <summary>
    /// Unlocks and returns the named achievement only if its PlayerPrefs key is still 0; an already
    /// unlocked or unknown name, or a call before Awake fills achieves, gives null. The counter
    /// advances for every entry passed, so timeInBattle_3 at row 2, column 2 gets index 2*7+2 = 16.
    /// </summary>
    public AchieveInfo getAchieve(string name) {
        int index = 0;
        if(achieves != null) {
            for(int i=0;i<achieves.Length;i++) {
                for(int j=0; j<achieves[i].Length;j++) {
                    if(achieves[i][j].name == name) {
                        // Writing 1 here is what makes a second call for the same name return
                        // null.
                        int cur = PlayerPrefs.GetInt(name, 0);
                        if(cur == 0) {
                            PlayerPrefs.SetInt(name, 1);
                            achieves[i][j].index = index;
                            return achieves[i][j];
                        }
                    }
                    index++;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Gives null for an index at or past the end of imgs instead of throwing.
    /// </summary>
    public Sprite getSprite(int index) {
        if(imgs.Length > index) {
            return imgs[index];
        }
        return null;
    }

    /// <summary>
    /// True when lastAchieve is ahead of lastChecked. Each value is read from PlayerPrefs only
    /// while its field is 0, so a stored 0 is reread on every call and a nonzero field is never
    /// refreshed from storage.
    /// </summary>
    public bool gotNew() {
        bool ret = false;
        if(lastAchieve==0) {
            lastAchieve = PlayerPrefs.GetInt("lastAchieve", 0);
        }
        if(lastChecked == 0) {
            lastChecked = PlayerPrefs.GetInt("lastChecked", 0);
        }
        if(lastAchieve > lastChecked)
        {
            ret = true;
        }
        return ret;
    }

	/// <summary>
	/// Refreshes tints and selection from PlayerPrefs, picking up keys set by getAchieve since the
	/// last refresh.
	/// </summary>
	public void Enable () {
        updateButtons();
    }

    public void onClick(int i, int j) {
        // Plays the shared button sound from the GameController on the main camera before showing
        // the details.
        Camera.main.GetComponent<GameController>().snd_button.Play();
        showInfo(i,j);
    }

    /// <summary>
    /// Tints unlocked entries white and locked ones gray, sets icons, then selects the unlocked
    /// entry with the highest level column. The test is strict, so ties keep the first group found:
    /// with (0,2) and (2,4) unlocked, (2,4) is selected, and with none unlocked the selection stays
    /// (0,0).
    /// </summary>
    void updateButtons() {
        int maxIndex = -1;
        Vector2 maxAchieve = Vector3.zero;
        // Counts only entries that have a button; after Awake that is every entry, so it matches
        // the flat index used elsewhere.
        int index = 0;
        for(int i=0; i<achieves.Length; i++) {
            for(int j=0; j<achieves[i].Length; j++) {
                if(achieves[i][j].btn != null){
                    int val = PlayerPrefs.GetInt(achieves[i][j].name, 0);

                    // ColorBlock is a struct, so the edited copy has to be assigned back to
                    // btn.colors to take effect.
                    ColorBlock cb = achieves[i][j].btn.colors;

                    if(val > 0) {
                        cb.normalColor = Color.white;
                        cb.pressedColor = Color.white;
                        cb.highlightedColor = Color.white;
                        achieves[i][j].btn.colors = cb;
                        if(j > maxIndex) {
                            maxIndex = j;
                            maxAchieve = new Vector2(i, j);
                        }
                    } else {
                        cb.normalColor = gray;
                        cb.pressedColor = gray;
                        cb.highlightedColor = gray;
                        achieves[i][j].btn.colors = cb;
                    }

                    if(imgs.Length > index) {
                        achieves[i][j].btn.gameObject.GetComponent<Image>().sprite = imgs[index];
                    } else {
                        // Without a sprite the achievement name goes into the first child's Text,
                        // if the button has a child.
                        if(achieves[i][j].btn.gameObject.transform.childCount>0){
                            achieves[i][j].btn.gameObject.transform.GetChild(0).GetComponent<Text>().text = achieves[i][j].name;
                        }
                    }
                    index++;
				}
            }
        }
        showInfo((int)maxAchieve.x, (int)maxAchieve.y);
    }

    /// <summary>
    /// Fills the detail panel for row i, column j and marks that button green. Image.color is
    /// separate from the ColorBlock tint set in updateButtons, so locked gray and the green
    /// selection combine.
    /// </summary>
    void showInfo(int i, int j) {
        achieveText.text = achieves[i][j].desc;
        achieveTitle.text = achieves[i][j].sdesc;
        // Assumes every row has achieves[0].Length entries: (1,3) gives 1*7+3 = 10.
        int index = i*achieves[0].Length + j;
        if(imgs.Length > index) {
            achieveImg.sprite = imgs[index];
        }

        // Every button goes back to white first so only one stays green.
        for(int a=0; a<achieves.Length; a++) {
            for(int b=0; b<achieves[a].Length; b++) {
                if(achieves[a][b].btn != null){
					achieves[a][b].btn.GetComponent<Image>().color = Color.white;
                }
            }
        }
        if(achieves[i][j].btn != null){
			achieves[i][j].btn.GetComponent<Image>().color = Color.green;
        }
    }

    void Update () {
	
	}
}
